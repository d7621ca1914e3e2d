using Interop.Gsa_9_0;
using System;
using System.Collections.Generic;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Adapter for the version 9.0 interop. It shares one static COM object across all instances.
    /// </summary>
    public class GSAComAuto9 : GSAComAuto
    {
        /// <summary>
        /// The field is kept for reuse between adapter instances and is replaced only after a
        /// failed probe.
        /// </summary>
        static private ComAuto caf;
        public GSAComAuto9(bool forceNewFile)
        {
            if (caf != null)
            {
                try
                {
                    // The call throws when the application is no longer reachable.
                    caf.VersionString();
                }
                catch (Exception)
                {
                    // Dropping the proxy here makes the next block start a new instance.
                    caf = null;
                }
            }
            if (caf == null)
            {
                ggBasic.printMessage(BackgroundAppWarning(GSAVersion.v9));
                caf = new ComAutoClass();
                // A new file is created only alongside a new instance. A live instance keeps its
                // open model.
                if (forceNewFile)
                    caf.NewFile();
            }
        }
        public override object ComAuto { get { return caf; } }
        public override short NewFile()
        {
            return caf.NewFile();
        }
        public override short Close()
        {
            return caf.Close();
        }
        public override short Open(string filePath)
        {
            return caf.Open(filePath);
        }
        public override short SaveAs(string filePath)
        {
            return caf.SaveAs(filePath);
        }
        public override object GwaCommand(string command)
        {
            return caf.GwaCommand(command);
        }
        public override string VersionString()
        {
            return caf.VersionString();
        }
        public override short Delete(string sContent)
        {
            return caf.Delete(sContent);
        }
        public override short SetLocale(Gsa_10_0.Locale locale)
        {
            // US English passes through, and every other locale is sent as British English.
            return caf.SetLocale(locale == Gsa_10_0.Locale.LC_EN_US ? Locale.LC_EN_US : Locale.LC_EN_GB);
        }
        public override short Analyse(object task)
        {
            return caf.Analyse(task);
        }
        public override short Output_Init(int iFlags, string sAxis, string sCase, int iDataRef, int iNumEqInt1DPos)
        {
            return caf.Output_Init(iFlags, sAxis, sCase, iDataRef, iNumEqInt1DPos);
        }
        public override short Output_SetStage(int iStage)
        {
            return caf.Output_SetStage(iStage);
        }
        public override short Output_DataExist(int iRef)
        {
            return caf.Output_DataExist(iRef);
        }
        public override string Output_DataTitle(int iFlags)
        {
            return caf.Output_DataTitle(iFlags);
        }
        public override int Output_NumElemPos(int iRef)
        {
            return caf.Output_NumElemPos(iRef);
        }
        public override double Output_1DElemPos(int iRef)
        {
            return caf.Output_1DElemPos(iRef);
        }
        public override object Output_Extract(int iRef, int iPos)
        {
            return caf.Output_Extract(iRef, iPos);
        }

        public override string Output_UnitString()
        {
            return caf.Output_UnitString();
        }

        public override short Output_Init_Arr(int flags, string axis, string caseDescription, Gsa_10_0.ResHeader header, int num1dpos)
        {
            // The 10.0 header is cast by value to this version's header type.
            ResHeader rh = (ResHeader)header;
            return caf.Output_Init_Arr(flags, axis, caseDescription, rh, num1dpos);
        }
        public override short Output_Extract_CutAssembly(int assemblyRef, bool avg2DStress, bool disp, string caseDescription, string axis, out GsaResultsWrapper[] results)
        {
            Interop.Gsa_9_0.GsaResults[] resultsI = new Interop.Gsa_9_0.GsaResults[0];
            // This version's call takes no displacement flag, so disp is not used.
            short ret = caf.Output_Extract_CutAssembly(assemblyRef, avg2DStress, caseDescription, axis, ref resultsI);
            List<GsaResultsWrapper> resultsL = new List<GsaResultsWrapper>();
            foreach (Interop.Gsa_9_0.GsaResults result in resultsI)
                resultsL.Add(new GsaResultsWrapper(result.NumComponents, result.dynaResults, result.Pos));
            results = resultsL.ToArray();
            return ret;
        }
        public override void UpdateViews()
        {
            caf.UpdateViews();
        }
    }
}
