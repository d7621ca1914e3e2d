/*
 * Two Grasshopper components that create uniform distributed loads on curve elements, given either
 * as an element list or as a single beam. Each SolveInstance reads the load case, target,
 * intensity, direction, projection and axis flags and a force-per-length unit, scales the
 * intensity, and calls pelnoVan.allocateLoadBeamUDL. The single result is wrapped in a one-item
 * list output. ggLoadBeamUDL adds an optional Name input, which moves the unit input to index 7;
 * ggLoadBeamUDLSS_OBSOLETE has no Name input, reads units from index 6 and passes an empty name.
 * Both record load IDs in mExistData so ClearData can remove them through pelnoVan.clearLoads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;


namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Visible variant with a Name input; the order of registered inputs must match the indices
    /// read in SolveInstance, with Name at 6 and units at 7.
    /// </summary>
    public class ggLoadBeamUDL : valroLixComp
    {
        public ggLoadBeamUDL()
          : base(valroLix.mPref + "LoadCrvUDL", "ggCUDL", "Create Uniform Distributed Loads for Curve Elements", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        {
        }

        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCase", "C", "Load case or load case ID", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Element or List of Elements", GH_ParamAccess.item);
            pManager.AddNumberParameter("Load Intensity", "V", "Load Intensity", GH_ParamAccess.item);
            ParameterDirection paramDir = new ParameterDirection();
            paramDir.SetPersistentData(new GH_Direction(DIRECTION.Z));
            string[] values = Enum.GetNames(typeof(DIRECTION));
            valroLixBasic.setIntParameterWithEnum(paramDir, values);
            pManager.AddParameter(paramDir, "Direction", "D", "Direction " + valroLixBasic.summarizeEnum(values), GH_ParamAccess.item);
            pManager.AddBooleanParameter("Projected", "P", "Projected Loads", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Local Axis", "A", "Local Axis", GH_ParamAccess.item, false);
            pManager.AddTextParameter("Name", "N", "Load Name", GH_ParamAccess.item);
            // Only the last added parameter, Name, is optional; when it is unset, sName stays an
            // empty string.
            pManager[pManager.ParamCount-1].Optional = true;
            ParameterForcePerLength paramF = new ParameterForcePerLength();
            // The default unit follows the active Rhino document: kip_ft when
            // isActiveRhinoImperial is true, otherwise kN_m.
            paramF.SetPersistentData(isActiveRhinoImperial() ? (int)Units.ForcePerLength.kip_ft : (int)Units.ForcePerLength.kN_m);
            valroLixBasic.setIntParameterWithEnum(paramF, Enum.GetNames(typeof(Units.ForcePerLength)));
            pManager.AddParameter(paramF, "Load Units", "U", "Load Unit", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Curve Element Uniform Loads", "L", "Curve Element Uniform Loads", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo iL = null;
            GH_LoadCase lc = null;
            if (!DA.GetData(0, ref lc))
                return;
            if (!DA.GetData(1, ref iL))
                return;
            double dVal = 0;
            if(!DA.GetData(2, ref dVal))
                return;
            DIRECTION dir = DIRECTION.Z;
            int ii = 0;
            // Direction stays Z when input 3 supplies nothing.
            if (DA.GetData(3, ref ii))
            {
                try { dir = (DIRECTION)ii; }
                catch (Exception) { }
            }
            bool bProj = false;
            bool bAxis = false;
            Units.ForcePerLength units = Units.ForcePerLength.kN_m;
            DA.GetData(4, ref bProj);
            DA.GetData(5, ref bAxis);
            string sName = "";
            DA.GetData(6, ref sName);
            // The unit is read into the same ii used for direction; the unit parameter was given
            // persistent data at registration, so it normally supplies its own value.
            DA.GetData(7, ref ii);
            try
            { units = (Units.ForcePerLength)ii; }
            catch (Exception) { }
            // Intensity is multiplied by the unit factor, and N_m keeps a scale of 1. Example: 3
            // in a unit with factor f gives 3f.
            double dScale = 1;
            if (units != Units.ForcePerLength.N_m)
                dScale = Units.getForcePerLengthUnitFactor(units);
            GH_List gL = iL as GH_List;
            if (gL != null)
            {
                StructList list = gL.Value as StructList;
                if (list != null)
                {
                    if (list.Type != StructListType.ELEMENT)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "List must comprise of elements");
                        return;
                    }
                    // The axis flag selects AxisReference.LOCAL or GLOBAL. One load covers the
                    // whole list and is still returned inside a single-item list, because the
                    // output has list access.
                    StructLoad loadUDL = pelnoVan.allocateLoadBeamUDL(list, lc.Value, (bAxis ? AxisReference.LOCAL : AxisReference.GLOBAL), dir, dScale * dVal, bProj, sName);
                    mExistData.Add(loadUDL.ID);
                    DA.SetDataList(0, new List<GH_StructLoad>() { new GH_StructLoad(loadUDL) });
                    return;
                }
            }
            GH_Beam ghBeam = iL as GH_Beam;
            // Anything that is neither a StructList of elements nor a valid beam, including a
            // GH_List holding another value type, ends in the type error.
            if (ghBeam != null && ghBeam.IsValid)
            {
                StructLoad load = pelnoVan.allocateLoadBeamUDL(ghBeam.Value, lc.Value, (bAxis ? AxisReference.LOCAL : AxisReference.GLOBAL), dir, dScale * dVal, bProj,sName);
                mExistData.Add(load.ID);
                DA.SetDataList(0, new List<GH_StructLoad>() { new GH_StructLoad(load) });
            }
            else
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input E  must be of type Element List or Element");
        }

        /// <summary>
        /// Removes created data upon model update
        /// Overrides ggComponentBase.ClearData
        /// </summary>
        public override void ClearData()
        {
            // Recorded loads are deleted through their IDs before the ID list is emptied, then the
            // base class clears its own data.
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("{86E9B1C7-A120-4F3F-A331-5C00E3C77F3B}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.TributoryLoad;
            }
        }

    }
        /// <summary>
        /// Copy with the same names as ggLoadBeamUDL but its own GUID and no Name input; hidden
        /// exposure keeps it off the toolbar while its GUID still identifies it.
        /// </summary>
        public class ggLoadBeamUDLSS_OBSOLETE : valroLixComp
    {
        public ggLoadBeamUDLSS_OBSOLETE()
          : base(valroLix.mPref + "LoadCrvUDL", "ggCUDL", "Create Uniform Distributed Loads for Curve Elements", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        {
        }

        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCase", "C", "Load case or load case ID", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Element or List of Elements", GH_ParamAccess.item);
            pManager.AddNumberParameter("Load Intensity", "V", "Load Intensity", GH_ParamAccess.item);
            ParameterDirection paramDir = new ParameterDirection();
            paramDir.SetPersistentData(new GH_Direction(DIRECTION.Z));
            string[] values = Enum.GetNames(typeof(DIRECTION));
            valroLixBasic.setIntParameterWithEnum(paramDir, values);
            pManager.AddParameter(paramDir, "Direction", "D", "Direction " + valroLixBasic.summarizeEnum(values), GH_ParamAccess.item);
            pManager.AddBooleanParameter("Projected", "P", "Projected Loads", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Local Axis", "A", "Local Axis", GH_ParamAccess.item, false);
            ParameterForcePerLength paramF = new ParameterForcePerLength();
            // This uses the same imperial-aware default unit as ggLoadBeamUDL.
            paramF.SetPersistentData(isActiveRhinoImperial() ? (int)Units.ForcePerLength.kip_ft : (int)Units.ForcePerLength.kN_m);
            valroLixBasic.setIntParameterWithEnum(paramF, Enum.GetNames(typeof(Units.ForcePerLength)));
            pManager.AddParameter(paramF, "Load Units", "U", "Load Unit", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Curve Element Uniform Loads", "L", "Curve Element Uniform Loads", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo iL = null;
            GH_LoadCase lc = null;
            if (!DA.GetData(0, ref lc))
                return;
            if (!DA.GetData(1, ref iL))
                return;
            double dVal = 0;
            if(!DA.GetData(2, ref dVal))
                return;
            DIRECTION dir = DIRECTION.Z;
            int ii = 0;
            if (DA.GetData(3, ref ii))
            {
                try { dir = (DIRECTION)ii; }
                catch (Exception) { }
            }
            bool bProj = false;
            bool bAxis = false;
            Units.ForcePerLength units = Units.ForcePerLength.kN_m;
            DA.GetData(4, ref bProj);
            DA.GetData(5, ref bAxis);
            // Without a Name input, the unit input sits at index 6, and ii is again shared with
            // the direction read.
            DA.GetData(6, ref ii);
            try
            { units = (Units.ForcePerLength)ii; }
            catch (Exception) { }
            double dScale = 1;
            if (units != Units.ForcePerLength.N_m)
                dScale = Units.getForcePerLengthUnitFactor(units);
            GH_List gL = iL as GH_List;
            if (gL != null)
            {
                StructList list = gL.Value as StructList;
                if (list != null)
                {
                    if (list.Type != StructListType.ELEMENT)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "List must comprise of elements");
                        return;
                    }
                    // The load name is always an empty string here, for both the list and the
                    // single-beam path.
                    StructLoad loadUDL = pelnoVan.allocateLoadBeamUDL(list, lc.Value, (bAxis ? AxisReference.LOCAL : AxisReference.GLOBAL), dir, dScale * dVal, bProj, "");
                    mExistData.Add(loadUDL.ID);
                    DA.SetDataList(0, new List<GH_StructLoad>() { new GH_StructLoad(loadUDL) });
                    return;
                }
            }
            GH_Beam ghBeam = iL as GH_Beam;
            if (ghBeam != null && ghBeam.IsValid)
            {
                StructLoad load = pelnoVan.allocateLoadBeamUDL(ghBeam.Value, lc.Value, (bAxis ? AxisReference.LOCAL : AxisReference.GLOBAL), dir, dScale * dVal, bProj, "");
                mExistData.Add(load.ID);
                DA.SetDataList(0, new List<GH_StructLoad>() { new GH_StructLoad(load) });
            }
            else
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input E  must be of type Element List or Element");
        }

        /// <summary>
        /// Removes created data upon model update
        /// Overrides ggComponentBase.ClearData
        /// </summary>
        public override void ClearData()
        {
            // Loads are deleted through their recorded IDs before the list is emptied, then the
            // base class clears its own data.
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("{7b1a11d6-e745-4bf8-87bb-7d5c991b7ff9}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.TributoryLoad;
            }
        }

    }
}
