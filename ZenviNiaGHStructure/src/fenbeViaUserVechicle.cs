/*
 * Builds a user-defined bridge loading vehicle from a name, a width, a list of axle items and a
 * force-unit choice, and outputs it wrapped as GH_StructUserVehicle. SolveInstance converts
 * lengths to metres when the active Rhino document is imperial and converts the Z components of
 * each axle's left and right forces by the chosen unit. It then asks pelnoVan to allocate the
 * vehicle and records the returned ID in mExistData. ClearData hands every recorded ID back to
 * pelnoVan before the base clears, so vehicles are released when the component's data is cleared.
 */
using System;
using System.Collections.Generic;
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
    public class fenbeViaUserVechicle : valroLixComp
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public fenbeViaUserVechicle() : base(valroLix.mPref + "UserVechicle", "ggUV", "GSA UserVechicle", valroLix.mGHCat, valroLix.mGHSubCat + "LoadsBridge")
        {
            // Hidden = true switches off this component's viewport preview.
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
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddNumberParameter("Width", "W", "Width in metres or feet", GH_ParamAccess.item, 0.0);
            pManager.AddGenericParameter("Axles", "A", "Axles", GH_ParamAccess.list);
            string[] forceUnits = Enum.GetNames(typeof(Units.Force));
            // SolveInstance casts this integer straight to Units.Force, so the default 1 selects
            // the enum member whose value is 1, not the entry at a list position.
            pManager.AddIntegerParameter("Units", "U", "Force Units" + valroLixBasic.summarizeEnum(forceUnits), GH_ParamAccess.item, 1);
            // pManager[3] is the Units parameter registered on the line above, and it is given the
            // same name list used in its description.
            valroLixBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, forceUnits);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Vehicle", "V", "User Vehicle", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            // The name is required: without it nothing is allocated and the output stays empty.
            if (DA.GetData(0, ref name))
            {
                double width = 0;
                DA.GetData(1, ref width);
                List<GH_StructVechicleAxle> axles = new List<GH_StructVechicleAxle>();
                // If the axle list cannot be read, no vehicle is allocated and the output stays
                // empty.
                if (DA.GetDataList(2, axles))
                {
                    // Width, axle location and axle offset are multiplied by FeetToMetre only when
                    // the document is imperial; in metric documents they pass through unchanged.
                    double scale = isActiveRhinoImperial() ? Units.FeetToMetre : 1.0;
                    // kN is the unit used when the Units input yields no value.
                    Units.Force fu = Units.Force.kN;
                    int i = 0;
                    if (DA.GetData(3, ref i))
                    {
                        try { fu = (Units.Force)i; } catch (Exception) { }
                    }
                    // Forces are left unchanged for N; any other unit divides each force by
                    // getForceUnitFactor(fu), so a factor of 0.001 turns 50 into 50000.
                    double scl = 1;
                    if (fu != Units.Force.N)
                        scl = 1 / Units.getForceUnitFactor(fu);
                    // Each axle keeps only the Z component of its left and right force vectors,
                    // and its location and offset get the same length scale as the width.
                    UserVehicle uv = pelnoVan.allocateUserVehicle(name, width * scale, axles.ConvertAll(x => new VehicleAxle(x.Value.Location * scale, x.Value.Offset * scale, x.Value.LeftForce.Z * scl, x.Value.RightForce.Z * scl)));
                    // One ID is added per solve iteration so that ClearData can release this
                    // vehicle later.
                    mExistData.Add(uv.ID);
                    DA.SetData(0, new GH_StructUserVehicle(uv));
                }
            }
        }
        public override void ClearData()
        {
            // Releases every vehicle allocated since the last clear, and then empties the list so
            // the same IDs are not released twice.
            pelnoVan.releaseUserVehicle(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Provides the unique component identifier
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{2F228B88-54C7-490A-8D45-924584A6F8F7}"); }
        }
    }
}
