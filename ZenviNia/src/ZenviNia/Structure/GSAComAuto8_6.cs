/*
 * Adapts the GSA 8.6 automation object to the GSAComAuto base. It also defines GsaResultsWrapper,
 * the version-neutral record that each adapter's cut-assembly method produces. The static ComAuto
 * instance is shared by all GSAComAuto8_6 objects, checked by a probe in the constructor and
 * recreated when the probe throws. Other overrides forward to that instance, translating the 10.0
 * locale and header types where needed. Cut-assembly extraction never reaches the COM object in
 * this adapter.
 */
using Gsa_8_6;
using System;

namespace ZenviNia.Structure
{
    public class GSAComAuto8_6 : GSAComAuto
    {
        /// <summary>
        /// Shared across all GSAComAuto8_6 instances; null until the first constructor call.
        /// </summary>
        static private ComAuto comAuto;
        public GSAComAuto8_6(bool forceNewFile)
        {
            if (comAuto != null)
            {
                // VersionString is called only to test that the cached object still responds; an
                // exception clears it so it is recreated.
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
                ggBasic.printMessage(BackgroundAppWarning(GSAVersion.v8_6));
                comAuto = new ComAutoClass();
                // forceNewFile is honoured only when the object was just created.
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
            // Any 10.0 locale other than LC_EN_US is passed on as LC_EN_GB.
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
            // No COM call is made: callers always receive an empty array and a return code of 0,
            // which is what Convert.ToInt16(false) yields.
            results = new GsaResultsWrapper[0];
            return Convert.ToInt16(false);
        }
        public override void UpdateViews()
        {
            comAuto.UpdateViews();
        }
    }
    /// <summary>
    /// Holds one cut-assembly result in a form independent of the GSA version: the component count,
    /// the flat array of values and the position.
    /// </summary>
    public class GsaResultsWrapper
    {
        public int NumComponents;
        public double[] Results;
        public double Pos;
        public GsaResultsWrapper(int numComponents, double[] results, double pos)
        {
            NumComponents = numComponents;
            // The array reference is stored as given, not copied, so later changes to the caller's
            // array show through this field.
            Results = results;
            Pos = pos;
        }
    }
}
