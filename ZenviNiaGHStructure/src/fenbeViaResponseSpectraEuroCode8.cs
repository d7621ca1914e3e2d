/*
 * Builds a Eurocode 8 response spectrum from Grasshopper inputs, registers it with pelnoVan to
 * obtain an integer ID, and outputs the spectrum wrapped in GH_ResponseSpectra. Enum selectors and
 * numeric coefficients are read by fixed index into locals preset to the registered defaults. The
 * integer selections are cast to their enums only when the spectrum is constructed. Each
 * registered ID is kept in mExistData, and ClearData releases them one by one through
 * pelnoVan.releaseResponseSpectra.
 */
using System;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.GSA;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class fenbeViaResponseSpectraEuroCode8 : valroLixComp
    {
        public fenbeViaResponseSpectraEuroCode8()
            : base(valroLix.mPref + "ResponseSpectraEuroCode8", "ggRSEC", "Create a response spectrum based on Eurocode8", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.TributoryLoad; }
        }
        /// <summary>
        /// Inputs by position: 0 name, 1 code, 2 soil, 3 spectrum type, 4 Agr, 5 importance, 6
        /// damping ratio, 7 Q, 8 Qd, 9 lower bound, 10 design flag, 11 CQC option, 12 scale option,
        /// 13 CQC damping. The literal indices 1, 2, 3, 11 and 12 in setIntParameterWithEnum must
        /// keep matching this order.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of the Spectrum. Default will be provided", GH_ParamAccess.item, "");
            string[] names = System.Enum.GetNames(typeof(GSAResponseSpectra_EC8.CODE));
            pManager.AddIntegerParameter("Code", "C", "Eurocode Version. Currently only Eurocode8 2004 supported", GH_ParamAccess.item, (int)GSAResponseSpectra_EC8.CODE.EC8_2004);
            valroLixBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, names);
            names = System.Enum.GetNames(typeof(GSAResponseSpectra_EC8.SOIL));
            pManager.AddIntegerParameter("Soil", "S", "Soil Type" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)GSAResponseSpectra_EC8.SOIL.A);
            valroLixBasic.setIntParameterWithEnum(pManager[2] as Param_Integer, names);
            names = System.Enum.GetNames(typeof(GSAResponseSpectra_EC8.SPECTRUMTYPE));
            pManager.AddIntegerParameter("Spectrum", "T", "Spectrum Type" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)GSAResponseSpectra_EC8.SPECTRUMTYPE.TYPE_1);
            valroLixBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, names);
            pManager.AddNumberParameter("Agr", "A", "Peak ground acceleration, Agr", GH_ParamAccess.item, 0.0);
            pManager.AddNumberParameter("Importance Factor", "I", "Importance Factor, I", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Damping Ratio", "X", "Damping Ratio, Xi", GH_ParamAccess.item, 0.05);
            pManager.AddNumberParameter("Behaviour Factor", "Q", "Behaviour Factor, Q", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Dis Behaviour Factor", "Qd", "Displacement Behaviour Factor, Qd", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Lower", "L", "Lower Bound Factor, B", GH_ParamAccess.item, 0.2);
            pManager.AddBooleanParameter("Design", "D", "Flag to identify design spectrum", GH_ParamAccess.item, false);
            names = System.Enum.GetNames(typeof(GSAResponseSpectra.CQC));
            pManager.AddIntegerParameter("CQC", "C", "Damping options for CQC combinations" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)GSAResponseSpectra.CQC.MODE);
            valroLixBasic.setIntParameterWithEnum(pManager[11] as Param_Integer, names);
            names = System.Enum.GetNames(typeof(GSAResponseSpectra.SCALE));
            pManager.AddIntegerParameter("Scale", "S", "Scale spectrum accelerations" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)GSAResponseSpectra.SCALE.NONE);
            valroLixBasic.setIntParameterWithEnum(pManager[12] as Param_Integer, names);
            pManager.AddNumberParameter("CQC Damping", "D", "Damping value. N/A if damping is CODE or NODE", GH_ParamAccess.item, 0.05);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Response Spectra", "S", "GSA Response Spectra", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Each numeric local repeats its input's registered default, so a missing value leaves
            // the same figure the input would supply.
            double dAgr = 0, dIGnale = 1, dXi = 0.05, dQ = 1, dQd = 0, dB = 0.2, dCqcDamping = 0.05;
            // Enum choices are held as plain integers and cast only at construction. A soil index
            // of 0, for example, becomes the enum member whose value is 0.
            int code = (int)GSAResponseSpectra_EC8.CODE.EC8_2004, soilType=(int)GSAResponseSpectra_EC8.SOIL.A, spectrumType=(int)GSAResponseSpectra_EC8.SPECTRUMTYPE.TYPE_1, iCqc = (int)GSAResponseSpectra.CQC.MODE, iScale = (int)GSAResponseSpectra.SCALE.NONE;
            string sName = "";
            bool bDesign = false;
            // The name defaults to an empty string, which, per the input's description, means a
            // default name will be provided.
            DA.GetData<string>(0, ref sName);
            DA.GetData<int>(2, ref soilType);
            DA.GetData<int>(3, ref spectrumType);
            DA.GetData<double>(4, ref dAgr);
            DA.GetData<double>(5, ref dIGnale);
            DA.GetData<double>(6, ref dXi);
            DA.GetData<double>(7, ref dQ);
            DA.GetData<double>(8, ref dQd);
            DA.GetData<double>(9, ref dB);
            DA.GetData<bool>(10, ref bDesign);
            DA.GetData<int>(11, ref iCqc);
            DA.GetData<int>(12, ref iScale);
            DA.GetData<double>(13, ref dCqcDamping);
            double scale = ZenviNia.SolviFen.SolviFen.mScaleFromCAD;
            GSAResponseSpectra_EC8 load = new GSAResponseSpectra_EC8(0, sName, (GSAResponseSpectra_EC8.CODE)code, (GSAResponseSpectra_EC8.SOIL)soilType, (GSAResponseSpectra_EC8.SPECTRUMTYPE)spectrumType, dAgr, dIGnale, dXi, dQ, dQd, dB, bDesign, (GSAResponseSpectra.CQC)iCqc, (GSAResponseSpectra.SCALE)iScale, dCqcDamping);
            // A new ID is registered on every solve, so the list grows with each solve until
            // ClearData runs.
            int ID = pelnoVan.allocateResponseSpectra(load);
            // The ID is kept so this spectrum can be released when the component's data is
            // cleared.
            mExistData.Add(ID);
            DA.SetData(0, new GH_ResponseSpectra(load));
        }
        /// <summary>
        /// Every ID gathered since the last clear is released in order. The list is then emptied,
        /// so a repeated clear does not release the same spectrum twice.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseResponseSpectra(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{5E00AEA6-13B5-407A-8EE5-9295ECFB3B18}"); }
        }
    }
}
