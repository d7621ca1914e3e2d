/*
 * Builds a GSA bridge-specification object from Grasshopper inputs and emits it wrapped in a
 * GH_SpecBridgeLoad. The registered inputs are integer enum selectors for walk load, heavy load
 * and heavy-load position, plus numeric factors and an influence point count. SolveInstance reads
 * them in the same index order, casts the integers to their enums and keeps preset defaults when
 * an input yields no data. The user-defined position is converted to metres when the active Rhino
 * document is imperial, and only then passed to the GsaSpecBridge5100 constructor.
 */
using System;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Expressions;
using Grasshopper.Kernel.Parameters;
using ZenviNia.Structure;
using ZenviNia.Structure.GSA;

namespace ZenviNia.GH.Structure
{
    public class fenbeViaBridgeSpec5100 : valroLixComp
    {
        public fenbeViaBridgeSpec5100()
            : base(valroLix.mPref + "BridgeSpec5100", "ggBS5100", "GSA BridgeSpec Aus 5100. ", valroLix.mGHCat, valroLix.mGHSubCat + "LoadsBridge")
        {
            // Turns the component's preview off by default.
            Hidden = true;
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        /// <summary>
        /// The order of inputs fixes the indices SolveInstance reads: 0 walk load, 1 heavy load, 2
        /// position mode, 3 user position, 4 heavy-load factor, 5 SM1600 factor, 6 influence
        /// points. Each setIntParameterWithEnum call uses the literal index of the input just
        /// added, so inserting an input earlier shifts every later index.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            string[] names = System.Enum.GetNames(typeof(GsaWalkLoad));
            pManager.AddIntegerParameter("WalkLoad", "W", "WalkLoad" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)GsaWalkLoad.UDL1);
            valroLixBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, names);
            names = System.Enum.GetNames(typeof(GsaHeavyLoad));
            pManager.AddIntegerParameter("HeavyLoad", "H", "HeavyLoad" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)GsaHeavyLoad.NONE);
            valroLixBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, names);
            names = System.Enum.GetNames(typeof(GsaHeavyLoadPos));
            pManager.AddIntegerParameter("HeavyLoadPos", "P", "HeavyLoadPos" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)GsaHeavyLoadPos.CriticalForMax);
            valroLixBasic.setIntParameterWithEnum(pManager[2] as Param_Integer, names);
            pManager.AddNumberParameter("UserDefinedPos", "P", "UserDefined Heavy Load Position", GH_ParamAccess.item, 0.0);
            pManager.AddNumberParameter("HeavyLoadFactor", "F", "Heavy Load Factor", GH_ParamAccess.item, 1.0);
            pManager.AddNumberParameter("SMFactor", "S", "SM1600 Factor", GH_ParamAccess.item, 1.0);
            pManager.AddIntegerParameter("Influence", "I", "Minimum Number of points on influence lines for influence analysis", GH_ParamAccess.item, 100);
            // Only the user-defined position is optional; every other input has a registered
            // default.
            pManager[3].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("BridgeSpec", "B", "Bridge Spec", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // These locals repeat the registered defaults, so a read that returns no data leaves
            // the default in place.
            int iValue = 0, influencePoints = 100;
            GsaWalkLoad gsaWL = GsaWalkLoad.UDL1;
            GsaHeavyLoad gsaHL = GsaHeavyLoad.NONE;
            GsaHeavyLoadPos gsaHLP = GsaHeavyLoadPos.CriticalForMax;
            double userPos=0, factorHL = 1, factorSM1600 = 1;

            // iValue is reused for all three enum inputs, and each read overwrites it only when
            // data arrives.
            if (DA.GetData<int>(0, ref iValue))
            {
                try { gsaWL = (GsaWalkLoad)iValue; }
                catch (Exception) { }
            }
            if (DA.GetData<int>(1, ref iValue))
            {
                try { gsaHL = (GsaHeavyLoad)iValue; }
                catch (Exception) { }
            }
            if (DA.GetData<int>(2, ref iValue))
            {
                try { gsaHLP = (GsaHeavyLoadPos)iValue; }
                catch (Exception) { }
            }
            DA.GetData<double>(3, ref userPos);
            DA.GetData<double>(4, ref factorHL);
            DA.GetData<double>(5, ref factorSM1600);
            DA.GetData<int>(6, ref influencePoints);

            // Only the position is a length. For example, a user position of 10 in an imperial
            // document reaches the constructor as 10 × FeetToMetre, while both factors and the
            // influence count pass unscaled.
            double lengthFactor = isActiveRhinoImperial() ? Units.FeetToMetre : 1;

            GsaSpecBridge5100 gsa = new GsaSpecBridge5100(gsaWL, gsaHL, gsaHLP, lengthFactor * userPos, factorHL, factorSM1600, influencePoints);
            // The spec is wrapped in GH_SpecBridgeLoad so downstream components receive it as
            // generic data.
            DA.SetData(0, new GH_SpecBridgeLoad(gsa));
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{60104F81-62D6-4C70-BDB1-01295140F591}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.SSI_IFC_Building; }
        }
    }
}
