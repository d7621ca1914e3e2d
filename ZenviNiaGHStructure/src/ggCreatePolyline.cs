/*
 * Grasshopper component that turns a curve into a structural polyline. The curve must be an exact
 * polyline, is scaled about the origin by mScaleFromCAD, and is passed with a name and an id to
 * pelnoVan.allocatePolyline. Each allocated ID is kept in mExistData and handed back through
 * pelnoVan.releasePolyline when the component's data is cleared.
 */
using System;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Rhino;
using Rhino.Collections;
using Rhino.Geometry;
using System.Drawing;

using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.GH.Structure;
using System.Runtime.InteropServices;
using ZenviNia.SolviFen;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.GSA;
using Rhino.Display;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Representation of a Polyline
    /// </summary>
    public class ggCreatePolyline : valroLixCompStructureElement
    {
        public ggCreatePolyline()
          : base(valroLix.mPref + "CreatePolyline", "ggPL", "Create Structural Polyline")
        {
        }
        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.senary;
            }
        }
        /// <summary>
        /// Releases each recorded polyline ID, then clears the list so that none is released twice.
        /// </summary>
        public override void ClearData()
        {
            for (int a = 0; a < mExistData.Count; a++)
                pelnoVan.releasePolyline(mExistData[a]);
            mExistData.Clear();
            base.ClearData();
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddCurveParameter("Polyline", "P", "Polyline in XY Plane", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");
            pManager.AddIntegerParameter("Id", "I", "Lowest Acceptable Id", GH_ParamAccess.item, 1);
            // Name defaults to an empty string and Id to 1, so only the curve must be connected.
            pManager[1].Optional = pManager[2].Optional = true;
        }
        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        /// <param name="pManager"></param>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("StructurePolyline", "L", "Structural Model Polyline", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Curve cv = null;
            if (DA.GetData(0, ref cv))
            {
                Polyline pl = new Polyline();
                // A curve that is not a polyline is rejected with a warning rather than
                // approximated, and nothing is output.
                if (!cv.TryGetPolyline(out pl))
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Curve not identified as a polyline, please review!");
                    return;
                }
                // Scaling acts on the extracted polyline, not on the input curve; with a factor of
                // 2, a vertex at (1, 3, 0) becomes (2, 6, 0).
                pl.Transform(Transform.Scale(Point3d.Origin, SolviFen.SolviFen.mScaleFromCAD));
                string sname = "";
                DA.GetData(1, ref sname);
                int id = 1;
                DA.GetData(2, ref id);
                // Id and name are passed straight through; a null result leaves the output empty
                // and records nothing to release.
                StructPolyLine line = pelnoVan.allocatePolyline(id, sname, pl);
                if (line != null)
                {
                    GH_SPolyline p = new GH_SPolyline(line);
                    mExistData.Add((line).ID);
                    DA.SetData(0, p);
                }
            }
        }
        public override Guid ComponentGuid
        {
            get { return new System.Guid("{28C78052-E3BD-4D42-981E-64362DE4BA40}"); }
        }
        protected override Bitmap Icon
        {
            get
            {
                return valroLix.mAddBeam;
            }
        }
    }
}
