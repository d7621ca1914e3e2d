/*
 * Grasshopper component that builds one moving bridge load per solve from a name, group, path,
 * optional vehicle and a start, end and interval along the path. It follows the same steps as the
 * basic bridge load component but has no load type, so the vehicle input is always read. A user
 * vehicle is passed by its ID, and text is checked against GsaBasicBridgeLoad.VehicleList. Lengths
 * are converted to metres in imperial documents before pelnoVan.allocateMovingBridgeLoad is
 * called. IDs collect in mExistData for release in ClearData.
 */
using System;
using System.Linq;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.GSA;
using ZenviNia.GH.Structure;

namespace ZenviNia.GH.Structure
{
    public class fenbeViaMovingBridgeLoad : valroLixComp
    {
        /// <summary>
        /// Public Constructor
        /// </summary>
        public fenbeViaMovingBridgeLoad() : base(valroLix.mPref + "MovingBridgeLoad", "ggMBL", "GSA Moving Bridge Load", valroLix.mGHCat, valroLix.mGHSubCat + "LoadsBridge")
        {
            // The component's preview is hidden by default.
            this.Hidden = true;
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Group", "G", "Group", GH_ParamAccess.item, 1);
            pManager.AddGenericParameter("Path", "P", "Gsa Path", GH_ParamAccess.item);
            // Vehicle sits at index 3 here. Index 3 is the one made optional below.
            pManager.AddGenericParameter("Vehicle", "V", "User Vehicle or vehicle name as text, Knife Edge Load if omitted", GH_ParamAccess.item);
            pManager.AddNumberParameter("Start", "S", "Start in metres or feet", GH_ParamAccess.item);
            pManager.AddNumberParameter("End", "E", "End in metres or feet", GH_ParamAccess.item);
            pManager.AddNumberParameter("Interval", "I", "Interval in metres or feet", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Intensity", "I", "Intensity or Factor", GH_ParamAccess.item, 1);
            // Only Vehicle is optional. If it is omitted, vehicle stays an empty string.
            pManager[3].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("MvBrdgLd", "L", "Moving Bridge Load", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            // Both a name and a path are required before anything is allocated.
            if (DA.GetData(0, ref name))
            {
                int iGroup = 1;
                // iGroup keeps 1 if the Group input cannot be read.
                DA.GetData(1, ref iGroup);
                GH_StructPath ghPath = null;
                if (DA.GetData(2, ref ghPath))
                {
                    IGH_Goo ghVehicle = null;
                    string vehicle = "";
                    if (DA.GetData(3, ref ghVehicle))
                    {
                        // A user vehicle is passed as its numeric ID converted to text, not its
                        // name.
                        if (ghVehicle is GH_StructUserVehicle ghUV)
                            vehicle = ghUV.Value.ID.ToString();
                        else
                        {
                            // Any other input is converted to text. A name that is not in
                            // VehicleList raises an error, but allocation still goes ahead with
                            // it.
                            vehicle = ghVehicle.ToString();
                            if (!GsaBasicBridgeLoad.VehicleList.Contains(vehicle))
                                this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized vehicle " + vehicle + ".  Please check with Alex if valid");
                        }
                    }
                    double start = 0, end = 0, interval = 1, intensity = 1;
                    DA.GetData(4, ref start);
                    DA.GetData(5, ref end);
                    DA.GetData(6, ref interval);
                    DA.GetData(7, ref intensity);
                    // Only start, end and interval are lengths. In an imperial document each is
                    // multiplied by Units.FeetToMetre, so an interval of 2 becomes 2 ×
                    // Units.FeetToMetre, while intensity stays as given.
                    double factor = isActiveRhinoImperial() ? Units.FeetToMetre : 1;
                    // ghPath.Value is cast with as, so a non-PathVehicle value arrives as null.
                    MovingLoadBridge bbl = pelnoVan.allocateMovingBridgeLoad(name, iGroup, ghPath.Value as PathVehicle, vehicle,
                        factor * start, factor * end, factor * interval, intensity);
                    mExistData.Add(bbl.ID);
                    DA.SetData(0, new GH_StructObj(bbl));
                }
            }
        }
        public override void ClearData()
        {
            // IDs are released first, because clearing the list beforehand would leave nothing to
            // release.
            pelnoVan.releaseMovingBridgeLoad(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{5BAC7064-8617-4805-AB14-0B9DCC5D662E}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.TributoryLoad; }
        }
    }
}
