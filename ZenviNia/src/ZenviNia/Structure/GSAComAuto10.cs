/*
 * Adapts the GSA 10.0 COM automation object to the version-neutral GSAComAuto base, so callers can
 * drive a model through one set of overrides. One ComAuto instance is held in a static field and
 * shared by every GSAComAuto10 object. The constructor reuses that instance while a probe call
 * still succeeds, and otherwise creates a new one. Nearly every override forwards its arguments
 * and return code unchanged, so a constructor must have run before any of them is called.
 * Cut-assembly extraction is the one method that reshapes data, turning the loosely typed COM
 * result array into GsaResultsWrapper objects.
 */
using Gsa_10_0;
using System;
using System.Collections.Generic;

namespace ZenviNia.Structure
{
    public class GSAComAuto10 : GSAComAuto
    {
        /// <summary>
        /// Static, so the COM object outlives each wrapper instance and is shared by all of them;
        /// it stays null until the first constructor runs.
        /// </summary>
        static private ComAuto comAuto;
        public GSAComAuto10(bool forceNewFile)
        {
            if (comAuto != null)
            {
                // VersionString serves only as a liveness probe: if the COM object has gone away
                // and the call throws, the cached reference is dropped so the next block builds a
                // new one.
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
                ggBasic.printMessage(BackgroundAppWarning(GSAVersion.v10));
                comAuto = new ComAutoClass();
                // forceNewFile matters only for a freshly created object; a shared object that
                // passed the probe keeps whatever model it already has open.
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
            return comAuto.SetLocale(locale);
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
        public override short Output_Init_Arr(int flags, string axis, string caseDescription, ResHeader header, int num1dpos)
        {
            return comAuto.Output_Init_Arr(flags, axis, caseDescription, header, num1dpos);
        }
        public override short Output_Extract_CutAssembly(int assemblyRef, bool avg2DStress, bool disp, string caseDescription, string axis, out GsaResultsWrapper[] results)
        {
            // A zero-length GsaResults array is passed by ref for the COM call to replace or fill;
            // it is typed as Array, so its elements are handled as object below.
            Array resultsI = Array.CreateInstance(typeof(GsaResults), new int[] { 0 });
            short ret = comAuto.Output_Extract_CutAssembly(assemblyRef, avg2DStress, disp, caseDescription, axis, ref resultsI);
            List<GsaResultsWrapper> resultsL = new List<GsaResultsWrapper>();
            // Elements that are not GsaResults are skipped, and any dynaResults entry that is not
            // a double is dropped, so Results can be shorter than the source; entries {1.5, null,
            // 2.0} become {1.5, 2.0}.
            foreach (object o in resultsI)
            {
                if (!(o is GsaResults))
                    continue;
                GsaResults result = (GsaResults)o;
                List<double> res = new List<double>();
                foreach (object dr in result.dynaResults)
                {
                    if (!(dr is double))
                        continue;
                    double d = (double)dr;
                    res.Add(d);
                }
                resultsL.Add(new GsaResultsWrapper(result.NumComponents, res.ToArray(), result.Pos));
            }
            // The COM return code is passed back unchanged, however many wrappers were built.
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
