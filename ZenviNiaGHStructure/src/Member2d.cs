/*
 * Grasshopper components that build 2D area members for the structural model, plus a component
 * that bundles their attributes. The creation components read a property id and a topology,
 * assemble a StructMember2dAtts, get a member from pelnoVan.allocateMember2d, then set its
 * orientation node and rotation angle and output it wrapped in GH_Member. Each created member's ID
 * is stored in mExistData, and ClearData hands every stored ID back through
 * pelnoVan.releaseMember. The two hidden variants keep older input layouts in which type, analysis
 * type, offset and mesh size are separate inputs. The attributes component turns those settings
 * into a GH_Member2DAtts, with lengths multiplied by mScaleFromCAD, for the current creation
 * component's sixth input.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using System.Drawing;
using Grasshopper;
using System.Windows.Forms;
using ZenviNia.GH;
using Grasshopper.GUI;
using Grasshopper.Kernel.Parameters;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Current 2D member creation component; member type, analysis type, offsets, mesh and low ID
    /// all arrive through the optional attributes input rather than as separate inputs.
    /// </summary>
    public class fenbeViaCreateMember2d : valroLixCompStructureElement
    {
        /// <summary>
        /// All three creation classes register the same name, nickname and description, so only
        /// ComponentGuid tells them apart.
        /// </summary>
        public fenbeViaCreateMember2d()
          : base(valroLix.mPref + "CreateMember2d", "ggMember2d", "Create Area Member")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }
        /// <summary>
        /// Releases every member this component allocated in its last solution before the base data
        /// is cleared. The list is cleared only after the loop, because clearing first would lose
        /// the IDs and leave those members allocated.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseMember(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        #region Input and output
        /// <summary>
        /// Inputs 0 (Prop) and 1 (Topology) have no default and are not optional, so a solution
        /// needs both; Angle defaults to 0, and Orientation, Name and attributes may be left
        /// unconnected.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Prop", "P", "Model id of 2d Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Topology", "T", "Topology. Use the 2D Member Topology Component", GH_ParamAccess.item);
            pManager.AddGenericParameter("Orientation", "O", "Orientation Node", GH_ParamAccess.item);
            pManager.AddNumberParameter("Angle", "A", "orientation Angle (Degrees)", GH_ParamAccess.item, 0);
            pManager.AddTextParameter("Name", "N", "Optional Name of Member", GH_ParamAccess.item);
            pManager.AddGenericParameter("Member2D Atts", "A", "Attributes of Member 2d", GH_ParamAccess.item);

            pManager[2].Optional = pManager[4].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Member", "M", "Structural Member", GH_ParamAccess.item);
        }
        #endregion
        /// <summary>
        /// Nothing is output or recorded unless both Prop and Topology yield data; in that case no
        /// member is allocated and mExistData is untouched.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double dAngle = 0;
            int iProp = 0;
            GH_Topology2dMember topo = null;
            if (DA.GetData(0, ref iProp))
            {
                GH_Node orientNode = null;
                if (DA.GetData(1, ref topo))
                {
                    // atts starts as an empty wrapper so that atts.Value can still be read for the
                    // low ID when input 5 is unconnected.
                    GH_Member2DAtts atts = new GH_Member2DAtts();
                    ZenviNia.Structure.Elements.StructMember2d.StructMember2dAtts att = new ZenviNia.Structure.Elements.StructMember2d.StructMember2dAtts();
                    // When attributes are supplied, att is rebuilt from them; otherwise the
                    // default-constructed att from the line above is used.
                    if (DA.GetData(5, ref atts))
                        att = new ZenviNia.Structure.Elements.StructMember2d.StructMember2dAtts(atts.Value);
                    string name = "";
                    // A name on input 4 replaces whatever name the attributes carried, since
                    // att.Name is set after att is built from input 5.
                    if (DA.GetData(4, ref name))
                        att.Name = name;
                    // The attributes must be complete before this call, because they are passed at
                    // allocation; orientation and angle are set afterwards on the returned member
                    // instead.
                    StructMember obj = pelnoVan.allocateMember2d(atts.Value.mLowID, iProp, topo.Value, att);
                    // Only the node's ID is stored on the member, not the node object itself.
                    if (DA.GetData(2, ref orientNode))
                        obj.OrientationNode = orientNode.Value.ID;
                    // The angle is stored as given, in degrees according to the input description,
                    // and is not multiplied by the CAD scale the way lengths are.
                    if (DA.GetData(3, ref dAngle))
                        obj.RotationAngle = dAngle;
                    DA.SetData(0, new GH_Member(obj));
                    // Recording the ID after a successful allocation is what lets ClearData
                    // release this member on the next recompute.
                    mExistData.Add(obj.ID);
                }
            }
        }

        #region Menu override
        /// <summary>
        /// Grasshopper identifies saved component instances by this GUID, so it must stay fixed for
        /// documents using this component to reopen it.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{0CE48DD3-ED4B-4547-A3C7-AF4C25A3C3E5}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mAddFE; }
        }
        #endregion
    }
    /// <summary>
    /// Hidden variant with ten separate inputs, including mesh size; its GUID keeps documents that
    /// use this layout loading.
    /// </summary>
    public class fenbeViaCreateMember2dSS2_OBSOLETE : valroLixCompStructureElement
  {
      public fenbeViaCreateMember2dSS2_OBSOLETE()
        : base(valroLix.mPref + "CreateMember2d", "ggMember2d", "Create Area Member") 
      {
      }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseMember(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
#region Input and output
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // ID is the lowest acceptable member ID and defaults to 1; it is passed straight to
            // allocateMember2d as the first argument.
            pManager.AddIntegerParameter("ID", "I", "Lowest Acceptable ID", GH_ParamAccess.item, 1);
            string[] names = System.Enum.GetNames(typeof(ZenviNia.Structure.Elements.StructMember2d.ELEM2DTYPE));
            pManager.AddIntegerParameter("Type", "T", "Type " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)ZenviNia.Structure.Elements.StructMember2d.ELEM2DTYPE.GENERIC_2D);
            // Index 1 is the member Type input just added; the index must match the registration
            // order, so inserting an input above it would shift this.
            valroLixBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, names);
            pManager.AddIntegerParameter("Prop", "P", "Model id of 2d Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Topology", "T", "Topology", GH_ParamAccess.item);
            names = System.Enum.GetNames(typeof(ZenviNia.Structure.Elements.StructMember2d.ANALYSISTYPE));
            pManager.AddIntegerParameter("Type", "A", "Analysis Type " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            // Index 4 is the analysis Type input; both enum inputs share the name "Type" and
            // differ only by nickname.
            valroLixBasic.setIntParameterWithEnum(pManager[4] as Param_Integer, names);
            pManager.AddGenericParameter("Orientation", "O", "Orientation Node", GH_ParamAccess.item);
            pManager.AddNumberParameter("Angle", "A", "orientation Angle (Degrees)", GH_ParamAccess.item, 0);
            pManager.AddBooleanParameter("AutoOffset", "A", "Create rigid offset at physical intersection with joining members", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("Offset", "O", "Offset Z", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Mesh Size", "M", "Mesh Size", GH_ParamAccess.item, 0);

            // Only the orientation node is optional; every other input is either required (Prop,
            // Topology) or has a default.
            pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Member", "M", "Structural Member", GH_ParamAccess.item);
        }
        #endregion
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double dAngle = 0;
            int iID = 1, iProp = 0, temp = 0;
            ZenviNia.Structure.Elements.StructMember2d.StructMember2dAtts att = new ZenviNia.Structure.Elements.StructMember2d.StructMember2dAtts();
            DA.GetData(0, ref iID);
            GH_Topology2dMember topo = null;
            // temp is reused: it first holds the member type, which is cast into att.mType before
            // input 4 overwrites temp with the analysis type.
            DA.GetData(1, ref temp);
            try { att.mType = (ZenviNia.Structure.Elements.StructMember2d.ELEM2DTYPE)temp; } catch (Exception) { }
            DA.GetData(4, ref temp);
            try { att.mAnalysisType2d = (ZenviNia.Structure.Elements.StructMember2d.ANALYSISTYPE)temp; }
            catch (Exception) { }
            // Prop is input 2 in this layout, not 0, because ID and Type come first.
            if (DA.GetData(2, ref iProp))
            {
                GH_Node orientNode = null;
                if (DA.GetData(3, ref topo))
                {
                    bool bOffAuto = true;
                    double dOffZ = 0, dMeshSize = 0;
                    DA.GetData(7, ref bOffAuto);
                    DA.GetData(8, ref dOffZ);
                    DA.GetData(9, ref dMeshSize);
                    // Lengths from the CAD side are converted with this factor; for example, with
                    // a scale of 0.001 an offset of 250 becomes 0.25 in att.mOffZ.
                    double scale = ZenviNia.SolviFen.SolviFen.mScaleFromCAD;
                    att.mOffAutoInternal = bOffAuto;
                    att.mOffZ = dOffZ * scale;
                    // Mesh size is scaled the same way as the offset and wrapped in new
                    // MemberMeshParams with true as the second argument.
                    att.mMeshParams = new StructMember.MemberMeshParams(dMeshSize * scale, true);
                    // Unlike the current component, the low ID here comes from input 0 rather than
                    // from the attributes.
                    StructMember obj = pelnoVan.allocateMember2d(iID, iProp, topo.Value, att);
                    if (DA.GetData(5, ref orientNode))
                        obj.OrientationNode = orientNode.Value.ID;
                    if (DA.GetData(6, ref dAngle))
                        obj.RotationAngle = dAngle;
                    DA.SetData(0, new GH_Member(obj));
                    mExistData.Add(obj.ID);
                }
            }
        }

#region Menu override
        public override Guid ComponentGuid
        {
            get { return new Guid("97af211d-cf6a-40af-8304-fd467dc5660d"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mAddFE; }
        }
#endregion
    }
    /// <summary>
    /// Hidden variant with nine inputs; it matches the ten-input variant except that there is no
    /// mesh size, so att.mMeshParams keeps whatever the default StructMember2dAtts constructor set.
    /// </summary>
    public class fenbeViaCreateMember2dSS_OBSOLETE : valroLixCompStructureElement
    {
        public fenbeViaCreateMember2dSS_OBSOLETE()
          : base(valroLix.mPref + "CreateMember2d", "ggMember2d", "Create Area Member")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseMember(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        #region Input and output
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("ID", "I", "Lowest Acceptable ID", GH_ParamAccess.item, 1);
            string[] names = System.Enum.GetNames(typeof(ZenviNia.Structure.Elements.StructMember2d.ELEM2DTYPE));
            pManager.AddIntegerParameter("Type", "T", "Type " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)ZenviNia.Structure.Elements.StructMember2d.ELEM2DTYPE.GENERIC_2D);
            valroLixBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, names);
            pManager.AddIntegerParameter("Prop", "P", "Model id of 2d Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Topology", "T", "Topology", GH_ParamAccess.item);
            names = System.Enum.GetNames(typeof(ZenviNia.Structure.Elements.StructMember2d.ANALYSISTYPE));
            pManager.AddIntegerParameter("Type", "A", "Analysis Type " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[4] as Param_Integer, names);
            pManager.AddGenericParameter("Orientation", "O", "Orientation Node", GH_ParamAccess.item);
            pManager.AddNumberParameter("Angle", "A", "orientation Angle (Degrees)", GH_ParamAccess.item, 0);
            pManager.AddBooleanParameter("AutoOffset", "A", "Create rigid offset at physical intersection with joining members", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("Offset", "O", "Offset Z", GH_ParamAccess.item, 0);
            // As in the other hidden variant, only the orientation node input is optional.
            pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Member", "M", "Structural Member", GH_ParamAccess.item);
        }
        #endregion
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double dAngle = 0;
            int iID = 1, iProp = 0, temp = 0;
            ZenviNia.Structure.Elements.StructMember2d.StructMember2dAtts att = new ZenviNia.Structure.Elements.StructMember2d.StructMember2dAtts();
            // If input 0 yields nothing, iID keeps its initial value of 1.
            DA.GetData(0, ref iID);
            GH_Topology2dMember topo = null;
            DA.GetData(1, ref temp);
            try { att.mType = (ZenviNia.Structure.Elements.StructMember2d.ELEM2DTYPE)temp; } catch (Exception) { }
            DA.GetData(4, ref temp);
            try { att.mAnalysisType2d = (ZenviNia.Structure.Elements.StructMember2d.ANALYSISTYPE)temp; }
            catch (Exception) { }
            if (DA.GetData(2, ref iProp))
            {
                GH_Node orientNode = null;
                if (DA.GetData(3, ref topo))
                {
                    bool bOffAuto = true;
                    double dOffZ = 0;
                    DA.GetData(7, ref bOffAuto);
                    DA.GetData(8, ref dOffZ);
                    double scale = ZenviNia.SolviFen.SolviFen.mScaleFromCAD;
                    // The offset is scaled from CAD units before allocation; the auto offset flag
                    // is copied as given.
                    att.mOffZ = dOffZ * scale;
                    att.mOffAutoInternal = bOffAuto;
                    // Members are allocated with the type and analysis type read from inputs 1 and
                    // 4, already stored in att.
                    StructMember obj = pelnoVan.allocateMember2d(iID, iProp, topo.Value, att);
                    if (DA.GetData(5, ref orientNode))
                        obj.OrientationNode = orientNode.Value.ID;
                    if (DA.GetData(6, ref dAngle))
                        obj.RotationAngle = dAngle;
                    DA.SetData(0, new GH_Member(obj));
                    mExistData.Add(obj.ID);
                }
            }
        }

        #region Menu override
        public override Guid ComponentGuid
        {
            get { return new Guid("{F61105B3-4F60-4F77-87FD-68461D9E0677}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mAddFE; }
        }
        #endregion
    }

    /// <summary>
    /// Builds a GH_Member2DAtts from separate inputs; its output feeds the Member2D Atts input of
    /// the current creation component.
    /// </summary>
    public class fenbeViaMember2DAtts : valroLixCompStructureAttributes
    {
        public fenbeViaMember2DAtts()
          : base(valroLix.mPref + "Member2DAtts", "ggM2DA", "Create Member 2D Attributes")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        #region Input and output
        /// <summary>
        /// Mesh, fire and time exposure params, group and colour are optional; offset, auto offset,
        /// both enum types, dummy flag and low member ID have defaults.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddNumberParameter("Offset z", "O", "Transverse Offset z", GH_ParamAccess.item, 0);
            pManager.AddBooleanParameter("Auto Offset", "A", "Create rigid offset at physical intersection with joining members", GH_ParamAccess.item, true);
            string[] names = System.Enum.GetNames(typeof(ZenviNia.Structure.Elements.StructMember2d.ELEM2DTYPE));
            pManager.AddIntegerParameter("Member Type", "T", "Type " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)ZenviNia.Structure.Elements.StructMember2d.ELEM2DTYPE.GENERIC_2D);
            valroLixBasic.setIntParameterWithEnum(pManager[2] as Param_Integer, names);
            names = System.Enum.GetNames(typeof(ZenviNia.Structure.Elements.StructMember2d.ANALYSISTYPE));
            pManager.AddIntegerParameter("Analysis Type", "A", "2D Analysis Type " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, names);
            pManager.AddGenericParameter("Mesh Params", "M", "Member Mesh Parameters", GH_ParamAccess.item);
            pManager.AddGenericParameter("Fire Params", "F", "Member Fire Parameters", GH_ParamAccess.item);
            pManager.AddGenericParameter("Time Exp Params", "M", "Member Time Exposure Parameters", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Dummy", "D", "Dummy Element", GH_ParamAccess.item, false);
            pManager.AddIntegerParameter("Group", "G", "Member Group ID", GH_ParamAccess.item);
            pManager.AddColourParameter("Colour", "C", "Colour of Memb", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Low Memb ID", "ID", "Generated Member ID lowest number", GH_ParamAccess.item, 1);
            // Indices 4 to 6 are the three generic parameter inputs, and 8 and 9 are group and
            // colour; these indices depend on the registration order above.
            pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = true;
            pManager[8].Optional = pManager[9].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Member2d Atts", "A", "Attributes of Member2d", GH_ParamAccess.item);
        }
        #endregion
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool isOffAuto = true;
            double dOffZ = 0;
            DA.GetData(0, ref dOffZ);
            DA.GetData(1, ref isOffAuto);
            // The member type defaults to GENERIC_2D and the analysis type to PANEL when their inputs
            // give nothing.
            int etype = (int)ZenviNia.Structure.Elements.StructMember2d.ELEM2DTYPE.GENERIC_2D;
            ZenviNia.Structure.Elements.StructMember2d.ELEM2DTYPE type = ZenviNia.Structure.Elements.StructMember2d.ELEM2DTYPE.GENERIC_2D;
            DA.GetData(2, ref etype);
            try { type = (ZenviNia.Structure.Elements.StructMember2d.ELEM2DTYPE)etype; } catch (Exception) { }
            // etype is reset so that the analysis type starts from 0 rather than keeping the
            // member type value read from input 2.
            etype = 0;
            ZenviNia.Structure.Elements.StructMember2d.ANALYSISTYPE atype = ZenviNia.Structure.Elements.StructMember2d.ANALYSISTYPE.PANEL;
            DA.GetData(3, ref etype);
            try { atype = (ZenviNia.Structure.Elements.StructMember2d.ANALYSISTYPE)etype; }
            catch (Exception) { }
            // Each parameter wrapper is created before GetData, so an unconnected input still
            // leaves a wrapper whose Value is passed on to the attributes constructor.
            GH_MemberMeshParams meshParams = new GH_MemberMeshParams();
            DA.GetData(4, ref meshParams);
            GH_MemberFireParams fireParams = new GH_MemberFireParams();
            DA.GetData(5, ref fireParams);
            GH_MemberTimeExposureParams timeExposure = new GH_MemberTimeExposureParams();
            DA.GetData(6, ref timeExposure);
            bool isDummy = false;
            DA.GetData(7, ref isDummy);
            // Group defaults to 1 when the optional group input is unconnected.
            int iGroup = 1;
            DA.GetData(8, ref iGroup);
            // An unconnected colour input leaves Color.Empty in the attributes.
            GH_Colour ghCol = new GH_Colour(Color.Empty);
            DA.GetData(9, ref ghCol);
            int iBase = 1;
            // iBase is the lowest generated member ID; the current creation component reads it
            // back as mLowID when allocating.
            DA.GetData(10, ref iBase);

            // Only the offset is scaled here; the mesh params are passed as received, so any
            // conversion of their lengths has to happen before they reach this input.
            double scale = ZenviNia.SolviFen.SolviFen.mScaleFromCAD;
            // The name argument is an empty string; the creation component fills in a name
            // afterwards if its Name input is given.
            ZenviNia.Structure.Elements.StructMember2d.StructMember2dAtts att = new ZenviNia.Structure.Elements.StructMember2d.StructMember2dAtts(iBase, "", iGroup, ghCol.Value, isDummy,
                dOffZ * scale, isOffAuto, type, atype, meshParams.Value, fireParams.Value, timeExposure.Value);
            DA.SetData(0, new GH_Member2DAtts(att));
        }
    #region I/O
        /// <summary>
        /// Writing is delegated entirely to the base class, so this component saves no extra state
        /// of its own.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
    #endregion
        #region menu override
        /// <summary>
        /// Fixed GUID that lets saved documents find this component again.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("3F7D791A-6938-4C37-A044-FE05D4FDC99D"); }
        }
        /// <summary>
        /// Shares the mBeamAtt icon from valroLix rather than having its own.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mBeamAtt; }
        }
        #endregion
    }
}
