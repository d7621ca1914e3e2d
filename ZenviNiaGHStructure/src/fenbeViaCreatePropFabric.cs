/*
 * Builds a fabric-type 2D structural property from name, Id, material, axis, mass, thickness and
 * colour inputs, registers it with pelnoVan and outputs it wrapped as GH_Struct2dProp.
 * SolveInstance stores each allocation handle in mExistData. ClearData hands every stored handle
 * back to pelnoVan.release2dProp before emptying the list, so each allocation lasts until the next
 * clear.
 */
using System;
using System.Drawing;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using Grasshopper.Kernel.Types;
using ZenviNia.SolviFen;
using Rhino.Geometry;
using ZenviNia.Structure.Props;

namespace ZenviNia.GH.Structure
{
    /// <summary> Grasshopper component to create a Fabric Property</summary>
    public class fenbeViaCreatePropFabric : valroLixCompStructureAttributes
    {
        public fenbeViaCreatePropFabric() : base(valroLix.mPref + "CreatePropFabric", "ggPF", "Create Fabric Property") { }
        public override GH_Exposure Exposure => GH_Exposure.quinary;
        public override void ClearData()
        {
            // Handles are released before mExistData is cleared, because clearing first would drop
            // them unreleased. Only then does the base class clear its own data.
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.release2dProp(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of 2D Property", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Id", "I", "Id of 2D Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Material", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Global Axis", "A", "Global Axis, local if false", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("Additional Mass", "M", "Additional Mass (kg/m2)", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("InPlane Thickness", "P", "In Plane Thickness", GH_ParamAccess.item);
            // Input 5 has no default, so it is made optional, and whether it arrives switches how
            // SolveInstance treats thickness.
            pManager[5].Optional = true;
            pManager.AddNumberParameter("InPlane Thickness Percentage", "%", "Inplane Thickness Percentage", GH_ParamAccess.item, 100);
            pManager.AddColourParameter("Colour", "C", "Colour", GH_ParamAccess.item);
            // Colour has no default either, and SolveInstance falls back to Color.Empty when it is
            // missing.
            pManager[7].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Fabric Property", "P", "Structure Fabric Property", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_String ghS = null;
            // The output is set only when name, Id and material all arrive; if any one is missing,
            // this method leaves the output empty.
            if (DA.GetData(0, ref ghS))
            {
                GH_Integer ghI = null;
                if (DA.GetData(1, ref ghI))
                {
                    GH_StructFabricMaterial ghMat = null;
                    if (DA.GetData(2, ref ghMat))
                    {
                        GH_Boolean ghB = null; DA.GetData(3, ref ghB);
                        GH_Number ghMass = null; GH_Number ghGeomThick = null, ghThickPerc = null;
                        double thickPerc = 100; bool automaticShearAreas = true;

                        DA.GetData(4, ref ghMass);
                        // With an in-plane thickness, shear areas stop being automatic and the
                        // stored value is thickness × mScaleFromCAD × percentage; for example, 0.2
                        // with a scale of 1 and 100% gives 20. Without a thickness, shear areas
                        // stay automatic and the value is the percentage alone, which is 100 by
                        // default.
                        if (DA.GetData(5, ref ghGeomThick))
                        {
                            automaticShearAreas = false;
                            thickPerc = ghGeomThick.Value * SolviFen.SolviFen.mScaleFromCAD;
                            if (DA.GetData(6, ref ghThickPerc))
                                thickPerc *= ghThickPerc.Value;
                        }
                        else if (DA.GetData(6, ref ghThickPerc))
                            thickPerc = ghThickPerc.Value;
                        Color col = Color.Empty;
                        GH_Colour glCol = null; 
                        if (DA.GetData(7, ref glCol))
                            col = glCol.Value;
                        Struct2DProp prop = new Struct2DProp(0, ghS.Value, col, ghB.Value, ghMat.Value, Struct2DProp.PROP2DTYPE.FABRIC, 0, ghMass.Value, 0, true, thickPerc, automaticShearAreas);
                        // The property is registered before it is output, and the returned handle
                        // is kept so ClearData can release it.
                        mExistData.Add(pelnoVan.allocate2dProp(prop, 1));
                        GH_Struct2dProp gh = new GH_Struct2dProp(prop);
                        DA.SetData(0, gh);
                    }
                }
            }
        }
        /// <summary>
        /// Grasshopper matches saved components to this GUID, so changing it stops existing
        /// definitions from finding this component.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{90351328-2aeb-412d-82a0-dc5131e98426}");
        protected override System.Drawing.Bitmap Icon => valroLix.mAddFE;
    }
}
