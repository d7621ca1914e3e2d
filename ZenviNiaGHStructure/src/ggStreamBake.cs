/*
 * Three hidden components save the current structural model to a file path through
 * pelnoVan.saveModel when their Enabled input is true. Each lowercases the path and appends ".gwb"
 * unless it already ends in ".gwa" or ".gwb". Each takes the version from the bake options of the
 * settings object returned by EnsureSettings and outputs saveModel's boolean result. The current
 * one also passes an optional template path and a close-file flag and outputs the COM object that
 * saveModel fills; the obsolete ones pass an empty template and false, and ggStreamBakeSS_OBSOLETE
 * has no COM output. Any exception becomes an error message on the component.
 */
using System;
using Grasshopper.Kernel;

namespace ZenviNia.GH.Structure
{
    public class ggStreamBake : valroLixSolveBase
    {
        /// <summary>
        /// Saved documents find this component by this GUID, so it must not change.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{1B80C097-8769-492C-B95A-4A0FE45BDBDF}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBake; } }
        public ggStreamBake() : base(valroLix.mPref + "Stream Bake", "ggSB", "Stream Bake", valroLix.mGHCat, valroLix.mGHSubCat) { Hidden = true; }
        public override GH_Exposure Exposure { get { return GH_Exposure.primary | GH_Exposure.obscure; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Path", "P", "FilePath", GH_ParamAccess.item);
            // Enabled defaults to false, so a freshly placed component saves nothing until it is
            // set true.
            pManager.AddBooleanParameter("Enabled", "E", "Enabled", GH_ParamAccess.item, false);
            pManager.AddTextParameter("TemplatePath", "T", "Template file (gwb only)", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Close File", "C", "Close file (gwb only)", GH_ParamAccess.item, false);
            // Only the template input is optional; when it is absent GetData fails, tempPath stays
            // empty, and that empty string is passed to saveModel.
            pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddBooleanParameter("Succeeded", "S", "Succeeded", GH_ParamAccess.item);
            pManager.AddGenericParameter("Com", "C", "Gsa ComAuto object, do not close.", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            try
            {
                string path = "", tempPath = "";
                // Without a path, or with Enabled false or missing, no output is set at all.
                if (DA.GetData(0, ref path))
                {
                    bool enab = false, closeFile = false;
                    if (DA.GetData(1, ref enab) && enab)
                    {
                        // The inherited mEnabled is set only on this enabled path.
                        mEnabled = true;
                        DA.GetData(2, ref tempPath);
                        // The case test below runs on this lowered copy, so "model.GWA" passes it
                        // and is kept as "model.gwa".
                        string fn = path.ToLower();
                        // Example: "C:\Jobs\Tower" becomes "c:\jobs\tower.gwb", while "Tower.GWB"
                        // becomes "tower.gwb" with nothing appended. The whole path is lowercased,
                        // not only the extension.
                        if(!fn.EndsWith(".gwa") && !fn.EndsWith(".gwb"))
                            fn += ".gwb";
                        // saveModel fills gsaObject through ref, and once saveModel returns it
                        // goes to the second output regardless of the success flag.
                        object gsaObject = null;
                        DA.GetData(3, ref closeFile);
                        valroLixSettingsDocObject settings = valroLixSettingsDocObject.EnsureSettings(this);
                        // The file version comes from the bake options of the document settings
                        // object.
                        DA.SetData(0, pelnoVan.saveModel(fn, tempPath, settings.BakeOptions.Version, closeFile, ref gsaObject));
                        DA.SetData(1, gsaObject);
                    }
                }
            }
            catch (Exception ex) { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "ggIFC" + ex.Message + ex.StackTrace); }
        }
    }
    /// <summary>
    /// Variant with only Path and Enabled inputs. It reads them as GH_String and GH_Boolean goo
    /// rather than as string and bool, and passes an empty template and false for closing.
    /// </summary>
    public class ggStreamBakeSS2_OBSOLETE : valroLixSolveBase
    {
        public override Guid ComponentGuid { get { return new Guid("{B3B3B70C-D275-4A94-9CC7-04DE4A6E32E2}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBake; } }
        public ggStreamBakeSS2_OBSOLETE() : base(valroLix.mPref + "Stream Bake", "ggSB", "Stream Bake", valroLix.mGHCat, valroLix.mGHSubCat) { Hidden = true; }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Path", "P", "FilePath", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Enabled", "E", "Enabled", GH_ParamAccess.item, false);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddBooleanParameter("Succeeded", "S", "Succeeded", GH_ParamAccess.item);
            pManager.AddGenericParameter("Com", "C", "Gsa ComAuto object, do not close.", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            try
            {
                Grasshopper.Kernel.Types.GH_String path = null;
                if (DA.GetData(0, ref path))
                {
                    Grasshopper.Kernel.Types.GH_Boolean enable = new Grasshopper.Kernel.Types.GH_Boolean();
                    // enable starts as a new GH_Boolean whose Value is false, so the save runs
                    // only when GetData supplies a true value.
                    if (DA.GetData(1, ref enable) && enable.Value)
                    {
                        mEnabled = true;
                        // path.Value is lowercased directly, and the same extension rule as in
                        // ggStreamBake applies.
                        string fn = path.Value.ToLower();
                        if (!fn.EndsWith(".gwa") && !fn.EndsWith(".gwb"))
                            fn += ".gwb";
                        object gsaObject = null;
                        valroLixSettingsDocObject settings = valroLixSettingsDocObject.EnsureSettings(this);
                        DA.SetData(0, pelnoVan.saveModel(fn, "", settings.BakeOptions.Version, false, ref gsaObject));
                        DA.SetData(1, gsaObject);
                    }
                }
            }
            catch (Exception ex) { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "ggIFC" + ex.Message + ex.StackTrace); }
        }
    }
    /// <summary>
    /// Variant with a single Succeeded output; the COM object filled by saveModel is not passed on.
    /// </summary>
    public class ggStreamBakeSS_OBSOLETE : valroLixSolveBase
    {
        public override Guid ComponentGuid { get { return new Guid("{D88D55FB-24F4-4b82-9A6C-87328559BF08}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBake; } }
        public ggStreamBakeSS_OBSOLETE() : base(valroLix.mPref + "Stream Bake", "ggSB", "Stream Bake", valroLix.mGHCat, valroLix.mGHSubCat) { Hidden = true; }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Path", "P", "FilePath", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Enabled", "E", "Enabled", GH_ParamAccess.item, false);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddBooleanParameter("Succeeded", "S", "Succeeded", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            try
            {
                Grasshopper.Kernel.Types.GH_String path = null;
                if (DA.GetData(0, ref path))
                {
                    Grasshopper.Kernel.Types.GH_Boolean enable = new Grasshopper.Kernel.Types.GH_Boolean();
                    if (DA.GetData(1, ref enable) && enable.Value)
                    {
                        mEnabled = true;
                        string fn = path.Value.ToLower();
                        if (!fn.EndsWith(".gwa") && !fn.EndsWith(".gwb"))
                            fn += ".gwb";
                        object gsaObject = null;
                        valroLixSettingsDocObject settings = valroLixSettingsDocObject.EnsureSettings(this);
                        // gsaObject is filled by saveModel but not output, because this component
                        // has no second output.
                        DA.SetData(0, pelnoVan.saveModel(fn, "", settings.BakeOptions.Version, false, ref gsaObject));
                    }
                }
            }
            catch (Exception ex) { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "ggIFC" + ex.Message + ex.StackTrace); }
        }
    }
}
