using System.Windows.Forms;

using Rhino;
using Rhino.DocObjects;

using ZenviNia.Structure;
using ZenviNia.Structure.StructLists;

namespace ZenviNia
{
    /// <summary>
    /// Applying a saved list to the document: the objects of a node or element list are selected,
    /// or shown with the rest hidden. Holds the list command's name and option words.
    /// </summary>
    public static class ssiUtilListApply
    {
        public static bool Enabled;

        public static string mCmdName = ggPluginAssembly.strCmdPref + "ListApply";
        public static string mMode = "Mode";
        public static string mSelect = "Select";
        public static string mView = "View";
        public static string mType = "Type";
        public static string mNodes = "Nodes";
        public static string mElements = "Elements";
        public static string mResetHidden = "ResetHidden";
        public static string mTrue = "Yes";
        public static string mFalse = "No";
        public static string mClear = "Clear";

        /// <summary>
        /// Applies the list called name (or asks for one when name is empty) to the elements or
        /// the nodes; view shows the list's objects instead of selecting them, and resetHidden
        /// includes hidden objects. Returns a Rhino command result.
        /// </summary>
        public static int applyList(bool elements, bool view, bool resetHidden, string name)
        {
            if (SolviFenUtil.Instance == null)
                return (int)Rhino.Commands.Result.Failure;
            DialogResult result = SolviFenUtil.Instance.AnalysisModel.ChooseList(elements ? StructListType.ELEMENT : StructListType.NODE, !view, resetHidden, name ?? "");
            RhinoDoc.ActiveDoc.Views.Redraw();
            if (result == DialogResult.OK)
                return (int)Rhino.Commands.Result.Success;
            if (result == DialogResult.Cancel)
                return (int)Rhino.Commands.Result.Cancel;
            return (int)Rhino.Commands.Result.Failure;
        }

        /// <summary>
        /// The list panel's form of applyList: nodes or elements, selecting or showing, with
        /// hidden objects included.
        /// </summary>
        public static void applyListCmd(bool nodes, bool select, string name)
        {
            applyList(!nodes, !select, true, name);
        }

        /// <summary>
        /// Undoes an applied list: every model object is shown again and none stays selected.
        /// </summary>
        public static void clearListCmd()
        {
            RhinoDoc doc = RhinoDoc.ActiveDoc;
            if (doc == null)
                return;
            ObjectEnumeratorSettings settings = new ObjectEnumeratorSettings { HiddenObjects = true, IncludeLights = false, IncludeGrips = false };
            foreach (RhinoObject obj in doc.Objects.GetObjectList(settings))
            {
                if (obj.IsHidden && !string.IsNullOrEmpty(obj.Attributes.GetUserString(StructureAnalysisModel.UserStringKey)))
                    doc.Objects.Show(obj, true);
            }
            doc.Objects.UnselectAll();
            doc.Views.Redraw();
        }
    }
}
