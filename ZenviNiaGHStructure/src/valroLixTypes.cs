/*
 * Grasshopper components that turn user inputs into structural type values, property objects and
 * construction stages. The type selectors only cast an integer to an enum and wrap it. The creator
 * components read their inputs in SolveInstance and hand them to pelnoVan, which allocates the
 * object. Each creator records the returned ID in mExistData and outputs a Goo wrapper. ClearData
 * walks mExistData, releases each recorded ID through the matching pelnoVan release method, then
 * empties the list before calling the base, so objects from one solution are freed before the next
 * one allocates again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;
using Grasshopper.GUI;

using Rhino.Geometry;
using Rhino.Geometry.Collections;

using Rhino.Commands;

using ZenviNia.Structure;
using ZenviNia.Structure.GSA;
using Props = ZenviNia.Structure.Props;
using System.Drawing;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Hidden selector that turns an integer into a GH_BeamType by casting it straight to ELEMTYPE,
    /// with no lookup table in between.
    /// </summary>
    public class ggBeamTypeSelectSS_OBSOLETE : valroLixCompStructureAttributes
    {
        public ggBeamTypeSelectSS_OBSOLETE()
          : base(valroLix.mPref + "BeamType", "ggBT", "Beam Type: 0 - BAR, 1 - BEAM, 2 - CABLE, 3 - LINK, 4 - SPACER, 5 - STRUT, 6 - TIE")
        { }
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar, while definitions that already
        /// contain it still load through its ComponentGuid.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The default of 1 plus Optional means an unconnected input still produces a value,
            // the enum member numbered 1.
            pManager.AddIntegerParameter("Type", "I", "Beam Type: 0 - BAR, 1 - BEAM, 2 - CABLE, 3 - LINK, 4 - SPACER, 5 - STRUT, 6 - TIE", GH_ParamAccess.item, 1);
            pManager[0].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("BeamType", "T", "Beam Type", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Starting at 1 keeps the value defined even if GetData returns nothing. The cast does
            // no range check, so any integer becomes an ELEMTYPE value whether or not the enum
            // defines it.
            GH_Integer gh_i = new GH_Integer(1);
            DA.GetData(0, ref gh_i);
            DA.SetData(0, new GH_BeamType((ELEMTYPE)gh_i.Value));
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }

        /// <summary>
        /// Saved definitions find this component by this Guid, so changing it stops existing files
        /// from loading it.
        /// </summary>
        public override Guid ComponentGuid
        { get { return new Guid("{EA9768D0-1FF2-49f0-A313-4EE50870DA8A}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamType; } }
    }
    /// <summary>
    /// Hidden counterpart of the beam type selector for AREATYPE, with the same cast-and-wrap
    /// behaviour and the same default of 1.
    /// </summary>
    public class ggAreaTypeSelectSS_OBSOLETE : valroLixCompStructureAttributes
    {
        public ggAreaTypeSelectSS_OBSOLETE()
          : base(valroLix.mPref + "AreaType", "ggAT", "Area Type: 0 - UNDEF, 1 - VOID, 2 - ONE_WAY, 3 - TWO_WAY, 4 - MULTI_WAY")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Type", "I", "Area Type: 0 - UNDEF, 1 - VOID, 2 - ONE_WAY, 3 - TWO_WAY, 4 - MULTI_WAY", GH_ParamAccess.item, 1);
            pManager[0].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("AreaType", "T", "Area Type", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // As with the beam type, the integer is cast without validation, so an input of 7
            // becomes AREATYPE value 7 even though the description lists only 0 to 4.
            GH_Integer gh_i = new GH_Integer(1);
            DA.GetData(0, ref gh_i);
            DA.SetData(0, new GH_AreaType((AREATYPE)gh_i.Value));
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }

        public override Guid ComponentGuid
        { get { return new Guid("{A5D80E77-C542-401D-A51A-6F0418B82E90}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamType; } }
    }

    /// <summary>
    /// Hidden section property creator whose cleanup releases section property IDs recorded in
    /// mExistData.
    /// </summary>
    public class ggCreateSectionPropertySSGSA_OBSOLETE : valroLixCompStructureAttributes
    {
        public ggCreateSectionPropertySSGSA_OBSOLETE() : base(valroLix.mPref + "CreateSectionProp", "ggSP", "Create Structural Section Property") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        /// <summary>
        /// Each recorded ID is released before the list is cleared, so no allocated section
        /// property is left behind once the base clears outputs.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseSectionProperty(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Profile", "P", "String, planar curve or surface defining property", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name for Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Optional Property Material, defaults to Steel", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Low Prop ID", "PID", "Generated property id lowest number", GH_ParamAccess.item, 1);
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item);
            // The chained assignment marks Name, Material and Color as optional. Profile has no
            // default and stays required, and Low Prop ID falls back to its default of 1.
            pManager[4].Optional = pManager[1].Optional = pManager[2].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Section Property ", "P", "Structural Section Property", GH_ParamAccess.item);
        }

        public override Guid ComponentGuid { get { return new Guid("{314f7e19-15a5-4e4a-9a87-a724bb0ff7c0}"); } }
        protected override Bitmap Icon { get { return Properties.Resources.props; } }
    }
    /// <summary>
    /// Creates a mass property from an ID hint, a name, a mass value and its unit, and converts the
    /// mass with the unit's factor before allocation.
    /// </summary>
    public class fenbeViaCreatePropMass : valroLixCompStructureAttributes
    {
        public fenbeViaCreatePropMass()
          : base(valroLix.mPref+"CreatePropMass", "ggPropMass", "Create Structural Mass Property")
        { }

        public override GH_Exposure Exposure { get { return GH_Exposure.obscure | GH_Exposure.tertiary; } }
        /// <summary>
        /// Releases every mass property allocated by earlier solutions. The IDs in mExistData are
        /// the ones pelnoVan returned, not the requested ones.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseMassProperty(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {

            // The ID is only the lowest acceptable value; pelnoVan may hand back a higher ID when
            // this one is taken.
            pManager.AddIntegerParameter("Property ID", "I", "Lowest Acceptable Property ID", GH_ParamAccess.item, 1);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");
            pManager.AddNumberParameter("Mass", "M", "Mass", GH_ParamAccess.item);
            // The mass unit is an integer parameter defaulting to 0, set up through
            // setIntParameterWithEnum with the member names of Units.Mass.
            ParameterMass pM = new ParameterMass();
            pM.SetPersistentData(0);
            valroLixBasic.setIntParameterWithEnum(pM, System.Enum.GetNames(typeof(Units.Mass)));
            pManager.AddParameter(pM, "Mass Units", "U", "Mass Units", GH_ParamAccess.item);
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item);
            // Only Color is optional. Mass has no default, so it must be supplied for the
            // component to produce a property.
            pManager[4].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Mass Property", "P", "Structural Mass Property", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // iMass stays 0 when the unit input yields nothing, and that value is then cast to
            // Units.Mass like any other integer.
            int id = 1, iMass = 0;
            // Nothing is allocated or output unless the ID input yields a value.
            if (DA.GetData(0, ref id))
            {
                GH_String gh_name = new GH_String("");
                DA.GetData(1, ref gh_name);
                GH_Number gh_mass = null;
                DA.GetData(2, ref gh_mass);
                DA.GetData(3, ref iMass);
                Units.Mass units = Units.Mass.Default;
                // Casting an int to an enum never throws in C#, so an integer outside the enum's
                // defined values is kept as is instead of falling back to Default.
                try { units = (Units.Mass)iMass; }
                catch (Exception) { }
                // The mass is multiplied by the inverse of the unit's factor. For example, if
                // getMassFactor returns 1000 for the chosen unit, an input of 5 is passed on as
                // 0.005. With Default the value passes through unchanged.
                double factor = 1;
                if (units != Units.Mass.Default)
                    factor = 1 / Units.getMassFactor(units);
                // Color.Empty is what pelnoVan receives when no colour is connected.
                Color col = Color.Empty;
                GH_Colour gh_col = null;
                if (DA.GetData(4, ref gh_col))
                    col = gh_col.Value;
                // The stored mass is the input scaled by factor, in the same call that assigns the
                // property its ID.
                StructObj prop = pelnoVan.allocatePropMass(id, gh_name.Value, factor * gh_mass.Value, col);
                // The ID actually allocated is recorded so ClearData can release it on the next
                // solution.
                mExistData.Add(prop.ID);
                DA.SetData(0, new GH_StructPropMass(prop));
            }
        }

        public override Guid ComponentGuid { get { return new Guid("{75F37287-3CD6-4b3d-A8E7-76C0A74A0EFC}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }

    /// <summary>
    /// Creates a link property whose type comes from an integer input cast to StructPropLink.TYPE,
    /// with an optional custom string and colour.
    /// </summary>
    public class fenbeViaCreatePropLink : valroLixCompStructureAttributes
    {
        public fenbeViaCreatePropLink()
          : base(valroLix.mPref+"CreatePropLink", "ggPropLink", "Create Structural Link Property")
        { }

        public override GH_Exposure Exposure { get { return GH_Exposure.obscure | GH_Exposure.quarternary; } }
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseLinkProperty(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Property ID", "I", "Lowest Acceptable Property ID", GH_ParamAccess.item, 1);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");

            // The enum names are used twice: summarized into the input description and attached to
            // the integer parameter through setIntParameterWithEnum.
            string[] enumList = System.Enum.GetNames(typeof(StructPropLink.TYPE));
            pManager.AddIntegerParameter("Link Type", "T", "Link Type: " + valroLixBasic.summarizeEnum(enumList), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[2] as Param_Integer, enumList);

            pManager.AddTextParameter("Custom", "C", "Custom", GH_ParamAccess.item, "");
            pManager.AddColourParameter("Colour", "C", "Colour", GH_ParamAccess.item);
            // Custom and Colour are optional. Custom still defaults to an empty string, and the
            // colour falls back to Color.Empty.
            pManager[3].Optional = pManager[4].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Link Property", "P", "Structural Link Property", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int id = -1, iLinkType = 0;
            if (DA.GetData(0, ref id))
            {
                string name = "";
                string custom = "";
                GH_Colour gh_col = null;
                // GENERIC is used only when the type input yields nothing. Otherwise the integer
                // is cast unchecked, like the mass units above.
                StructPropLink.TYPE linkType = StructPropLink.TYPE.GENERIC;
                DA.GetData(1, ref name);
                if (DA.GetData(2, ref iLinkType))
                    try { linkType = (StructPropLink.TYPE)iLinkType; } catch { }
                DA.GetData(3, ref custom);
                Color col = Color.Empty;
                if (DA.GetData(4, ref gh_col))
                    col = gh_col.Value;

                // pelnoVan receives the requested lowest ID, and the returned property carries the
                // ID that is recorded and later released through releaseLinkProperty.
                StructObj prop = pelnoVan.allocatePropLink(id, name, col, linkType, custom);
                mExistData.Add(prop.ID);
                DA.SetData(0, new GH_StructPropLink(prop));
            }
        }

        public override Guid ComponentGuid { get { return new Guid("{92C455F5-46B9-4810-A670-12CAD6E02D13}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }

    /// <summary>
    /// Creates a damper property from a type and six dashpot constants: three translational and
    /// three rotational, with units given in the input descriptions.
    /// </summary>
    public class fenbeViaCreatePropDamper : valroLixCompStructureAttributes
    {
        public fenbeViaCreatePropDamper()
          : base(valroLix.mPref+"CreatePropDamper", "ggPropDamper", "Create Structural Damper Property")
        { }

        public override GH_Exposure Exposure { get { return GH_Exposure.obscure | GH_Exposure.quarternary; } }
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseDamperProperty(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Property ID", "I", "Lowest Acceptable Property ID", GH_ParamAccess.item, 1);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");

            string[] enumList = System.Enum.GetNames(typeof(StructPropDamper.TYPE));
            pManager.AddIntegerParameter("Damper Type", "T", "Damper Type: " + valroLixBasic.summarizeEnum(enumList), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[2] as Param_Integer, enumList);

            // All six constants default to 0, so an unconnected axis adds no damping in that
            // direction.
            pManager.AddNumberParameter("X", "X", "Dashpot Constant X [Ns/m]", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Y", "Y", "Dashpot Constant Y [Ns/m]", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Z", "Z", "Dashpot Constant Z [Ns/m]", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("XX", "XX", "Dashpot Constant XX [Nms/rad]", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("YY", "YY", "Dashpot Constant YY [Nms/rad]", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("ZZ", "ZZ", "Dashpot Constant ZZ [Nms/rad]", GH_ParamAccess.item, 0);
            pManager.AddColourParameter("Colour", "C", "Colour", GH_ParamAccess.item);
            // Only Colour is marked optional; every other input has a default and so still yields
            // a value when left unconnected.
            pManager[9].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Damper Property", "P", "Structural Damper Property", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // custno holds the damper-type integer read from input 2 before it is cast to
            // StructPropDamper.TYPE.
            int id = -1, custno = 0;
            if (DA.GetData(0, ref id))
            {
                string name = "";
                GH_Colour gh_col = null;
                // VISCOUS is the fallback when the type input yields nothing.
                StructPropDamper.TYPE dampType = StructPropDamper.TYPE.VISCOUS;
                DA.GetData(1, ref name);
                if (DA.GetData(2, ref custno))
                    try { dampType = (StructPropDamper.TYPE)custno; } catch { }
                double x = 0, y = 0, z = 0, xx = 0, yy = 0, zz = 0;
                DA.GetData(3, ref x);
                DA.GetData(4, ref y);
                DA.GetData(5, ref z);
                DA.GetData(6, ref xx);
                DA.GetData(7, ref yy);
                DA.GetData(8, ref zz);
                Color col = Color.Empty;
                if (DA.GetData(9, ref gh_col))
                    col = gh_col.Value;

                // Constants are passed in the order X, Y, Z, XX, YY, ZZ, matching input indices 3
                // to 8.
                StructObj prop = pelnoVan.allocatePropDamper(id, name, col, dampType, x, y, z, xx, yy, zz);
                mExistData.Add(prop.ID);
                DA.SetData(0, new GH_StructPropDamper(prop));
            }
        }

        public override Guid ComponentGuid { get { return new Guid("d40d0429-f153-43da-a458-2c0cb3281594"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }


    /// <summary>
    /// Hidden older link creator that reads the link type from a ggParamLinkPropType parameter
    /// carrying GH_LinkPropType. It releases through the same releaseLinkProperty as the newer link
    /// component.
    /// </summary>
    public class fenbeViaCreatePropLink_OBSOLETE : valroLixCompStructureAttributes
    {
        public fenbeViaCreatePropLink_OBSOLETE()
          : base(valroLix.mPref + "CreatePropLink", "ggPropLink", "Create Structural Link Property")
        { }

        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseLinkProperty(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Property ID", "I", "Lowest Acceptable Property ID", GH_ParamAccess.item, 1);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");

            // The persistent data is a default-constructed GH_LinkPropType, so the type input has
            // a value even when unconnected.
            ggParamLinkPropType ggparam = new ggParamLinkPropType();
            ggparam.SetPersistentData(new GH_LinkPropType());
            pManager.AddParameter(ggparam, "Link Type", "T", "Link Type", GH_ParamAccess.item);

            pManager.AddTextParameter("Custom", "C", "Custom", GH_ParamAccess.item, "");
            pManager.AddColourParameter("Colour", "C", "Colour", GH_ParamAccess.item);
            pManager[3].Optional = pManager[4].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Link Property", "P", "Structural Link Property", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int id = -1;
            if (DA.GetData(0, ref id))
            {
                string name = "";
                string custom = "";
                GH_Colour gh_col = null;
                // Constructing linkType up front means linkType.Value can still be read when input
                // 2 returns nothing.
                GH_LinkPropType linkType = new GH_LinkPropType();
                DA.GetData(1, ref name);
                DA.GetData(2, ref linkType);
                DA.GetData(3, ref custom);
                Color col = Color.Empty;
                if (DA.GetData(4, ref gh_col))
                    col = gh_col.Value;

                StructObj prop = pelnoVan.allocatePropLink(id, name, col, linkType.Value, custom);
                mExistData.Add(prop.ID);
                DA.SetData(0, new GH_StructPropLink(prop));
            }
        }

        /// <summary>
        /// This Guid differs from the newer link component's, so both can load side by side even
        /// though they share names and nicknames.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{F6351533-3AC0-4881-A5AC-BF0E5794810B}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }

    /// <summary>
    /// Builds a construction stage from a name, an ID hint, a colour, a creep coefficient, a time
    /// in days, and two element lists flattened into space-separated token strings.
    /// </summary>
    public class fenbeViaCreateStage : valroLixCompStructureAttributes
    {
        public fenbeViaCreateStage()
          : base(valroLix.mPref + "CreateStage", "ggStage", "Create Stage")
        { }

        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Stage ID", "I", "Stage lowest acceptable ID", GH_ParamAccess.item, 1);
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item);
            // List access lets any mix of beams, finite elements, properties and lists be
            // connected at once.
            pManager.AddGenericParameter("Active Elements in Stage", "A", "Active elements in stage (Defaults to All).  This is early work in progress so please contact Sam if not behaving as intended!", GH_ParamAccess.list);
            pManager.AddNumberParameter("Phi", "P", "Concrete Creep Coefficient", GH_ParamAccess.item, 0);
            pManager.AddIntegerParameter("Stage Time", "T", "Stage Time in Days", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter("Lock Releases", "L", "Elements with Locked Releases in Stage (Defaults to none)", GH_ParamAccess.list);
            // Colour, Active Elements and Lock Releases are optional. ID, Phi and Stage Time have
            // defaults, so only Name must be supplied.
            pManager[3].Optional = pManager[2].Optional = pManager[6].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Stage", "S", "Stage", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            List<IGH_Goo> activeItems = new List<IGH_Goo>();
            List<IGH_Goo> lockItems = new List<IGH_Goo>();
            int id = 1;
            // Without a name nothing is built, allocated or output.
            if (DA.GetData(0, ref name))
            {
                DA.GetData(1, ref id);
                Color col = Color.Empty;
                DA.GetData(2, ref col);
                DA.GetDataList(3, activeItems);
                // These literal strings are what the stage receives when the active and lock lists
                // are empty.
                string activeElems = "all";
                string lockElems = "none";
                if (activeItems.Count > 0)
                {
                    List<string> actives = new List<string>();
                    // Each item becomes one token, checked in this order: a beam or finite element
                    // gives its ID, a structural property gives its ListToken, a GH_List gives its
                    // name in double quotes, and anything else gives its ToString. For example,
                    // beams 3 and 7 plus a list named Core give 3 7 "Core".
                    foreach (IGH_Goo goo in activeItems)
                    {
                        GH_Beam ggB = goo as GH_Beam;
                        if (ggB != null) //Beam
                            actives.Add(ggB.Value.ID.ToString());
                        else
                        {                            
                            GH_FiniteElem ggF = goo as GH_FiniteElem;
                            if (ggF != null)
                                actives.Add(ggF.Value.ID.ToString());
                            else
                            {
                                GH_StructProp ggSP = goo as GH_StructProp;
                                if (ggSP != null)
                                    actives.Add((ggSP.Value as Props.StructProp).ListToken());
                                else
                                {
                                    GH_List ggL = goo as GH_List;
                                    if (ggL != null)
                                        actives.Add("\""+ggL.Value.Name+"\"");
                                    else
                                        actives.Add(goo.ToString());
                                }


                            }
                        }
                    }
                    // Tokens are joined with single spaces, so the stage receives one string, not
                    // a collection.
                    activeElems = string.Join(" ", actives);
                }

                double phi = 0;
                DA.GetData(4, ref phi);
                int startTime = 0;
                DA.GetData(5, ref startTime);

                // Lock items are flattened with the same token rules as the active items, and
                // lockElems keeps "none" if the list is empty.
                DA.GetDataList(6, lockItems);
                
                if (lockItems.Count > 0)
                {
                    List<string> locks = new List<string>();
                    foreach (IGH_Goo goo in lockItems)
                    {
                        GH_Beam ggB = goo as GH_Beam;
                        if (ggB != null) //Beam
                            locks.Add(ggB.Value.ID.ToString());
                        else
                        {
                            GH_FiniteElem ggF = goo as GH_FiniteElem;
                            if (ggF != null)
                                locks.Add(ggF.Value.ID.ToString());
                            else
                            {
                                GH_StructProp ggSP = goo as GH_StructProp;
                                if (ggSP != null)
                                    locks.Add((ggSP.Value as Props.StructProp).ListToken());
                                else
                                {
                                    GH_List ggL = goo as GH_List;
                                    if (ggL != null)
                                        locks.Add("\"" + ggL.Value.Name + "\"");
                                    else
                                        locks.Add(goo.ToString());
                                }
                            }
                        }
                    }
                    lockElems = string.Join(" ", locks);
                }

                // The stage object is built first and then registered through allocateStage. The
                // ID recorded afterwards is whatever s.ID holds once that call returns.
                StructStage s = new ZenviNia.Structure.StructStage(id, name, col, activeElems, phi, startTime, lockElems);
                pelnoVan.allocateStage(s);
                mExistData.Add(s.ID);
                DA.SetData(0, new GH_StructStage(s));
            }
        }

        /// <summary>
        /// Releases every stage registered by earlier solutions, using the IDs collected in
        /// mExistData.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseStage(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        public override Guid ComponentGuid { get { return new Guid("{90C04A31-67C8-400D-B6BA-F508104B8EE4}"); } }
        /// <summary>
        /// The stage component reuses the list-creation icon.
        /// </summary>
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mCreateList; } }
    }   
}
