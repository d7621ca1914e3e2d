/*
 * Grasshopper components that pass project location values and per-beam key/value entries on to
 * the structural model. The location component reads five optional inputs, converts the elevation
 * to metres when the active Rhino document is imperial, and outputs a wrapped GsaLocation. The
 * obsolete variant sends the same values to pelnoVan.setLocation, outputs the returned string, and
 * calls pelnoVan.clearBrideSpec whenever its data is cleared. The sID component calls
 * pelnoVan.assignSID for each beam it receives and records every assignment, so that ClearData can
 * reverse them with pelnoVan.clearSID before the next solve.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Builds a GsaLocation from north angle, elevation, country code and latitude/longitude, and
    /// outputs it as a GH_ProjectLocation rather than applying it directly.
    /// </summary>
    public class fenbeViaProjectLocation : valroLixCompProject
    {
        public fenbeViaProjectLocation()
          : base(valroLix.mPref + "Location", "ggPL", "GSA Project Location. Wire into the Bake Components Project Settings to Set")
        {
            Hidden = true;
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The default of 90 applies whenever the optional input is left unwired.
            pManager.AddNumberParameter("North", "N", "Angle of north from global X in degrees", GH_ParamAccess.item, 90);
            pManager.AddNumberParameter("Elevation", "E", "Elevation in Metres (Feet if rhino document units are feet or inches)", GH_ParamAccess.item, 0);
            pManager.AddTextParameter("Country", "C", "Country ie AU for Australia, GB for Great Britain", GH_ParamAccess.item, "");
            pManager.AddNumberParameter("Latitude", "L", "Latitude", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Longitude", "L", "Longitude", GH_ParamAccess.item, 0);
            // All five inputs are optional, so the component still solves with only default
            // values; Latitude and Longitude share the nickname "L".
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Project Location", "L", "Project Location", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // These starting values are only kept if GetData supplies nothing; a wired or
            // defaulted input overwrites them.
            double north = 0, elevation = 0, latitude = 0, longitude = 0;
            string country = "";
            DA.GetData<double>(0, ref north);
            DA.GetData<double>(1, ref elevation);
            DA.GetData<string>(2, ref country);
            DA.GetData<double>(3, ref latitude);
            DA.GetData<double>(4, ref longitude);
            // Only elevation is scaled: an input of 10 in a feet or inches document becomes 10 *
            // Units.FeetToMetre, while north, latitude and longitude pass through unchanged.
            double f = isActiveRhinoImperial() ? Units.FeetToMetre : 1;
            ZenviNia.Structure.GSA.GsaLocation location = new ZenviNia.Structure.GSA.GsaLocation(north, elevation * f, country, latitude, longitude);
            DA.SetData(0, new GH_ProjectLocation(location));
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{DCD6FA03-71D0-4F9E-B75D-84B2BCF12D70}"); }
        }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.SSI_IFC_Building; } }
    }
    /// <summary>
    /// Hidden-exposure variant with the same inputs and unit handling; its output is the text
    /// returned by pelnoVan.setLocation instead of a location object.
    /// </summary>
    public class fenbeViaProjectLocationSS_OBSOLETE : valroLixCompProject
    {
        public fenbeViaProjectLocationSS_OBSOLETE()
          : base(valroLix.mPref + "Location", "ggPL", "GSA Project Location, Only one location should be generated in each Grasshopper document")
        {
            Hidden = true;
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddNumberParameter("North", "N", "Angle of north from global X in degrees", GH_ParamAccess.item, 90);
            pManager.AddNumberParameter("Elevation", "E", "Elevation in Metres (Feet if rhino document units are feet or inches)", GH_ParamAccess.item, 0);
            pManager.AddTextParameter("Country", "C", "Country ie AU for Australia, GB for Great Britain", GH_ParamAccess.item, "");
            pManager.AddNumberParameter("Latitude", "L", "Latitude", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Longitude", "L", "Longitude", GH_ParamAccess.item, 0);
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Project Location", "L", "Project Location", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double north = 0, elevation = 0, latitude = 0, longitude = 0;
            string country = "";
            DA.GetData<double>(0, ref north);
            DA.GetData<double>(1, ref elevation);
            DA.GetData<string>(2, ref country);
            DA.GetData<double>(3, ref latitude);
            DA.GetData<double>(4, ref longitude);
            double f = isActiveRhinoImperial() ? Units.FeetToMetre : 1;
            string str = pelnoVan.setLocation(north, elevation * f, country, latitude, longitude);
            DA.SetData(0, new Grasshopper.Kernel.Types.GH_String(str));
        }
        /// <summary>
        /// Each clear of this component's data is paired with a pelnoVan.clearBrideSpec call, after
        /// the base clear has run.
        /// </summary>
        public override void ClearData()
        {
            base.ClearData();
            pelnoVan.clearBrideSpec();
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{66AF367E-D268-487C-BC4C-006144E9A1D1}"); }
        }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.SSI_IFC_Building; } }
    }

    /// <summary>
    /// Attaches a key/value entry to a beam through pelnoVan, keyed by the beam's ID, and undoes
    /// those entries when its data is cleared.
    /// </summary>
    public class fenbeViaSetSid : valroLixCompProject
    {
        /// <summary>
        /// Holds every beam/key pair passed to assignSID since the last clear, so ClearData removes
        /// exactly those entries; a key written twice for one beam is stored twice.
        /// </summary>
        internal List<Tuple<ZenviNia.Structure.Elements.IStructBeam, string>> mAssignments = new List<Tuple<ZenviNia.Structure.Elements.IStructBeam, string>>();
        public fenbeViaSetSid()
          : base(valroLix.mPref + " sID", "ggsID", "Set sID on structural object")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Object", "O", "Structural Object, contact Alex for objects other than beams", GH_ParamAccess.item);
            pManager.AddTextParameter("Key", "K", "Key for sID entry", GH_ParamAccess.item);
            pManager.AddTextParameter("Value", "V", "Value for sID entry", GH_ParamAccess.item);
        }
        /// <summary>
        /// There are no outputs; the component's only effect is the pelnoVan calls.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string key = "", value = "";
            GH_Beam b = null;
            // Input that cannot be read as a GH_Beam is skipped with no runtime message, so only
            // beams receive entries.
            if (DA.GetData<GH_Beam>(0, ref b))
            {
                DA.GetData<string>(1, ref key);
                DA.GetData<string>(2, ref value);
                // A null or empty key skips both the assignment and the record; an empty value is
                // still assigned.
                if (!string.IsNullOrEmpty(key))
                {
                    pelnoVan.assignSID(b.Value.ID, key, value);
                    mAssignments.Add(new Tuple<ZenviNia.Structure.Elements.IStructBeam, string>(b.Value, key));
                }
            }
        }
        public override void ClearData()
        {
            // Each recorded pair is cleared by the beam's ID at clear time, before the list is
            // emptied and the base data is cleared.
            foreach (Tuple<ZenviNia.Structure.Elements.IStructBeam, string> kv in mAssignments)
                pelnoVan.clearSID(kv.Item1.ID, kv.Item2);
            mAssignments.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{186E92C5-61D6-4670-AA69-B6528486C360}"); }
        }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.SSI_IFC_Building; } }
    }
}
