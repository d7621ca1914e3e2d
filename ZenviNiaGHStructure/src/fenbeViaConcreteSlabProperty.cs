/*
 * Builds a concrete slab design property from a reinforcement material and optional layer
 * settings, and outputs it wrapped for Grasshopper. SolveInstance creates the slab, registers it
 * through pelnoVan.allocateConcreteSlabProp and records its ID in mExistData. ClearData later
 * hands every recorded ID back through pelnoVan.releaseConcreteSlabProp, so one solve's
 * allocations are released before the next. Lengths and areas arrive in CAD units and are
 * converted with SolviFen's scale factors before they are stored on the slab.
 */
using System;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Rhino.Geometry;
using Rhino.Collections;
using System.Drawing;
using ZenviNia.Structure;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure.Elements;
using Grasshopper.Kernel.Parameters;
using Grasshopper.GUI.Gradient;
using ZenviNia.SolviFen;

namespace ZenviNia.GH.Structure
{
    public class fenbeViaConcreteSlabProperty : valroLixCompStructureDesign
    {
        public fenbeViaConcreteSlabProperty()
          : base(valroLix.mPref + "ConcreteSlabProperty", "ggCSP", "Create a Concrete Slab Property to Apply to a 2D Property")
        {
        }
        public override GH_Exposure Exposure => GH_Exposure.tertiary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Default distances are given in CAD units here and converted back with mScaleFromCAD
            // in SolveInstance. With mScaleToCAD at 1000 and mScaleFromCAD at 0.001, the 0.035
            // default shows as 35 and is stored again as 0.035.
            double scale = SolviFen.SolviFen.mScaleToCAD;
            pManager.AddGenericParameter("Reinforcement Grade", "G", "Reinforcement Grade", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Optional Name", GH_ParamAccess.item);

            pManager.AddNumberParameter("A Dirc Angle", "DA", "Degree Angle From Layer A to Element X axis", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("B Dirc Angle", "DA", "Degree Angle From Layer B to Element X axis", GH_ParamAccess.item, 90);
            pManager.AddNumberParameter("Top A Axis Dist", "TAd", "Distance to Reo Axis Top Layer A", GH_ParamAccess.item, 0.035*scale);
            pManager.AddNumberParameter("Btm A Axis Dist", "BAd", "Distance to Reo Axis BTm Layer A", GH_ParamAccess.item, 0.035 * scale);
            pManager.AddNumberParameter("Top B Axis Dist", "TBd", "Distance to Reo Axis Top Layer B", GH_ParamAccess.item, 0.055 * scale);
            pManager.AddNumberParameter("Btm B Axis Dist", "BBd", "Distance to Reo Axis Btm Layer B", GH_ParamAccess.item, 0.055 * scale);
            pManager.AddNumberParameter("Top A Reo Area", "TA", "Reo Area Top Layer A", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Btm A Reo Area", "TA", "Reo Area Btm Layer A", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Top B Reo Area", "TA", "Reo Area Top Layer B", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Btm B Reo Area", "TA", "Reo Area Btm Layer B", GH_ParamAccess.item, 0);
            // The -1 defaults below mean "not set". A negative thickness leaves the slab's own
            // thickness in place, and a negative compression percentage is passed on unchanged.
            pManager.AddNumberParameter("Thickness Overide", "TO", "Slab Thickness Override. Negative Value is not override", GH_ParamAccess.item, -1);
            pManager.AddNumberParameter("Min Comp Area Perc", "C", "Mimimum compression area percentage per face per direction Value 0 to 1. Negative Value is Code Defined else User Defined", GH_ParamAccess.item, -1);
            pManager.AddGenericParameter("Calculation Opts", "O", "Calculation Options for Reinforcement Calculation", GH_ParamAccess.item);

            // The indices follow the registration order above, so the material, the name and the
            // calculation options may be left unconnected.
            pManager[0].Optional = pManager[1].Optional = pManager[14].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Slab Prop", "P", "Concrete Slab Design Properties", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // These locals only serve as GetData targets. A slab field is written only when its
            // input delivers a value, so any field left out keeps whatever the GSAConcreteSlabProp
            // constructor gave it.
            double angA = 0, angB = 0;
            double distTA = 0.035, distBA = 0.035, distTB = 0.055,distBB = 0.055;
            double areaTA = 0, areaBA = 0, areaTB = 0, areaBB = 0;
            double overRide = -1;
            double minCompArea = -1;

            string name = "";
            GH_StructMaterial gMat = null;
            // With no material connected, the component outputs nothing and raises no message. A
            // connected material that is not a StructMaterialRebar produces the error below.
            if (DA.GetData(0, ref gMat))
            {
                StructMaterialRebar steelMat = gMat.Value as StructMaterialRebar;
                if (steelMat != null)
                {
                    DA.GetData(1, ref name);                    
                    // The slab is built with ID 0, and its ID is read only after
                    // allocateConcreteSlabProp. mExistData therefore holds whatever ID the
                    // allocation leaves on the slab, and ClearData depends on that value to
                    // release it.
                    GSAConcreteSlabProp slab = new GSAConcreteSlabProp(0, name, steelMat.ID);
                    pelnoVan.allocateConcreteSlabProp(slab);
                    mExistData.Add(slab.ID);
                    double scaleFromCAD = SolviFen.SolviFen.mScaleFromCAD;
                    if (DA.GetData(2, ref angA))
                        slab.mDegAngleFromElementXA = angA;
                    if (DA.GetData(3, ref angB))
                        slab.mDegAngleFromElementXB = angB;
                    if (DA.GetData(4, ref distTA))
                        slab.mAxisDistTopA = distTA*scaleFromCAD;
                    if (DA.GetData(5, ref distBA))
                        slab.mAxisDistBottomA = distBA * scaleFromCAD;
                    if (DA.GetData(6, ref distTB))
                        slab.mAxisDistTopB = distTB * scaleFromCAD;
                    if (DA.GetData(7, ref distBB))
                        slab.mAxisDistBottomB = distBB*scaleFromCAD;
                    // Areas scale by the square of the length factor. With mScaleFromCAD at 0.001,
                    // an input of 500 becomes 500 × 0.001 × 0.001 = 0.0005.
                    if (DA.GetData(8, ref areaTA))
                        slab.mMinimumReoAreaTopA = areaTA * scaleFromCAD*scaleFromCAD;
                    if (DA.GetData(9, ref areaBA))
                        slab.mMinimumReoAreaBotA = areaBA * scaleFromCAD * scaleFromCAD;
                    if (DA.GetData(10, ref areaTB))
                        slab.mMinimumReoAreaTopB = areaTB * scaleFromCAD * scaleFromCAD;
                    if (DA.GetData(11, ref areaBB))
                        slab.mMinimumReoAreaBotB = areaBB*scaleFromCAD * scaleFromCAD ;                        
                    if (DA.GetData(12, ref overRide))
                    {
                        // Only zero or positive values replace the thickness; the -1 default is
                        // read successfully but skipped here.
                        if (overRide >= 0)
                            slab.mOverrideThickness = overRide*scaleFromCAD;
                    }
                    if(DA.GetData(13, ref minCompArea))
                    {
                        // The percentage is a ratio, so it is stored without unit conversion,
                        // negative values included.
                        slab.mMinCompAreaPerFacePerDircPercent = minCompArea;
                    }
                    GH_ConcreteSlabPropCalcOpts calcOpt = null;
                    if(DA.GetData(14,ref calcOpt))
                    {
                        slab.setCalutionOptions(calcOpt.Value);
                    }

                    GH_ConcreteSlabProp gSolid = new GH_ConcreteSlabProp(slab);
                    DA.SetData(0, gSolid);
                }
                else
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "XX Provide Reinforcement Material");
            }
        }
        public override void ClearData()
        {
            // Releases every property allocated by earlier solves before Grasshopper clears the
            // outputs. Clearing the list afterwards keeps the same ID from being released twice.
            for (int icounter = 0; icounter < mExistData.Count; icounter++)
                pelnoVan.releaseConcreteSlabProp(mExistData[icounter]);
            mExistData.Clear();
            base.ClearData();
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        /// <summary>
        /// Grasshopper identifies this component in saved definitions by this GUID, so changing it
        /// breaks files that already use the component.
        /// </summary>
        public override Guid ComponentGuid
        {
          get { return new Guid("{57B38474-E22B-450B-BB7E-32E3725DA517}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mBeamAtt; }
        }
    }
}
