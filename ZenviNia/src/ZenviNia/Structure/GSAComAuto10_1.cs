/*
 * Adapts the GSA 10.1 interop automation object to the GSAComAuto base shared by all supported
 * versions. A single ComAuto instance lives in a static field used by every GSAComAuto10_1 object.
 * The constructor checks that instance with a probe call and recreates it if the probe throws.
 * Most overrides pass their arguments straight through. The ones that differ translate the base
 * class's 10.0 types (Locale, ResHeader) into their 10.1 counterparts, or copy cut-assembly
 * results into GsaResultsWrapper objects.
 */
using Interop.Gsa_10_1;
using System;
using System.Collections.Generic;

namespace ZenviNia.Structure
{
    public class GSAComAuto10_1 : GSAComAuto
    {
        /// <summary>
        /// Shared by all instances of this class and null until the first constructor call; each
        /// forwarding method relies on it having been set.
        /// </summary>
        static private ComAuto comAuto;
        public GSAComAuto10_1(bool forceNewFile)
        {
            if (comAuto != null)
            {
                // A throwing VersionString call marks the cached object as unusable, so it is
                // cleared and rebuilt in the following block.
                try
                {
                    comAuto.VersionString();
                }
                catch (Exception)
                {
                    comAuto = null;
                }
            }
            if (comAuto == null)
            {
                ggBasic.printMessage(BackgroundAppWarning(GSAVersion.v10_1));
                comAuto = new ComAutoClass();
                // NewFile runs only for an object created just now, not for one that passed the
                // probe.
                if (forceNewFile)
                    comAuto.NewFile();
            }
        }
        public override object ComAuto { get { return comAuto; } }
        public override short NewFile()
        {
            return comAuto.NewFile();
        }
        public override short Close()
        {
            return comAuto.Close();
        }
        public override short Open(string filePath)
        {
            return comAuto.Open(filePath);
        }
        public override short SaveAs(string filePath)
        {
            return comAuto.SaveAs(filePath);
        }
        public override object GwaCommand(string command)
        {
            return comAuto.GwaCommand(command);
        }
        public override string VersionString()
        {
            return comAuto.VersionString();
        }
        public override short Delete(string sContent)
        {
            return comAuto.Delete(sContent);
        }
        public override short SetLocale(Gsa_10_0.Locale locale)
        {
            // Only LC_EN_US maps to LC_EN_US; every other 10.0 locale value is sent as LC_EN_GB.
            return comAuto.SetLocale(locale == Gsa_10_0.Locale.LC_EN_US ? Locale.LC_EN_US : Locale.LC_EN_GB);
        }
        public override short Analyse(object task)
        {
            return comAuto.Analyse(task);
        }
        public override short Output_Init(int iFlags, string sAxis, string sCase, int iDataRef, int iNumEqInt1DPos)
        {
            return comAuto.Output_Init(iFlags, sAxis, sCase, iDataRef, iNumEqInt1DPos);
        }
        public override short Output_SetStage(int iStage)
        {
            return comAuto.Output_SetStage(iStage);
        }
        public override short Output_DataExist(int iRef)
        {
            return comAuto.Output_DataExist(iRef);
        }
        public override string Output_DataTitle(int iFlags)
        {
            return comAuto.Output_DataTitle(iFlags);
        }
        public override int Output_NumElemPos(int iRef)
        {
            return comAuto.Output_NumElemPos(iRef);
        }
        public override double Output_1DElemPos(int iRef)
        {
            return comAuto.Output_1DElemPos(iRef);
        }
        public override object Output_Extract(int iRef, int iPos)
        {
            return comAuto.Output_Extract(iRef, iPos);
        }
        public override short Output_Init_Arr(int flags, string axis, string caseDescription, Gsa_10_0.ResHeader header, int num1dpos)
        {
            // The header is cast by value from the 10.0 type to the 10.1 type.
            ResHeader rh = (ResHeader)header;
            return comAuto.Output_Init_Arr(flags, axis, caseDescription, rh, num1dpos);
        }
        public override short Output_Extract_CutAssembly(int assemblyRef, bool avg2DStress, bool disp, string caseDescription, string axis, out GsaResultsWrapper[] results)
        {
            // The typed empty array is passed by ref for the COM call to fill. Its elements arrive
            // as GsaResults, so each dynaResults array goes to the wrapper as is, with no
            // per-value filtering.
            Interop.Gsa_10_1.GsaResults[] resultsI = new Interop.Gsa_10_1.GsaResults[0];
            short ret = comAuto.Output_Extract_CutAssembly(assemblyRef, avg2DStress, disp, caseDescription, axis, ref resultsI);
            List<GsaResultsWrapper> resultsL = new List<GsaResultsWrapper>();
            foreach (Interop.Gsa_10_1.GsaResults result in resultsI)
                resultsL.Add(new GsaResultsWrapper(result.NumComponents, result.dynaResults, result.Pos));
            // The COM call's return code is handed back untouched.
            results = resultsL.ToArray();
            return ret;
        }

        public override string Output_UnitString()
        {
            return comAuto.Output_UnitString();
        }
        public override void UpdateViews()
        {
            comAuto.UpdateViews();
        }
    }
}
