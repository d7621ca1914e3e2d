/*
 * Grasshopper component that builds one basic bridge load per solve from a name, group, path, load
 * type, optional vehicle and a start, end and interval along the path. SolveInstance reads the
 * inputs by index, in the order RegisterInputParams adds them. It converts the lengths to metres
 * when the active Rhino document is imperial, then asks pelnoVan.allocateBasicBridgeLoad for the
 * load. The ID of each load is kept in mExistData so that ClearData can hand them back through
 * pelnoVan.releaseBasicBridgeLoad. The Path input expects the GH_StructPath that the path
 * component in this document outputs.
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
    /// <summary>
    /// mExistData and isActiveRhinoImperial are not declared here, so they come from the base
    /// class; every allocation below depends on them.
    /// </summary>
    public class fenbeViaBasicBridgeLoad : valroLixComp
    {
        /// <summary>
        /// Public Constructor
        /// </summary>
        public fenbeViaBasicBridgeLoad() : base(valroLix.mPref + "BasicBridgeLoad", "ggBBL", "GSA Basic Bridge Load", valroLix.mGHCat, valroLix.mGHSubCat + "LoadsBridge")
        {
            // Hidden switches off the component's viewport preview by default.
            this.Hidden = true;
        }
        /// <summary>
        /// senary puts the component in the sixth exposure group of its toolbar panel, alongside
        /// the other bridge components here.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Group", "G", "Group", GH_ParamAccess.item, 1);
            pManager.AddGenericParameter("Path", "P", "Gsa Path", GH_ParamAccess.item);
            // The enum names are written into the Type description and attached to the integer
            // parameter. pManager.Param(3) must be the Type input, so this index has to change if
            // inputs are added or reordered above it.
            string[] names = Enum.GetNames(typeof(GsaBasicBridgeLoadType));
            pManager.AddIntegerParameter("Type", "T", "Type" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)GsaBasicBridgeLoadType.HA_first);
            valroLixBasic.setIntParameterWithEnum(pManager.Param(3) as Grasshopper.Kernel.Parameters.Param_Integer, names);
            pManager.AddGenericParameter("Vehicle", "V", "User Vehicle or vehicle name as text, Knife Edge Load if omitted", GH_ParamAccess.item);
            pManager.AddNumberParameter("Start", "S", "Start in metres or feet", GH_ParamAccess.item);
            pManager.AddNumberParameter("End", "E", "End in metres or feet", GH_ParamAccess.item);
            pManager.AddNumberParameter("Interval", "I", "Interval in metres or feet", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Intensity", "I", "Intensity or Factor", GH_ParamAccess.item, 1);
            // Vehicle is the only optional input. With no vehicle, the load is allocated with an
            // empty vehicle string.
            pManager[4].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("BscBrdgLd", "L", "Basic Bridge Load", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            // Nothing is output unless a name is supplied. The path further down is also required
            // before anything is allocated.
            if (DA.GetData(0, ref name))
            {
                int iGroup = 1;
                int iType = 0;
                DA.GetData(1, ref iGroup);
                GH_StructPath ghPath = null;
                if (DA.GetData(2, ref ghPath))
                {
                    // UDL is only the fallback for when reading Type fails, while the registered
                    // default is HA_first. An enum cast does not check its range, so an integer
                    // with no matching member passes through as that raw value.
                    GsaBasicBridgeLoadType type = GsaBasicBridgeLoadType.UDL;
                    if (DA.GetData(3, ref iType))
                    {
                        try { type = (GsaBasicBridgeLoadType)iType; } catch (Exception) { }
                    }
                    IGH_Goo ghVehicle = null;
                    string vehicle = "";
                    // The vehicle input is read only for the VEHICLE type. For every other type it
                    // is ignored and vehicle stays empty.
                    if(type==GsaBasicBridgeLoadType.VEHICLE && DA.GetData(4, ref ghVehicle))
                    {
                        // A user vehicle contributes its Name here, whereas the moving-bridge and
                        // path-load components pass the vehicle's ID.
                        if (ghVehicle is GH_StructUserVehicle ghUV)
                            vehicle = ghUV.Value.Name;
                        else
                        {
                            // Any other input is turned into text and checked against
                            // GsaBasicBridgeLoad.VehicleList. An unknown name raises an error
                            // message, but the load is still allocated with that text.
                            vehicle = ghVehicle.ToString();
                            if (!GsaBasicBridgeLoad.VehicleList.Contains(vehicle))
                                this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized vehicle " + vehicle + ".  Please check with Alex if valid");
                        }
                    }
                    double start = 0, end = 0, interval = 1, intensity = 1;
                    DA.GetData(5, ref start);
                    DA.GetData(6, ref end);
                    DA.GetData(7, ref interval);
                    DA.GetData(8, ref intensity);
                    // Start, end and interval are lengths, so they are multiplied by
                    // Units.FeetToMetre in imperial documents, while intensity is a factor and is
                    // left unchanged. For example, start 10 in feet reaches the allocator as 10 ×
                    // Units.FeetToMetre.
                    double factor = isActiveRhinoImperial() ? Units.FeetToMetre : 1;
                    // ghPath.Value is cast with as, so a path value that is not a PathVehicle
                    // arrives as null.
                    GsaBasicBridgeLoad bbl = pelnoVan.allocateBasicBridgeLoad(name, iGroup, ghPath.Value as PathVehicle, type, vehicle,
                        factor * start, factor * end, factor * interval, intensity);
                    // The ID is recorded so that ClearData can release this load before the next
                    // solution.
                    mExistData.Add(bbl.ID);
                    DA.SetData(0, new GH_StructObj(bbl));
                }
            }
        }
        public override void ClearData()
        {
            // Release has to run before Clear, because the list holds the only IDs this component
            // passes to the release call. base.ClearData then clears the outputs.
            pelnoVan.releaseBasicBridgeLoad(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid
        {
            // Grasshopper uses this fixed identifier to match saved definitions to the component,
            // so changing it breaks existing files.
            get { return new Guid("{B00A840A-A916-4121-B4F7-4D90D1A81738}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.TributoryLoad; }
        }
    }
}
