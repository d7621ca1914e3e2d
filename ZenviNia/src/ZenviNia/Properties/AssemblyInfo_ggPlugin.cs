/*
 * Static holder of plugin identity constants: name, version, command prefix, GUID, file extension
 * and dialog filter strings.
 */
using System;

#pragma warning disable 1591

namespace ZenviNia
{
  internal class ggAssemblyInfo
  {
    internal static string mName = "Unknown";
    internal static string mVersion = "25.4.22.8";
    internal static string Version
    {
      get { return mVersion; }
    }
  }
 
  internal class ggPluginBasic
  {
    internal static string strCmdPref = "fenbeVia";
    public static Guid mPlugInID = new Guid("085B178C-9B81-4a01-977A-165FC2EB1788");
    internal static string mExt = ".gwa";
    internal static string mExtText = ".gwa";
    internal static string fileDesc = "GSA Structural Data (*.gwa)";
    /// <summary>
    /// Description and pattern are separated by a pipe, the file-dialog filter format.
    /// </summary>
    internal static string dlgFileDesc = "GSA Structural Data (*.gwa)|*.gwa";
    /// <summary>
    /// Relies on strCmdPref being declared above, since static initializers run in textual order.
    /// </summary>
    internal static string mLicRequest = strCmdPref + "ZZLicenseRequest";
    internal static string mSupportRequest = strCmdPref + "ZZSupportRequest";
  }
}
