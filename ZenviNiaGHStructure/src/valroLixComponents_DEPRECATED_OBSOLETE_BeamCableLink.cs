/*
 * Grasshopper components that build structural beam data. Three hidden attribute components
 * collect naming, end releases, offsets, colour, ID bases, node tolerance, element type, group and
 * a dummy flag into a GH_BeamAtts, multiplying lengths by SolviFen.mScaleFromCAD. Two element
 * components read two nodes and a property, ask pelnoVan to allocate a cable or link, and output
 * it as a GH_Beam. Each element component records the IDs it allocated in the inherited mExistData
 * list and releases them in ClearData, so a new solution starts without holding the previous
 * solution's elements.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.GSA;
using ZenviNia.SolviFen;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Hidden beam-attributes component with thirteen inputs, including a GlobalOffset toggle that
    /// the two components below lack.
    /// </summary>
    public class fenbeViaBeamAttsSS5_OBSOLETE : valroLixCompStructureAttributes
    {
        /// <summary>
        /// The display name is built from valroLix.mPref and valroLix.mLabelBeam plus "Atts". All
        /// three attribute components in this file share that name and the nickname "ggBA", so only
        /// their GUIDs tell them apart.
        /// </summary>
        public fenbeViaBeamAttsSS5_OBSOLETE( )
            : base( valroLix.mPref + valroLix.mLabelBeam + "Atts", "ggBA", "Create " + valroLix.mLabelBeam + " Attributes" )
        {
        }
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar, but it still has a registered GUID.
        /// </summary>
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }
        /// <summary>
        /// The order of registration fixes the input indices that SolveInstance reads by number, so
        /// inserting or moving an input means updating every index below.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Each release input gets a default empty GH_ElemRelease as persistent data, so an
            // unconnected end still supplies a release value.
            var p1 = new ggParamBeamRelease( );
            p1.SetPersistentData( new GH_ElemRelease( ) );
            var p2 = new ggParamBeamRelease( );
            p2.SetPersistentData( new GH_ElemRelease( ) );
            pManager.AddTextParameter( "Name", "N", "Name of " + valroLix.mLabelBeam, GH_ParamAccess.item, "" );
            pManager.AddParameter( p1 as IGH_Param, "ReleaseA", "RA", valroLix.mLabelBeam + " End Release end A", GH_ParamAccess.item );
            pManager.AddParameter( p2 as IGH_Param, "ReleaseB", "RB", valroLix.mLabelBeam + " End Release end B", GH_ParamAccess.item );
            pManager.AddBooleanParameter( "GlobalOffset", "G", "Global Offset", GH_ParamAccess.item, true );
            pManager.AddVectorParameter( "OffsetA", "OA", valroLix.mLabelBeam + " offset end A", GH_ParamAccess.item );
            pManager.AddVectorParameter( "OffsetB", "OB", valroLix.mLabelBeam + " offset end B", GH_ParamAccess.item );
            pManager.AddColourParameter( "Colour", "C", "Colour of Beam", GH_ParamAccess.item );
            pManager.AddIntegerParameter( "Low Node ID", "NID", "Generated node id lowest number", GH_ParamAccess.item, 1 );
            pManager.AddIntegerParameter( "Low Beam ID", "BID", "Generated beam id lowest number", GH_ParamAccess.item, 1 );
            pManager.AddNumberParameter( "Coincident Node Tol", "T", "Generated nodes coincidence tolerance for existing, negative to force creation, zero rhino plugin default", GH_ParamAccess.item, 0 );
            // The ELEMTYPE names feed both the input description and the integer parameter's enum
            // setup on the next lines.
            var elemTypes = System.Enum.GetNames( typeof( ELEMTYPE ) );
            pManager.AddIntegerParameter( "BeamType", "T", string.Concat( "GSA Beam Type", valroLixBasic.summarizeEnum( elemTypes ) ), GH_ParamAccess.item, ((int)ELEMTYPE.BEAM) );
            // Index 10 is the BeamType input registered on the previous line. If inputs are
            // reordered, this index must move with it.
            valroLixBasic.setIntParameterWithEnum( pManager[ 10 ] as Grasshopper.Kernel.Parameters.Param_Integer, elemTypes );
            pManager.AddIntegerParameter( "Group", "G", "Beam Group ID", GH_ParamAccess.item );
            pManager.AddBooleanParameter( "Dummy", "D", "Dummy Element", GH_ParamAccess.item, false );
            // Inputs 0 to 11 are made optional. Dummy at 12 stays required but carries a default
            // of false, so it still yields a value when unconnected.
            pManager[ 5 ].Optional = pManager[ 4 ].Optional = pManager[ 3 ].Optional = pManager[ 2 ].Optional = pManager[ 1 ].Optional = pManager[ 0 ].Optional = true;
            pManager[ 11 ].Optional = pManager[ 10 ].Optional = pManager[ 9 ].Optional = pManager[ 8 ].Optional = pManager[ 7 ].Optional = pManager[ 6 ].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter( valroLix.mLabelBeam + "Atts", "A", "Attributes of " + valroLix.mLabelBeam + " Part", GH_ParamAccess.item );
        }
        /// <summary>
        /// Reads every input by index into locals that already hold fallback values, then packs
        /// them into a single StructCurveElemAtts wrapped in GH_BeamAtts.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string myName = "";
            // An unconnected colour leaves Color.Empty in place.
            GH_Colour clr = new GH_Colour( System.Drawing.Color.Empty );
            DA.GetData( 0, ref myName );
            GH_ElemRelease elemReleaseA = new GH_ElemRelease( );
            GH_ElemRelease elemReleaseB = new GH_ElemRelease( );
            DA.GetData( 1, ref elemReleaseA );
            DA.GetData( 2, ref elemReleaseB );
            // The local names do not match the inputs they receive. showDummy is filled from input
            // 3 (GlobalOffset), and glob is filled from input 12 (Dummy).
            bool glob = false, showDummy = true;
            DA.GetData( 3, ref showDummy );
            Vector3d offsetA = Vector3d.Zero, offsetB = Vector3d.Zero;
            DA.GetData( 4, ref offsetA );
            DA.GetData( 5, ref offsetB );
            DA.GetData( 6, ref clr );
            // These defaults remain when an input gives no data. Group has no registered default,
            // so it falls back to 1 here.
            int groupID = 1, lowNode = 1, beamID = 1, typeNo = (int)ELEMTYPE.BEAM;
            DA.GetData( 7, ref lowNode );
            DA.GetData( 8, ref beamID );
            double tol = 0;
            DA.GetData( 9, ref tol );
            ELEMTYPE type = ELEMTYPE.BEAM;
            // The integer is converted to ELEMTYPE only when input 10 delivers a value; otherwise
            // type stays BEAM.
            if ( DA.GetData( 10, ref typeNo ) )
            {
                try { type = (ELEMTYPE)typeNo; }
                catch ( Exception ) { }
            }
            DA.GetData( 11, ref groupID );
            DA.GetData( 12, ref glob );

            // Offsets and tolerance go from CAD units into solver units by a single factor. For
            // example, with a factor of 0.001, an offset of (0,0,250) becomes (0,0,0.25) and a
            // tolerance of 5 becomes 0.005. A tolerance of 0 stays 0 after scaling.
            double scale = SolviFen.SolviFen.mScaleFromCAD;
            // glob (the Dummy input) goes into the constructor's fifth argument, the slot the
            // components below fill from their Dummy input. The object initializer runs after the
            // constructor, so GlobalOffset ends up as showDummy (the GlobalOffset input).
            GH_BeamAtts ap = new GH_BeamAtts( new ZenviNia.Structure.Elements.StructElem.StructCurveElemAtts( beamID, myName, groupID, clr.Value, glob, type, lowNode, elemReleaseA.Value, elemReleaseB.Value, offsetA * scale, offsetB * scale, tol * scale ) { GlobalOffset = showDummy } );
            DA.SetData( 0, ap );
        }
        /// <summary>
        /// Serialization adds nothing beyond the base component.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write( writer );
        }
        /// <summary>
        /// The GUID identifies this component in saved definitions, so it must stay unchanged for
        /// those files to load it.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid( "{E7CDC91C-3523-4277-B0F2-B5CEE63CE2CB}" ); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mBeamAtt; }
        }
    }
    /// <summary>
    /// Hidden beam-attributes component with twelve inputs and no GlobalOffset toggle. From OffsetA
    /// onward, its input indices are one lower than in the component above.
    /// </summary>
    public class fenbeViaBeamAttsSS4_OBSOLETE : valroLixCompStructureAttributes
    {
        public fenbeViaBeamAttsSS4_OBSOLETE( )
            : base( valroLix.mPref + valroLix.mLabelBeam + "Atts", "ggBA", "Create " + valroLix.mLabelBeam + " Attributes" )
        {
        }
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }
        /// <summary>
        /// Registration order sets the indices used in SolveInstance. BeamType is index 9, Group is
        /// 10 and Dummy is 11.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            var p1 = new ggParamBeamRelease( );
            p1.SetPersistentData( new GH_ElemRelease( ) );
            var p2 = new ggParamBeamRelease( );
            p2.SetPersistentData( new GH_ElemRelease( ) );
            pManager.AddTextParameter( "Name", "N", "Name of " + valroLix.mLabelBeam, GH_ParamAccess.item, "" );
            pManager.AddParameter( p1 as IGH_Param, "ReleaseA", "RA", valroLix.mLabelBeam + " End Release end A", GH_ParamAccess.item );
            pManager.AddParameter( p2 as IGH_Param, "ReleaseB", "RB", valroLix.mLabelBeam + " End Release end B", GH_ParamAccess.item );
            pManager.AddVectorParameter( "OffsetA", "OA", valroLix.mLabelBeam + " offset end A", GH_ParamAccess.item );
            pManager.AddVectorParameter( "OffsetB", "OB", valroLix.mLabelBeam + " offset end B", GH_ParamAccess.item );
            pManager.AddColourParameter( "Colour", "C", "Colour of Beam", GH_ParamAccess.item );
            pManager.AddIntegerParameter( "Low Node ID", "NID", "Generated node id lowest number", GH_ParamAccess.item, 1 );
            pManager.AddIntegerParameter( "Low Beam ID", "BID", "Generated beam id lowest number", GH_ParamAccess.item, 1 );
            pManager.AddNumberParameter( "Coincident Node Tol", "T", "Generated nodes coincidence tolerance for existing, negative to force creation, zero rhino plugin default", GH_ParamAccess.item, 0 );
            var elemTypes = System.Enum.GetNames( typeof( ELEMTYPE ) );
            pManager.AddIntegerParameter( "BeamType", "T", string.Concat( "GSA Beam Type", valroLixBasic.summarizeEnum( elemTypes ) ), GH_ParamAccess.item, ((int)ELEMTYPE.BEAM) );
            // Index 9 is the BeamType input just added.
            valroLixBasic.setIntParameterWithEnum( pManager[ 9 ] as Grasshopper.Kernel.Parameters.Param_Integer, elemTypes );
            pManager.AddIntegerParameter( "Group", "G", "Beam Group ID", GH_ParamAccess.item );
            // These two are marked optional before Dummy is registered. Tolerance at 8 and Dummy
            // at 11 are never made optional, but both have defaults of 0 and false.
            pManager[ 9 ].Optional = true;
            pManager[ 10 ].Optional = true;
            pManager.AddBooleanParameter( "Dummy", "D", "Dummy Element", GH_ParamAccess.item, false );
            pManager[ 2 ].Optional = true;
            pManager[ 1 ].Optional = true;
            pManager[ 0 ].Optional = true;
            pManager[ 4 ].Optional = true;
            pManager[ 3 ].Optional = true;
            pManager[ 6 ].Optional = true;
            pManager[ 5 ].Optional = true;
            pManager[ 7 ].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter( valroLix.mLabelBeam + "Atts", "A", "Attributes of " + valroLix.mLabelBeam + " Part", GH_ParamAccess.item );
        }
        /// <summary>
        /// Same flow as the thirteen-input component, but the Dummy input is read directly and no
        /// GlobalOffset value is set on the result.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string myName = "";
            GH_Colour clr = new GH_Colour( System.Drawing.Color.Empty );
            DA.GetData( 0, ref myName );
            GH_ElemRelease elemReleaseA = new GH_ElemRelease( );
            GH_ElemRelease elemReleaseB = new GH_ElemRelease( );
            DA.GetData( 1, ref elemReleaseA );
            DA.GetData( 2, ref elemReleaseB );
            Vector3d offsetA = new Vector3d( ), offsetB = new Vector3d( );
            DA.GetData( 3, ref offsetA );
            DA.GetData( 4, ref offsetB );
            DA.GetData( 5, ref clr );
            int groupID = 1, lowNode = 1, beamID = 1, typeNo = (int)ELEMTYPE.BEAM;
            DA.GetData( 6, ref lowNode );
            DA.GetData( 7, ref beamID );
            double tol = 0;
            DA.GetData( 8, ref tol );
            ELEMTYPE type = ELEMTYPE.BEAM;
            // When input 9 gives no value, the type stays BEAM.
            if ( DA.GetData( 9, ref typeNo ) )
            {
                try { type = (ELEMTYPE)typeNo; }
                catch ( Exception ) { }
            }
            DA.GetData( 10, ref groupID );
            bool showDummy = false;
            DA.GetData( 11, ref showDummy );

            // Offsets and tolerance are multiplied by the same CAD-to-solver factor as in the
            // component above.
            double scale = SolviFen.SolviFen.mScaleFromCAD;
            // showDummy (the Dummy input) is passed as the fifth constructor argument, and
            // GlobalOffset is left to whatever the constructor sets.
            GH_BeamAtts ap = new GH_BeamAtts( new ZenviNia.Structure.Elements.StructElem.StructCurveElemAtts( beamID, myName, groupID, clr.Value, showDummy, type, lowNode, elemReleaseA.Value, elemReleaseB.Value, offsetA * scale, offsetB * scale, tol * scale ) );
            DA.SetData( 0, ap );
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write( writer );
        }
        public override Guid ComponentGuid
        {
            // Fixed GUID under which saved definitions find this component.
            get { return new Guid( "{496BCDBE-E7E2-4D7A-95EF-954828DC08B9}" ); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mBeamAtt; }
        }
    }
    /// <summary>
    /// Hidden beam-attributes component that takes the element type through a dedicated
    /// ggParamBeamType input instead of an enum-backed integer.
    /// </summary>
    public class fenbeViaBeamAttsSS3_OBSOLETE : valroLixCompStructureAttributes
    {
        public fenbeViaBeamAttsSS3_OBSOLETE( )
            : base( valroLix.mPref + valroLix.mLabelBeam + "Atts", "ggBA", "Create " + valroLix.mLabelBeam + " Attributes" )
        {
        }
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }
        /// <summary>
        /// Same layout as the twelve-input component, except index 9 is a ggParamBeamType
        /// parameter.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            var p1 = new ggParamBeamRelease( );
            p1.SetPersistentData( new GH_ElemRelease( ) );
            var p2 = new ggParamBeamRelease( );
            p2.SetPersistentData( new GH_ElemRelease( ) );
            pManager.AddTextParameter( "Name", "N", "Name of " + valroLix.mLabelBeam, GH_ParamAccess.item, "" );
            pManager.AddParameter( p1 as IGH_Param, "ReleaseA", "RA", valroLix.mLabelBeam + " End Release end A", GH_ParamAccess.item );
            pManager.AddParameter( p2 as IGH_Param, "ReleaseB", "RB", valroLix.mLabelBeam + " End Release end B", GH_ParamAccess.item );
            pManager.AddVectorParameter( "OffsetA", "OA", valroLix.mLabelBeam + " offset end A", GH_ParamAccess.item );
            pManager.AddVectorParameter( "OffsetB", "OB", valroLix.mLabelBeam + " offset end B", GH_ParamAccess.item );
            pManager.AddColourParameter( "Colour", "C", "Colour of Beam", GH_ParamAccess.item );
            pManager.AddIntegerParameter( "Low Node ID", "NID", "Generated node id lowest number", GH_ParamAccess.item, 1 );
            pManager.AddIntegerParameter( "Low Beam ID", "BID", "Generated beam id lowest number", GH_ParamAccess.item, 1 );
            pManager.AddNumberParameter( "Coincident Node Tol", "T", "Generated nodes coincidence tolerance for existing, negative to force creation, zero rhino plugin default", GH_ParamAccess.item, 0 );
            // Unlike the release parameters, this one gets no persistent data. It is made optional
            // below, so it may deliver nothing.
            var p3 = new ggParamBeamType( );
            pManager.AddParameter( p3 as IGH_Param, "Beam Type", "B", "GSA Beam Type", GH_ParamAccess.item );
            pManager.AddIntegerParameter( "Group", "G", "Beam Group ID", GH_ParamAccess.item );
            pManager[ 9 ].Optional = true;
            pManager[ 10 ].Optional = true;
            pManager.AddBooleanParameter( "Dummy", "D", "Dummy Element", GH_ParamAccess.item, false );

            pManager[ 2 ].Optional = true;
            pManager[ 1 ].Optional = true;
            pManager[ 0 ].Optional = true;
            pManager[ 4 ].Optional = true;
            pManager[ 3 ].Optional = true;
            pManager[ 6 ].Optional = true;
            pManager[ 5 ].Optional = true;
            pManager[ 7 ].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter( valroLix.mLabelBeam + "Atts", "A", "Attributes of " + valroLix.mLabelBeam + " Part", GH_ParamAccess.item );
        }
        /// <summary>
        /// Inputs are read through the running counter ic. The order of these GetData calls must
        /// match the registration order exactly, because adding or skipping a call shifts every
        /// later index.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string myName = "";
            GH_Colour clr = new GH_Colour( System.Drawing.Color.Empty );

            int ic = 0;
            DA.GetData( ic++, ref myName );
            GH_ElemRelease elemReleaseA = new GH_ElemRelease( );
            GH_ElemRelease elemReleaseB = new GH_ElemRelease( );
            DA.GetData( ic++, ref elemReleaseA );
            DA.GetData( ic++, ref elemReleaseB );
            Vector3d offsetA = new Vector3d( ), offsetB = new Vector3d( );
            DA.GetData( ic++, ref offsetA );
            DA.GetData( ic++, ref offsetB );
            DA.GetData( ic++, ref clr );
            int groupID = 1, lowNode = 1, beamID = 1;
            DA.GetData( ic++, ref lowNode );
            DA.GetData( ic++, ref beamID );
            double tol = 0;
            DA.GetData( ic++, ref tol );

            // If the Beam Type input gives nothing, the freshly constructed GH_BeamType is passed
            // on as it is.
            GH_BeamType type = new GH_BeamType( );
            DA.GetData( ic++, ref type );
            DA.GetData( ic++, ref groupID );
            bool showDummy = false;
            DA.GetData( ic++, ref showDummy );

            // The same CAD-to-solver factor scales both offsets and the tolerance.
            double scale = SolviFen.SolviFen.mScaleFromCAD;
            // The element type comes from type.Value rather than from an integer cast.
            GH_BeamAtts ap = new GH_BeamAtts( new ZenviNia.Structure.Elements.StructElem.StructCurveElemAtts( beamID, myName, groupID, clr.Value, showDummy, type.Value, lowNode, elemReleaseA.Value, elemReleaseB.Value, offsetA * scale, offsetB * scale, tol * scale ) );
            DA.SetData( 0, ap );
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write( writer );
        }
        public override Guid ComponentGuid
        {
            get { return new Guid( "{10904631-b2c2-4535-911a-45674bd2e91a}" ); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mBeamAtt; }
        }
    }
    /// <summary>
    /// Creates a cable element between two nodes with a cable section property and keeps track of
    /// the IDs it allocates.
    /// </summary>
    public class fenbeViaCreateCable : valroLixCompStructureElement
    {
        public fenbeViaCreateCable( )
            : base( valroLix.mPref + "Cable", "ggCable", "Create Cable Element" )
        {
        }
        /// <summary>
        /// Placed in the fourth toolbar section and flagged obscure.
        /// </summary>
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.quarternary | GH_Exposure.obscure; }
        }
        /// <summary>
        /// Input 3 (Group) and input 4 (ID) default to 1, and only Name and Colour are made
        /// optional. The nodes and the property must be connected for any output.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGeometryParameter( "Node A", "A", "Node A", GH_ParamAccess.item );
            pManager.AddGeometryParameter( "Node B", "B", "Node B", GH_ParamAccess.item );
            pManager.AddGenericParameter( "Property", "P", "Cable Property", GH_ParamAccess.item );
            pManager.AddIntegerParameter( "Group", "G", "Group", GH_ParamAccess.item, 1 );
            pManager.AddIntegerParameter( "ID", "I", "Lowest acceptable element ID", GH_ParamAccess.item, 1 );
            pManager.AddTextParameter( "Name", "N", "Name", GH_ParamAccess.item, "" );
            pManager.AddColourParameter( "Colour", "C", "Colour", GH_ParamAccess.item );
            pManager[ 5 ].Optional = pManager[ 6 ].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter( "Cable", "C", "Structural Cable", GH_ParamAccess.item );
        }

        /// <summary>
        /// Releases every element ID allocated by earlier solutions before the base clears its
        /// data, then empties the list so no ID is released twice.
        /// </summary>
        public override void ClearData()
        {
            for ( int i = 0; i < mExistData.Count; i++ )
                pelnoVan.releaseElement( mExistData[ i ] );
            mExistData.Clear( );
            base.ClearData( );
        }
        /// <summary>
        /// Produces nothing unless both nodes and a cable property are supplied. Otherwise it
        /// allocates one cable per solve and records its ID.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Node A = null, B = null;
            // The && short-circuits, so B is read only after A succeeds.
            if ( DA.GetData( 0, ref A ) && DA.GetData( 1, ref B ) )
            {
                GH_StructPropSecCable prop = null;
                // The Property input is generic, and it must deliver a GH_StructPropSecCable for
                // the cable to be built.
                if ( DA.GetData( 2, ref prop ) )
                {
                    // dp holds the Group input and ip holds the ID input. Both start at 1 in case
                    // GetData gives nothing.
                    GH_Integer dp = new GH_Integer( 1 ), ip = new GH_Integer( 1 );
                    DA.GetData( 3, ref dp );
                    DA.GetData( 4, ref ip );
                    GH_String gh = new GH_String( "" );
                    DA.GetData( 5, ref gh );
                    System.Drawing.Color clr = System.Drawing.Color.Empty;
                    GH_Colour gc = null;
                    // The colour stays Color.Empty unless input 6 supplies one.
                    if ( DA.GetData( 6, ref gc ) )
                        clr = gc.Value;
                    // Arguments go in this order: the two node values, the name, the ID input, the
                    // property's ID, the group and the colour.
                    IStructBeam bm = pelnoVan.allocateCable( A.Value, B.Value, gh.Value, ip.Value, prop.Value.ID, dp.Value, clr );
                    // The new ID is stored so the next ClearData can release it.
                    mExistData.Add( bm.ID );
                    DA.SetData( 0, new GH_Beam( bm ) );
                }
            }
        }
        public override System.Guid ComponentGuid
        {
            get { return new Guid( "{A3A43172-9F5C-4ce8-A63E-43AB248358D4}" ); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mAddBeam; }
        }
    }
    /// <summary>
    /// Creates a link element between two nodes with a link property. Apart from the property type
    /// and the allocation call, it works like the cable component.
    /// </summary>
    public class fenbeViaCreateLink : valroLixCompStructureElement
    {
        public fenbeViaCreateLink( )
            : base( valroLix.mPref + "Link", "ggLink", "Create Link Element" )
        {
        }
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.quarternary | GH_Exposure.obscure; }
        }
        /// <summary>
        /// Same input layout and defaults as the cable component, with the property read as a link
        /// property.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGeometryParameter( "Node A", "A", "Node A", GH_ParamAccess.item );
            pManager.AddGeometryParameter( "Node B", "B", "Node B", GH_ParamAccess.item );
            pManager.AddGenericParameter( "Property", "P", "Link Property", GH_ParamAccess.item );
            pManager.AddIntegerParameter( "Group", "G", "Group", GH_ParamAccess.item, 1 );
            pManager.AddIntegerParameter( "ID", "I", "Lowest acceptable element ID", GH_ParamAccess.item, 1 );
            pManager.AddTextParameter( "Name", "N", "Name", GH_ParamAccess.item, "" );
            pManager.AddColourParameter( "Colour", "C", "Colour", GH_ParamAccess.item );
            pManager[ 5 ].Optional = pManager[ 6 ].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter( "Link", "L", "Structural Model Link", GH_ParamAccess.item );
        }

        /// <summary>
        /// Hands back each previously allocated ID before the base clears its data, then empties
        /// the list.
        /// </summary>
        public override void ClearData()
        {
            for ( int i = 0; i < mExistData.Count; i++ )
                pelnoVan.releaseElement( mExistData[ i ] );
            mExistData.Clear( );
            base.ClearData( );
        }
        /// <summary>
        /// Both nodes and a GH_StructPropLink must be supplied. Otherwise no link is allocated and
        /// no output is set.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Node A = null, B = null;
            if ( DA.GetData( 0, ref A ) && DA.GetData( 1, ref B ) )
            {
                GH_StructPropLink prop = null;
                if ( DA.GetData( 2, ref prop ) )
                {
                    GH_Integer dp = new GH_Integer( 1 ), ip = new GH_Integer( 1 );
                    DA.GetData( 3, ref dp );
                    DA.GetData( 4, ref ip );
                    GH_String gh = new GH_String( "" );
                    DA.GetData( 5, ref gh );
                    System.Drawing.Color clr = System.Drawing.Color.Empty;
                    GH_Colour gc = null;
                    if ( DA.GetData( 6, ref gc ) )
                        clr = gc.Value;
                    // Uses the same argument order as the cable allocation, with the link
                    // property's ID in place of the cable section's.
                    IStructBeam bm = pelnoVan.allocateLink( A.Value, B.Value, gh.Value, ip.Value, prop.Value.ID, dp.Value, clr );
                    // Recording the ID lets ClearData release this link before the next solution
                    // allocates again.
                    mExistData.Add( bm.ID );
                    DA.SetData( 0, new GH_Beam( bm ) );
                }
            }
        }
        public override System.Guid ComponentGuid
        {
            // Fixed GUID that saved definitions use to find this component.
            get { return new Guid( "{11910219-A0CB-4f2f-99A0-CF64213AACAB}" ); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mAddBeam; }
        }
    }
}
