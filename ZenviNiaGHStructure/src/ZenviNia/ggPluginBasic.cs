/*
 * Holds static plug-in settings: the command prefix, the plug-in GUID, the .gwa extension pair
 * with its description and file-dialog filter, and two request command names built by appending
 * fixed suffixes to the prefix.
 */
using System;

namespace ZenviNia
{
    class ggPluginBasic
    {
        internal static string strCmdPref = "fenbeVia";
        public static Guid mPlugInID = new Guid("085B178C-9B81-4a01-977A-165FC2EB1788");
        internal static string mExt = ".gwa"; // Extensions to look-up
        internal static string mExtText = ".gwa";          // Write out those extensions
        internal static string fileDesc = "GSA Structural Data (*.gwa)";
        internal static string dlgFileDesc = "GSA Structural Data (*.gwa)|*.gwa";

        internal static string mLicRequest = strCmdPref + "ZZLicenseRequest";
        internal static string mSupportRequest = strCmdPref + "ZZSupportRequest";
    }
}
