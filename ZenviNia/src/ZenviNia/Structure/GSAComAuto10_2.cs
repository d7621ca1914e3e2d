/*
 * Adapts the GSA 10.2 interop automation object to the common GSAComAuto base. Every
 * GSAComAuto10_2 object shares one ComAuto instance kept in a static field. The constructor
 * revalidates that instance with a probe call and replaces it if the probe throws. Calls otherwise
 * pass through one to one. The exceptions map the base class's 10.0 Locale and ResHeader types to
 * this version's own types, and copy cut-assembly records into GsaResultsWrapper objects.
 */
using Interop.Gsa_10_2;
using System;
using System.Collections.Generic;

namespace ZenviNia.Structure
{
    public class GSAComAuto10_2 : GSAComAuto
    {
        /// <summary>
        /// One COM object per process for this class, reused across instances; it is null before
        /// the first constructor call.
        /// </summary>
        static private ComAuto comAuto;
        public GSAComAuto10_2(bool forceNewFile)
        {
            if (comAuto != null)
            {
                // If the cached object no longer answers VersionString, the exception is swallowed
                // and the reference reset, which forces creation of a new object below.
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
                // A new file is opened only together with a new COM object; an existing object
                // keeps its current model even when forceNewFile is true.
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
            // The 10.0 enum is translated by one comparison: LC_EN_US stays US English and any
            // other value becomes LC_EN_GB.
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
            // The 10.0 header type is cast by value to this version's own header type.
            ResHeader rh = (ResHeader)header;
            return comAuto.Output_Init_Arr(flags, axis, caseDescription, rh, num1dpos);
        }
        public override short Output_Extract_CutAssembly(int assemblyRef, bool avg2DStress, bool disp, string caseDescription, string axis, out GsaResultsWrapper[] results)
        {
            // An empty typed array goes in by ref and comes back filled by the COM call. Each
            // record's NumComponents, dynaResults and Pos are copied into a wrapper in the same
            // order.
            Interop.Gsa_10_2.GsaResults[] resultsI = new Interop.Gsa_10_2.GsaResults[0];
            short ret = comAuto.Output_Extract_CutAssembly(assemblyRef, avg2DStress, disp, caseDescription, axis, ref resultsI);
            List<GsaResultsWrapper> resultsL = new List<GsaResultsWrapper>();
            foreach (Interop.Gsa_10_2.GsaResults result in resultsI)
                resultsL.Add(new GsaResultsWrapper(result.NumComponents, result.dynaResults, result.Pos));
            // The COM status code is returned as received.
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
