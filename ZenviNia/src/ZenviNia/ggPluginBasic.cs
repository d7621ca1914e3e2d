using System;

namespace ZenviNia
{
  internal class ggPluginBasic
  {
    internal static string strCmdPref = "fenbeVia";
    public static Guid mPlugInID = new Guid("085B178C-9B81-4a01-977A-165FC2EB1788");
    internal static string mExt = ".gwa";
    internal static string mExtText = ".gwa";
    internal static string fileDesc = "GSA Structural Data (*.gwa)";
    /// <summary>
    /// Dialog filter pairs the shown description with the pattern after the bar.
    /// </summary>
    internal static string dlgFileDesc = "GSA Structural Data (*.gwa)|*.gwa";
    /// <summary>
    /// Built from the prefix, so changing strCmdPref renames these command names too, e.g.
    /// "fenbeViaZZLicenseRequest".
    /// </summary>
    internal static string mLicRequest = ggPluginBasic.strCmdPref + "ZZLicenseRequest";
    internal static string mSupportRequest = ggPluginBasic.strCmdPref + "ZZSupportRequest";
  }
}
