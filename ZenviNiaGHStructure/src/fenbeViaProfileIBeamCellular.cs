/*
 * Grasshopper component that builds a cellular or castellated I-beam profile from seven inputs and
 * outputs it as a GH_StructProfileShape. All six dimensions are multiplied by
 * SolviFen.mScaleFromCAD before GSACellularIBeam is constructed. The profile is passed on as a
 * shape rather than allocated through pelnoVan, so nothing is recorded for release.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.SolviFen;
using ZenviNia.Structure;
using ZenviNia.GH;
using Grasshopper.Kernel.Parameters;
using ZenviNia.Structure.GSA;

namespace ZenviNia.GH.Structure
{
    public class fenbeViaProfileIBeamCellular : valroLixCompStructureAttributes
    {
        public fenbeViaProfileIBeamCellular() : base(valroLix.mPref + "ProfileIBeamCellular", "ggIBC", "Generate an Cellular I Beam Profile") { }
        public override GH_Exposure Exposure => GH_Exposure.quarternary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The six dimensions have no defaults; only the castellated flag defaults to false.
            pManager.AddNumberParameter("Depth", "D", "Depth of the Section", GH_ParamAccess.item);
            pManager.AddNumberParameter("Width", "W", "Flange Width", GH_ParamAccess.item);
            pManager.AddNumberParameter("Flange Thk", "T", "Thickness of Flange", GH_ParamAccess.item);
            pManager.AddNumberParameter("Web Thk", "t", "Thickness of Web", GH_ParamAccess.item);
            pManager.AddNumberParameter("Hole Size", "Ds", "Hole Size", GH_ParamAccess.item);
            pManager.AddNumberParameter("Pitch", "P", "Pitch between Holes", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Castelated", "C", "If True, holes will be considered as castelated", GH_ParamAccess.item, false);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Profile", "P", "Celular/Castelated Profile", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The profile name stays empty, as no name input is registered.
            string name = "";
            double h = 0;
            double bf = 0;
            double tf = 0;
            double t = 0;
            double hs = 0;
            double p = 0;
            bool castelated = false;
            // GetData results are not checked, so any input that yields nothing leaves its
            // variable at 0 or false.
            DA.GetData(0, ref h);
            DA.GetData(1, ref bf);
            DA.GetData(2, ref tf);
            DA.GetData(3, ref t);
            DA.GetData(4, ref hs);
            DA.GetData(5, ref p);
            DA.GetData(6, ref castelated);
            // Every length uses the same factor, keeping proportions; with a factor of 0.001, a
            // depth of 300 and a hole size of 150 become 0.3 and 0.15.
            double scale = SolviFen.SolviFen.mScaleFromCAD;
            // Arguments follow input order: depth, flange width, flange thickness, web thickness,
            // hole size and pitch, then the castellated flag.
            GSACellularIBeam profCellularIBeam = new GSACellularIBeam(name, h * scale, bf * scale, tf * scale, t * scale, hs*scale, p*scale, castelated);
            if (profCellularIBeam != null)
                DA.SetData(0, new GH_StructProfileShape(profCellularIBeam));
        }

        public override Guid ComponentGuid => new Guid("{FD8A690E-D0A8-4EB0-8B0A-8FB02335A649}");
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.profUniverBeam; } }
    }
}
