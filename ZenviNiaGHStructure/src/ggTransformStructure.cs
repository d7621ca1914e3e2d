/*
 * A component that applies a Rhino transform to one structure object, either a beam or a node. It
 * produces a new transformed object through pelnoVan.TransformBeam or TransformNode. The matching
 * tolerance is the active document's model absolute tolerance multiplied by mScaleFromCAD, or
 * 0.0001 when no document is open. Beam results are recorded in this class's own mExistElements
 * and released in ClearData, while node results go to the inherited mExistData.
 */
using System;
using Grasshopper.Kernel;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;
using System.Collections.Generic;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Derives from the structure element base class, which supplies the inherited mExistData list.
    /// </summary>
    public class ggTransformStructure : valroLixCompStructureElement
    {
        public ggTransformStructure() : base(valroLix.mPref + "Transform Structure", "ggTransform", "Transform Structure")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        /// <summary>
        /// Holds ids of the transformed beams this component created, kept apart from mExistData,
        /// which receives node ids.
        /// </summary>
        private List<int> mExistElements = new List<int>();
        /// <summary>
        /// Releases beam elements before the base clear runs, so those ids are not lost when the
        /// list is emptied.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistElements.Count; i++)
                pelnoVan.releaseElement(mExistElements[i]);
            mExistElements.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTransformParameter("Transform", "T", "Transform to be applied to Structure", GH_ParamAccess.item);
            pManager.AddGenericParameter("Structure", "S", "Structure", GH_ParamAccess.item);
            // Lowest ids default to 1 and the group defaults to 0, matching the local initial
            // values used when a read fails.
            pManager.AddIntegerParameter("Element ID", "E", "Lowest acceptable Element ID", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Node ID", "N", "Lowest acceptable Node ID", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Group ID", "G", "Group ID", GH_ParamAccess.item, 0);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Transformed Structure", "S", "Transformed Structure", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Transform trans = null;
            int eID = 1, nID = 1, gID = 0;
            // Fallback tolerance used only when no Rhino document is active.
            double tolF = 0.0001;
            Rhino.RhinoDoc doc = Rhino.RhinoDoc.ActiveDoc;
            if (doc != null)
                tolF = doc.ModelAbsoluteTolerance * SolviFen.SolviFen.mScaleFromCAD;
            // Without a transform, nothing else is read and the output stays empty.
            if (DA.GetData(0, ref trans))
            {
                DA.GetData(2, ref eID);
                DA.GetData(3, ref nID);
                IGH_GeometricGoo igh = null;
                
                if (DA.GetData(1, ref igh))
                {
                    // Beams are tested first; input that is neither a beam nor a node produces no
                    // output.
                    GH_Beam bm = igh as GH_Beam;
                    if(bm != null)
                    {
                        // The group id is read only on the beam path, and TransformNode does not
                        // receive it.
                        DA.GetData(4, ref gID);
                        // The beam is passed by id, and the returned beam carries a new id bounded
                        // below by eID.
                        ZenviNia.Structure.Elements.IStructBeam s = pelnoVan.TransformBeam(bm.Value.ID, eID, nID, gID, trans.Value, tolF);
                        // A null result sets no output and records no id.
                        if (s != null)
                        {
                            DA.SetData(0, new GH_Beam(s));
                            mExistElements.Add(s.ID);
                        }
                    }
                    else
                    {
                        GH_Node n = igh as GH_Node;
                        if(n != null)
                        {
                            // TransformNode receives the node object itself and only the node id
                            // floor, not the element id or group id.
                            ZenviNia.Structure.StructNode node = pelnoVan.TransformNode(n.Value, nID, trans.Value, tolF);
                            DA.SetData(0, new GH_Node(node));
                            mExistData.Add(node.ID);
                        }

                    }
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{92822111-659C-4efd-B428-DF165B325F30}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.rhRotate; } }
    }
}
