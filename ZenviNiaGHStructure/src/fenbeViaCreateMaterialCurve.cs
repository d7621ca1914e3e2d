using ZenviNia.Structure;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;
using System;
using System.Linq;

using System.Windows.Forms;
using Grasshopper.GUI.HTML;
using Grasshopper.GUI;
using Rhino.Collections;
using ZenviNia.SolviFen;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// A GH Grasshopper Component
    /// </summary>
    public class fenbeViaCreateMaterialCurve : valroLixCompStructureAttributes
    {
        /// <summary>
        /// A GH Grasshopper Component Constructor
        /// </summary>
        public fenbeViaCreateMaterialCurve() : base(valroLix.mPref + "MaterialCurve", "ggMC", "Create Material Curve") { }

        /// <summary>
        /// Visibility of Grasshopper Components, here Secondary and Obscure
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.secondary | GH_Exposure.obscure;

        /// <summary>
        /// Registers this Components inputs with Grasshopper
        /// </summary>
        /// <param name="pManager"></param>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            Param_String pName = new Param_String();
            pName.Name = "Name";
            pName.NickName = "N";
            pName.Description = "Name";
            pName.Access = GH_ParamAccess.item;
            pManager.AddParameter(pName);

            Param_Integer pType = new Param_Integer();
            pType.Name = "Type";
            pType.NickName = "T";
            pType.Description = "Material Curve Type: Strain, Stress";
            pType.Access = GH_ParamAccess.item;
            pType.SetPersistentData(0);
            // The enum's names become the Type input's value list, so the position of each name in
            // the enum is the integer a user picks.
            string[] nms = System.Enum.GetNames(typeof(StructMaterialCurve.CurveType));
            pManager.AddParameter(pType);
            valroLixBasic.setIntParameterWithEnum(pType, nms);

            Param_Curve pCrv = new Param_Curve();
            pCrv.Name = "Table";
            pCrv.NickName = "T";
            pCrv.Description = "Table as 2d polyline in XY Plane";
            pCrv.Access = GH_ParamAccess.item;
            pManager.AddParameter(pCrv);
        }
        /// <summary>
        /// Registers this Components outputs with Grasshopper
        /// </summary>
        /// <param name="pManager"></param>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("MaterialCurve", "C", "Structural Material Curve", GH_ParamAccess.item);
        }
        /// <summary>
        /// Give back all allocated GSA IDs
        /// </summary>
        public override void ClearData()
        {
            // Releases every curve ID reserved since the last clear, then empties the list so no
            // ID is released twice.
            for(int i=0; i<mExistData.Count; i++)
                pelnoVan.releaseMaterialCurve(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Gets called when the inputs change and it's time to recalculate
        /// </summary>
        /// <param name="DA"></param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = null;
            StructMaterialCurve.CurveType type = default(StructMaterialCurve.CurveType);
            int nType = 0;
            Curve crv = null;
            // Name, Type and Table are all required; if any one is missing nothing is output and
            // no ID is reserved.
            if (DA.GetData(0, ref name) && DA.GetData(1, ref nType) && DA.GetData(2, ref crv))
            {
                Polyline p = null;
                // Only curves that convert exactly to a polyline are accepted, and the polyline's
                // vertices become the table rows.
                if(!crv.TryGetPolyline(out p))
                {
                    this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Table Curve not recognized as a polyline");
                    return;
                }
                // Every vertex must lie on Z = 0 within 1e-5, checked through the bounding box.
                // For example, a Max.Z of 0.00002 is rejected.
                BoundingBox bbox = p.BoundingBox;
                double tol = 0.00001;
                double d1 = bbox.Max.Z, d2 = bbox.Min.Z;
                if(Math.Abs(d1)>tol || Math.Abs(d2) > tol)
                {
                    this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Polyline is not planar in XY plane");
                    return;
                }

                // Casting an int to an enum never throws in C#, so a value outside the enum's
                // range is kept as it is.
                try
                {
                    type = (StructMaterialCurve.CurveType)nType;
                }
                catch { }
                // Each vertex keeps only X and Y, in polyline order. Z is dropped after the
                // planarity check above.
                StructMaterialCurve mc = new StructMaterialCurve(name, type, p.Select(x => new Point2d(x.X, x.Y)));
                // Each solve records the reserved ID so that ClearData can release it later.
                mExistData.Add(pelnoVan.allocateMaterialCurve(mc).ID);
                GH_MaterialCurve gs = new GH_MaterialCurve(mc);
                DA.SetData(0, gs);
            }
        }
        /// <summary>
        /// Serializes the component 
        /// </summary>
        /// <param name="writer"></param>
        /// <returns></returns>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// Gets this Compoents unique ID
        /// </summary>
        public override Guid ComponentGuid => new Guid("c8493cc9-77ed-4d91-b36d-20aec9dc8aee");
        /// <summary>
        /// The bitmap image of this Component as shown in the Grasshopper ribbon pane
        /// </summary>
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.rhMaterial;
    }
}
