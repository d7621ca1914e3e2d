/*
 * Grasshopper components that each build one structural property from their inputs, register it
 * through a pelnoVan allocate call and output it wrapped in a goo type. Every successful solve
 * adds the new property's ID to the inherited mExistData list. On ClearData, the matching pelnoVan
 * release call is made for each recorded ID before the list is emptied, so properties from the
 * previous solution do not stay registered. The spacer, soap-stress and force-density components
 * derive their property from an existing section or 2D property, or from plain values. The 2D
 * property components build the property object themselves, scale its thickness by
 * SolviFen.mScaleFromCAD and accept the material either as a structural material or as text.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.GUI.Canvas;
using GH = Grasshopper;

using Rhino;
using Rhino.Geometry;
using Rhino.Display;

using ZenviNia.Structure;
using ZenviNia.SolviFen;

using st = ZenviNia.Structure;
using GG = ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Builds a spacer property from an ID, name, colour, axis, spacer type, length type, stiffness
    /// and leg-length ratio, and outputs it as a GH_StructProp.
    /// </summary>
    public class fenbeViaCreatePropSpacer : valroLixCompStructureAttributes
    {
        public fenbeViaCreatePropSpacer()
          : base(valroLix.mPref + "CreatePropSpacer", "ggPropSpacer", "Create Structural Spacer Property")
        { }
        /// <summary>
        /// The exposure combines the quarternary toolbar section with the obscure flag.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.quarternary | GH_Exposure.obscure;

        /// <summary>
        /// The IDs must be released before mExistData is cleared, because clearing first would lose
        /// them and leave the properties allocated. base.ClearData runs last, once this component's
        /// own bookkeeping is empty.
        /// </summary>
        public override void ClearData()
        {
            for (int a = 0; a < mExistData.Count; a++)
                pelnoVan.releaseSpacerProperty(mExistData[a]);
            mExistData.Clear();
            base.ClearData();
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The Property ID has no default and is not optional, so nothing is produced until an
            // ID arrives.
            pManager.AddIntegerParameter("Property ID", "I", "Property ID", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item);
            // Index 2 is the colour input, the only one marked optional here. A missing colour
            // becomes Color.Empty in SolveInstance.
            pManager[2].Optional = true;

            pManager.AddIntegerParameter("Axis", "A", "Axis", GH_ParamAccess.item, 0);
            // Setting persistent data gives the spacer type input a default value when nothing is
            // wired to it. The length type input below works the same way.
            ggParamSpacerType paramSpacerType = new ggParamSpacerType();
            paramSpacerType.SetPersistentData(new GH_SpacerType());
            pManager.AddParameter(paramSpacerType, "SpacerType", "T", "Spacer Type", GH_ParamAccess.item);
            ggParamSpacerLengthType paramSpacerLenghtType = new ggParamSpacerLengthType();
            paramSpacerLenghtType.SetPersistentData(new GH_SpacerTypeLength());
            pManager.AddParameter(paramSpacerLenghtType, "SpacerLengthType", "L", "Spacer Length Type", GH_ParamAccess.item);
            // Stiffness is neither optional nor defaulted, so it must be supplied. Ratio falls
            // back to 1 when unconnected.
            pManager.AddNumberParameter("Stiffness", "S", "Stiffness EA (Newtons)", GH_ParamAccess.item);
            pManager.AddNumberParameter("Ratio", "R", "Leg Length Ratio", GH_ParamAccess.item, 1);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("SpacerProp", "P", "Structural Property Spacer", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int aID = 0;
            int axis = 0;
            // Only the ID read gates the solve. The other reads ignore their return values, so a
            // failed read keeps the initial value set just below: an empty name, default spacer
            // types, zero stiffness and zero ratio.
            if (DA.GetData(0, ref aID))
            {
                string name = "";
                GH_Colour aColour = null;
                GH_SpacerType aSpacerType = new GH_SpacerType();
                GH_SpacerTypeLength aSpacerTypeLength = new GH_SpacerTypeLength();
                double stiffness = 0;
                double ratio = 0;
                DA.GetData(1, ref name); 
                // Color.Empty stands for no colour. aColour is unwrapped only after a successful
                // read, since it stays null otherwise.
                System.Drawing.Color aColor = System.Drawing.Color.Empty;
                if (DA.GetData(2, ref aColour))
                    aColor = aColour.Value;
                DA.GetData(3, ref axis);
                DA.GetData(4, ref aSpacerType);
                DA.GetData(5, ref aSpacerTypeLength);
                DA.GetData(6, ref stiffness);
                DA.GetData(7, ref ratio);
                // The allocator builds and registers the property itself. The ID recorded is the
                // one on the returned object, which ClearData later passes to
                // releaseSpacerProperty.
                StructObj prop = pelnoVan.allocateSpacerProp(aID, name, aColor, axis, aSpacerType.Value, aSpacerTypeLength.Value, stiffness, ratio);
                mExistData.Add(prop.ID);
                DA.SetData(0, new GH_StructProp(prop));
            }
        }
        /// <summary>
        /// Saved definitions find this component by this GUID, so it must stay unchanged.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{708ab965-39a2-428b-9eb4-668d16ea2b47}");
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.props;
    }

    /// <summary>
    /// Builds a one-dimensional soap stress property tied to an existing section property, with a
    /// single stress value in N.
    /// </summary>
    public class fenbeViaCreateSoapStress1D : valroLixCompStructureAttributes
  {
    public fenbeViaCreateSoapStress1D()
      : base(valroLix.mPref + "CreateSoapStress1D", "ggSS1", "Create Structural Soap Stress 1D")
    { }
        public override GH_Exposure Exposure => GH_Exposure.quarternary;

        public override void ClearData()
        {
            for (int a = 0; a < mExistData.Count; a++)
                pelnoVan.releaseSoapStress1Property(mExistData[a]);
            mExistData.Clear();
            base.ClearData();
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddGenericParameter("Section Property", "P", "Section Property", GH_ParamAccess.item);
      // Axis defaults to -1. Per the description, 0 means global and negative values mean local.
      pManager.AddIntegerParameter("Axis", "A", "Axis, 0 - Global, Negative - Local", GH_ParamAccess.item, -1);
      pManager.AddNumberParameter("Stress", "S", "Stress N", GH_ParamAccess.item);
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Structure Soap Stress 1D", "P", "Structure Soap Stress 1D", GH_ParamAccess.item);
    }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      GH_StructPropSec gh_sec = null;
      // The section is required, and the stress read below decides whether anything is created.
      // The axis read ignores its result and relies on the parameter default.
      if (DA.GetData(0, ref gh_sec))
      {
        GH_Integer axis = null;
        DA.GetData(1, ref axis);
        GH_Number stressXX = null;
                if (DA.GetData(2, ref stressXX))
                {
                    // The name is built from the section. For example, a section named Beam with
                    // ID 3 gives a property named "Soap Stress Beam" allocated against ID 3.
                    // Unlike the spacer, the result is wrapped as GH_StructObj.
                    StructObj prop = pelnoVan.allocateSoapStress1Prop(gh_sec.Value.ID, "Soap Stress " + gh_sec.Value.Name, axis.Value, stressXX.Value);
          mExistData.Add(prop.ID);
                    DA.SetData(0, new GH_StructObj(prop));
                }
      }
    }
        public override Guid ComponentGuid => new Guid("{0c4985e5-a83e-4558-9ef1-2f0c0bb33db1}");
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.props;
  }

  /// <summary>
  /// Builds a two-dimensional soap stress property from an existing 2D property and two membrane
  /// stresses in N/m along X and Y.
  /// </summary>
  public class fenbeViaCreateSoapStress2D : valroLixCompStructureAttributes
  {
    public fenbeViaCreateSoapStress2D()
      : base(valroLix.mPref + "CreateSoapStress2D", "ggSS2", "Create Structural Soap Stress 2D")
    { }
        public override GH_Exposure Exposure => GH_Exposure.quinary;

        public override void ClearData()
        {
            for (int a = 0; a < mExistData.Count; a++)
                pelnoVan.releaseSoapStress2Property(mExistData[a]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddGenericParameter("Property 2d Element", "P", "Property 2d Element", GH_ParamAccess.item);
      pManager.AddNumberParameter("Stress X", "X", "Stress X N/m", GH_ParamAccess.item);
      pManager.AddNumberParameter("Stress Y", "Y", "Stress Y N/m", GH_ParamAccess.item);
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Structure Soap Stress 1D", "P", "Structure Soap Stress 1D", GH_ParamAccess.item);
    }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      GH_Struct2dProp gh_sec = null;
      if (DA.GetData(0, ref gh_sec))
      {
        GH_Number stressXX = null;
        GH_Number stressYY = null;
        DA.GetData(1, ref stressXX);
                // Only the Stress Y read gates creation. The Stress X read result is not checked.
                if (DA.GetData(2, ref stressYY))
                {
                    // The naming follows the 1D component: "Soap Stress " plus the 2D property's
                    // name, keyed by that property's ID.
                    StructObj prop = pelnoVan.allocateSoapStress2Prop(gh_sec.Value.ID, "Soap Stress " + gh_sec.Value.Name, stressXX.Value, stressYY.Value);
          mExistData.Add(prop.ID);
                    DA.SetData(0, new GH_StructObj(prop));
                }
      }
    }
        public override Guid ComponentGuid => new Guid("{4a943672-7736-4e10-b1a6-9c33a949b87e}");
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.FEpoints;
  }
    /// <summary>
    /// Builds a one-dimensional force density property, in N/m, for an existing section property.
    /// </summary>
    public class fenbeViaCreateForceDensity1D : valroLixCompStructureAttributes
    {
        public fenbeViaCreateForceDensity1D()
          : base(valroLix.mPref + "CreateForceDensity1D", "ggFD1", "Create Structural ForceDensity1D")
        { }
        public override GH_Exposure Exposure => GH_Exposure.quarternary | GH_Exposure.obscure;

        public override void ClearData()
        {
            for (int a = 0; a < mExistData.Count; a++)
                pelnoVan.releaseForceDensity1D(mExistData[a]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Section Property", "P", "Section Property", GH_ParamAccess.item);
            pManager.AddNumberParameter("Force Density", "D", "Force Density N/m", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Property Section", "P", "Structural Property Section", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_StructPropSec gh_sec = null;
            if (DA.GetData(0, ref gh_sec))
            {
                GH_Number ghdensity = null;
                if (DA.GetData(1, ref ghdensity))
                {
                    // Unlike the soap stress allocators, allocateForceDensity1D takes the section
                    // name first and the ID second.
                    st.GSA.ForceDensity1D teprop = pelnoVan.allocateForceDensity1D(gh_sec.Value.Name, gh_sec.Value.ID, ghdensity.Value);
                    // The section's ID is what goes into mExistData, and that same ID is what
                    // ClearData passes to releaseForceDensity1D.
                    mExistData.Add(gh_sec.Value.ID);
                    DA.SetData(0, new GH_StructObj(teprop));
                }
            }
        }
        public override Guid ComponentGuid => new Guid("{c744e7e0-7eb9-4ae5-9ba9-5dd7d1361db6}");
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.props;
    }

    /// <summary>
    /// Builds a 2D load panel property from a name, a lowest acceptable ID, a colour, an area
    /// support pattern and an edge number. It is released through the same release2dProp call as
    /// the other 2D properties.
    /// </summary>
    public class fenbeViaCreateProp2dLoadPanel : valroLixCompStructureAttributes
    {
        public fenbeViaCreateProp2dLoadPanel()
          : base(valroLix.mPref + "Create 2d Load Panel Prop", "ggLP2d", "Create 2d Load Panel Prop")
        { }

        public override GH_Exposure Exposure => GH_Exposure.quinary;

        public override void ClearData()
        {
            for (int a = 0; a < mExistData.Count; a++)
                pelnoVan.release2dProp(mExistData[a]);
            mExistData.Clear();
            base.ClearData();
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of 2D Property", GH_ParamAccess.item);
            // ID defaults to 1. Per its description, it is the lowest acceptable ID, not
            // necessarily the final one.
            pManager.AddIntegerParameter("ID", "I", "Lowest Acceptable ID", GH_ParamAccess.item, 1);
            pManager.AddColourParameter("Colour", "C", "Colour", GH_ParamAccess.item);
            pManager.HideParameter(2);
            // The pattern parameter is added with its own names and a persistent default, so the
            // read at index 3 succeeds even when nothing is wired in.
            ggAreaSupportPattern paramPattern = new ggAreaSupportPattern();
            paramPattern.SetPersistentData(new GH_AreaSupportPattern());
            pManager.AddParameter(paramPattern);
            pManager.AddIntegerParameter("Edge", "E", "Edge", GH_ParamAccess.item, 1);
            pManager.HideParameter(3);
            // Only the colour is optional. Edge defaults to 1 and the pattern has persistent data.
            pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Finite Element Property", "P", "Structure Finite Element Property", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_String aName = null;
            if (DA.GetData(0, ref aName))
            {
                // subID starts at 1, so a failed Edge read leaves edge 1.
                GH_Integer aID = new GH_Integer(1);
                GH_Integer subID = new GH_Integer(1);
                if (DA.GetData(1, ref aID))
                {
                    // The colour starts as Color.Empty, so a missing optional colour still
                    // produces a valid GH_Colour.
                    GH_Colour aColour = new GH_Colour(System.Drawing.Color.Empty);
                    DA.GetData(2, ref aColour);
                    GH_AreaSupportPattern area = null;
                    if (DA.GetData(3, ref area))
                    {
                        DA.GetData(4, ref subID);
                        // Here the property is constructed before allocate2dProp receives it. Its
                        // ID is read only after allocate2dProp has run, and that ID is the one
                        // recorded.
                        st.Props.Struct2dPropLoad selfProp = new st.Props.Struct2dPropLoad(aID.Value, aName.Value, aColour.Value, area.Value, subID.Value);
                        pelnoVan.allocate2dProp(selfProp);
                        mExistData.Add(selfProp.ID);
                        GH_Struct2dProp result = new GH_Struct2dProp(selfProp);
                        DA.SetData(0, result);
                    }
                }
            }
        }
        public override Guid ComponentGuid => new Guid("{343148B9-5C19-4e0c-9D5E-1B829EC2D028}");
        protected override System.Drawing.Bitmap Icon => valroLix.mAddFE;
    }
  /// <summary>
  /// Builds a 2D finite element property from a name and a thickness, plus an optional profile
  /// definition, material, concrete design property, surface offset and a parameters object.
  /// </summary>
  public class fenbeViaCreateProp2d : valroLixCompStructureAttributes
  {
    public fenbeViaCreateProp2d()
      : base(valroLix.mPref + "Create2DProp", "ggP2d", "Create 2d Finite Element Prop")
    { }

        public override GH_Exposure Exposure => GH_Exposure.quinary;

        public override void ClearData()
        {
            for (int a = 0; a < mExistData.Count; a++)
                pelnoVan.release2dProp(mExistData[a]);
            mExistData.Clear();
            base.ClearData();
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of 2D Property", GH_ParamAccess.item);
            pManager.AddNumberParameter("Thickness", "t", "Thickness of 2D Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Profile Definition", "P", "Optional Profile Definition which allow for a 2D decking slab profile", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Optional Material, defaults to Steel", GH_ParamAccess.item);
            pManager.AddGenericParameter("Design Prop", "D", "Optional Concrete Design Property to assign to Section", GH_ParamAccess.item);
      // The same array of GSA2DPROPOFFSET names feeds both the description summary and the integer
      // parameter setup, so the two stay in step with the enum.
      string[] enumNames = Enum.GetNames(typeof(st.GSA.GSA2DPROPOFFSET));
            pManager.AddIntegerParameter("Offset", "O", "2D Property Surface Reference: " + valroLixBasic.summarizeEnum(enumNames), GH_ParamAccess.item, 0);
            // The cast relies on index 5 being the Offset integer parameter just added. Inserting
            // an input before it would shift this index and the ones used in SolveInstance.
            valroLixBasic.setIntParameterWithEnum((Grasshopper.Kernel.Parameters.Param_Integer)pManager[5], enumNames);
            // The Parameters input reuses the nickname P, which Profile Definition also uses.
            // Inputs are read by index, so this does not affect data access.
            pManager.AddGenericParameter("Parameters", "P", "2d Property Parameters", GH_ParamAccess.item);
            pManager.HideParameter(5);
            // Profile, material, design property and parameters are optional. Offset defaults to
            // 0, while name and thickness remain required.
            pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[6].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("2D Prop", "P", "2D Property", GH_ParamAccess.item);
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      GH_String aName = null;
      if (DA.GetData(0, ref aName))
      {
        GH_Number aThickness = null;
        // Both name and thickness must be read, otherwise the solve produces no output.
        if (DA.GetData(1, ref aThickness))
        {
          IGH_Goo gh_goo = null;
          StructMaterial material = null;
                    st.GSA.GSA2DProfileDefinition profileDefinition = null;
                    GH_2DProfileDefinition ghProfileDefinition = null;
                    // The profile definition stays null when the optional input is empty.
                    if (DA.GetData(2, ref ghProfileDefinition))
                        profileDefinition = ghProfileDefinition.Value;
                    // A GH_StructMaterial is used as is. Anything else that casts to text becomes
                    // a new StructMaterial with ID 0 and that name. Any other input raises an
                    // error and ends the solve without output. With no material connected,
                    // material stays null.
                    if (DA.GetData(3, ref gh_goo))
                    {
                        string matName = "";
                        GH_StructMaterial ghMat = gh_goo as GH_StructMaterial;
                        if (ghMat != null)
                            material = ghMat.Value;
                        else if (!gh_goo.CastTo(out matName))
                        {
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Material");
                            return;
                        }
                        else
              material = new StructMaterial(0, matName);
                    }
                    // concPropID stays 0 when no concrete design property is connected.
                    int concPropID = 0;
          GH_ConcreteSlabProp concPropGh = null;
                    if (DA.GetData(4, ref concPropGh))
                        concPropID = concPropGh.Value.ID;

                    // Starting from a fresh Parameters object keeps ghParams.Value non-null when
                    // the optional Parameters input is empty.
                    GH_Struct2dPropParams ghParams = new GH_Struct2dPropParams(new st.Props.Struct2DProp.Parameters());
                    DA.GetData(6, ref ghParams);
                    int offset = 0;
          // The offset always overwrites the property's mSurfaceReference, whatever the connected
          // parameters hold; the parameters themselves, which other components may share, stay as
          // they are.
          DA.GetData(5, ref offset);
                    // The property is created with ID 0, and the thickness is multiplied by
                    // mScaleFromCAD before it is stored. The initializer then sets the profile,
                    // the design property ID and the surface reference cast from the offset
                    // integer.
                    st.Props.Struct2DProp prop = new st.Props.Struct2DProp(0, aName.Value, aThickness.Value * SolviFen.SolviFen.mScaleFromCAD, material, ghParams.Value)
                    {
            m2DProfileDefinition = profileDefinition, 
            mDesignProp = concPropID,
            mSurfaceReference = (st.GSA.GSA2DPROPOFFSET)offset
          };
          // The ID recorded for ClearData is read from prop after allocation.
          pelnoVan.allocate2dProp(prop);
          mExistData.Add(prop.ID);
          GH_Struct2dProp pp = new GH_Struct2dProp(prop);
          DA.SetData(0, pp);

        }
      }
    }
        public override Guid ComponentGuid => new Guid("{02312318-7E0B-4966-849D-092FED8F02FC}");
        protected override System.Drawing.Bitmap Icon => valroLix.mAddFE;
    }

    /// <summary>
    /// This class is hidden from the toolbar but keeps its own GUID, so existing definitions that
    /// use it still load. It shares its names with fenbeViaCreateProp2d but has no design property
    /// input.
    /// </summary>
    public class fenbeViaCreateProp2dSS5_OBSOLETE : valroLixCompStructureAttributes
    {
        /// <summary>
        /// Same name, nickname and description as the newer component. Only its GUID and input list
        /// tell them apart.
        /// </summary>
        public fenbeViaCreateProp2dSS5_OBSOLETE()
          : base(valroLix.mPref + "Create2DProp", "ggP2d", "Create 2d Finite Element Prop")
        { }
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar, yet it still loads from existing
        /// definitions.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;

        public override void ClearData()
        {
            for (int a = 0; a < mExistData.Count; a++)
                pelnoVan.release2dProp(mExistData[a]);
            mExistData.Clear();
            base.ClearData();
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of 2D Property", GH_ParamAccess.item);
            pManager.AddNumberParameter("Thickness", "t", "Thickness of 2D Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Profile Definition", "P", "Optional Profile Definition which allow for a 2D decking slab profile", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Optional Material, defaults to Steel", GH_ParamAccess.item);
            string[] enumNames = Enum.GetNames(typeof(st.GSA.GSA2DPROPOFFSET));
            pManager.AddIntegerParameter("Offset", "O", "2D Property Surface Reference: " + valroLixBasic.summarizeEnum(enumNames), GH_ParamAccess.item, 0);
            // With no design property input, Offset sits at index 4 here instead of 5. Parameters
            // moves to 5 as well, and SolveInstance reads them at those indices.
            valroLixBasic.setIntParameterWithEnum((Grasshopper.Kernel.Parameters.Param_Integer)pManager[4], enumNames);
            pManager.AddGenericParameter("Parameters", "P", "2d Property Parameters", GH_ParamAccess.item);
            pManager.HideParameter(4);
            // The optional inputs here are the profile, the material and the parameters, which are
            // indices 2, 3 and 5.
            pManager[2].Optional = pManager[3].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("2D Prop", "P", "2D Property", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_String aName = null;
            if (DA.GetData(0, ref aName))
            {
                GH_Number aThickness = null;
                if (DA.GetData(1, ref aThickness))
                {
                    IGH_Goo gh_goo = null;
                    StructMaterial material = null;
                    st.GSA.GSA2DProfileDefinition profileDefinition = null;
                    GH_2DProfileDefinition ghProfileDefinition = null;
                    if (DA.GetData(2, ref ghProfileDefinition))
                        profileDefinition = ghProfileDefinition.Value;
                    // The material handling matches the newer component: a structural material is
                    // used directly, text becomes a named material with ID 0, and anything else
                    // stops with an error.
                    if (DA.GetData(3, ref gh_goo))
                    {
                        string matName = "";
                        GH_StructMaterial ghMat = gh_goo as GH_StructMaterial;
                        if (ghMat != null)
                            material = ghMat.Value;
                        else if (!gh_goo.CastTo(out matName))
                        {
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Material");
                            return;
                        }
                        else
                            material = new StructMaterial(0, matName);
                    }

                    // A default Parameters object is supplied, so the property constructor always
                    // receives a non-null parameters value.
                    GH_Struct2dPropParams ghParams = new GH_Struct2dPropParams(new st.Props.Struct2DProp.Parameters());
                    DA.GetData(5, ref ghParams);
                    int offset = 0;
                    // As in the newer component, this offset overrides the property's
                    // mSurfaceReference and leaves the parameters object as it is.
                    DA.GetData(4, ref offset);
                    // No mDesignProp is assigned, so the property keeps whatever the constructor
                    // gives it.
                    st.Props.Struct2DProp prop = new st.Props.Struct2DProp(0, aName.Value, aThickness.Value * SolviFen.SolviFen.mScaleFromCAD, material, ghParams.Value)
                    {
                        m2DProfileDefinition = profileDefinition,
                        mSurfaceReference = (st.GSA.GSA2DPROPOFFSET)offset
                    };
                    // The property is registered before its ID is recorded, so that ClearData can
                    // release it through release2dProp.
                    pelnoVan.allocate2dProp(prop);
                    mExistData.Add(prop.ID);
                    GH_Struct2dProp pp = new GH_Struct2dProp(prop);
                    DA.SetData(0, pp);

                }
            }
        }
        /// <summary>
        /// This GUID differs from fenbeViaCreateProp2d's. Changing it would break definitions saved
        /// with this component.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{7802CDD8-0A7C-45C3-BEAE-801750316FA4}");
        protected override System.Drawing.Bitmap Icon => valroLix.mAddFE;
    }
}
