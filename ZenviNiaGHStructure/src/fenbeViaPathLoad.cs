/*
 * Grasshopper component that builds one path load per solve on an existing path. It reads a load
 * type, a varying-UDL option with its factor, two further numbers, an optional vehicle and a
 * vehicle factor. Unlike the other components here it takes no name, and only the path is
 * required. The values go to pelnoVan.allocatePathLoad with the last one converted to metres in
 * imperial documents. Allocated IDs collect in mExistData and are released through
 * pelnoVan.releasePathLoad in ClearData.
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
    public class fenbeViaPathLoad : valroLixComp
    {
        /// <summary>
        /// Public Constructor
        /// </summary>
        public fenbeViaPathLoad() : base(valroLix.mPref + "PathLoad", "ggPL", "GSA Path Load", valroLix.mGHCat, valroLix.mGHSubCat + "LoadsBridge")
        {
            // The component's preview is hidden by default.
            Hidden = true;
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The path comes first, at index 0, which shifts every other index by one compared
            // with the components that start with Name.
            pManager.AddGenericParameter("Path", "P", "Gsa Path", GH_ParamAccess.item);
            string[] names = Enum.GetNames(typeof(GsaPathLoadType));
            pManager.AddIntegerParameter("Type", "T", "Type " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)GsaPathLoadType.HA_Uniform);
            // Param(1) and Param(2) must stay the two enum inputs for their names to attach
            // correctly.
            valroLixBasic.setIntParameterWithEnum(pManager.Param(1) as Grasshopper.Kernel.Parameters.Param_Integer, names);
            names = Enum.GetNames(typeof(GsaPathLoadVariableUDL));
            pManager.AddIntegerParameter("VUdl", "V", "VaryingUDL " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)GsaPathLoadVariableUDL.UDL_Across_Lane);
            valroLixBasic.setIntParameterWithEnum(pManager.Param(2) as Grasshopper.Kernel.Parameters.Param_Integer, names);
            pManager.AddNumberParameter("VUdlF", "F", "VaryingUDLFactor", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("KEL", "K", "Knife Edge Load", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter("Vehicle", "V", "User Vehicle or vehicle name as text, Knife Edge Load if omitted", GH_ParamAccess.item);
            pManager.AddNumberParameter("VehicleF", "F", "VehicleFactor", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Exclusion", "E", "Exclusion in metres or feet", GH_ParamAccess.item, 0);
            // Only Vehicle, at index 5, is optional. When it is absent, the default vehicle text
            // set in SolveInstance is used.
            pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("PathLd", "L", "Path Load", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_StructPath ghPath = null;
            if (DA.GetData(0, ref ghPath))
            {
                // UDL and UDL_Across_Lane apply only when their inputs cannot be read. The
                // registered default for Type is HA_Uniform instead.
                GsaPathLoadType type = GsaPathLoadType.UDL;
                GsaPathLoadVariableUDL type2 = GsaPathLoadVariableUDL.UDL_Across_Lane;
                // One variable serves both enum reads. This is safe because each cast runs only
                // inside its own successful read.
                int i = 0;
                if (DA.GetData(1, ref i))
                {
                    try { type = (GsaPathLoadType)i; } catch (Exception) { }
                }
                if (DA.GetData(2, ref i))
                {
                    try { type2 = (GsaPathLoadVariableUDL)i; } catch (Exception) { }
                }
                // VUdlF, at index 3, fills udlFactor2, and KEL, at index 4, fills udlFactor. Both
                // are passed to the allocator in that order, without unit conversion.
                double udlFactor = 0, udlFactor2 = 1, vehicleFactor = 1, kel = 0;
                DA.GetData(3, ref udlFactor2);
                DA.GetData(4, ref udlFactor);
                IGH_Goo ghVehicle = null;
                // This text is the vehicle sent when no vehicle input is connected.
                string vehicle = "HB45-6";
                if (DA.GetData(5, ref ghVehicle))
                {
                    // A user vehicle is passed as its ID converted to text.
                    if (ghVehicle is GH_StructUserVehicle ghUV)
                        vehicle = ghUV.Value.ID.ToString();
                    else
                    {
                        // Other input becomes text and is checked against
                        // GsaBasicBridgeLoad.VehicleList. An unknown name gives an error but is
                        // still used.
                        vehicle = ghVehicle.ToString();
                        if (!GsaBasicBridgeLoad.VehicleList.Contains(vehicle))
                            this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized vehicle " + vehicle + ".  Please check with Alex if valid");
                    }
                }
                DA.GetData(6, ref vehicleFactor);
                // kel is filled from index 7, the Exclusion input, which is the only value here
                // described as a length.
                DA.GetData(7, ref kel);
                // Only kel is scaled. An exclusion of 3 in feet reaches the allocator as 3 ×
                // Units.FeetToMetre, while both factors and udlFactor pass unchanged.
                double factor = isActiveRhinoImperial() ? Units.FeetToMetre : 1;
                // ghPath.Value is cast with as, so a non-PathVehicle arrives as null.
                PathLoad pl = pelnoVan.allocatePathLoad(ghPath.Value as PathVehicle, type, type2, udlFactor2, udlFactor, vehicle, vehicleFactor, factor * kel);
                mExistData.Add(pl.ID);
                DA.SetData(0, new GH_StructObj(pl));
            }
        }
        public override void ClearData()
        {
            // IDs are released before the list is cleared so that none are lost.
            pelnoVan.releasePathLoad(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid
        {
            // Guid accepts this string with or without braces, so it parses like the other
            // components' identifiers.
            get { return new Guid("77F2ED69-C698-4C65-B7F9-3BB6484C9AD3"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.TributoryLoad; }
        }
    }
}
