/*
 * Declares a hidden component whose inputs are a profile, a name, a material and the lowest
 * property id, with one section property output. ClearData passes each property id recorded in
 * mExistData to pelnoVan.releaseSectionProperty, then empties the list and calls the base.
 */
using System;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Attributes;
using Grasshopper.Kernel.Data;

using Rhino.Geometry;

using ZenviNia.Structure;
using Grasshopper.Kernel.Types;
using System.Drawing;
using GH_IO.Serialization;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;

namespace ZenviNia.GH.Structure
{
    public class ggCreateSectionPropertySS_OBSOLETE : valroLixCompStructureAttributes
    {
        public ggCreateSectionPropertySS_OBSOLETE() : base(valroLix.mPref + "CreateSectionProp", "ggSP", "Create Structural Section Property") { }
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        public override void ClearData()
        {
            // The ids are released before the list is cleared and before base.ClearData runs, so
            // every recorded id is handed back while it is still known.
            for (int a = 0; a < mExistData.Count; a++)
                pelnoVan.releaseSectionProperty(mExistData[a]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Profile", "P", "String, planar curve or surface defining property", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name for Property", GH_ParamAccess.item);
            // Material defaults to STEEL and the lowest property id to 1. Name and Material are
            // marked optional, and Profile stays required.
            pManager.AddTextParameter("Material", "M", "Property Material", GH_ParamAccess.item, "STEEL");
            pManager.AddIntegerParameter("Low Prop ID", "PID", "Generated property id lowest number", GH_ParamAccess.item, 1);
            pManager[1].Optional = true;
            pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Property Section", "P", "Structural Property Section", GH_ParamAccess.item);
        }
        public override Guid ComponentGuid => new Guid("{c3539c8e-44ab-4d90-aa16-0ee449374658}");

        protected override System.Drawing.Bitmap Icon => Properties.Resources.props;
    }
}
