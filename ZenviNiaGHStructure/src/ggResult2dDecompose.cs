/*
 * Unpacks a 2d element result set into Grasshopper outputs. Element IDs, case, result name and
 * unit go out as they are, the nested per-element node and value lists become data trees, and the
 * maximum and minimum are sent last. No computation is done; each output mirrors one field of the
 * ResultSet2dElements held by the input wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using ZenviNia.GH;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure {
    public class ggResult2dDecompose : GH_Component {
        public ggResult2dDecompose() : base(valroLix.mPref + "DecomposeResultSet2d", "ggRD2dSet", "Decompose 2d Elemnt Result Set", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager) {
            pManager.AddGenericParameter("Result Set", "R", "2d Element Results Set", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
            pManager.AddIntegerParameter("Element IDs", "I", "Element IDs", GH_ParamAccess.list);
            pManager.AddTextParameter("Case", "C", "Case", GH_ParamAccess.item);
            pManager.AddTextParameter("Result", "R", "Result", GH_ParamAccess.item);
            pManager.AddTextParameter("Unit", "U", "Unit", GH_ParamAccess.item);
            // Tree access is needed because each element carries its own list of nodes; per the
            // description, a node number of 0 stands for the element centre.
            pManager.AddIntegerParameter("Nodes", "N", "Nodes, 0 represents element center", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Values", "V", "Values", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Max", "M", "Max", GH_ParamAccess.item);
            pManager.AddNumberParameter("Min", "M", "Min", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA) {
            GH_ResultSet2dElements gh = null;
            // If no result set arrives, nothing is written and all outputs stay empty.
            if (DA.GetData(0, ref gh)) {
                ResultSet2dElements rs = gh.Value;
                DA.SetDataList(0, rs.mIDs);
                DA.SetData(1, rs.mCase);
                DA.SetData(2, rs.mResult);
                DA.SetData(3, rs.mUnit);

                GH_Structure<GH_Integer> nodeTree = new GH_Structure<GH_Integer>();
                // Branch {i} holds mNodes[i], so the path index is the list position, not an
                // element ID; for mNodes [[0,1,2],[0,4]] the tree is {0}: 0,1,2 and {1}: 0,4.
                for (int i = 0; i < rs.mNodes.Count; i++) {
                    List<int> nodes = rs.mNodes[i];
                    List<GH_Integer> tmp = new List<GH_Integer>(nodes.Count);
                    for (int j = 0; j < nodes.Count; j++)
                        tmp.Add(new GH_Integer(nodes[j]));
                    nodeTree.AppendRange(tmp, new GH_Path(i));
                }
                DA.SetDataTree(4, nodeTree);

                GH_Structure<GH_Number> resultTree = new GH_Structure<GH_Number>();
                // Values are laid out the same way, so branch {i} here lines up with branch {i} of
                // the node tree whenever mResults and mNodes have matching shapes.
                for (int i = 0; i < rs.mResults.Count; i++) {
                    List<double> values = rs.mResults[i];
                    List<GH_Number> tmp = new List<GH_Number>(values.Count);
                    for (int j = 0; j < values.Count; j++)
                        tmp.Add(new GH_Number(values[j]));
                    resultTree.AppendRange(tmp, new GH_Path(i));
                }
                DA.SetDataTree(5, resultTree);
                DA.SetData(6, rs.mMax);
                DA.SetData(7, rs.mMin);
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new Guid("{3dbfd897-fcfb-4929-87f7-823ae8c5a620}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.FEpoints; } }
    }
}
