/*
 * Adapts the GSA 8.7 interop automation object to the GSAComAuto base. One ComAuto instance, held
 * statically, is shared by every GSAComAuto8_7 object. The constructor probes that instance and
 * replaces it when the probe throws. The overrides forward to that instance, converting the base
 * class's 10.0 Locale and ResHeader values into 8.7 types. Cut-assembly results are copied into
 * GsaResultsWrapper objects.
 */
using Interop.gsa_8_7;
using System;
using System.Collections.Generic;

namespace ZenviNia.Structure
{
    public class GSAComAuto8_7 : GSAComAuto
    {
        /// <summary>
        /// Static and shared by all instances; every forwarding method assumes a constructor has
        /// already set it.
        /// </summary>
        static private ComAuto comAuto;
        public GSAComAuto8_7(bool forceNewFile)
        {
            if (comAuto != null)
            {
                // A failing VersionString call shows the cached COM object is no longer usable, so
                // it is discarded and a new one is created.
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
                ggBasic.printMessage(BackgroundAppWarning(GSAVersion.v8_7));
                comAuto = new ComAutoClass();
                // Skipped when the probe succeeded, so an existing model stays open regardless of
                // forceNewFile.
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
            // Two-way mapping: LC_EN_US keeps US English and every other incoming value is sent as
            // LC_EN_GB.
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

        public override string Output_UnitString()
        {
            return comAuto.Output_UnitString();
        }

        public override short Output_Init_Arr(int flags, string axis, string caseDescription, Gsa_10_0.ResHeader header, int num1dpos)
        {
            ResHeader rh = (ResHeader)header;
            // The header is cast by value from the shared 10.0 type.
            return comAuto.Output_Init_Arr(flags, axis, caseDescription, rh, num1dpos);
        }
        public override short Output_Extract_CutAssembly(int assemblyRef, bool avg2DStress, bool disp, string caseDescription, string axis, out GsaResultsWrapper[] results)
        {
            // The empty typed array is replaced or filled through the ref argument of the call
            // below.
            Interop.gsa_8_7.GsaResults[] resultsI = new Interop.gsa_8_7.GsaResults[0];
            List<GsaResultsWrapper> resultsL = new List<GsaResultsWrapper>();
            // This version's call takes five arguments and no disp flag, so the disp parameter
            // does not reach the COM object here.
            short ret = comAuto.Output_Extract_CutAssembly(assemblyRef, avg2DStress, caseDescription, axis, ref resultsI);
            foreach (Interop.gsa_8_7.GsaResults result in resultsI)
                resultsL.Add(new GsaResultsWrapper(result.NumComponents, result.dynaResults, result.Pos));
            // Wrappers keep the order of the COM array, and the COM return code is returned
            // unchanged.
            results = resultsL.ToArray();
            return ret;
        }
        public override void UpdateViews()
        {
            comAuto.UpdateViews();
        }
    }
}
