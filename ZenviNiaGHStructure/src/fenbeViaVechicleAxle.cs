/*
 * Packs four numbers (location, offset, left force and right force) into a VehicleAxle and outputs
 * it wrapped as GH_StructVechicleAxle, which is the item type the user vehicle component reads
 * from its Axles list. No scaling happens here: lengths and forces pass through exactly as
 * entered. Nothing is allocated through pelnoVan and no IDs are recorded, so the component has no
 * ClearData override and keeps no state between solves.
 */
using System;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Categories;
using Grasshopper;
using Rhino.Geometry;
using Rhino.Display;

using ZenviNia.Structure;
using ZenviNia.Ifc;
namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// This class provides an implementation of a Grasshopper component
    /// </summary>
    public class fenbeViaVechicleAxle : valroLixComp
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public fenbeViaVechicleAxle() : base(valroLix.mPref + "VechicleAxle", "ggVA", "GSA VechicleAxle", valroLix.mGHCat, valroLix.mGHSubCat + "LoadsBridge")
        {
            // Viewport preview is switched off for this component.
            Hidden = true;
        }
        /// <summary>
        /// Provides an Icon for every component that will be visible in the User Interface.
        /// Icons need to be 24x24 pixels.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.TributoryLoad;
            }
        }
        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.secondary;
            }
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // The value is passed on as a raw number; the conversion from feet happens only in the
            // vehicle component that consumes this axle.
            pManager.AddNumberParameter("Location", "L", "Location, Feet or Metres based on Rhino document units", GH_ParamAccess.item);
            pManager.AddNumberParameter("Offset", "R", "Offset, Feet or Metres based on Rhino document units", GH_ParamAccess.item);
            // None of the four inputs has a default, so all of them must be wired.
            pManager.AddNumberParameter("Left", "L", "Left Force", GH_ParamAccess.item);
            pManager.AddNumberParameter("Right", "R", "Right Force", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Point", "P", "Point", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double location = 0;
            double offset = 0;
            double left = 0;
            double right = 0;
            // The && chain stops at the first input that yields no value, so a single missing
            // input leaves the output empty.
            if (DA.GetData(0, ref location) && DA.GetData(1, ref offset) && DA.GetData(2, ref left) && DA.GetData(3, ref right))
            {
                // The values reach VehicleAxle unchanged and in input order: location, offset,
                // left, right.
                DA.SetData(0, new GH_StructVechicleAxle(new VehicleAxle(location, offset, left, right)));
            }
        }
        /// <summary>
        /// Provides the unique component identifier
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{7E8D9D4B-31DF-4B62-B594-D279FBC0F8C8}"); }
        }
    }
}
