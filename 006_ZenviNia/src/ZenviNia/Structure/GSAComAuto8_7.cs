using Interop.gsa_8_7;
using System;
using System.Collections.Generic;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Adapter for the version 8.7 interop. All instances share one static COM object.
    /// </summary>
    public class GSAComAuto8_7 : GSAComAuto
    {
        /// <summary>
        /// This field is shared so the same application is reused, and it is reset only when the
        /// probe fails.
        /// </summary>
        static private ComAuto caj;
        public GSAComAuto8_7(bool forceNewFile)
        {
            if (caj != null)
            {
                try
                {
                    // The call throws if the application has exited, which leads to a reconnect.
                    caj.VersionString();
                }
                catch (Exception)
                {
                    // Clearing the reference makes the next block create a fresh instance.
                    caj = null;
                }
            }
            if (caj == null)
            {
                ggBasic.printMessage(BackgroundAppWarning(GSAVersion.v8_7));
                caj = new ComAutoClass();
                // forceNewFile applies only to a freshly created instance. A reused instance keeps
                // its model.
                if (forceNewFile)
                    caj.NewFile();
            }
        }
        public override object ComAuto { get { return caj; } }
        public override short NewFile()
        {
            return caj.NewFile();
        }
        public override short Close()
        {
            return caj.Close();
        }
        public override short Open(string filePath)
        {
            return caj.Open(filePath);
        }
        public override short SaveAs(string filePath)
        {
            return caj.SaveAs(filePath);
        }
        public override object GwaCommand(string command)
        {
            return caj.GwaCommand(command);
        }
        public override string VersionString()
        {
            return caj.VersionString();
        }
        public override short Delete(string sContent)
        {
            return caj.Delete(sContent);
        }
        public override short SetLocale(Gsa_10_0.Locale locale)
        {
            // US English is kept, and any other locale value maps to British English.
            return caj.SetLocale(locale == Gsa_10_0.Locale.LC_EN_US ? Locale.LC_EN_US : Locale.LC_EN_GB);
        }
        public override short Analyse(object task)
        {
            return caj.Analyse(task);
        }
        public override short Output_Init(int iFlags, string sAxis, string sCase, int iDataRef, int iNumEqInt1DPos)
        {
            return caj.Output_Init(iFlags, sAxis, sCase, iDataRef, iNumEqInt1DPos);
        }
        public override short Output_SetStage(int iStage)
        {
            return caj.Output_SetStage(iStage);
        }
        public override short Output_DataExist(int iRef)
        {
            return caj.Output_DataExist(iRef);
        }
        public override string Output_DataTitle(int iFlags)
        {
            return caj.Output_DataTitle(iFlags);
        }
        public override int Output_NumElemPos(int iRef)
        {
            return caj.Output_NumElemPos(iRef);
        }
        public override double Output_1DElemPos(int iRef)
        {
            return caj.Output_1DElemPos(iRef);
        }
        public override object Output_Extract(int iRef, int iPos)
        {
            return caj.Output_Extract(iRef, iPos);
        }

        public override string Output_UnitString()
        {
            return caj.Output_UnitString();
        }

        public override short Output_Init_Arr(int flags, string axis, string caseDescription, Gsa_10_0.ResHeader header, int num1dpos)
        {
            ResHeader rh = (ResHeader)header;
            // The header is cast by value from the shared 10.0 type.
            return caj.Output_Init_Arr(flags, axis, caseDescription, rh, num1dpos);
        }
        public override short Output_Extract_CutAssembly(int assemblyRef, bool avg2DStress, bool disp, string caseDescription, string axis, out GsaResultsWrapper[] results)
        {
            Interop.gsa_8_7.GsaResults[] resultsI = new Interop.gsa_8_7.GsaResults[0];
            List<GsaResultsWrapper> resultsL = new List<GsaResultsWrapper>();
            short ret = caj.Output_Extract_CutAssembly(assemblyRef, avg2DStress, caseDescription, axis, ref resultsI);
            foreach (Interop.gsa_8_7.GsaResults result in resultsI)
                resultsL.Add(new GsaResultsWrapper(result.NumComponents, result.dynaResults, result.Pos));
            results = resultsL.ToArray();
            return ret;
        }
        public override void UpdateViews()
        {
            caj.UpdateViews();
        }
    }
}
