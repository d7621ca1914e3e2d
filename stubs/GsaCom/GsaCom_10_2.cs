// Stand-in for the GSA program's COM interop, version 10.2 namespace. The program is not rebuilt:
// ComAutoClass keeps the GWA records it is sent (see GsaCom.ComAutoSession), runs no analysis and
// reports that no results exist.
using GsaCom;

namespace Interop.Gsa_10_2
{
    public enum Locale
    {
        LC_EN_GB,
        LC_EN_US
    }

    /// <summary>Header selector of Output_Init_Arr; the code names none of its values.</summary>
    public enum ResHeader
    {
    }

    /// <summary>One cut-assembly result.</summary>
    public struct GsaResults
    {
        public int NumComponents;
        public double[] dynaResults;
        public double Pos;
    }

    public interface ComAuto : IComAuto<Locale, ResHeader>
    {
        short Output_Extract_CutAssembly(int iRef, bool bAvg2D, bool bDisp, string sCase, string sAxis, ref GsaResults[] results);
    }

    public class ComAutoClass : ComAutoSession, ComAuto
    {
        public ComAutoClass()
        {
        }

        protected override string ProgramVersion { get { return "10.2"; } }

        public short SetLocale(Locale locale)
        {
            return SetLocaleCode((int)locale);
        }

        /// <summary>No results exist, so no output can be started.</summary>
        public short Output_Init_Arr(int iFlags, string sAxis, string sCase, ResHeader header, int iNumEqInt1DPos)
        {
            return Failed;
        }

        /// <summary>No results exist: no cut forces are returned.</summary>
        public short Output_Extract_CutAssembly(int iRef, bool bAvg2D, bool bDisp, string sCase, string sAxis, ref GsaResults[] results)
        {
            results = new GsaResults[0];
            return Failed;
        }
    }
}
