/*
 * Adapts the GSA 9.0 interop automation object to the GSAComAuto base. A static ComAuto instance
 * is shared by all GSAComAuto9 objects. The constructor checks it with a probe call and rebuilds
 * it if that throws. The overrides forward calls one to one, apart from the conversion of the 10.0
 * locale and header types. The cut-assembly method also copies the typed COM results into
 * GsaResultsWrapper objects.
 */
using Interop.Gsa_9_0;
using System;
using System.Collections.Generic;

namespace ZenviNia.Structure
{
    public class GSAComAuto9 : GSAComAuto
    {
        /// <summary>
        /// One COM object shared by all instances of this class; null until a constructor first
        /// runs.
        /// </summary>
        static private ComAuto comAuto;
        public GSAComAuto9(bool forceNewFile)
        {
            if (comAuto != null)
            {
                // Used purely as a health check on the cached object; an exception leads to a
                // reset and recreation.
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
                ggBasic.printMessage(BackgroundAppWarning(GSAVersion.v9));
                comAuto = new ComAutoClass();
                // Runs only after a new object was created, never for a reused one.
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
            // Maps LC_EN_US to LC_EN_US and every other 10.0 locale to LC_EN_GB.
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
            // The 10.0 header is cast by value to this version's header type.
            ResHeader rh = (ResHeader)header;
            return comAuto.Output_Init_Arr(flags, axis, caseDescription, rh, num1dpos);
        }
        public override short Output_Extract_CutAssembly(int assemblyRef, bool avg2DStress, bool disp, string caseDescription, string axis, out GsaResultsWrapper[] results)
        {
            // An empty GsaResults array is passed by ref for the COM call to fill.
            Interop.Gsa_9_0.GsaResults[] resultsI = new Interop.Gsa_9_0.GsaResults[0];
            // Five arguments only: this version's call has no disp flag, so the disp parameter
            // does not reach the COM object.
            short ret = comAuto.Output_Extract_CutAssembly(assemblyRef, avg2DStress, caseDescription, axis, ref resultsI);
            List<GsaResultsWrapper> resultsL = new List<GsaResultsWrapper>();
            foreach (Interop.Gsa_9_0.GsaResults result in resultsI)
                resultsL.Add(new GsaResultsWrapper(result.NumComponents, result.dynaResults, result.Pos));
            // Results keep the COM array's order, and the return code is passed back as received.
            results = resultsL.ToArray();
            return ret;
        }
        public override void UpdateViews()
        {
            comAuto.UpdateViews();
        }
    }
}
