/*
 * Keeps the plug-in's shared object that connects Rhino commands to a structural analysis model:
 * the constructor publishes itself through Instance, Initialize sets up preferences, the event
 * watcher and library files, and later command methods work on the AnalysisModel field, the active
 * document or the document options in StructureModel.DocOptions. openModel replaces AnalysisModel,
 * so drawing, resetting and exporting act on whichever model was opened last. Both IFC conversions
 * first require a valid licence or trial. Plug-in settings go through rcPlugin.Settings with a
 * read-or-store-default pattern, and several command methods return a Rhino command Result cast to
 * int.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Rhino.Commands;
using Rhino.PlugIns;
using Rhino;
using Rhino.Geometry;
using System.Reflection;
using System.Runtime.InteropServices;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.DocObjects;
using Rhino.Collections;
using ZenviNia.Structure;
using Rhino.Display;
using ZenviNia.G3D;
using Rhino.Geometry.Intersect;
using System.Diagnostics;
using ZenviNia.Ifc;
using Rhino.Runtime;
using Rhino.Render;

namespace ZenviNia
{
    /// <summary>
    /// One object per loaded plug-in; commands reach it through the static Instance rather than
    /// holding their own reference.
    /// </summary>
    public class SolviFenUtil
    {
        /// <summary>
        /// Null until the first constructor runs; a later construction replaces it, so Instance
        /// always points at the newest object.
        /// </summary>
        private static SolviFenUtil mInstance = null;
        public static SolviFenUtil Instance { get { return mInstance; } private set { mInstance = value; } }
        /// <summary>
        /// Starts as an empty model and is swapped for a new one on each openModel call, so
        /// references taken earlier go stale.
        /// </summary>
        internal StructureAnalysisModel AnalysisModel = new StructureAnalysisModel();
        /// <summary>
        /// May be null, in which case every GetSetting returns its default and every SetSetting
        /// does nothing.
        /// </summary>
        private PlugIn rcPlugin = null;
        internal ZenviNia.SolviFen.RHINOEventWatcher EventWatcher = new ZenviNia.SolviFen.RHINOEventWatcher();
        public SolviFenUtil(PlugIn rcPlugin)
        {
            Instance = this;
            this.rcPlugin = rcPlugin;
            // The new object is not kept, so anything it does must happen inside its constructor.
            new CommandHelper();
        }
        /// <summary>
        /// Returns Success only if every step runs without throwing; any exception copies its
        /// message into errorMessage and yields ErrorShowDialog, so a failed step stops the later
        /// ones.
        /// </summary>
        public LoadReturnCode Initialize(ref string errorMessage)
        {
            try
            {
                // Fresh preferences replace any earlier ones, including the licence settings read
                // below.
                AppSettings.Preferences = new AppSettings();
                AppSettings.Preferences.LicenseSettings = new MelmeBexOptions();
                bool bSpdie = false;
                ssiUtilListApply.Enabled = bSpdie;
                ssiUtilListApply.Enabled = true;
                // Resets the watcher and refreshes the views before any files are copied or the
                // stored date is read.
                StartEventWatcher();
                copyZip();
                DateTime dt = DateTime.Today;
                // The decoded text is read as a four-digit year, a two-digit month and the rest as
                // the day; text that is too short or not numeric throws here and ends Initialize
                // with ErrorShowDialog.
                string bStr = DateCodec.Decode(AppSettings.Preferences.LicenseSettings.binary); DateTime bd = new DateTime(int.Parse(bStr.Substring(0,4)), int.Parse(bStr.Substring(4,2)), int.Parse(bStr.Substring(6)));
                // CompareTo is above zero only when today is later than the stored date, so the
                // stored value only ever moves forward and stays unchanged on the same day or an
                // earlier clock.
                if (dt.CompareTo(bd) > 0)
                {
                    // Zero padding keeps the year, month and day at four, two and two digits,
                    // which is the shape the Substring calls above read back.
                    string dtStr = dt.Year.ToString("0000") + dt.Month.ToString("00") + dt.Day.ToString("00");
                    AppSettings.Preferences.LicenseSettings.binary = DateCodec.Encode(dtStr);
                }
                return LoadReturnCode.Success;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
            }
            return LoadReturnCode.ErrorShowDialog;
        }
        public bool IsRunningOnOSX()
        {
            return HostUtils.RunningOnOSX;
        }
        /// <summary>
        /// Copies the zip and pdb that share this assembly's file name from its folder into a
        /// Grasshopper folder under common application data named after Rhino's major version
        /// (major 7 gives ZipLibraries7); every failure is swallowed, so a missing or locked file
        /// never stops loading.
        /// </summary>
        private void copyZip()
        {
            try
            {
                string destDir = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "Grasshopper", "ZipLibraries" + Rhino.RhinoApp.Version.Major.ToString());
                string assemblyPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                string dllNoExtension = Path.GetFileNameWithoutExtension(assemblyPath); //solvifengsa
                string dllDir = Path.GetDirectoryName(assemblyPath);
                string zipFile = dllNoExtension + ".zip";
                string srcPath = Path.Combine(dllDir, zipFile);
                string pdb = dllNoExtension + ".pdb";
                string srcPDF = Path.Combine(dllDir, pdb);
                // When the pdb is not found, the fallback looks for the same name with the text
                // ZipLibraries removed, while the copy below keeps the first name as its
                // destination.
                if(!File.Exists(srcPDF))
                {
                    srcPDF = Path.Combine(dllDir, pdb.Replace("ZipLibraries", ""));
                }

                if (File.Exists(srcPath))
                {
                    try
                    {
                        // Each copy creates the folder itself, so a missing zip does not stop the
                        // pdb from being copied.
                        if (!Directory.Exists(destDir))
                            Directory.CreateDirectory(destDir);
                        // Overwrite is true, so an older copy in the destination is replaced on
                        // every load.
                        System.IO.File.Copy(srcPath, Path.Combine(destDir, zipFile), true);
                    }
                    catch { }
                }
                if (File.Exists(srcPDF))
                {
                    try
                    {
                        if (!Directory.Exists(destDir))
                            Directory.CreateDirectory(destDir);
                        System.IO.File.Copy(srcPDF, Path.Combine(destDir, pdb), true);
                    }
                    catch { }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes the licence settings file and reports its path; errors are printed with their
        /// stack trace and never rethrown, so unloading goes on.
        /// </summary>
        public void SaveAppSettings()
        {
            try
            {
                string pth = AppSettings.Preferences.LicenseSettings.SaveAppSettingsFile(AppConstants.JSON_APP_SETTINGS_NAME);
                ggBasic.printMessage("appSettings.json file written to " + pth);
            }
            catch (Exception ex)
            {
                ggBasic.printMessage("\r\n\r\nOn exit: Error attempting to write appsettings.json file\r\n\tError message:" + ex.Message + "\r\n" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Always reports success, whether or not the settings file was written.
        /// </summary>
        public bool unload()
        {
            SaveAppSettings();
            return true;
        }

        /// <summary>
        /// The previous model is discarded before importing, so even when ImportModel returns false
        /// the old model is no longer available.
        /// </summary>
        public bool openModel(Rhino.RhinoDoc rhinoDoc, string filename, bool inputFile, bool showDialogs)
        {
            AnalysisModel = new StructureAnalysisModel();
            return AnalysisModel.ImportModel(rhinoDoc, inputFile, showDialogs, filename);
        }
        /// <summary>
        /// Builds a separate model from ImportFile instead of using AnalysisModel; it returns false
        /// when the import fails or the user gives no save path, and otherwise returns the result
        /// of writing the IFC4 design transfer file.
        /// </summary>
        public bool ConvertToIFC()
        {
            if (CommandHelper.AccessChecker.CheckLicense() != CommandHelper.ResultCode.Valid && CommandHelper.AccessChecker.CheckTrial() != CommandHelper.ResultCode.Valid)
                return false;
            ggBasic.printMessage("Converting to  IFC4 Design Transfer (IfcStructuralAnalysisModel) ");
            StructureAnalysisModel model = new StructureAnalysisModel();
            if (model.ImportFile(""))
            {
                string path = UtilityIFC.SeekSavePath();
                if (string.IsNullOrEmpty(path))
                    return false;
                StructureAnalysisModel.ConvertToIfcOptions opts = new StructureAnalysisModel.ConvertToIfcOptions();
                DatabaseIfc database = model.ConvertToIfc(ModelView.Ifc4DesignTransfer, opts);
                return database.WriteFile(path);
            }
            return false;
        }
        /// <summary>
        /// The guidance text is printed before any file is chosen, so it appears on every run;
        /// false is returned on a cancelled path, a missing project context or any bake error.
        /// </summary>
        public bool convertFromIFC()
        {
            if (CommandHelper.AccessChecker.CheckLicense() != CommandHelper.ResultCode.Valid && CommandHelper.AccessChecker.CheckTrial() != CommandHelper.ResultCode.Valid)
                return false;
            string errStr = "The IFC file does not appear to contain IfcStructuralAnalysisModel object, or a sutable product (e.g. IfcBeam, IfcSlab or IfcWall).\n\nThis is going to extract structural analysis elements from the IfcProduct objects.\n\nConsider using 'Distribution of Analysis Elements' Grasshopper component instead with the 'Auto' option.";
            ggBasic.printMessage(errStr);
            string path = UtilityIFC.SeekOpenPath();
            if (string.IsNullOrEmpty(path)) return false;
            DatabaseIfc database = new DatabaseIfc(path);
            IfcContext context = database.Context;
            if (context == null)
            {
                ggBasic.printMessage("Unable to find IfcProject object\n\nThe IFC file should have a root IfcProject object");
                return false;
            }
            else
            {
                IfcStructuralAnalysisModel.ConvertFromIfcOptions opts = new IfcStructuralAnalysisModel.ConvertFromIfcOptions(database.ScaleSI);
                IfcProject project = context as IfcProject;
                IfcStructuralAnalysisModel model = null;
                // The analysis model is looked up first through the root spatial element, then,
                // without a root, among the project's declared definitions, and finally among the
                // root's contained objects.
                IfcSpatialElement root = project.RootElement();
                if (root != null)
                {
                    model = root.FindStructAnalysisModel(false);
                }
                else
                    model = project.Declares.SelectMany(x => x.RelatedDefinitions).OfType<IfcStructuralAnalysisModel>().FirstOrDefault();
                if (model == null && root != null)
                {
                    foreach (BaseClassIfc bc in root.Contains)
                    {
                        model = bc as IfcStructuralAnalysisModel;
                        if (model != null)
                            break;
                    }
                }
                // The toggle starts at Yes only when an analysis model was found; with none, no
                // prompt is shown and AnalysisMembersOnly stays false.
                OptionToggle structAnalysisModelPlacementOT = new OptionToggle(model != null, "Yes", "No");
                if (model != null)
                {
                    GetOption opt = new GetOption();
                    opt.AcceptNothing(true);
                    opt.SetCommandPrompt("Import IFC Absolute Placement Coordinates: Yes, place structural analysis elements according to absolute IFC coordinates.  No, Structural elements will be placed in plane of STRU layer and translated to internal X=0 and Y=0.");
                    if (model != null)
                        opt.AddOptionToggle("IfcStructuralAnalysisModelPlacementInAnalysisModelOnly", ref structAnalysisModelPlacementOT);
                    // After the user picks the toggle a second Get waits for Enter, so one change
                    // can be made; the results of both calls are not checked.
                    if (opt.Get() == GetResult.Option)
                        opt.Get();
                }
                // The toggle's value is copied into the options here, after any change the user
                // made in the prompt above.
                opts.AnalysisMembersOnly = structAnalysisModelPlacementOT.CurrentValue;
                StructureAnalysisModel strucAnalModel = new StructureAnalysisModel();
                project.extractStructureAnalysis(strucAnalModel, opts);
                string strErr = "";
                // The result goes to the clipboard in the v10 format, and success depends only on
                // the error text staying empty.
                strucAnalModel.BakeModel(new StructureAnalysisModel.BakeOptions() { PlaceInClipboard = true, Version = GSAVersion.v10 }, ref strErr);
                if (string.IsNullOrEmpty(strErr))
                    return true;
                ggBasic.printMessage(strErr);
            }
            return false;
        }

        public Rhino.Commands.Result resetModel(Rhino.RhinoDoc doc, bool deleteObjs)
        {
            return (Rhino.Commands.Result) AnalysisModel.ClearBakedObjects(doc, deleteObjs);
        }

        public int drawModel(Rhino.RhinoDoc rhinoDoc)
        {
            return (int)AnalysisModel.DrawModel(rhinoDoc);
        }
        /// <summary>
        /// An empty or null string leaves the current options as they are; a zero point tolerance
        /// becomes 0.001, and any parse error resets the options to those built from an empty
        /// string. The return value is false on every path.
        /// </summary>
        public bool ReadDocument(string xmlString)
        {
            try
            {
                if (!string.IsNullOrEmpty(xmlString))
                {
                    StructureModel.DocOptions = new StructDocOptions(xmlString);
                    double tol = StructureModel.DocOptions.pointTol;
                    if (tol == 0)
                        StructureModel.DocOptions.pointTol = .001;
                    // With the multiple-model option on, the shared watcher is turned off as soon
                    // as the document is read.
                    if (StructureModel.DocOptions.optMultipleModel)
                        Instance.EventWatcher.Disable();
                }
            }
            catch (System.Exception)
            {
                StructureModel.DocOptions = new StructDocOptions("");
            }
            return false;//Nothing to do
        }
        /// <summary>
        /// Any exception while serialising gives an empty string rather than failing the save.
        /// </summary>
        public string writeDoc()
        {
            try
            {
                return StructureModel.DocOptions.getXMLString();
            }
            catch (System.Exception) { }
            return "";
        }
        /// <summary>
        /// The extension comes back through the ref parameter and the leading text as the return
        /// value.
        /// </summary>
        public string AddFileType(ref string extension)
        {
            extension = StructureAnalysisModel.OutputFooter;
            return StructureAnalysisModel.LeadingText;
        }
        /// <summary>
        /// Returns 0 when licensed and 3 otherwise; no other values occur.
        /// </summary>
        public int updateLicense()
        {
            if (CommandHelper.AccessChecker.IsLicensed())
                return 0;
            return 3;
        }

        public int extractNodes()
        {
            return ModelTools.ExportModelToClipboard(AnalysisModel);
        }

        /// <summary>
        /// The number format is swapped to the comma format when bDOT is off and put back on both
        /// the failure and the success path, so only the export itself sees the swap.
        /// </summary>
        public int extractModelText()
        {
            System.Globalization.NumberFormatInfo nf = ggBasic.ni;
            if (!AppSettings.Preferences.LicenseSettings.bDOT)
                ggBasic.ni = ggBasic.niCOMMA;
            string text = ModelTools.ExportModelText(AnalysisModel);
            // An empty export counts as failure, and the clipboard is left untouched.
            if (text == "")
            {
                ggBasic.ni = nf;
                return (int)Rhino.Commands.Result.Failure;
            }
            ggBasic.ni = nf;
            Clipboard.SetText(text);
            ggBasic.printMessage("Contents of " + StructureAnalysisModel.UserStringKey + " model copied to clip board\n\nTo View contents of Clipboard paste into Excel and press Ctrl-T");
            Rhino.RhinoDoc.ActiveDoc.Views.Redraw();
            return (int)Rhino.Commands.Result.Success;
        }
        public int getSummary()
        {
            return (int)ModelTools.ReportSelectedNodeRanges(AnalysisModel);
        }

        public int filterNonStraightElements()
        {
            return (int)ModelTools.SelectAlignedElements();
        }
        public int straightenElements(Rhino.RhinoDoc doc)
        {
            return (int)ModelTools.ProjectNodesOntoLine(doc);
        }

        public int selectString()
        {
            return SelectionTool.selectConnectedBeam();
        }

        /// <summary>
        /// Builds a mailto link whose body uses %0A and %0D for line breaks, adds the Rhino
        /// version, service release and build date, and starts it as a process so the default mail
        /// handler opens a draft.
        /// </summary>
        public Rhino.Commands.Result requestSupport()
        {
            int rv = RhinoApp.ExeVersion;
            string vStr = rv.ToString();
            int rs = RhinoApp.ExeServiceRelease;
            string rsStr = rs.ToString();
            string buildDate = RhinoApp.BuildDate.ToString(@"MM/dd/yyyy");
            string rvv = Rhino.RhinoApp.Version.ToString();
            string platform = string.Format("Rhino v{0}, Service Release (SR) {1}, {2}, Commit date {3}", vStr, rsStr, rvv, buildDate);
            string strBody = "";
            strBody += @"Please detect below additional information, this will be helpful to received an appropriate response.%0APlease tell us about:%0A(1) What you did?%0A(2) What you expected?%0A(3) What happened instead?";

            strBody = strBody + @"%0DFenbeVia: " + AppConstants.JSON_APP_SETTINGS_NAME + AppConstants.BuildNumber.ToString() + @"%0D";

            strBody = strBody + @"%0D" + platform + @"%0D";
            strBody += "%0DProgram information and screenshot are attached bottom of email%0D";
            strBody += "%0D";

            System.Diagnostics.Process Proc = new System.Diagnostics.Process();
            string strCmdText = "mailto:support@vendor.example?subject=Please-tell-us-your-need";
            strCmdText = strCmdText + "&body=" + strBody;
            Proc.StartInfo.FileName = strCmdText;
            Proc.Start();

            return Rhino.Commands.Result.Success;
        }
        public Rhino.Commands.Result requestLicense()
        {
            CommandHelper.ShowRequestLicense();
            return Rhino.Commands.Result.Success;
        }

        public int disableEventWatcher()
        {
            if (!Instance.EventWatcher.Disable())
                return (int)Rhino.Commands.Result.Failure;
            return (int)Rhino.Commands.Result.Success;
        }

        /// <summary>
        /// Asks for All or Specific; pressing Enter keeps index 0, which is All. All clears the
        /// baked model and deletes its objects, and Specific only clears the two user strings on
        /// the selected objects.
        /// </summary>
        public int stripOrDeleteStructure()
        {
            Rhino.RhinoDoc doc = Rhino.RhinoDoc.ActiveDoc;
            GetOption getOpt = new GetOption();
            List<string> list = new List<string>();
            list.Add("All");
            list.Add("Specific");
            int listIndex = 0;
            int optIndex = getOpt.AddOptionList("Reset", list, listIndex);
            getOpt.AcceptNothing(true);
            if (getOpt.Get() == GetResult.Option)
            {
                if (getOpt.Option().Index == optIndex)
                    listIndex = getOpt.Option().CurrentListOptionIndex;
            }

            // A cancelled prompt gives a non-success result, which is returned before anything is
            // changed.
            Rhino.Commands.Result res = getOpt.CommandResult();
            if (res != Rhino.Commands.Result.Success)
                return ((int)res);
            if (listIndex == 0)
            {
                // This path returns straight away, without the view redraw at the end of the
                // method.
                Instance.resetModel(doc, true);
                return (int)Rhino.Commands.Result.Success;
            }
            else
            {
                GetObject go = new GetObject();
                go.SetCommandPrompt("Select objects from which to remove user data");
                // At least one object must be picked, with no upper limit.
                go.GetMultiple(1, 0);
                res = go.CommandResult();
                if (res != Rhino.Commands.Result.Success)
                    return ((int)res);
                
                int iCount = 0;
                for (int jj = go.ObjectCount, i = 0; i < jj; i++)
                {
                    // Changes are made on a duplicate of the attributes and then written back
                    // through ModifyAttributes.
                    Rhino.DocObjects.ObjectAttributes atts = go.Object(i).Object().Attributes.Duplicate();
                    // Only objects that carry a non-empty model key count, and only those are
                    // modified.
                    if (!string.IsNullOrEmpty(atts.GetUserString(StructureAnalysisModel.UserStringKey)))
                    {
                        iCount++;
                        atts.SetUserString(StructureAnalysisModel.UserStringKey, "");
                        atts.SetUserString(StructObj.defaultText, "");
                        doc.Objects.ModifyAttributes(go.Object(i), atts, true);
                    }
                }
                // The count is printed only when at least one object changed.
                if (iCount > 0)
                    ggBasic.printMessage(StructureAnalysisModel.LayerName + " user data removed values from " + iCount.ToString() + " objects");
            }
            doc.Views.Redraw();
            return (int)Rhino.Commands.Result.Success;
        }

        /// <summary>
        /// The toggle starts at the opposite of the current setting, so pressing Enter flips it:
        /// labels now shown give a toggle of Off, and accepting hides them.
        /// </summary>
        public int visNames()
        {
            bool temp = !StructureModel.DocOptions.bVisNameLabels;
            GetOption opt = new GetOption();
            opt.SetCommandPrompt("Display name labels");
            OptionToggle bOT = new OptionToggle(temp, "Off", "On");
            int opOff = opt.AddOptionToggle("Visible", ref bOT);
            opt.AcceptNothing(true);
            if (opt.Get() == GetResult.Option)
                opt.Get();
            // The chosen value is stored in the document options and passed to the materials
            // display before redrawing.
            temp = bOT.CurrentValue;
            StructureModel.DocOptions.bVisNameLabels = temp;
            AnalysisModel.Materials.SetNameLabelsVisible(temp);
            Rhino.RhinoDoc.ActiveDoc.Views.Redraw();
            return 0;
        }

        /// <summary>
        /// Works like visNames, with Yes and No on the toggle, and applies the value to the node
        /// labels.
        /// </summary>
        public int visNodes()
        {
            bool temp = !StructureModel.DocOptions.bVisNodeLabels;
            GetOption opt = new GetOption();
            opt.SetCommandPrompt("Display node labels");
            OptionToggle bOT = new OptionToggle(temp, "No", "Yes");
            int opOff = opt.AddOptionToggle("Visible", ref bOT);
            opt.AcceptNothing(true);
            if (opt.Get() == GetResult.Option)
                opt.Get();
            temp = bOT.CurrentValue;
            StructureModel.DocOptions.bVisNodeLabels = temp;
            AnalysisModel.Materials.SetNodeLabelsVisible(temp);
            Rhino.RhinoDoc.ActiveDoc.Views.Redraw();
            return 0;
        }
        /// <summary>
        /// Works like visNames and applies the value to the element labels.
        /// </summary>
        public int visElems()
        {
            bool temp = !StructureModel.DocOptions.bVisElemLabels;
            GetOption opt = new GetOption();
            opt.SetCommandPrompt("Display element labels");
            OptionToggle bOT = new OptionToggle(temp, "False", "True");
            int opOff = opt.AddOptionToggle("Visible", ref bOT);
            opt.AcceptNothing(true);
            if (opt.Get() == GetResult.Option)
                opt.Get();
            temp = bOT.CurrentValue;
            StructureModel.DocOptions.bVisElemLabels = temp;
            AnalysisModel.Materials.SetElementLabelsVisible(temp);
            Rhino.RhinoDoc.ActiveDoc.Views.Redraw();
            return 0;
        }
        /// <summary>
        /// No option is added to this prompt, so bOT keeps its start value and each run flips the
        /// stored setting.
        /// </summary>
        public int visElemOrients()
        {
            bool temp = !StructureModel.DocOptions.bVisElemOrients;
            GetOption opt = new GetOption();
            opt.SetCommandPrompt("Display element orientations");
            OptionToggle bOT = new OptionToggle(temp, "False", "True");
            opt.AcceptNothing(true);
            if (opt.Get() == GetResult.Option)
                opt.Get();
            temp = bOT.CurrentValue;
            StructureModel.DocOptions.bVisElemOrients = temp;
            if (temp)
            {
                // The arrows are rebuilt every time the display is turned on, so they follow the
                // current model.
                ModelTools.BuildOrientationArrows(AnalysisModel.Nodes.Arrows, Instance.AnalysisModel);
                AnalysisModel.Nodes.Enabled = true;
            }
            else
                AnalysisModel.Nodes.Enabled = false;
            Rhino.RhinoDoc.ActiveDoc.Views.Redraw();
            return 0;
        }
        /// <summary>
        /// Works like visNames and applies the value to the contour connectivity display.
        /// </summary>
        public int visContourConnectivity()
        {
            bool temp = !StructureModel.DocOptions.bVisCountourConn;
            GetOption opt = new GetOption();
            opt.SetCommandPrompt("Display contour connectivity");
            OptionToggle bOT = new OptionToggle(temp, "False", "True");
            int opOff = opt.AddOptionToggle("Visible", ref bOT);
            opt.AcceptNothing(true);
            if (opt.Get() == GetResult.Option)
                opt.Get();
            temp = bOT.CurrentValue;
            StructureModel.DocOptions.bVisCountourConn = temp;
            AnalysisModel.Materials.SetContourVisible(temp);
            Rhino.RhinoDoc.ActiveDoc.Views.Redraw();
            return 0;
        }
        /// <summary>
        /// Resets the watcher and then refreshes the views; it always returns true.
        /// </summary>
        internal bool StartEventWatcher()
        {
            EventWatcher.resetEventWatcher();
            EventWatcher.refreshViews(true);
            return true;
        }
        /// <summary>
        /// Returns a new script object on every call, whatever interface id is asked for.
        /// </summary>
        public static object GetPlugInObjectInterface(ref Guid iid)
        {
            return new SSIScript();
        }
        /// <summary>
        /// A key that is missing is written with the default, so later reads find it stored;
        /// without plug-in settings the default is returned and nothing is stored.
        /// </summary>
        public string GetSetting(string key, string defaultValue)
        {
            PersistentSettings settings = null;
            if (rcPlugin != null)
                settings = rcPlugin.Settings;
            if (settings != null)
            {
                string value;
                if (settings.TryGetString(key, out value))
                    return value;
                settings.SetString(key, defaultValue);
            }
            return defaultValue;
        }

        /// <summary>
        /// Does nothing when there are no plug-in settings.
        /// </summary>
        public void SetSetting(string key, string value)
        {
            PersistentSettings settings = null;
            if (rcPlugin != null)
                settings = rcPlugin.Settings;
            if (settings != null)
                settings.SetString(key, value);
        }

        /// <summary>
        /// Works like the string version, storing a missing key as the default value.
        /// </summary>
        public double GetSetting(string key, double defaultValue)
        {
            PersistentSettings settings = null;
            if (rcPlugin != null)
                settings = rcPlugin.Settings;
            if (settings != null)
            {
                double value;
                if (settings.TryGetDouble(key, out value))
                    return value;
                settings.SetDouble(key, defaultValue);
            }
            return defaultValue;
        }

        /// <summary>
        /// Does nothing when there are no plug-in settings.
        /// </summary>
        public void SetSetting(string key, double value)
        {
            PersistentSettings settings = null;
            if (rcPlugin != null)
                settings = rcPlugin.Settings;
            if (settings != null)
                settings.SetDouble(key, value);
        }

        /// <summary>
        /// Works like the string version, storing a missing key as the default value.
        /// </summary>
        public bool GetSetting(string key, bool defaultValue)
        {
            PersistentSettings settings = null;
            if (rcPlugin != null)
                settings = rcPlugin.Settings;
            if (settings != null)
            {
                bool value;
                if (settings.TryGetBool(key, out value))
                    return value;
                settings.SetBool(key, defaultValue);
            }
            return defaultValue;
        }

        /// <summary>
        /// Does nothing when there are no plug-in settings.
        /// </summary>
        public void SetSetting(string key, bool value)
        {
            PersistentSettings settings = null;
            if (rcPlugin != null)
                settings = rcPlugin.Settings;
            if (settings != null)
                settings.SetBool(key, value);
        }
    }
}
