using Gsa_8_6;
using System;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Adapter for the version 8.6 interop. It shares a single static COM object across instances.
    /// </summary>
    public class GSAComAuto8_6 : GSAComAuto
    {
        /// <summary>
        /// The field is static so the application persists between adapters. It is replaced only
        /// after a failed probe.
        /// </summary>
        static private ComAuto cak;
        public GSAComAuto8_6(bool forceNewFile)
        {
            if (cak != null)
            {
                try
                {
                    // The call throws when the application has gone away.
                    cak.VersionString();
                }
                catch (Exception)
                {
                    // The dead proxy is discarded so that the next block starts a new instance.
                    cak = null;
                }
            }
            if (cak == null)
            {
                ggBasic.printMessage(BackgroundAppWarning(GSAVersion.v8_6));
                cak = new ComAutoClass();
                // A new file is made only for a new instance. A reused instance keeps its open
                // model.
                if (forceNewFile)
                    cak.NewFile();
            }
        }
        public override object ComAuto { get { return cak; } }
        public override short NewFile()
        {
            return cak.NewFile();
        }
        public override short Close()
        {
            return cak.Close();
        }
        public override short Open(string filePath)
        {
            return cak.Open(filePath);
        }
        public override short SaveAs(string filePath)
        {
            return cak.SaveAs(filePath);
        }
        public override object GwaCommand(string command)
        {
            return cak.GwaCommand(command);
        }
        public override string VersionString()
        {
            return cak.VersionString();
        }
        public override short Delete(string sContent)
        {
            return cak.Delete(sContent);
        }
        public override short SetLocale(Gsa_10_0.Locale locale)
        {
            // Locales other than US English are sent as British English.
            return cak.SetLocale(locale == Gsa_10_0.Locale.LC_EN_US ? Locale.LC_EN_US : Locale.LC_EN_GB);
        }
        public override short Analyse(object task)
        {
            return cak.Analyse(task);
        }
        public override short Output_Init(int iFlags, string sAxis, string sCase, int iDataRef, int iNumEqInt1DPos)
        {
            return cak.Output_Init(iFlags, sAxis, sCase, iDataRef, iNumEqInt1DPos);
        }
        public override short Output_SetStage(int iStage)
        {
            return cak.Output_SetStage(iStage);
        }
        public override short Output_DataExist(int iRef)
        {
            return cak.Output_DataExist(iRef);
        }
        public override string Output_DataTitle(int iFlags)
        {
            return cak.Output_DataTitle(iFlags);
        }
        public override int Output_NumElemPos(int iRef)
        {
            return cak.Output_NumElemPos(iRef);
        }
        public override double Output_1DElemPos(int iRef)
        {
            return cak.Output_1DElemPos(iRef);
        }
        public override object Output_Extract(int iRef, int iPos)
        {
            return cak.Output_Extract(iRef, iPos);
        }

        public override string Output_UnitString()
        {
            return cak.Output_UnitString();
        }

        public override short Output_Init_Arr(int flags, string axis, string caseDescription, Gsa_10_0.ResHeader header, int num1dpos)
        {
            ResHeader rh = (ResHeader)header;
            // The header is cast by value from the shared 10.0 type.
            return cak.Output_Init_Arr(flags, axis, caseDescription, rh, num1dpos);
        }
        public override short Output_Extract_CutAssembly(int assemblyRef, bool avg2DStress, bool disp, string caseDescription, string axis, out GsaResultsWrapper[] results)
        {
            results = new GsaResultsWrapper[0];
            return Convert.ToInt16(false);
        }
        public override void UpdateViews()
        {
            cak.UpdateViews();
        }
    }
    /// <summary>
    /// Version-neutral copy of one cut-assembly result, so callers never handle the per-version
    /// interop types.
    /// </summary>
    public class GsaResultsWrapper
    {
        public int NumComponents;
        public double[] Results;
        public double Pos;
        /// <summary>
        /// The array is stored as given, not copied, so the caller and this wrapper share the same
        /// array.
        /// </summary>
        public GsaResultsWrapper(int numComponents, double[] results, double pos)
        {
            NumComponents = numComponents;
            Results = results;
            Pos = pos;
        }
    }
}
