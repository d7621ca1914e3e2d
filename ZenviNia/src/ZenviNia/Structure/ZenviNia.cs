/*
 * Holds a modal list-picker dialog and the shared base of structural models. ListDlg shows a combo
 * box of names and stores the chosen text in nomList when OK is pressed. StructureModel sets
 * per-instance tolerances, collections and load maps, and keeps static document options, a layer
 * cache and a lazily created section catalogue. DrawAnalysisGeometry gathers element indices
 * reachable from a set of nodes. It then draws centre lines, lines, areas and 3D bodies in that
 * order, each later pass relying on index lists filled by earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Rhino;
using Rhino.Geometry;
using Rhino.Commands;
using Rhino.Input.Custom;
using System.Windows.Forms;
using ZenviNia.Structure;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Callers read nomList after the dialog closes with OK. Only the OK handler assigns it.
    /// </summary>
    public class ListDlg : System.Windows.Forms.Form
    {
        public string nomList;
        private System.ComponentModel.IContainer components;
        internal System.Windows.Forms.Button OkButton;
        /// <summary>
        /// Hides Form.CancelButton behind the button field. InitializeComponent still assigns the
        /// button to base.CancelButton, so Escape triggers it.
        /// </summary>
        internal new System.Windows.Forms.Button CancelButton;
        internal System.Windows.Forms.ComboBox ListComboBox;
        /// <summary>
        /// The captions and title passed in overwrite the designer defaults. When not editable, the
        /// combo becomes a fixed drop-down list with the first item selected, so listnames must
        /// then hold at least one name or setting index 0 throws. When editable, the user may type
        /// a name that is not in the list.
        /// </summary>
        public ListDlg(string[] listnames, string strOKButton, string strAbortButton, string title, bool editable)
        {
            InitializeComponent();
            ListComboBox.Items.AddRange(listnames);
            OkButton.Text = strOKButton;
            CancelButton.Text = strAbortButton;
            Text = title;

            if (editable)
            {

            }
            else
            {
                ListComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                ListComboBox.SelectedIndex = 0;
                return;
            }
            ListComboBox.DropDownStyle = ComboBoxStyle.DropDown;
        }
        /// <summary>
        /// The designer also gives this button DialogResult Cancel; this handler sets it again and
        /// closes the form explicitly.
        /// </summary>
        private void btnAnnulerClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The combo text is taken, so in editable mode a typed name is returned as entered.
            nomList = ListComboBox.Text;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.ListComboBox = new System.Windows.Forms.ComboBox();
            this.OkButton = new System.Windows.Forms.Button();
            this.CancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ListComboBox
            // 
            this.ListComboBox.FormattingEnabled = true;
            this.ListComboBox.Location = new System.Drawing.Point(22, 31);
            this.ListComboBox.Name = "lstList";
            this.ListComboBox.Size = new System.Drawing.Size(220, 21);
            this.ListComboBox.TabIndex = 0;
            // 
            // OkButton
            // 
            this.OkButton.Location = new System.Drawing.Point(22, 88);
            this.OkButton.Name = "btnOK";
            this.OkButton.Size = new System.Drawing.Size(98, 23);
            this.OkButton.TabIndex = 1;
            this.OkButton.Text = "Open &Pdf";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // CancelButton
            // 
            this.CancelButton.DialogResult = DialogResult.Cancel;
            this.CancelButton.Location = new System.Drawing.Point(137, 88);
            this.CancelButton.Name = "btnAnnuler";
            this.CancelButton.Size = new System.Drawing.Size(105, 23);
            this.CancelButton.TabIndex = 2;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new System.EventHandler(this.btnAnnulerClick);
            // 
            // ListDlg
            // 
            this.AcceptButton = this.OkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.CancelButton = this.CancelButton;
            this.ClientSize = new System.Drawing.Size(274, 134);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.ListComboBox);
            this.Name = "ListDlg";
            this.Text = "Choose Table Of Content";
            this.ResumeLayout(false);
        }
    }
}

namespace ZenviNia.Structure
{
    public class StructureModel
    {
        /// <summary>
        /// id is a static counter: each constructed model takes its current value as InstanceId, so
        /// the first model gets 0 and the next gets 1. DocOptions and LayerManager are static and
        /// shared by all models.
        /// </summary>
        private static ulong id = 0; internal static StructDocOptions DocOptions = new StructDocOptions(); internal static LayerCache LayerManager = new LayerCache();
        internal double AngleCosTol, DistanceTol, AngleTol; internal ulong InstanceId; internal ScaleFactors ScaleFactors2; internal NodeCollection Nodes; internal StructureLabelDisplay Materials; internal StructureModelData Analysis;
        internal bool IsActive; internal double Scale;
        internal StructureAnalysisModel.NameMap ElementLoads, NodeLoads;
        /// <summary>
        /// Defaults shared by every model: the label text size in model units and the colours of
        /// result layers and list layers.
        /// </summary>
        internal class DefaultValues
        {
            internal double ScaleText = 0.1;
            internal System.Drawing.Color Beam = System.Drawing.Color.Blue, ListLayerColour = System.Drawing.Color.Black;
        }
        internal static DefaultValues Defaults = new DefaultValues();

        /// <summary>
        /// Replaces the catalogue with a new empty collection. The getter otherwise creates one
        /// only on first access.
        /// </summary>
        public static void resetCatalogue() {
            mCataloque = new ZenviNia.SectionCatalogue.StructCatalogueCollection();
        }
        private static ZenviNia.SectionCatalogue.StructCatalogueCollection mCataloque = null;
        public static ZenviNia.SectionCatalogue.StructCatalogueCollection mCatalogue{
            get
            {
                if (mCataloque == null) {
                    mCataloque = new ZenviNia.SectionCatalogue.StructCatalogueCollection();
                }
                return mCataloque;
            }
        }
        public class ScaleFactors
        {
            /// <summary>
            /// All five scale factors start at 1.
            /// </summary>
            private double nodeScale = 1, elementScale = 1, loadScale = 1, supportScale = 1, reactionScale = 1;

            internal double NodeScale { get { return nodeScale; } set { nodeScale = value; } }
            internal double ElementScale { get { return elementScale; } set { elementScale = value; } }
            internal double LoadScale { get { return loadScale; } set { loadScale = value; } }
            internal double SupportScale { get { return supportScale; } set { supportScale = value; } }
            internal double ReactionScale { get { return reactionScale; } set { reactionScale = value; } }
        };
        /// <summary>
        /// collapseTol becomes the analysis node tolerance. The cosine argument equals π/180, so
        /// AngleCosTol is the cosine of one degree, about 0.99985. AngleTol equals 5π/180, five
        /// degrees in radians.
        /// </summary>
        protected StructureModel(double collapseTol)
        {
            AngleCosTol = Math.Cos(0.017453292519943295); DistanceTol = 0.001; AngleTol = 0.08726646259971647; InstanceId = id++; ScaleFactors2 = new ScaleFactors();
            Nodes = new NodeCollection(new List<OrientationArrow>(0), false); Materials = new StructureLabelDisplay();
            IsActive = true; Scale = 1.0;
            ElementLoads = new StructureAnalysisModel.NameMap();
            NodeLoads = new StructureAnalysisModel.NameMap();
            // Analysis receives this model cast with as to StructureAnalysisModel, which gives
            // null when the instance is not of that type.
            Analysis = new StructureModelData(this as StructureAnalysisModel);
            Analysis.Reset(false); Analysis.NodeTolerance = collapseTol;
        }
        /// <summary>
        /// additionalIndiceesRef, indices1dLabelRef and indices2dRef are inputs and outputs:
        /// callers may pre-seed them, and the method appends the indices it collects or draws.
        /// hideNodes may be null. Always returns true.
        /// </summary>
        internal bool DrawAnalysisGeometry(Rhino.RhinoDoc doc, List<StructNode> nodes, List<int> additionalIndiceesRef, List<int> indices1dRef, List<int> indices1dLabelRef, List<int> indices2dRef, List<int> indices2dLabelRef, List<int> hideNodes)
        {
            // The event watcher is switched off while drawing. It is switched back on only if it
            // was on at entry.
            bool wasEnabled = SolviFenUtil.Instance.EventWatcher.IsEnabled();
            SolviFenUtil.Instance.EventWatcher.Disable();
            List<int> mBrep = new List<int>();
            if (hideNodes != null) mBrep = hideNodes;

            List<int> nodeIndices = new List<int>(nodes.Count);
            string sup; int q = nodes.Count;
            for (int i = 0; i < q; i++) nodeIndices.Add(nodes[i].objectId);
            // Each element and area connected to each given node is added once to
            // additionalIndiceesRef.
            int ii; ZenviNia.Structure.GSA.GSANode nd; int j, k; int t; for (ii = 0; ii < q; ii++)
            {
                nd = Analysis.GsaNodes[nodes[ii].objectId]; if (nd != null)
                {
                    t = nd.ConnectedElements.Count; for (j = 0; j < t; j++) { if (!additionalIndiceesRef.Contains(nd.ConnectedElements[j])) additionalIndiceesRef.Add(nd.ConnectedElements[j]); }
                    t = nd.mAreas.Count; for (k = 0; k < t; k++) { if (!additionalIndiceesRef.Contains(nd.mAreas[k])) additionalIndiceesRef.Add(nd.mAreas[k]); }
                }
            }
            q = Analysis.Elements.Last;
            // Linear elements whose NodeA is in hideNodes are added as well.
            int i1, j1; ZenviNia.Structure.GSA.GSAElement e; for (i1 = 0; i1 <= q; i1++)
            {
                e = Analysis.Elements[i1]; if ((e != null) && (e.IsLinear()) && (mBrep.Contains(e.NodeA)) && (!additionalIndiceesRef.Contains(e.objectId)))
                    additionalIndiceesRef.Add(e.objectId);
            }
            // q is fixed before this loop, so indices appended below from range attributes are not
            // drawn here. They are still seen by the 3D pass.
            q = additionalIndiceesRef.Count;
            if (q > 0)
            {
                // Layers are created on demand before each drawing pass that needs them.
                if (!LayerManager.hasLayers) LayerManager.createLayers(doc, this, true, false); int layerIndex_1d = LayerManager.layer1D.LayerIndex;
                for (i1 = 0; i1 < q; i1++)
                {
                    e = Analysis.Elements[additionalIndiceesRef[i1]]; if (e != null)
                    {
                        // The guid is read before drawCentreLine runs, and that object is deleted
                        // only when drawing reports success.
                        if (DocOptions.optDrawCL) { System.Guid guid = e.Guid; if (e.drawCentreLine(doc, layerIndex_1d)) doc.Objects.Delete(guid, true); }
                        Rhino.DocObjects.RhinoObject obj = doc.Objects.Find(e.originalGuid); if (obj != null)
                        {
                            // The range attribute is comma separated and needs at least three
                            // fields. Fields 1 and 2 give an inclusive index range, so "g,4,6"
                            // adds 4, 5 and 6.
                            sup = obj.Attributes.GetUserString(StructKeys.RangeAttributeKey); if (sup != null)
                            {
                                string[] split = sup.Split(",".ToCharArray()); if (split.Length >= 3)
                                {
                                    // A range with a non-numeric field adds nothing.
                                    int i0, i1Last;
                                    if (int.TryParse(split[1], out i0) && int.TryParse(split[2], out i1Last))
                                        for (int l = i0; l <= i1Last; l++) { if (!additionalIndiceesRef.Contains(l)) additionalIndiceesRef.Add(l); }
                                }
                            }
                        }
                    }
                }
            }
            if (DocOptions.optDrawLines)
            {
                q = Analysis.Lines.Last;
                if (q > 0)
                {
                    if (!LayerManager.hasLayers) LayerManager.createLayers(doc, this, true, false); int layerIndex = LayerManager.layerLines.LayerIndex;
                    for (i1 = 1; i1 <= q; i1++)
                    {
                        LineMember l = Analysis.Lines[i1]; if (l != null)
                        {
                            // A line is drawn when its index was already listed or when any of its
                            // nodes is among the given nodes. Drawn indices go into
                            // indices1dLabelRef, which the area pass reads.
                            if (indices1dLabelRef.Contains(i1))
                            {
                                l.drawLine();
                                indices1dLabelRef.Add(i1);
                            }
                            else if (l.NodeIndices != null)
                            {
                                j1 = l.NodeIndices.Length;
                                for (int s = 0; s < j1; s++)
                                {
                                    if (nodeIndices.Contains(l.NodeIndices[s]))
                                    {
                                        l.drawLine();
                                        indices1dLabelRef.Add(i1);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // This pass must follow the line pass. An area is handled when its own index was
            // listed or when any of its edge curve indices was recorded by the line pass.
            if (DocOptions.optDrawArea || DocOptions.optExtrudeArea)
            {
                q = Analysis.Items.Last;
                if (q > 0)
                {
                    if (!LayerManager.hasLayers) LayerManager.createLayers(doc, this, true, false); int layerIndex = LayerManager.layerAnalysis2D.LayerIndex, layerIndexExtr = LayerManager.layerExtrusion.LayerIndex;
                    for (int i = 1; i <= q; i++)
                    {
                        GsaArea s = Analysis.Items[i]; if (s != null)
                        {
                            if (indices2dRef.Contains(i))
                            {
                                s.drawArea(doc);
                                indices2dRef.Add(i);
                            }
                            else if (s.mEdgeCurveIndices != null)
                            {
                                j1 = s.mEdgeCurveIndices.Count;
                                for (int jj = 0; jj < j1; jj++)
                                {
                                    int curveIndex = s.mEdgeCurveIndices[jj];
                                    if (indices1dLabelRef.Contains(curveIndex))
                                    {
                                        if (DocOptions.optDrawArea) s.drawArea(doc);
                                        if (DocOptions.optExtrudeArea) s.IsExcludedFromRhino(doc);
                                        indices2dRef.Add(i);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (DocOptions.optDraw3D)
            {
                // Baking covers the elements gathered in additionalIndiceesRef, including range
                // additions. The loop index is set to the value bake returns.
                q = Analysis.Elements.Last; for (int i = 0; i <= q; i++)
                {
                    ZenviNia.Structure.Elements.StructElem elem = Analysis.Elements[i];
                    if (elem != null && additionalIndiceesRef.Contains(i)) i = elem.bake(doc);
                }
            }
            if (wasEnabled) SolviFenUtil.Instance.EventWatcher.Enable(true);
            return true;
        }
        /// <summary>
        /// Caches IFC materials: five fixed material slots, a lookup by name, and lookups by
        /// integer id for profile sets, profiles and element types.
        /// </summary>
        internal class MaterialCache
        {
            internal ZenviNia.Ifc.IfcMaterial StandardMaterial; internal ZenviNia.Ifc.IfcMaterial SteelMaterial; internal ZenviNia.Ifc.IfcMaterial TimberMaterial;
            internal ZenviNia.Ifc.IfcMaterial ConcreteMaterial; internal ZenviNia.Ifc.IfcMaterial CompositeMaterial;
            internal Dictionary<string, ZenviNia.Ifc.IfcMaterial> MaterialsByName = new Dictionary<string, ZenviNia.Ifc.IfcMaterial>();
            internal Dictionary<int, ZenviNia.Ifc.IfcMaterialProfileSet> MaterialProfileSetsById = new Dictionary<int, ZenviNia.Ifc.IfcMaterialProfileSet>();
            internal Dictionary<int, ZenviNia.Ifc.IfcMaterialProfile> MaterialProfilesById = new Dictionary<int, ZenviNia.Ifc.IfcMaterialProfile>();
            internal Dictionary<int, ZenviNia.Ifc.IfcSlabType> SlabTypesById = new Dictionary<int, ZenviNia.Ifc.IfcSlabType>();
            internal Dictionary<int, ZenviNia.Ifc.IfcWallType> WallTypesById = new Dictionary<int, ZenviNia.Ifc.IfcWallType>();
            internal Dictionary<int, ZenviNia.Ifc.IfcColumnType> ColumnTypesById = new Dictionary<int, ZenviNia.Ifc.IfcColumnType>();
            internal Dictionary<int, ZenviNia.Ifc.IfcBeamType> BeamTypesById = new Dictionary<int, ZenviNia.Ifc.IfcBeamType>();
            internal Dictionary<int, ZenviNia.Ifc.IfcMemberType> MemberTypesById = new Dictionary<int, ZenviNia.Ifc.IfcMemberType>();
        }
    }
}
namespace ZenviNia.Structure
{
    /// <summary>
    /// RangeAttributeKey names the user string that DrawAnalysisGeometry reads to extend its
    /// element index list.
    /// </summary>
    internal class StructKeys
    {
        internal static string label = "label", RangeAttributeKey = "group";
    }
}
