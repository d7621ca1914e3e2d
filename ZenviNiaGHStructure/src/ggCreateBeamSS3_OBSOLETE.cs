/*
 * A hidden Grasshopper component that declares the inputs for one structural beam and a single
 * geometry output. The inputs are a section property id, a group id, a first node or centreline
 * curve, a second node, an orientation node or surface normal, and an angle in degrees. Element
 * ids it records in mExistData are handed back to pelnoVan when its data is cleared.
 */
using System;
using Grasshopper.Kernel;
using ZenviNia.SolviFen;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;
using Grasshopper.GUI.Canvas;
using Grasshopper.GUI;
using Grasshopper.Kernel.Attributes;
using System.Windows.Forms;
using System.Drawing;

namespace ZenviNia.GH.Structure
{
    public class ggCreateBeamSS3_OBSOLETE : valroLixCompStructureElement
    {
        public ggCreateBeamSS3_OBSOLETE() : base(valroLix.mPref + "CreateBeam", "ggBeam", "Create Structural Beam")
        { }
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar, but copies already placed in saved
        /// definitions still load.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        /// <summary>
        /// Each id must be released before the list is cleared; clearing first would lose the ids
        /// and leave those elements allocated in pelnoVan.
        /// </summary>
        public override void ClearData()
        {
            foreach(int i in mExistData)
            {
                pelnoVan.releaseElement(i);
            }
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Prop", "P", "Model id of Section Property", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Group", "G", "Group id of Beam", GH_ParamAccess.item, 1);
            pManager.AddGenericParameter("Node/CL", "NCL", "First Node or Curve CL", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 2", "N2", "Second Node", GH_ParamAccess.item);
            pManager.AddGenericParameter("Orient Node", "O", "Orientation Node or Surface Normal", GH_ParamAccess.item);
            pManager.AddNumberParameter("Angle", "A", "Section profile orientation Angle (Degrees)", GH_ParamAccess.item);
            // Optional flags are set by index, so they depend on the order of the Add calls above:
            // 1 is Group, 3 is Node 2, 4 is Orient Node and 5 is Angle, which leaves Prop and
            // Node/CL required.
            pManager[3].Optional = true;
            pManager[4].Optional = true;
            pManager[1].Optional = true;
            pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Structure Model Beam", "B", "Structural Model Beam", GH_ParamAccess.item);
        }
        /// <summary>
        /// Grasshopper matches saved component instances by this id, so it has to stay fixed.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{8c4aa8e5-5b38-4b0e-a15f-2f9e2aa720b5}"); } }

        protected override System.Drawing.Bitmap Icon { get { return valroLix.mAddBeam; } }
    }
}
