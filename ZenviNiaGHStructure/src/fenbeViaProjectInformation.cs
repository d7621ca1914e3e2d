/*
 * Two hidden Grasshopper components gather five optional text fields (title, subtitle, calc
 * header, job number, initials) into a project header. The current one wraps them in a
 * ModelInformation inside a GH_ProjectInfo goo. The obsolete one, kept off the toolbar, instead
 * outputs the string returned by pelnoVan.setProject.
 */
using System;
using Grasshopper.Kernel;

namespace ZenviNia.GH.Structure
{
    public class fenbeViaProjectTitle : valroLixCompProject
    {
        public fenbeViaProjectTitle() : base(valroLix.mPref + "ProjectTitle", "ggCP", "GSA Project Title Information. Wire into the Bake Components Project Settings to Set")
        { Hidden = true; }
        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Title", "T", "Title", GH_ParamAccess.item, "");
            pManager.AddTextParameter("Subtitle", "S", "Subtitle", GH_ParamAccess.item, "");
            pManager.AddTextParameter("CalcHeader", "C", "CalcHeader", GH_ParamAccess.item, "");
            pManager.AddTextParameter("JobNumber", "J", "JobNumber", GH_ParamAccess.item, "");
            pManager.AddTextParameter("Initials", "I", "Initials", GH_ParamAccess.item, "");
            // All five inputs are optional with empty-string defaults, so the component solves
            // even with nothing wired.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Project Header", "P", "Project Header", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string title = "", subtitle = "", CalcHeader = "", JobNumber = "", Initials = "";
            // The GetData results are ignored; an input that gives no data leaves its local at the
            // empty string it started with.
            DA.GetData(0, ref title); DA.GetData(1, ref subtitle); DA.GetData(2, ref CalcHeader); DA.GetData(3, ref JobNumber); DA.GetData(4, ref Initials);
            ZenviNia.Structure.StructureAnalysisModel.ModelInformation project = new ZenviNia.Structure.StructureAnalysisModel.ModelInformation(title, subtitle, CalcHeader, JobNumber, Initials);
            // The output is a generic parameter, so the GH_ProjectInfo wrapper reaches the wired
            // component as is rather than as text.
            DA.SetData(0, new GH_ProjectInfo(project));
        }
        /// <summary>
        /// Saved documents reopen this component by this GUID, so it must stay fixed.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{FCB7147C-7F5C-49AD-B569-238323596878}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.SSI_IFC_Building; } }
    }
    public class fenbeViaProjectInformationSS_OBSOLETE : valroLixCompProject
    {
        public fenbeViaProjectInformationSS_OBSOLETE() : base(valroLix.mPref + "Project", "ggCP", "Create GSA Project, Only one Project should be generated in each Grasshopper document")
        { Hidden = true; }
        /// <summary>
        /// GH_Exposure.hidden keeps it off the toolbar, while documents that already contain it
        /// still load through its GUID.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Title", "T", "Title", GH_ParamAccess.item, "");
            pManager.AddTextParameter("Subtitle", "S", "Subtitle", GH_ParamAccess.item, "");
            pManager.AddTextParameter("CalcHeader", "C", "CalcHeader", GH_ParamAccess.item, "");
            pManager.AddTextParameter("JobNumber", "J", "JobNumber", GH_ParamAccess.item, "");
            pManager.AddTextParameter("Initials", "I", "Initials", GH_ParamAccess.item, "");
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddTextParameter("Project Header", "P", "Project Header", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string title = "", subtitle = "", CalcHeader = "", JobNumber = "", Initials = "";
            DA.GetData(0, ref title); DA.GetData(1, ref subtitle); DA.GetData(2, ref CalcHeader); DA.GetData(3, ref JobNumber); DA.GetData(4, ref Initials);
            // Unlike the current component, this one sends the text from pelnoVan.setProject,
            // wrapped as GH_String, through a text output.
            DA.SetData(0, new Grasshopper.Kernel.Types.GH_String(pelnoVan.setProject(title, subtitle, CalcHeader, JobNumber, Initials)));
        }
        public override Guid ComponentGuid { get { return new Guid("{DE5EC247-8F49-46FE-BEF8-6D123347645B}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.SSI_IFC_Building; } }
    }
}
