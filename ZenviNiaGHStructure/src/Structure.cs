/*
 * Defines Grasshopper components that build spring properties for a structural model: a general
 * translational/rotational spring, a lock-up spring, axial springs chosen by link type or by a
 * compression flag, and a matrix spring, plus a component that builds the spring matrix the matrix
 * spring consumes. Each SolveInstance reads its inputs by index, in the order RegisterInputParams
 * added them. It asks pelnoVan to allocate the object, records the returned ID in the inherited
 * mExistData list and outputs the object wrapped in a GH_StructPropSpring or
 * GH_StructSpringMatrix. ClearData walks mExistData and hands every recorded ID back to pelnoVan
 * before emptying the list, so allocation and release stay paired across solves. Two axial classes
 * share a name and nickname; Grasshopper tells components apart by ComponentGuid, which must stay
 * fixed for saved definitions to reload.
 */
using System;



using Grasshopper.Kernel;
using Rhino.Geometry;

using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using Grasshopper;
using Grasshopper.Kernel.Types;


namespace ZenviNia.GH.Structure
{
    /// <summary>Grasshopper component to create a translational/rotational spring property</summary>
    public class fenbeViaCreatePropSpring_OBSOLETE : valroLixCompStructureAttributes
    {
        /// <summary>Public constructor</summary>
        public fenbeViaCreatePropSpring_OBSOLETE()
          : base(valroLix.mPref + "CreatePropSpring", "ggPropSpring", "Create Structural Translational/Rotational Spring Property") { }
        /// <summary>Component exposure</summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        /// <summary>Registers all the input parameters for this component.</summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // SolveInstance reads inputs by position, so the order of these Add calls fixes
            // indices 0 to 8; inserting or moving one means shifting every later GetData index.
            // The default ID of 1 gives the ID input a value even when nothing is wired to it.
            pManager.AddIntegerParameter("Property ID", "I", "Property ID", GH_ParamAccess.item, 1);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item);
            // Index 2 is the Color input just added; making it optional lets the component solve
            // with no colour, in which case SolveInstance passes Color.Empty.
            pManager[2].Optional = true;
            pManager.AddIntegerParameter("Axis", "A", "Axis", GH_ParamAccess.item, 0);
            // The flag defaults to true and is passed straight to allocateSpringProp together with
            // the three stiffness values, selecting whether they are read as translational or
            // rotational stiffness.
            pManager.AddBooleanParameter("Translational", "T", "Translational spring, Rotational if false", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("X", "X", "X Stiffness (Newton / metre or Newton / radian)", GH_ParamAccess.item);
            pManager.AddNumberParameter("Y", "Y", "Y Stiffness (Newton / metre or Newton / radian)", GH_ParamAccess.item);
            pManager.AddNumberParameter("Z", "Z", "Z Stiffness (Newton / metre or Newton / radian)", GH_ParamAccess.item);
            pManager.AddNumberParameter("Damping", "D", "Damping Ratio", GH_ParamAccess.item, 0);
        }

