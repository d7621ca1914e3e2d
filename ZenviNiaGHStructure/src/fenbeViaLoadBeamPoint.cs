/*
 * Grasshopper component that creates a point load on curve elements, either on a whole element
 * list or on a single beam. SolveInstance gathers the load case, target, position, intensity,
 * direction, projection flag, axis flag and force unit. It converts the position and intensity,
 * then passes them to pelnoVan.allocateLoadBeamPoint. The new load's ID goes into mExistData so
 * ClearData can ask pelnoVan.clearLoads to delete it on the next update.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;
using Grasshopper.Kernel.Types;
namespace ZenviNia.GH.Structure
{
    public class fenbeViaLoadBeamPoint : valroLixComp
    {
        public fenbeViaLoadBeamPoint()
          : base(valroLix.mPref + "LoadCrvPoint", "ggCLP", "Create Point Loads for Curve Elements", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        {
        }

        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.TributoryLoad;
            }
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCase", "C", "Load case or load case ID", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Element or List of Elements", GH_ParamAccess.item);
            // Position defaults to -0.5; per the parameter description, negative values are
            // proportional and positive ones are a distance in document units.
            pManager.AddNumberParameter("Position", "P", "Position, -ve propotional, +ve distance rhino document units", GH_ParamAccess.item, -0.5);
            pManager.AddNumberParameter("Load Intensity", "L", "Load Intensity at Position 1", GH_ParamAccess.item);
            // Direction and unit inputs are integer parameters whose allowed values come from enum
            // names, listed in the description by summarizeEnum; their defaults are Z and kN.
            ParameterDirection paramDir = new ParameterDirection();
            paramDir.SetPersistentData(new GH_Direction(DIRECTION.Z));
            string[] values = Enum.GetNames(typeof(DIRECTION));
            valroLixBasic.setIntParameterWithEnum(paramDir, values);
            pManager.AddParameter(paramDir, "Direction", "D", "Direction " + valroLixBasic.summarizeEnum(values), GH_ParamAccess.item);
            pManager.AddBooleanParameter("Projected", "P", "Projected Loads", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Local Axis", "A", "Local Axis", GH_ParamAccess.item, false);
            ParameterForceUnit paramF = new ParameterForceUnit();
            paramF.SetPersistentData((int)Units.Force.kN);
            values = Enum.GetNames(typeof(Units.Force));
            valroLixBasic.setIntParameterWithEnum(paramF, values);
            pManager.AddParameter(paramF, "Load Units", "U", "Load Unit " + valroLixBasic.summarizeEnum(values), GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Curve Element Point Load", "L", "Curve Element Point Load", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo iL = null;
            GH_LoadCase lc = null;
            if (!DA.GetData(0, ref lc))
                return;
            if (!DA.GetData(1, ref iL))
                return;
            double dForce = 0;
            double dPos = 0;
            if (!DA.GetData(2, ref dPos))
                return;
            if (!DA.GetData(3, ref dForce))
                return;
            DIRECTION dir = DIRECTION.Z;
            int ii = 0;
            // If input 4 yields no integer, dir stays Z. The same variable ii is reused for the
            // unit input below.
            if(DA.GetData(4, ref ii))
            {
                try { dir = (DIRECTION)ii; }
                catch (Exception) { }
            }
            bool bProj = false;
            bool bAxis = false;
            // Projected and Local Axis are read without checking the result, so unset inputs leave
            // both false.
            DA.GetData(5, ref bProj);
            DA.GetData(6, ref bAxis);
            Units.Force units = Units.Force.kN;
            if(DA.GetData(7, ref ii))
            {
                try { units = (Units.Force)ii; }
                catch (Exception) { }
            }
            // Intensity is multiplied by the reciprocal of the unit factor, while N keeps a scale
            // of 1. Example: 10 in a unit whose factor is f becomes 10/f.
            double dScale = 1;
            if(units!=Units.Force.N)
                dScale = 1/Units.getForceUnitFactor(units);
            // The element input is tried first as a wrapped StructList; a GH_List whose value is
            // not a StructList falls through to the beam test and ends in the type error.
            GH_List gL = iL as GH_List;
            if (gL != null)
            {
                StructList list = gL.Value as StructList;
                if (list != null)
                {
                    if (list.Type != StructListType.ELEMENT)
                    {
                        this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "List must comprise of elements");
                        return;
                    }
                    // Only positive positions are scaled from CAD units by mScaleFromCAD; zero and
                    // negative proportional values pass unchanged. For example, -0.5 stays -0.5,
                    // while 2 becomes 2 × mScaleFromCAD. The Local Axis flag is passed inverted.
                    StructLoad loadPt = pelnoVan.allocateLoadBeamPoint(list, lc.Value, !bAxis, dir, (dPos > 0 ? SolviFen.SolviFen.mScaleFromCAD * dPos : dPos), dScale * dForce, bProj);
                    mExistData.Add(loadPt.ID);

                    GH_StructLoad gLoad = new GH_StructLoad(loadPt);
                    DA.SetData(0, gLoad);
                    return;
                }
            }
            // A single beam must also report IsValid; an invalid beam gets the same error as a
            // wrong type.
            GH_Beam ghBeam = iL as GH_Beam;
            if (ghBeam != null && ghBeam.IsValid)
            {
                StructLoad loadPt = pelnoVan.allocateLoadBeamPoint(ghBeam.Value, lc.Value, !bAxis, dir, (dPos > 0 ? SolviFen.SolviFen.mScaleFromCAD * dPos : dPos), dScale * dForce, bProj);
                GH_StructLoad gLoad = new GH_StructLoad(loadPt);
                mExistData.Add(loadPt.ID);
                DA.SetData(0, gLoad);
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
            // Recorded loads are deleted before their IDs are forgotten, then the base class
            // clears its own data.
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("{03D4869F-7A8B-4d16-9E96-9EFCE92E29AC}"); }
        }
    }
}
