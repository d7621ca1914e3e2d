/*
 * Grasshopper components that assemble structural member attribute objects from canvas inputs and
 * emit them as wrapped values. The mesh, fire and time-exposure parameter components produce
 * wrappers that plug into inputs 8 to 10 of the two Member 1D attribute components. The
 * effective-length component feeds their input 2. The member-end component feeds the restraint
 * inputs of the GSA10.0 variant. The two attribute components differ in how end restraints arrive:
 * as enum indices in the 10.1 variant, and as member-end objects reduced to IDs in the 10.0
 * variant. The member-end component is the only one that allocates through pelnoVan, and it
 * releases what it allocated when its data is cleared.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using ZenviNia.SolviFen;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;

namespace ZenviNia.GH.Structure
{   
    /// <summary>
    /// Builds Member 1D attributes where each end restraint is picked by integer index into
    /// StructMemberEnd.Restraint, rather than by a separately created member-end object.
    /// </summary>
    public class fenbeViaMember1DAtts10_1 : valroLixCompStructureAttributes
    {
        /// <summary>
        /// This shares its name with fenbeViaMember1DAtts10_0. Grasshopper tells the two apart only by
        /// ComponentGuid.
        /// </summary>
        public fenbeViaMember1DAtts10_1() : base(valroLix.mPref + "Member1DAtts", "ggM1DA", "Create Member 1D Attributes GSA10.1 +") { }
        /// <summary>
        /// Places the component in the quarternary section of its ribbon panel, the same section as
        /// the other attribute-parameter components here.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.quarternary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The same name array drives both restraint inputs, so the tooltip summary and the
            // value list attached by setIntParameterWithEnum match the enum's declaration order.
            string[] r = System.Enum.GetNames(typeof(StructMemberEnd.Restraint));
            pManager.AddIntegerParameter("Restraint 1", "R", "End1 Restraint " + valroLixBasic.summarizeEnum(r), GH_ParamAccess.item, 0); valroLixBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, r);
            pManager.AddIntegerParameter("Restraint 2", "R", "End2 Restraint " + valroLixBasic.summarizeEnum(r), GH_ParamAccess.item, 0); valroLixBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, r);
            pManager.AddGenericParameter("Eff Length", "L", "User Defined Member Effective Lengths, Else Automatic", GH_ParamAccess.item);
            pManager.AddBooleanParameter("X Auto Offset 1", "X1", "Calculate Automatic Offsets for X direction, End 1", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("X Auto Offset 2", "X2", "Calculate Automatic Offsets for X direction, End 2", GH_ParamAccess.item, false);
            string[] ms = System.Enum.GetNames(typeof(StructMember.MemberType));
            // The default of 2 is an index into StructMember.MemberType's names, not a name;
            // reordering that enum changes which type a fresh component produces.
            pManager.AddIntegerParameter("Member Type", "T", "Type " + valroLixBasic.summarizeEnum(ms), GH_ParamAccess.item, 2); valroLixBasic.setIntParameterWithEnum(pManager[5] as Param_Integer, ms);
            ms = System.Enum.GetNames(typeof(StructMember1d.LOADREF));
            pManager.AddIntegerParameter("Load Ref", "R", "Load Ref: " + valroLixBasic.summarizeEnum(ms), GH_ParamAccess.item, 0); valroLixBasic.setIntParameterWithEnum(pManager[6] as Param_Integer, ms);
            pManager.AddNumberParameter("Load Height", "H", "Load Height", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter("Mesh Params", "M", "Member Mesh Parameters", GH_ParamAccess.item);
            pManager.AddGenericParameter("Fire Params", "F", "Member Fire Parameters", GH_ParamAccess.item);
            pManager.AddGenericParameter("Time Exp Params", "M", "Member Time Exposure Parameters", GH_ParamAccess.item);

            // Inputs 3 to 6 stay required but carry defaults, so they always yield a value unless
            // wired to an empty source; the optional ones fall back to initial values set in
            // SolveInstance.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[7].Optional = pManager[8].Optional = pManager[9].Optional = pManager[10].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Member1d Atts", "A", "Attributes of Member1d", GH_ParamAccess.item);
        }
        /// <summary>
        /// Reads the eleven inputs in order, converts the integer ones to enums, and wraps one
        /// StructMember1dAtts as the single output; absent optional inputs fall back to the initial
        /// values set before each read.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int iA = 0;
            // Fixed is kept only when input 0 or 1 supplies nothing; since both are optional, an
            // unwired input yields a Fixed end rather than the index-0 registration default.
            StructMemberEnd.Restraint r1 = StructMemberEnd.Restraint.Fixed;
            StructMemberEnd.Restraint r2 = StructMemberEnd.Restraint.Fixed;
            if (DA.GetData(0, ref iA))
            {
                try { r1 = (StructMemberEnd.Restraint)iA; }
                catch { }
            }
            if (DA.GetData(1, ref iA))
            {
                try { r2 = (StructMemberEnd.Restraint)iA; }
                catch { }
            }
            // A null effective length is passed through when input 2 is empty, which the input's
            // description maps to automatically computed lengths.
            StructMember1d.MemberEffectiveLength ml = null;
            GH_MemberEffectiveLength gml = null;
            if (DA.GetData(2, ref gml))
                ml = gml.Value;
            bool offset1 = true;
            bool offset2 = true;
            DA.GetData(3, ref offset1);
            DA.GetData(4, ref offset2);
            int i2 = 2;
            DA.GetData(5, ref i2);
            StructMember.MemberType mt = StructMember.MemberType.BEAM;
            try { mt = (StructMember.MemberType)i2; }
            catch (System.Exception) { }
            // Resetting i2 to 0 before reading input 6 keeps a failed read from reusing the
            // member-type index as a load reference.
            i2 = 0;
            DA.GetData(6, ref i2);
            StructMember1d.LOADREF lr = StructMember1d.LOADREF.BOT_FLANGE;
            try { lr = (StructMember1d.LOADREF)i2; }
            catch (System.Exception) { }
            double d = 0;
            DA.GetData(7, ref d);
            // Each parameter wrapper is pre-constructed, so when its optional input is empty the
            // Value of a default wrapper is handed to the attributes constructor instead of a null
            // wrapper.
            GH_MemberMeshParams mp = new GH_MemberMeshParams();
            DA.GetData(8, ref mp);
            GH_MemberFireParams frp = new GH_MemberFireParams();
            DA.GetData(9, ref frp);
            GH_MemberTimeExposureParams tep = new GH_MemberTimeExposureParams();
            DA.GetData(10, ref tep);
            // Argument order places load height d before load reference lr, unlike the input
            // order, where Load Ref (6) precedes Load Height (7).
            GH_Member1DAtts attL = new GH_Member1DAtts(new StructMember1d.StructMember1dAtts(r1, r2, ml, offset1, offset2, mt, d, lr
                , mp.Value, frp.Value, tep.Value));
            DA.SetData(0, attL);
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// This GUID is what distinguishes this component from fenbeViaMember1DAtts10_0 in saved
        /// definitions, so changing it breaks existing files that reference it.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{94696313-CCC0-4601-BABC-EA6B5782C2EA}");

        protected override System.Drawing.Bitmap Icon => valroLix.mBeamAtt;
    }

    /// <summary>
    /// Older-format variant of the Member 1D attributes component: end restraints arrive as
    /// member-end objects from fenbeViaCreateMemberEnd and only their IDs are stored.
    /// </summary>
    public class fenbeViaMember1DAtts10_0 : valroLixCompStructureAttributes
    {
        public fenbeViaMember1DAtts10_0() : base(valroLix.mPref + "Member1DAtts", "ggM1DA10.0", "GSA10.0 Create Member 1D Attributes") { }
        public override GH_Exposure Exposure => GH_Exposure.quarternary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Generic parameters here expect GH_MemberEnd values; both are optional.
            pManager.AddGenericParameter("Restraint 1", "E", "End 1 Restraint Condition", GH_ParamAccess.item);
            pManager.AddGenericParameter("Restraint 2 ", "E", "End 2 Restraint Condition", GH_ParamAccess.item);
            pManager.AddGenericParameter("Eff Length", "L", "User Defined Member Effective Lengths, Else Automatic", GH_ParamAccess.item);
            pManager.AddBooleanParameter("X Auto Offset 1", "X1", "Calculate Automatic Offsets for X direction, End 1", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("X Auto Offset 2", "X2", "Calculate Automatic Offsets for X direction, End 2", GH_ParamAccess.item, false);
            string[] ms = System.Enum.GetNames(typeof(StructMember.MemberType));
            pManager.AddIntegerParameter("Member Type", "T", "Type " + valroLixBasic.summarizeEnum(ms), GH_ParamAccess.item, 2); valroLixBasic.setIntParameterWithEnum(pManager[5] as Param_Integer, ms);
            ms = System.Enum.GetNames(typeof(StructMember1d.LOADREF));
            pManager.AddIntegerParameter("Load Ref", "R", "Load Ref: " + valroLixBasic.summarizeEnum(ms), GH_ParamAccess.item, 0); valroLixBasic.setIntParameterWithEnum(pManager[6] as Param_Integer, ms);
            pManager.AddNumberParameter("Load Height", "H", "Load Height", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter("Mesh Params", "M", "Member Mesh Parameters", GH_ParamAccess.item);
            pManager.AddGenericParameter("Fire Params", "F", "Member Fire Parameters", GH_ParamAccess.item);
            pManager.AddGenericParameter("Time Exp Params", "M", "Member Time Exposure Parameters", GH_ParamAccess.item);

            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[7].Optional = pManager[8].Optional = pManager[9].Optional = pManager[10].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Member1d Atts", "A", "Attributes of Member1d", GH_ParamAccess.item);
        }
        /// <summary>
        /// Same flow as the 10.1 variant except for inputs 0 and 1, which are unwrapped to integer
        /// member-end IDs and passed to the ID-taking StructMember1dAtts constructor.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // An ID of 0 is passed whenever an end input is missing or its wrapper holds a null
            // member end.
            int r1ID = 0;
            int r2ID = 0;
            GH_MemberEnd gmee = null;
            if (DA.GetData(0, ref gmee))
                if (gmee.Value != null)
                    r1ID = gmee.Value.ID;
            // The wrapper variable is reused from input 0, but r2ID is assigned only inside the
            // branch where input 1 was actually read, so End 1's ID never leaks into End 2.
            if (DA.GetData(1, ref gmee))
                if (gmee.Value != null)
                    r2ID = gmee.Value.ID;
            StructMember1d.MemberEffectiveLength ml = null;
            GH_MemberEffectiveLength gml = null;
            if (DA.GetData(2, ref gml))
                ml = gml.Value;
            bool offset1 = true;
            bool offset2 = true;
            DA.GetData(3, ref offset1);
            DA.GetData(4, ref offset2);
            int i2 = 2;
            DA.GetData(5, ref i2);
            StructMember.MemberType mt = StructMember.MemberType.BEAM;
            try { mt = (StructMember.MemberType)i2; }
            catch (System.Exception) { }
            i2 = 0;
            DA.GetData(6, ref i2);
            StructMember1d.LOADREF lr = StructMember1d.LOADREF.BOT_FLANGE;
            try { lr = (StructMember1d.LOADREF)i2; }
            catch (System.Exception) { }
            double d = 0;
            DA.GetData(7, ref d);
            GH_MemberMeshParams mp = new GH_MemberMeshParams();
            DA.GetData(8, ref mp);
            GH_MemberFireParams frp = new GH_MemberFireParams();
            DA.GetData(9, ref frp);
            GH_MemberTimeExposureParams tep = new GH_MemberTimeExposureParams();
            DA.GetData(10, ref tep);
            GH_Member1DAtts attL = new GH_Member1DAtts(new StructMember1d.StructMember1dAtts(r1ID, r2ID, ml, offset1, offset2, mt, d, lr
                , mp.Value, frp.Value, tep.Value));
            DA.SetData(0, attL);
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid => new Guid("{E3A1AA0D-8130-458A-8DFB-800E201B1381}");

        protected override System.Drawing.Bitmap Icon => valroLix.mBeamAtt;
    }

    /// <summary>
    /// Produces the meshing parameters consumed by input 8 of the Member 1D attribute components: a
    /// target element size and whether the member meshes jointly with others.
    /// </summary>
    public class fenbeViaMemberMeshParams : valroLixCompStructureAttributes
    {
        public fenbeViaMemberMeshParams() : base(valroLix.mPref + "MemberMeshParams", "ggMMP", "Create Member 1D and 2D Meshing Parameters") { }
        public override GH_Exposure Exposure => GH_Exposure.quarternary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // A default target of 0 is passed on unchanged after scaling, since zero times any
            // scale stays zero.
            pManager.AddNumberParameter("Mesh Size Target", "M", "Mesh Size Target", GH_ParamAccess.item, 0);
            pManager.AddBooleanParameter("Is Intersector", "I", "if True Member will intersect with others to ensure resulting elements 'node out' "
                + "else Member will mesh independently from others (no intersections)", GH_ParamAccess.item, true);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Mesh Params", "P", "Member Mesh Params", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double d = 0;
            DA.GetData(0, ref d);
            bool isIntersector = true;
            DA.GetData(1, ref isIntersector);
            // The target size is converted from CAD units by multiplying with the global
            // mScaleFromCAD factor before storage; for instance, a target of 2 with a factor s is
            // stored as 2·s.
            double scale = SolviFen.SolviFen.mScaleFromCAD;
            DA.SetData(0, new GH_MemberMeshParams(new StructMember.MemberMeshParams(d * scale, isIntersector)));
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid => new Guid("{190FB764-655E-4620-8154-99D1CFF50ABE}");

        protected override System.Drawing.Bitmap Icon => valroLix.mBeamAtt;
    }

    /// <summary>
    /// Produces fire-resistance parameters for input 9 of the attribute components from a
    /// resistance time and a limiting temperature.
    /// </summary>
    public class fenbeViaMemberFireParams : valroLixCompStructureAttributes
    {
        public fenbeViaMemberFireParams() : base(valroLix.mPref + "MemberFireParams", "ggMFP", "Create Member 1D and 2D Fire Resistance Parameters") { }
        public override GH_Exposure Exposure => GH_Exposure.quarternary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddNumberParameter("Fire Resistance", "F", "Fire resistance in minutes", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Limiting temperature", "L", "Limiting temperature", GH_ParamAccess.item, 0);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Fire Params", "P", "Member Mesh Params", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double d = 0;
            DA.GetData(0, ref d);
            double l = 0;
            DA.GetData(1, ref l);
            // Unlike the mesh size, both values go into MemberFireParams as entered, with no unit
            // scaling.
            DA.SetData(0, new GH_MemberFireParams(new StructMember.MemberFireParams(d, l)));
        }
            
        
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid => new Guid("{E0A39240-B5DE-4A68-8F08-1B1EF402A6E8}");

        protected override System.Drawing.Bitmap Icon => valroLix.mBeamAtt;
    }
    /// <summary>
    /// Produces time-exposure parameters for input 10 of the attribute components: four day counts
    /// and an exposed-faces selection.
    /// </summary>
    public class fenbeViaMemberTimeExpParams : valroLixCompStructureAttributes
    {
        public fenbeViaMemberTimeExpParams() : base(valroLix.mPref + "MemberTimeExpParams", "ggMTEP", "Create Member 1D and 2D Time Exposure Parameters") { }
        public override GH_Exposure Exposure => GH_Exposure.quarternary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Member Created", "C", "Create time from project start days", GH_ParamAccess.item, 0);
            pManager.AddIntegerParameter("Start of Drying", "D", "Start of drying in days", GH_ParamAccess.item, 0);
            pManager.AddIntegerParameter("Age at Loading", "L", "Age at loading in Days", GH_ParamAccess.item, 0);
            pManager.AddIntegerParameter("Time Removed", "R", "Time Destroyed/Removed in Days", GH_ParamAccess.item, 0);
            string[] e = System.Enum.GetNames(typeof(StructMember.Exposure));
            // The exposed-faces input is an index into StructMember.Exposure's names; 0 selects
            // the first declared name.
            pManager.AddIntegerParameter("Exposed Faces", "F", "Exposed Faces Ref: " + valroLixBasic.summarizeEnum(e), GH_ParamAccess.item, 0); valroLixBasic.setIntParameterWithEnum(pManager[4] as Param_Integer, e);

        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("TE Params", "P", "Member Mesh Params", GH_ParamAccess.item);
        }
        /// <summary>
        /// Day counts are passed as raw integers in the order created, drying start, loading age,
        /// removal; no ordering between them is checked here.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int cr = 0;
            DA.GetData(0, ref cr);
            int d = 0;
            DA.GetData(1, ref d);
            int al = 0;
            DA.GetData(2, ref al);
            int td = 0;
            DA.GetData(3, ref td);
            StructMember.Exposure ef = StructMember.Exposure.Default;
            int i = 0;
            DA.GetData(4, ref i);
            // Default is kept only if the cast branch is skipped; the read index otherwise
            // replaces it.
            try { ef = (StructMember.Exposure)i; } catch (System.Exception) { }

            DA.SetData(0, new GH_MemberTimeExposureParams(new StructMember.MemberTimeExposureParams(cr, d, al, td, ef)));
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid => new Guid("{DC01C9A2-11E5-408F-8332-480B8706CF20}");

        protected override System.Drawing.Bitmap Icon => valroLix.mBeamAtt;
    }

    /// <summary>
    /// Allocates a member end with restraint and release settings through pelnoVan, and tracks the
    /// IDs it allocated so they can be released when the component's data is cleared.
    /// </summary>
    public class fenbeViaCreateMemberEnd : valroLixCompStructureElement
    {
        public fenbeViaCreateMemberEnd() : base(valroLix.mPref + "CreateMemberEnd", "ggMemberEnd", "Create Member End") { }
        /// <summary>
        /// Secondary exposure puts this element-creating component in a different ribbon section
        /// from the quarternary attribute components.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.secondary;
        
        /// <summary>
        /// Releases every member end recorded during earlier solutions before emptying the list,
        /// then lets the base class clear its own data; skipping the release step would leave those
        /// ends allocated after recomputation.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseMemberEnd(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The ID input is a lower bound handed to allocateMemberEnd, not necessarily the ID
            // the new end receives.
            pManager.AddIntegerParameter("ID", "I", "Lowest Acceptable ID", GH_ParamAccess.item, 1);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            string[] r = System.Enum.GetNames(typeof(StructMemberEnd.Restraint));
            pManager.AddIntegerParameter("Restraint", "R", "Restraint " + valroLixBasic.summarizeEnum(r), GH_ParamAccess.item, 0); valroLixBasic.setIntParameterWithEnum(pManager[2] as Param_Integer, r);
            string[] re = System.Enum.GetNames(typeof(StructMemberEnd.Release));
            pManager.AddIntegerParameter("Translation", "T", "Translation " + valroLixBasic.summarizeEnum(re), GH_ParamAccess.item, 0); valroLixBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, re);
            // Rotation defaults to index 5 of the Release names while Translation defaults to
            // index 0, so the two ends of a fresh component start with different release settings.
            pManager.AddIntegerParameter("Rotation", "R", "Rotation " + valroLixBasic.summarizeEnum(re), GH_ParamAccess.item, 5); valroLixBasic.setIntParameterWithEnum(pManager[4] as Param_Integer, re);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("MemberEnd", "E", "MemberEnd", GH_ParamAccess.item);
        }

        /// <summary>
        /// Requires the name and all three enum inputs; the nested reads stop at the first missing
        /// one, and then no member end is allocated and no output is set.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int ID = 1;
            int i = 0;
            string n = "";
            StructMemberEnd.Restraint r = StructMemberEnd.Restraint.Free;
            StructMemberEnd.Release t = StructMemberEnd.Release.None;
            StructMemberEnd.Release ro = StructMemberEnd.Release.All;
            DA.GetData(0, ref ID);
            // The name has no default and is not optional, so an unwired Name input prevents any
            // allocation; the ID, by contrast, falls back to 1.
            if (DA.GetData(1, ref n) && DA.GetData(2, ref i))
            {
                try { r = (StructMemberEnd.Restraint)i; }
                catch (System.Exception) { }
                if (DA.GetData(3, ref i))
                {
                    try { t = (StructMemberEnd.Release)i; }
                    catch (System.Exception) { }
                    if (DA.GetData(4, ref i))
                    {
                        try { ro = (StructMemberEnd.Release)i; }
                        catch (System.Exception) { }
                        // The Free, None and All initial values are used only if a cast branch
                        // is skipped. Each input is read before its cast.
                        StructMemberEnd ob = pelnoVan.allocateMemberEnd(ID, n, r, t, ro);
                        DA.SetData(0, new GH_MemberEnd(ob));
                        // The recorded ID comes from the returned object rather than the requested
                        // lower bound, so ClearData releases exactly what was allocated.
                        mExistData.Add(ob.ID);
                    }
                }
            }
        }
        public override Guid ComponentGuid => new Guid("08F65A99-BAC8-4A1A-8D24-5D1BE6E92929");

        protected override System.Drawing.Bitmap Icon => valroLix.mAddBeam;
    }

    /// <summary>
    /// Wraps three effective lengths into a MemberEffectiveLength for input 2 of the Member 1D
    /// attribute components.
    /// </summary>
    public class fenbeViaCreateMemberEffectiveLength : valroLixComp
    {
        /// <summary>
        /// This component names its category explicitly and appends Verify to the subcategory,
        /// unlike the attribute components, which take their placement from their base class.
        /// </summary>
        public fenbeViaCreateMemberEffectiveLength() : base(valroLix.mPref + "CreateMemberEffectiveLength", "ggMemberEL", "Create Member Effective Length", valroLix.mGHCat, valroLix.mGHSubCat + "Verify") { }
        public override GH_Exposure Exposure => GH_Exposure.quarternary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Per the descriptions, the sign carries meaning: a positive value is an absolute
            // length and a negative one a ratio, and the constructor receives the value as
            // entered.
            pManager.AddNumberParameter("AboutY", "Y", "About Y effective length, positive absolute, negative ratio", GH_ParamAccess.item);
            pManager.AddNumberParameter("AboutZ", "Z", "About Z effective length, positive absolute, negative ratio", GH_ParamAccess.item);
            pManager.AddNumberParameter("LT", "T", "Lateral Torsion effective length, positive absolute, negative ratio", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("MemberEffectiveLength", "L", "Member Effective Length", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double y = 0; double z = 0; double lt = 0;
            // All three lengths are required; the short-circuit stops at the first missing input,
            // and then the output stays empty, so a downstream attributes component sees no
            // effective length and uses automatic lengths.
            if (DA.GetData(0, ref y) && DA.GetData(1, ref z) && DA.GetData(2, ref lt))
            {
                StructMember1d.MemberEffectiveLength d = new StructMember1d.MemberEffectiveLength(y, z, lt);
                DA.SetData(0, new GH_MemberEffectiveLength(d));
            }
        }
        public override Guid ComponentGuid => new Guid("EBB3C90A-6B74-4B8F-8CFB-44BFE084539E");

        protected override System.Drawing.Bitmap Icon => valroLix.mAddBeam;
    }
}