        /// <summary>Registers all the output parameters for this component.</summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            
            // Single output, filled only when SolveInstance gets past its ID check.
            pManager.AddGenericParameter("SpringProp", "P", "Structural Spring Property", GH_ParamAccess.item);
        }

        /// <summary>SolveInstance</summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Nothing is allocated or output unless the ID input yields a value; every other input
            // is read only after that check.
            int iID = 0;
            if (DA.GetData(0, ref iID))
            {
                // Unlike the axial components, an empty name is not replaced by a default here; it
                // goes to allocateSpringProp as read.
                string name = "";
                DA.GetData(1, ref name);
                GH_Colour gclr = null;
                // Color.Empty means no colour was chosen and is replaced only when the optional
                // Color input delivers a GH_Colour.
                System.Drawing.Color clr = System.Drawing.Color.Empty;
                if (DA.GetData(2, ref gclr))
                    clr = gclr.Value;
                int axis = 0;
                DA.GetData(3, ref axis);
                bool bTrans = true;
                DA.GetData(4, ref bTrans);
                // Slots 0 to 2 take X, Y and Z in that order; each starts at 0, so an input whose
                // GetData fails contributes zero stiffness.
                double[] dStiff = new double[4] { 0, 0, 0, 0 };
                DA.GetData(5, ref dStiff[0]);
                DA.GetData(6, ref dStiff[1]);
                DA.GetData(7, ref dStiff[2]);
                double dDamp = 0;
                DA.GetData(8, ref dDamp);
                // This overload takes the translational flag and three stiffness values, e.g.
                // T=true, X=1000, Y=0, Z=500, D=0.02 gives a translational spring with those three
                // stiffnesses and a damping ratio of 0.02.
                StructObj prop = pelnoVan.allocateSpringProp(iID, name, clr, axis, bTrans, dStiff[0], dStiff[1], dStiff[2], dDamp);
                // The ID is kept so ClearData can hand this property back to pelnoVan; without it
                // the property would be left out of the release loop.
                this.mExistData.Add(prop.ID);
                // Wrapping in GH_StructPropSpring is what lets downstream components receive the
                // StructObj as a spring property.
                DA.SetData(0, new GH_StructPropSpring(prop));
            }
        }

        /// <summary>Called when component is removed, SolveInstance will not be called again until next solve</summary>
        public override void ClearData()
        {
            // Every ID recorded by SolveInstance since the last clear is released through
            // releaseSpringProperty before the list is emptied.
            for (int i = 0; i < this.mExistData.Count; i++)
                pelnoVan.releaseSpringProperty(mExistData[i]);
            // Emptying the list after releasing keeps a second ClearData call from releasing the
            // same IDs again.
            this.mExistData.Clear();
            // The inherited clearing runs only after the allocations have been handed back.
            base.ClearData();
        }
        /// <summary>Component unique identifier</summary>
        public override Guid ComponentGuid { get { return new Guid("{4498A343-621C-421E-AC2A-471040F51A88}"); } }
        /// <summary>Icon</summary>
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.NodeSupport; } }
    }

    /// <summary>Grasshopper component to create a lock up spring property</summary>
    public class fenbeViaCreatePropLockUp : valroLixCompStructureAttributes
    {
        /// <summary>Public constructor</summary>
        public fenbeViaCreatePropLockUp()
          : base(valroLix.mPref + "CreatePropSpringLockUp", "ggPSLU", "Create Structural Lock Up Spring Property") { }
        /// <summary>Component exposure</summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary | GH_Exposure.obscure; } }


        /// <summary>Called when component is removed, SolveInstance will not be called again until next solve</summary>
        public override void ClearData()
        {
            // Same release pattern as the other property components: each recorded ID goes back
            // through releaseSpringProperty, then the list is cleared and the base clear runs.
            for (int i = 0; i < this.mExistData.Count; i++)
                pelnoVan.releaseSpringProperty(mExistData[i]);
            this.mExistData.Clear();
            base.ClearData();
        }
        /// <summary>Registers all the input parameters for this component.</summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Indices 0 to 7 follow this order; Stiffness (4) comes before the two lockup lengths
            // (5 and 6), while allocateSpringProp receives the lengths first.
            pManager.AddIntegerParameter("Property ID", "I", "Property ID", GH_ParamAccess.item,1);
            // Only this component marks the ID input optional, and its SolveInstance does not
            // depend on the ID read succeeding.
            pManager[0].Optional = true;
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Axis", "A", "Axis", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Stiffness", "S", "Stiffness (Newton / metre)", GH_ParamAccess.item);
            // Both lockup lengths are entered in model units and multiplied by a scale in
            // SolveInstance; stiffness and damping are not scaled.
            pManager.AddNumberParameter("Lockup Pos", "P", "Lockup Positive Length in Rhino Units", GH_ParamAccess.item);
            pManager.AddNumberParameter("Lockup Neg", "N", "Lockup Negative Length in Rhino Units", GH_ParamAccess.item);
            pManager.AddNumberParameter("Damping", "D", "Damping Ratio", GH_ParamAccess.item, 0);
            // Set after all inputs are added, so these indices refer to Color (2) and Axis (3).
            pManager[2].Optional = pManager[3].Optional = true;
        }

        /// <summary>Registers all the output parameters for this component.</summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("SpringProp", "P", "Structural Spring Property", GH_ParamAccess.item);
        }

        /// <summary>SolveInstance</summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // iID starts at 1 on every solve and the result of GetData(0) is ignored, so a
            // property is always allocated, with ID 1 when the ID input gives nothing.
            int iID = 1;
            // pos and neg stay 0 when their inputs deliver nothing, giving zero lockup lengths.
            double pos = 0, neg = 0;
            DA.GetData(0, ref iID);
            string name = "";
            DA.GetData(1, ref name);
            if (string.IsNullOrEmpty(name))
                name = "AxialSpring Property " + iID.ToString();
            GH_Colour gclr = null;
            System.Drawing.Color clr = System.Drawing.Color.Empty;
            if (DA.GetData(2, ref gclr))
                    clr = gclr.Value;
                int axis = 0;
                DA.GetData(3, ref axis);
            // Stiffness is documented in N/m and reaches allocateSpringProp without scaling.
            double stiff = 0;
                DA.GetData(4, ref stiff);
                DA.GetData(5, ref pos);
                DA.GetData(6, ref neg);
                
                double dDamp = 0;
                DA.GetData(7, ref dDamp);
                // Each lockup length is multiplied by mScaleFromCAD, read on every solve; e.g.
                // with a scale of 0.001, lockups of 20 and 5 would be passed as 0.02 and 0.005.
                double scale = SolviFen.SolviFen.mScaleFromCAD;
                // This overload is picked by its argument list: axis, positive length, negative
                // length, stiffness, damping, in that order, which differs from the input order.
                StructObj prop = pelnoVan.allocateSpringProp(iID, name, clr, axis, pos*scale, neg*scale, stiff, dDamp);
                // Recording the ID pairs this allocation with a release in ClearData.
                this.mExistData.Add(prop.ID);
                DA.SetData(0, new GH_StructPropSpring(prop));
        }


                /// <summary>Component unique identifier</summary>
        public override Guid ComponentGuid { get { return new Guid("{C77C9F05-80A9-4A87-8DBB-C90099887366}"); } }
        /// <summary>Icon</summary>
        protected override System.Drawing.Bitmap  Icon { get { return ZenviNia.Properties.Resources.NodeSupport; } }
    }

    /// <summary>Grasshopper component to create an axial spring property</summary>
    public class fenbeViaCreatePropAxialSpring : valroLixCompStructureAttributes
    {
        /// <summary>Public constructor</summary>
        public fenbeViaCreatePropAxialSpring()
          : base(valroLix.mPref + "CreatePropSpringAxial", "ggPAS", "Create Structural Compression/Tension Spring Property") { }
        /// <summary>Component exposure</summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary | GH_Exposure.obscure; } }


        /// <summary>Called when component is removed, SolveInstance will not be called again until next solve</summary>
        public override void ClearData()
        {
            // Releases every property ID this component has recorded, then clears the list and
            // runs the base clear.
            for (int i = 0; i < this.mExistData.Count; i++)
                pelnoVan.releaseSpringProperty(mExistData[i]);
            this.mExistData.Clear();
            base.ClearData();
        }
        /// <summary>Registers all the input parameters for this component.</summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Inputs 0 to 6 are added in this order, and the GetData indices in SolveInstance
            // depend on it.
            pManager.AddIntegerParameter("Property ID", "I", "Property ID", GH_ParamAccess.item, 1);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Axis", "A", "Axis", GH_ParamAccess.item, 0);
            // Placed before Link Type is added, so these indices still refer to Color and Axis.
            pManager[2].Optional = pManager[3].Optional = true;
            // The AXIALTYPE member names supply both the description text and the value list of
            // the Link Type input, so both follow the enum's members.
            string[] methods = System.Enum.GetNames(typeof(StructPropSpring.AXIALTYPE));
            pManager.AddIntegerParameter("Link Type", "T", "Link Type: " + valroLixBasic.summarizeEnum(methods), GH_ParamAccess.item, 0);
            // pManager[4] is the Link Type parameter added just above; AddIntegerParameter creates
            // a Param_Integer, which this cast expects.
            valroLixBasic.setIntParameterWithEnum(pManager[4] as Grasshopper.Kernel.Parameters.Param_Integer, methods);
            pManager.AddNumberParameter("Stiffness", "S", "Stiffness (Newton / metre)", GH_ParamAccess.item);
            pManager.AddNumberParameter("Damping", "D", "Damping Ratio", GH_ParamAccess.item, 0);
        }

        /// <summary>Registers all the output parameters for this component.</summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("SpringProp", "P", "Structural Spring Property", GH_ParamAccess.item);
        }

        /// <summary>SolveInstance</summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // iType stays 0 when the Link Type input gives nothing, so the type passed on is the
            // AXIALTYPE value 0.
            int iID = 0;
            int iType = 0;
            if (DA.GetData(0, ref iID))
            {
                string name = "";
                DA.GetData(1, ref name);
                if (string.IsNullOrEmpty(name))
                    name = "AxialSpring Property " + iID.ToString();
                GH_Colour gclr = null;
                System.Drawing.Color clr = System.Drawing.Color.Empty;
                if (DA.GetData(2, ref gclr))
                    clr = gclr.Value;
                int axis = 0;
                DA.GetData(3, ref axis);
                StructPropSpring.AXIALTYPE type = 0;
                // In C# an int-to-enum cast performs no range check, so an integer with no
                // matching AXIALTYPE member is passed on as that raw value.
                if (DA.GetData(4, ref iType))
                    try
                    {
                        type = (StructPropSpring.AXIALTYPE)iType;
                    }
                    catch { }
                double stiff = 0;
                DA.GetData(5, ref stiff);
                double dDamp = 0;
                DA.GetData(6, ref dDamp);
                // This overload takes an AXIALTYPE and a single stiffness, e.g. Link Type 0,
                // S=2000, D=0.05 gives a spring of the value-0 type with stiffness 2000 and
                // damping ratio 0.05.
                StructObj prop = pelnoVan.allocateSpringProp(iID, name, clr, axis, type, stiff, dDamp);
                // The ID is recorded for release in ClearData.
                this.mExistData.Add(prop.ID);
                DA.SetData(0, new GH_StructPropSpring(prop));
            }
        }


        /// <summary>Component unique identifier</summary>
        public override Guid ComponentGuid { get { return new Guid("{81AA0D16-3E56-4ACA-81C1-97FDCF0BF065}"); } }
        /// <summary>Icon</summary>
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.NodeSupport; } }
    }

    /// <summary>Grasshopper component to create a compression/tension spring property</summary>
    public class fenbeViaCreatePropAxialSpring_OBSOLETE : valroLixCompStructureAttributes
    {
        /// <summary>Public constructor</summary>
        public fenbeViaCreatePropAxialSpring_OBSOLETE()
          : base(valroLix.mPref + "CreatePropSpringAxial", "ggPAS", "Create Structural Compression/Tension Spring Property") { }
        /// <summary>Component exposure</summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary | GH_Exposure.obscure; } }


        /// <summary>Called when component is removed, SolveInstance will not be called again until next solve</summary>
        public override void ClearData()
        {
            // Releases every property ID this component has recorded, then clears the list and
            // runs the base clear.
            for (int i = 0; i < this.mExistData.Count; i++)
                pelnoVan.releaseSpringProperty(mExistData[i]);
            this.mExistData.Clear();
            base.ClearData();
        }
        /// <summary>Registers all the input parameters for this component.</summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Same inputs as the Link Type component except index 4, which is a boolean here, so
            // the remaining GetData indices line up between the two.
            pManager.AddIntegerParameter("Property ID", "I", "Property ID", GH_ParamAccess.item, 1);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Axis", "A", "Axis", GH_ParamAccess.item, 0);
            pManager[2].Optional = pManager[3].Optional = true;
            // This component takes a boolean instead of the enum. True maps to COMPRESSION and false
            // maps to TENSION.
            pManager.AddBooleanParameter("Compression", "C", "Compression spring, Tension if false", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("Stiffness", "S", "Stiffness (Newton / metre)", GH_ParamAccess.item);
            pManager.AddNumberParameter("Damping", "D", "Damping Ratio", GH_ParamAccess.item, 0);
        }

        /// <summary>Registers all the output parameters for this component.</summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("SpringProp", "P", "Structural Spring Property", GH_ParamAccess.item);
        }

        /// <summary>SolveInstance</summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int iID = 0;
            if (DA.GetData(0, ref iID))
            {
                string name = "";
                DA.GetData(1, ref name);
                // Empty names fall back to the ID-based default, as in the other axial components.
                if(string.IsNullOrEmpty(name))
                    name = "AxialSpring Property " + iID.ToString();
                GH_Colour gclr = null;
                System.Drawing.Color clr = System.Drawing.Color.Empty;
                if (DA.GetData(2, ref gclr))
                    clr = gclr.Value;
                // Compression stays true when input 4 gives nothing, matching the input's default.
                bool bCompression = true;
                int axis = 0;
                DA.GetData(3, ref axis);
                DA.GetData(4, ref bCompression);
                double stiff = 0;
                DA.GetData(5, ref stiff);
                double dDamp = 0;
                DA.GetData(6, ref dDamp);
                // Only COMPRESSION and TENSION can come from this component. Other AXIALTYPE values need
                // the Link Type component.
                StructObj prop = pelnoVan.allocateSpringProp(iID, name, clr, axis, (bCompression ? StructPropSpring.AXIALTYPE.COMPRESSION : StructPropSpring.AXIALTYPE.TENSION), stiff, dDamp);
                // The ID is recorded for release in ClearData.
                this.mExistData.Add(prop.ID);
                DA.SetData(0, new GH_StructPropSpring(prop));
            }
        }


        /// <summary>Component unique identifier</summary>
        public override Guid ComponentGuid { get { return new Guid("{3E3C921A-A6A7-4849-BE8E-C1E2B73A9759}"); } }
        /// <summary>Icon</summary>
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.NodeSupport; } }
    }





    /// <summary>Grasshopper component to create a compression/tension spring property</summary>
    public class fenbeViaCreatePropAxialSpringSS_OBSOLETE : valroLixCompStructureAttributes
    {
        /// <summary>Public constructor</summary>
        public fenbeViaCreatePropAxialSpringSS_OBSOLETE()
          : base(valroLix.mPref + "CreatePropAxialSpring", "ggPropAxialSpring", "Create Structural Compression/Tension Spring Property") { }
        /// <summary>Component exposure</summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }


        /// <summary>Called when component is removed, SolveInstance will not be called again until next solve</summary>
        public override void ClearData()
        {
            // Releases every property ID this component has recorded, then clears the list and
            // runs the base clear.
            for (int i = 0; i < this.mExistData.Count; i++)
                pelnoVan.releaseSpringProperty(mExistData[i]);
            this.mExistData.Clear();
            base.ClearData();
        }
        /// <summary>Registers all the input parameters for this component.</summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // This component has no Axis input, so Compression, Stiffness and Damping sit at
            // indices 3, 4 and 5, one lower than in the components that have an Axis input.
            pManager.AddIntegerParameter("Property ID", "I", "Property ID", GH_ParamAccess.item, 1);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item);
            // Only Color is optional here.
            pManager[2].Optional = true;
            pManager.AddBooleanParameter("Compression", "C", "Compression spring, Tension if false", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("Stiffness", "S", "Stiffness (Newton / metre)", GH_ParamAccess.item);
            pManager.AddNumberParameter("Damping", "D", "Damping Ratio", GH_ParamAccess.item, 0);
        }

        /// <summary>Registers all the output parameters for this component.</summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("SpringProp", "P", "Structural Spring Property", GH_ParamAccess.item);
        }

        /// <summary>SolveInstance</summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // As in the other axial components, nothing is allocated unless the ID input gives a
            // value.
            int iID = 0;
            if (DA.GetData(0, ref iID))
            {
                string name = "";
                DA.GetData(1, ref name);
                if (string.IsNullOrEmpty(name))
                    name = "AxialSpring Property " + iID.ToString();
                GH_Colour gclr = null;
                System.Drawing.Color clr = System.Drawing.Color.Empty;
                if (DA.GetData(2, ref gclr))
                    clr = gclr.Value;
                bool bCompression = true;
                DA.GetData(3, ref bCompression);
                double stiff = 0;
                DA.GetData(4, ref stiff);
                double dDamp = 0;
                DA.GetData(5, ref dDamp);
                // Axis is fixed at 0 because no Axis input exists; the type follows the
                // Compression flag, true giving COMPRESSION and false TENSION.
                StructObj prop = pelnoVan.allocateSpringProp(iID, name, clr, 0, (bCompression ? StructPropSpring.AXIALTYPE.COMPRESSION : StructPropSpring.AXIALTYPE.TENSION), stiff, dDamp);
                this.mExistData.Add(prop.ID);
                DA.SetData(0, new GH_StructPropSpring(prop));
            }
        }


        /// <summary>Component unique identifier</summary>
        public override Guid ComponentGuid { get { return new Guid("{C8C7987D-FDC1-491C-8B9B-00A9D4C0B05F}"); } }
        /// <summary>Icon</summary>
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.NodeSupport; } }
    }
    /// <summary>Grasshopper component to create a matrix spring property</summary>
    public class fenbeViaCreatePropMatrixSpring : valroLixCompStructureAttributes
    {
        /// <summary>Public constructor</summary>
        public fenbeViaCreatePropMatrixSpring()
          : base(valroLix.mPref + "CreatePropSpringMatrix", "ggPSM", "Create Structural Matrix Spring Property") { }
        /// <summary>Component exposure</summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary | GH_Exposure.obscure; } }


        /// <summary>Called when component is removed, SolveInstance will not be called again until next solve</summary>
        public override void ClearData()
        {
            // Releases every spring property ID this component has recorded, then clears the list
            // and runs the base clear.
            for (int i = 0; i < this.mExistData.Count; i++)
                pelnoVan.releaseSpringProperty(mExistData[i]);
            this.mExistData.Clear();
            base.ClearData();
        }
        /// <summary>Registers all the input parameters for this component.</summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Indices are ID 0, Name 1, Color 2, Axis 3, Matrix 4, Damping 5.
            pManager.AddIntegerParameter("Property ID", "I", "Property ID", GH_ParamAccess.item, 1);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Axis", "A", "Axis", GH_ParamAccess.item, 0);

            // Generic input that SolveInstance reads into a GH_StructSpringMatrix, the type output
            // by the spring matrix component below.
            pManager.AddGenericParameter("Matrix", "M", "Spring Matrix", GH_ParamAccess.item);
            pManager.AddNumberParameter("Damping", "D", "Damping Ratio", GH_ParamAccess.item, 0);
            // Only Color is made optional; Axis relies on its default of 0.
            pManager[2].Optional = true;
        }

        /// <summary>Registers all the output parameters for this component.</summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("SpringProp", "P", "Structural Spring Property", GH_ParamAccess.item);
        }

        /// <summary>SolveInstance</summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int iID = 0;
            // Two gates apply: the ID must be read, then the matrix must be read; if either fails
            // nothing is allocated and the output stays empty.
            if (DA.GetData(0, ref iID))
            {
                string name = "";
                // The name is passed as read, with no ID-based default.
                DA.GetData(1, ref name);
                GH_Colour gclr = null;
                System.Drawing.Color clr = System.Drawing.Color.Empty;
                if (DA.GetData(2, ref gclr))
                    clr = gclr.Value;
                int axis = 0;
                DA.GetData(3, ref axis);
                GH_StructSpringMatrix gssm = null;
                if (DA.GetData(4, ref gssm))
                {
                    double dDamp = 0;
                    DA.GetData(5, ref dDamp);
                    // The as operator yields null instead of throwing when the wrapped value is
                    // not a StructSpringMatrix, so allocateSpringProp receives null in that case.
                    StructObj prop = pelnoVan.allocateSpringProp(iID, name, clr, axis, gssm.Value as StructSpringMatrix, dDamp);
                    // Only the spring property's ID is recorded, so ClearData releases the
                    // property but not the matrix it refers to.
                    this.mExistData.Add(prop.ID);
                    DA.SetData(0, new GH_StructPropSpring(prop));
                }
            }
        }



        /// <summary>Component unique identifier</summary>
        public override Guid ComponentGuid { get { return new Guid("{712642EB-93B1-45CF-BC17-BE745B7DA7B0}"); } }
        /// <summary>Icon</summary>
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.NodeSupport; } }
    }
    /// <summary>Grasshopper component to create a spring matrix</summary>
    public class fenbeViaCreateSpringMatrix : valroLixCompStructureAttributes
    {
        /// <summary>Public constructor</summary>
        public fenbeViaCreateSpringMatrix()
          : base(valroLix.mPref + "CreateSpringMatrix", "ggSpringMatrix", "Create Spring Matrix") { }
        /// <summary>Component exposure</summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary | GH_Exposure.obscure; } }


        /// <summary>Called when component is removed, SolveInstance will not be called again until next solve</summary>
        public override void ClearData()
        {
            // This component releases through releaseSpringMatrix instead of
            // releaseSpringProperty, because its IDs come from allocateSpringMatrix.
            for (int i = 0; i < this.mExistData.Count; i++)
                pelnoVan.releaseSpringMatrix(mExistData[i]);
            this.mExistData.Clear();
            base.ClearData();
        }
        /// <summary>Registers all the input parameters for this component.</summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Twenty-one stiffness inputs follow at indices 2 to 22, one for each Kij with i ≤ j
            // in a 6×6 layout; each defaults to 0.
            pManager.AddIntegerParameter("Property ID", "I", "Lowest acceptable matrix ID", GH_ParamAccess.item, 1);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");
            pManager.AddNumberParameter("K11", "K11", "K11", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("K12", "K12", "K12", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("K13", "K13", "K13", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("K14", "K14", "K14", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("K15", "K15", "K15", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("K16", "K16", "K16", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("K22", "K22", "K22", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("K23", "K23", "K23", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("K24", "K24", "K24", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("K25", "K25", "K25", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("K26", "K26", "K26", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("K33", "K33", "K33", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("K34", "K34", "K34", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("K35", "K35", "K35", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("K36", "K36", "K36", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("K44", "K44", "K44", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("K45", "K45", "K45", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("K46", "K46", "K46", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("K55", "K55", "K55", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("K56", "K56", "K56", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("K66", "K66", "K66", GH_ParamAccess.item, 0);
        }

        /// <summary>Registers all the output parameters for this component.</summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("SpringMatrix", "M", "Spring Matrix", GH_ParamAccess.item);
        }

        /// <summary>SolveInstance</summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Nothing is allocated unless the ID input gives a value.
            int iID = 0;
            if (DA.GetData(0, ref iID))
            {
                string name = "";
                DA.GetData(1, ref name);
                // The matrix is allocated first and then filled in place: GetData writes each
                // entry straight into a field of prop through ref, which works only because K11 to
                // K66 are fields, since C# cannot pass a property by ref.
                StructSpringMatrix prop = pelnoVan.allocateSpringMatrix(iID, name);
                // Indices run row by row, K11 to K16, then K22 to K26, down to K66; an entry whose
                // GetData fails keeps whatever value allocateSpringMatrix gave it.
                DA.GetData(2, ref prop.K11);
                DA.GetData(3, ref prop.K12);
                DA.GetData(4, ref prop.K13);
                DA.GetData(5, ref prop.K14);
                DA.GetData(6, ref prop.K15);
                DA.GetData(7, ref prop.K16);
                DA.GetData(8, ref prop.K22);
                DA.GetData(9, ref prop.K23);
                DA.GetData(10, ref prop.K24);
                DA.GetData(11, ref prop.K25);
                DA.GetData(12, ref prop.K26);
                DA.GetData(13, ref prop.K33);
                DA.GetData(14, ref prop.K34);
                DA.GetData(15, ref prop.K35);
                DA.GetData(16, ref prop.K36);
                DA.GetData(17, ref prop.K44);
                DA.GetData(18, ref prop.K45);
                DA.GetData(19, ref prop.K46);
                DA.GetData(20, ref prop.K55);
                DA.GetData(21, ref prop.K56);
                DA.GetData(22, ref prop.K66);

                // The ID is taken from the allocated object rather than from iID, since it is
                // whatever allocateSpringMatrix assigned, and that is the ID releaseSpringMatrix
                // must receive.
                this.mExistData.Add(((StructObj)prop).ID);
                // Output is wrapped as GH_StructSpringMatrix, the type the matrix spring component
                // reads from its Matrix input.
                DA.SetData(0, new GH_StructSpringMatrix(prop));
            }
        }



        /// <summary>Component unique identifier</summary>
        public override Guid ComponentGuid { get { return new Guid("{503C0EE8-8E23-4E1B-97D0-7F95B343AF54}"); } }
        /// <summary>Icon</summary>
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.NodeSupport; } }
    }

}
