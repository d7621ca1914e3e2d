using System;
using System.Reflection;
using System.Security.Principal;
using System.Runtime.InteropServices;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.PlugIns;
using Rhino.FileIO;
using System.Windows;
#if (STAAD)
using ZenviNia.STAAD;
#elif (RFEM)
using ZenviNia.RFEM;
#elif (SAP)
using ZenviNia.SAP;
#elif (GSA)
using ZenviNia.GSA;
#elif (ETABS)
using ZenviNia.ETABS;
#endif

namespace ZenviNia
{
    public class ggPluginAssembly : Rhino.PlugIns.FileImportPlugIn
    {
        internal static string strCmdPref = "fenbeVia";
        public static Guid mPlugInID = new Guid("085B178C-9B81-4a01-977A-165FC2EB1788");
        internal static string mName = "solviFenGSA";
        internal static string fileDesc = "GSA Structural Analysis (*.gwa)";
        internal static string dlgFileDesc = "GSA Structural Analysis (*.gwa)|*.gwa";
        internal static string abrev = "GSA";
        internal static string mExt = ".gwa";

        internal static string mStrModelTypeAbrev = "GWA";
        internal static string mStrModelType = "PellenexGSA";

        internal static string mSSITAG = "gg" + ggPluginAssembly.abrev;
        internal static string mLicRequest = strCmdPref + "ZZLicenseRequest";
        internal static string mVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        public override Rhino.PlugIns.PlugInLoadTime LoadTime { get { return Rhino.PlugIns.PlugInLoadTime.AtStartup; } }
        static internal bool mInit = true;
        protected override LoadReturnCode OnLoad(ref string errorMessage)
        {
            try
            {
                return (new SolviFenUtil(this).Initialize(ref errorMessage));
            }
            catch (Exception e)
            {
                errorMessage = "Exception " + mName + " " + e.Message;
            }
            return LoadReturnCode.ErrorShowDialog;
        }
        protected override void OnShutdown()
        {
            SolviFenUtil.Instance.unload();
        }

        protected override FileTypeList AddFileTypes(FileReadOptions options)
        {
            FileTypeList rs = new FileTypeList();
            string desc = "";
            string ext = SolviFenUtil.Instance.AddFileType(ref desc);
            rs.AddFileType(ext, desc);
            return rs;
        }
        protected override bool ReadFile(string filename, int index, RhinoDoc doc, FileReadOptions options)
        {
            return SolviFenUtil.Instance.openModel(doc, filename,true, false);
        }
        protected override bool ShouldCallWriteDocument(Rhino.FileIO.FileWriteOptions options)
        {
            if (options.FileVersion == 2 || options.FileVersion == 3)
                return false;
            if(options.WriteSelectedObjectsOnly)
                return false;
            return true;
        }
        protected override void WriteDocument(RhinoDoc doc, BinaryArchiveWriter archive, FileWriteOptions options)
        {
            string st = SolviFenUtil.Instance.writeDoc();
            if (!string.IsNullOrEmpty(st))
            {
                archive.Write3dmChunkVersion(1, 0);
                archive.WriteString(st);
            }
        }
        protected override void ReadDocument(RhinoDoc doc, BinaryArchiveReader archive, FileReadOptions options)
        {
            int major = 0;
            int minor = 0;
            try
            {
                archive.Read3dmChunkVersion(out major, out minor);
                string st = archive.ReadString();
                if (!string.IsNullOrEmpty(st))
                    SolviFenUtil.Instance.ReadDocument(st);
            }
            catch (System.Exception)
            {
            }
        }
        public override object GetPlugInObject()
        {
            System.Guid guid = System.Guid.Empty;
            return SolviFenUtil.GetPlugInObjectInterface(ref guid);
        }
    }
    internal class ggAssemblyInfo
    {
        internal static string mVersion = "25.4.22.8";
    }
}
