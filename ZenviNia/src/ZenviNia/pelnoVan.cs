/*
 * Keeps a registry of structural analysis models, each with its own InstanceId, and one current
 * model that almost every static method here reads or changes; changeDatabase picks or creates
 * that model, and the static constructor starts with id 0. On top of it sit conversions between
 * record lists, model files, IFC databases and baked Rhino geometry, many of them gated by license
 * checks that throw on failure. The allocate methods add nodes, points and line elements to the
 * current model, merging coincident positions within a tolerance. They also count references on
 * GSA nodes, so that the release methods can remove nodes or clear point flags once nothing refers
 * to them.
 */
using System;
using System.Collections.Generic;
using ZenviNia.Structure;
using Rhino.Display;
using System.Windows.Forms;
using Rhino;
using Rhino.Geometry;
using System.IO;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure.Elements;

namespace ZenviNia
{
    public partial class pelnoVan
    {
        /// <summary>
        /// Every model opened through changeDatabase, found by a linear search on InstanceId; if
        /// two share an id, the first one in the list wins.
        /// </summary>
        internal static List<StructureAnalysisModel> AnalysisModels;
        /// <summary>
        /// The current model that the methods below act on; it is reassigned only by
        /// changeDatabase.
        /// </summary>
        internal static StructureAnalysisModel AnalysisModel;

        /// <summary>
        /// Set to true as the static constructor's last step and cleared by ShowLicenseMessage, so
        /// a failed license check shows the dialog at most once after startup, while the exception
        /// is still thrown every time.
        /// </summary>
        private static bool DefaultsLoaded;
        /// <summary>
        /// The shape-check limits from here to the aspect ratios are set once in the static
        /// constructor and never changed by the code shown.
        /// </summary>
        private static double Angle135Deg;
        private static double Angle145Deg;
        private static double Angle155Deg;
        private static double Angle45Deg;
        private static double Angle35Deg;
        private static double Angle25Deg;
        private static double OffsetRatioLimit1;
        private static double MediumTolerance;
        private static double LargeTolerance;
        private static int AspectRatioLimit1;
        private static int AspectRatioLimit2;
        private static int AspectRatioLimit3;

        /// <summary>
        /// The facade starts with a model of its own, made the way changeDatabase makes one, and
        /// with the limits of the 2D element shape checks: corner angles in radians, the aspect
        /// ratio (longest over shortest edge) and the out-of-plane offset over the longest edge.
        /// </summary>
        static pelnoVan()
        {
            Angle135Deg = 135 * Math.PI / 180;
            Angle145Deg = 145 * Math.PI / 180;
            Angle155Deg = 155 * Math.PI / 180;
            Angle45Deg = 45 * Math.PI / 180;
            Angle35Deg = 35 * Math.PI / 180;
            Angle25Deg = 25 * Math.PI / 180;
            AspectRatioLimit1 = 5;
            AspectRatioLimit2 = 10;
            AspectRatioLimit3 = 20;
            OffsetRatioLimit1 = 0.01;
            MediumTolerance = 0.05;
            LargeTolerance = 0.1;
            AnalysisModels = new List<StructureAnalysisModel>();
            changeDatabase(0);
            DefaultsLoaded = true;
        }

        /// <summary>
        /// Shows the license dialog unless the user preferences suppress it, and always clears
        /// DefaultsLoaded, so later failed checks stay silent even if suppression is turned off
        /// again.
        /// </summary>
        private static void ShowLicenseMessage()
        {
            DefaultsLoaded = false;
            if (!AppSettings.Preferences.LicenseSettings.bSuppressLicense)
                System.Windows.Forms.MessageBox.Show(EncodedStringTable.GetString(12513) + ErrorMessages.ProductName + EncodedStringTable.GetString(13361), EncodedStringTable.GetString(13411), MessageBoxButtons.OK);
        }
        /// <summary>
        /// Reads and writes the same preference flag that ShowLicenseMessage tests, so setting it
        /// to true silences the license dialog but still lets the exceptions through.
        /// </summary>
        public static bool LicenseSuppression { get { return AppSettings.Preferences.LicenseSettings.bSuppressLicense; } set { AppSettings.Preferences.LicenseSettings.bSuppressLicense = value; } }
        /// <summary>
        /// Makes the model with this id current, creating and registering it if no model has that
        /// id; new models include hidden objects. A repeated call with the same id returns the
        /// existing model and never makes a second one.
        /// </summary>
        public static void changeDatabase(ulong id)
        {
            for (int i = 0; i < AnalysisModels.Count; i++)
            {
                if (AnalysisModels[i].InstanceId == id)
                {
                    AnalysisModel = AnalysisModels[i];
                    return;
                }
            }
            AnalysisModel = new StructureAnalysisModel();
            AnalysisModel.IncludeHidden = true;
            AnalysisModel.InstanceId = id;
            AnalysisModels.Add(AnalysisModel);
        }
        /// <summary>
        /// Clears the model's baked objects from the active Rhino document before dropping it from
        /// the registry; an unknown id does nothing. Only the first model with the id is removed.
        /// </summary>
        public static void closeDatabase(ulong id)
        {
            for (int i = 0; i < AnalysisModels.Count; i++)
            {
                if (AnalysisModels[i].InstanceId == id)
                {
                    AnalysisModels[i].ClearBakedObjects(RhinoDoc.ActiveDoc, false);
                    AnalysisModels.RemoveAt(i);
                    return;
                }
            }
        }
        /// <summary>
        /// Returns quietly on success; otherwise it may show the dialog, then throws with the
        /// checker's message followed by the product name, so callers stop at this point.
        /// </summary>
        private static void ValidateLicense()
        {
            string message = "";
            if (CommandHelper.AccessChecker.CheckAccess(ref message) == CommandHelper.ResultCode.Success)
                return;
            if (DefaultsLoaded)
                ShowLicenseMessage();
            throw new Exception(message + EncodedStringTable.GetString(13427) + ErrorMessages.ProductName);
        }
        /// <summary>
        /// Same pattern as ValidateLicense, but it asks the checker for secondary access and uses
        /// its own exception text.
        /// </summary>
        private static void ValidateLicenseSecondary()
        {
            string message = "";
            if (CommandHelper.AccessChecker.CheckSecondaryAccess(ref message) == CommandHelper.ResultCode.Success)
                return;
            if (DefaultsLoaded)
                ShowLicenseMessage();
            throw new Exception(message + EncodedStringTable.GetString(13630) + ErrorMessages.ProductName);
        }
        /// <summary>
        /// Returns one plane per given element index, in the same order; an index whose element is
        /// not a StructElem (or is missing) yields Plane.Unset, so the result always has as many
        /// entries as the input.
        /// </summary>
        public static List<Plane> getOrientations(List<int> elements)
        {
            List<Plane> planes = new List<Plane>(elements.Count);
            for (int i = 0; i < elements.Count; i++)
            {
                GSAElement gsaElem = AnalysisModel.Analysis.Elements[elements[i]];
                StructElem structElem = gsaElem as StructElem;
                Plane p = Plane.Unset;
                if (structElem != null)
                    p = structElem.OrientationPlane();
                planes.Add(p);
            }
            return planes;
        }

        /// <summary>
        /// Fills the supplied lists from the current model and passes the exporter's string lists
        /// through unchanged.
        /// </summary>
        public static List<List<string>> ModelDecompose(List<StructNode> nodes, List<IStructBeam> linElems, List<IStructFiniteElement> finElems, List<StructMaterial> mats, List<ZenviNia.Structure.Props.StructPropSec> sps, List<ZenviNia.Structure.Props.Struct2DProp> aps, List<ZenviNia.Structure.StructLists.StructList> lists, List<ZenviNia.Structure.StructLoads.StructLoadCase> tasks, List<ZenviNia.Structure.StructLoads.StructLoadCaseCombination> combinations)
        {
            return AnalysisModel.ExportModelToLists(nodes, linElems, finElems, mats, sps, aps, lists, tasks, combinations);
        }
        /// <summary>
        /// An id with no stored list yields a new empty list rather than null.
        /// </summary>
        public static List<StructObj> GetListElements(int id)
        {
            ZenviNia.Structure.StructLists.StructList list = AnalysisModel.Analysis.ListStore[id];
            if (list == null)
                return new List<StructObj>();
            return list.getElements();
        }
        /// <summary>
        /// With append the records go into the current model; without it they go into a throwaway
        /// model that exists only to fill the output lists. Parse problems are collected in errors.
        /// </summary>
        public static void extractModel(ZenviNia.Structure.GSAVersion version, List<string> lines, bool append, List<StructNode> nodes, List<IStructBeam> linElems, List<IStructFiniteElement> finElems, List<StructMaterial> mats, List<ZenviNia.Structure.Props.StructPropSec> sps, List<ZenviNia.Structure.Props.Struct2DProp> aps, List<ZenviNia.Structure.StructLists.StructList> lists, List<ZenviNia.Structure.StructLoads.StructLoadCase> tasks, List<ZenviNia.Structure.StructLoads.StructLoadCaseCombination> combinations, ref List<string> errors)
        {
            StructureAnalysisModel subModel = (append ? AnalysisModel : new StructureAnalysisModel());
            // A single line naming an existing file is treated as a path: an extension matching
            // the stored one, compared case-insensitively, opens it as a GSA model, and any other
            // extension goes through ImportFile. Anything else is parsed as records, marked ADDING
            // when appending and DEFINING otherwise.
            if (lines.Count == 1 && File.Exists(lines[0]))
            {
                if (string.Compare(Path.GetExtension(lines[0]), EncodedStringTable.GetString(13670), true) == 0)
                    subModel.OpenGsaModel(version, lines[0]);
                else
                    subModel.ImportFile(lines[0]);
            }
            else
                subModel.ParseRecordList(lines, append ? StructObj.STATUS.ADDING:StructObj.STATUS.DEFINING, false, ref errors);
            subModel.ExportModelToLists(nodes, linElems, finElems, mats, sps, aps, lists, tasks, combinations);
        }
        public static StructNode RetrieveNode(int index)
        {
            return AnalysisModel.Analysis.GsaNodes[index];
        }
        /// <summary>
        /// Unlike the other IFC entry points, a failed access check here only prints the checker's
        /// message and returns null instead of throwing. A failed import also returns null.
        /// </summary>
        public static ZenviNia.Ifc.IfcStructuralAnalysisModel FileToIFC(string filepath)
        {
            string message = "";
            if (CommandHelper.AccessChecker.CheckAccess(ref message) != CommandHelper.ResultCode.Success)
            {
                ggBasic.printMessage(message);
                return null;
            }
            // The file is imported into a new model, so the current model is left unchanged.
            StructureAnalysisModel subModel = new StructureAnalysisModel();
            if (subModel.ImportFile(filepath) == false)
                return null;
            StructureAnalysisModel.ConvertToIfcOptions options = new StructureAnalysisModel.ConvertToIfcOptions();
            options.GenerateStructureAnalysis = true;
            // Converts with structural analysis generation switched on, then looks up the analysis
            // model under the project's root element.
            return subModel.ConvertToIfc(ZenviNia.Ifc.ModelView.Ifc4DesignTransfer, options).Project.RootElement().FindStructAnalysisModel(false);
        }
        public static ZenviNia.Ifc.DatabaseIfc ExportToIFC(ZenviNia.Ifc.ModelView modelView)
        {
            ValidateLicense();
            return AnalysisModel.ConvertToIfc(modelView, new StructureAnalysisModel.ConvertToIfcOptions());
        }
        /// <summary>
        /// The model is converted before any path is asked for. An empty path opens the save
        /// dialog, and cancelling it (an empty answer) returns false without writing.
        /// </summary>
        public static bool ExportToIFC(ZenviNia.Ifc.ModelView modelView, string path, StructureAnalysisModel.ConvertToIfcOptions options)
        {
            ValidateLicense();
            ZenviNia.Ifc.DatabaseIfc model = AnalysisModel.ConvertToIfc(modelView, options);
            while (string.IsNullOrEmpty(path))
            {
                path = ZenviNia.Ifc.UtilityIFC.SeekSavePath();
                if (string.IsNullOrEmpty(path))
                    return false;
            }
            return model.WriteFile(path);
        }
        /// <summary>
        /// ValidateLicense throws on failure; the second check only runs after it has passed, and
        /// it reports through log and returns false.
        /// </summary>
        public static bool ConvertFromIFC(ZenviNia.Ifc.DatabaseIfc db, bool append, ZenviNia.Ifc.IfcStructuralAnalysisModel.ConvertFromIfcOptions options, ref string log)
        {
            ValidateLicense();
            if (CommandHelper.AccessChecker.CheckAccess(ref log) != CommandHelper.ResultCode.Success)
                return false;
            // Without append, the IFC content goes into a new model that is not added to the
            // registry or made current.
            StructureAnalysisModel subModel = (append ? AnalysisModel : new StructureAnalysisModel());
            // Fixes the node merging tolerance before extraction, so structural points in the IFC
            // within 0.001 of each other should end up on one node.
            subModel.Analysis.NodeTolerance = 0.001;
            ZenviNia.Ifc.IfcProject ifcProject = db.Context as ZenviNia.Ifc.IfcProject;
            if (ifcProject == null)
            {
                log = EncodedStringTable.GetString(13749);
                return false;
            }
            ifcProject.extractStructureAnalysis(subModel, options);
            subModel.ModelInfo.Title = ifcProject.Name;
            subModel.ModelInfo.SubTitle = ifcProject.LongName;
            return true;
        }
        /// <summary>
        /// Continues if either the normal access check or the default access check succeeds. log
        /// receives the normal check's message and the missing-project text, but not the bake
        /// warnings.
        /// </summary>
        public static bool BakeFromIFC(ZenviNia.Ifc.DatabaseIfc db, ZenviNia.Structure.GSAVersion version, bool comBake, bool independent, string filePath, ZenviNia.Ifc.IfcStructuralAnalysisModel.ConvertFromIfcOptions options, bool clipboard, ref string log)
        {
            if (CommandHelper.AccessChecker.CheckAccess(ref log) != CommandHelper.ResultCode.Success && CommandHelper.AccessChecker.CheckDefaultAccess() != CommandHelper.ResultCode.Success)
                return false;
            string warningLog = "";
            // independent bakes from an empty model; otherwise a model built from the current one
            // through the copy constructor receives the IFC content.
            StructureAnalysisModel subModel = (independent ? new StructureAnalysisModel() : new StructureAnalysisModel(AnalysisModel));
            subModel.Analysis.NodeTolerance = .001;
            ZenviNia.Ifc.IfcProject ifcProject = db.Context as ZenviNia.Ifc.IfcProject;
            if (ifcProject == null)
            {
                log = EncodedStringTable.GetString(15251);
                return false;
            }
            // Bakes in imperial units only when the IFC length unit is a conversion-based unit
            // whose name matches, case-insensitively, one of two stored names; every other unit
            // keeps the default unit settings.
            bool useImperialUnits = false;
            ZenviNia.Ifc.IfcUnitAssignment u = db.Context.UnitsInContext;
            if(u != null)
            {
                ZenviNia.Ifc.IfcConversionBasedUnit l = u[ZenviNia.Ifc.IfcUnitEnum.LENGTHUNIT] as ZenviNia.Ifc.IfcConversionBasedUnit;
                if(l != null)
                {
                    if (string.Compare(l.Name, EncodedStringTable.GetString(15323), true) == 0 || string.Compare(l.Name, EncodedStringTable.GetString(15393), true) == 0)
                        useImperialUnits = true;
                }
            }
            ifcProject.extractStructureAnalysis(subModel, options);
            subModel.ModelInfo.Title = ifcProject.Name;
            subModel.ModelInfo.SubTitle = ifcProject.LongName;
            StructureAnalysisModel.BakeOptions bop = new StructureAnalysisModel.BakeOptions();
            bop.DocumentPath = filePath;
            bop.PlaceInClipboard = clipboard;
            bop.Version = version;
            if (useImperialUnits)
                bop.UnitSettings = new Units(Units.Force.kip, Units.Length.ft, Units.Length.inch, Units.Length.inch, Units.Stress.ksi, Units.Mass.slug, Units.Temperature.F);
            // With comBake, the options get an automation object for the requested GSA version.
            if (comBake)
                bop.ComAuto = ZenviNia.Structure.GSAComAuto.GetComAuto(version, true);
            // Warnings from baking go into a local string and are not returned to the caller.
            return subModel.BakeModel(bop, ref warningLog);
        }
        /// <summary>
        /// Bakes the current model after printing a status line; any exception is printed and
        /// turned into false, so callers see failure only through the return value.
        /// </summary>
        public static bool bakeVirtual(StructureAnalysisModel.BakeOptions options, ref string errorMessage)
        {
            ggBasic.printMessage(EncodedStringTable.GetString(15439));
            try
            {
                return AnalysisModel.BakeModel(options, ref errorMessage);
            }
            catch (System.Exception exce)
            {
                ggBasic.printMessage(EncodedStringTable.GetString(10067) + exce.Message);
            }
            return false;
        }
        public static void deleteRhinoStructureElement(RhinoDoc doc, Guid uuid)
        {
            AnalysisModel.Analysis.DeleteRhinoObject(doc, uuid);
        }
        public static void releaseNode(int id)
        {
            releaseNode(AnalysisModel, id);
        }
        /// <summary>
        /// Looks up the GSA node by id and removes it only if the model considers it unused; an
        /// unknown id does nothing.
        /// </summary>
        public static void releaseNode(StructureAnalysisModel model, int id)
        {
            GSANode gsaObj = model.Analysis.GsaNodes[id];
            if (gsaObj != null)
                model.Analysis.RemoveNodeIfUnused(gsaObj);
        }
        /// <summary>
        /// Copies the stored node when the id is known, so the copy reflects the model's state;
        /// otherwise it builds a GSA node from the given interface.
        /// </summary>
        public static IStructNode duplicateNode(IStructNode node)
        {
            GSANode gsaObj = AnalysisModel.Analysis.GsaNodes[node.ID];
            if (gsaObj == null)
                return new GSANode(node);
            return new GSANode(gsaObj);
        }
        public static Guid bakeNode(RhinoDoc rhinoDoc, IStructNode node)
        {
            // Event handling is turned off while the node is written and restored to its previous
            // state afterwards, so the edits made here are not handled as user modifications.
            bool oldVal = SolviFenUtil.Instance.EventWatcher.IsEnabled();
            SolviFenUtil.Instance.EventWatcher.Disable();
            // Layers are created the first time anything is baked, before the node's geometry is
            // rebuilt.
            if (!StructureModel.LayerManager.hasLayers)
                StructureModel.LayerManager.createLayers(rhinoDoc, AnalysisModel, true, false);
            GSANode gsaNode = AnalysisModel.Analysis.GsaNodes[node.ID];
            if (gsaNode == null)
            {
                // A node whose id is not yet in the model is created from the given node and
                // added, so baking also registers it.
                gsaNode = new GSANode(node);
                AnalysisModel.Analysis.AddNode(gsaNode);
            }
            // The incoming position always replaces the stored one, even for an existing node.
            gsaNode.Point = node.Point;
            gsaNode.wipeOutRhinoGeom(rhinoDoc);
            SolviFenUtil.Instance.EventWatcher.setEvents(oldVal);
            return gsaNode.Guid;
        }
        public static IStructNode Node(int index)
        {
            return AnalysisModel.Analysis.GsaNodes[index];
        }
        public static void releaseConstraint(List<int> ids)
        {
            foreach (int id in ids)
                AnalysisModel.Analysis.Constraints.RemoveById(id, false);
        }
        public static void releaseConstraint(int id)
        {
            AnalysisModel.Analysis.Constraints.RemoveById(id, false);
        }
        /// <summary>
        /// Allocates in the current model; see the overload below for how the point and tolerance
        /// are handled.
        /// </summary>
        public static StructNode allocateNode(Point3d pt, StructNodeAttributes atts, int loID, double tol, bool scaleToSI)
        {
            return allocateNode(pt, atts, loID, tol, scaleToSI, AnalysisModel);
        }
        public static StructNode allocateNode(Point3d pt, StructNodeAttributes atts, int loID, double tol, bool scaleToSI, StructureAnalysisModel model)
        {
            // An invalid input point leaves the default Point3d, the origin, so such calls snap to
            // or create a node at 0,0,0.
            Point3d point = default(Point3d);
            if (pt.IsValid)
                point = new Point3d(pt.X, pt.Y, pt.Z) * (scaleToSI ? ZenviNia.SolviFen.SolviFen.mScaleFromCAD : 1);
            // New ids start at loID but never below 1.
            int lowestId = Math.Max(1, loID);
            bool duplicate = false;
            // Tolerance rule: a negative tol passes -1 through unchanged; a tol within 0.000001 of
            // zero falls back to 0.0005; any other tol is scaled like the point. For example, tol
            // 0 gives 0.0005, and tol 0.002 with scaleToSI false stays 0.002.
            double t = .0005;

            if (tol < 0)
                t = -1;
            else if (Math.Abs(tol) > 0.000001)
                t = tol * (scaleToSI ? ZenviNia.SolviFen.SolviFen.mScaleFromCAD : 1);
            GSANode node = model.Analysis.FindOrCreateNodeWithTolerance(point, ref lowestId, t, out duplicate);
            // The count goes up on every call, including when an existing node within tolerance is
            // returned, so each allocation needs its own matching release.
            node.ReferenceCount++;
            if (atts != null)
                node.SetAttributes(atts);
            return node;
        }
        /// <summary>
        /// Clears the point flag only when no element and no list still refers to the point; an
        /// unknown id or a referenced point is left unchanged.
        /// </summary>
        public static void releasePoint(int id)
        {
            StructNode structNode = AnalysisModel.Analysis.Nodes[id];
            if (structNode != null && structNode.aRefElements.Count == 0 && structNode.aRefLists.Count == 0)
                AnalysisModel.Analysis.SetStructNodeFlag(structNode, false);
        }
        private static void ReleasePointIfUnused(StructNode structNode)
        {
            if (structNode != null && structNode.aRefElements.Count == 0 && structNode.aRefLists.Count == 0)
                AnalysisModel.Analysis.SetStructNodeFlag(structNode, false);
        }
        /// <summary>
        /// Same lookup-or-construct pattern as duplicateNode, but against the plain point store.
        /// </summary>
        public static IStructNode duplicatePoint(IStructNode node)
        {
            StructNode structNode = AnalysisModel.Analysis.Nodes[node.ID];
            if (structNode == null)
                return new StructNode(node);
            return new StructNode(structNode);
        }
        /// <summary>
        /// Restores the event watcher state read at entry. The point is added if unknown, its
        /// position overwritten, layers created if needed, and its Rhino geometry rebuilt.
        /// </summary>
        public static Guid bakePoint(RhinoDoc rhinoDoc, IStructNode node)
        {
            bool oldVal = SolviFenUtil.Instance.EventWatcher.IsEnabled();
            StructNode structNode = AnalysisModel.Analysis.Nodes[node.ID];
            if (structNode == null)
            {
                structNode = new StructNode(node);
                AnalysisModel.Analysis.AddStructNode(structNode);
            }
            structNode.Point = node.Point;
            if (StructureModel.LayerManager.hasLayers == false)
                StructureModel.LayerManager.createLayers(rhinoDoc, AnalysisModel, true, false);
            structNode.wipeOutRhinoGeom(rhinoDoc);
            SolviFenUtil.Instance.EventWatcher.setEvents(oldVal);
            return structNode.Guid;
        }
        /// <summary>
        /// Unlike allocateNode, the point is moved through the full CAD transform rather than a
        /// scale factor, the tolerance is passed as given, and no reference count changes.
        /// </summary>
        public static IStructNode allocatePoint(Point3d pt, StructNodeAttributes atts, int loID, double tol)
        {
            #region Scale Point
            Point3d point = default(Point3d);
            if (pt.IsValid)
                point = new Point3d(pt.X, pt.Y, pt.Z);
            // The transform is applied even to the origin used for an invalid input point.
            point.Transform(ZenviNia.SolviFen.SolviFen.mXformFromCAD);
            #endregion
            int lowestId = Math.Max(1, loID);
            bool duplicate = false;
            StructNode structNode = AnalysisModel.Analysis.FindOrCreateStructNodeWithTolerance(point, ref lowestId, tol, out duplicate);
            structNode.SetAttributes(atts);
            return structNode;
        }
        public static IStructBeam allocateBeam(StructElem.StructCurveElemAtts atts, int prop, int nodeIDOne, int nodeIDTwo, Point3d nPt1, Point3d nPt2, Curve cl, int nodeIDOrient, Point3d ptOrient, double angle)
        {
            return CreateLineElement(atts, prop, nodeIDOne, nodeIDTwo, nPt1, nPt2, cl, nodeIDOrient, ptOrient, angle);
        }
        /// <summary>
        /// Throws before any change if the license check fails. STRUT, TIE and SPACER types become
        /// generic line elements, and all other types become GSA line elements. Both take the next
        /// free index at or above max(1, mLowID).
        /// </summary>
        internal static GSALineElem CreateLineElement(StructElem.StructCurveElemAtts atts, int prop, int nodeIDOne, int nodeIDTwo, Point3d nPt1, Point3d nPt2, Curve cl, int nodeIDOrient, Point3d ptOrient, double angle)
        {
            ValidateLicense();
            double scale = ZenviNia.SolviFen.SolviFen.GetModelScale();
            GSALineElem elem;
            if (atts.mType == ELEMTYPE.STRUT || atts.mType == ELEMTYPE.TIE || atts.mType == ELEMTYPE.SPACER)
                elem = new GenericLineElem(AnalysisModel.Analysis.Elements.NextIndex(Math.Max(1, atts.mLowID)));
            else
                elem = new GSALineElem(AnalysisModel.Analysis.Elements.NextIndex(Math.Max(1, atts.mLowID)));
            elem.Guid = atts.mGlobalID;
            int nodeOne = nodeIDOne;
            int nodeTwo = nodeIDTwo;
            int nodeOrient = nodeIDOrient;
            Point3d pt = Point3d.Unset;
            int lowId = Math.Max(1, atts.mLowID);
            double tol = atts.mTolerance;
            // A tolerance in [0, 0.000001) is replaced by 0.0005 expressed in CAD units;
            // allocateNode later scales it back by mScaleFromCAD, so the default ends up as 0.0005
            // in model units. A negative tolerance is passed through unchanged.
            if (tol >= 0 && tol < 0.000001)
                tol = 0.0005 * ZenviNia.SolviFen.SolviFen.mScaleToCAD;
            Vector3d offsetOne = Vector3d.Unset;
            Vector3d offsetTwo = Vector3d.Unset;
            GSANode startNode = null;
            GSANode endNode = null;
            // An end id of zero or less means the end comes from the point: a node is allocated
            // there, and if it snapped to an existing node the gap becomes an offset. For example,
            // a scaled point of (10,0,0) snapped to a node at (10,0,0.002) is 0.002 away, which is
            // over 0.001, so offsetOne becomes (0,0,-0.002).
            if (nodeIDOne <= 0)
            {
                if (nPt1 != Point3d.Unset)
                {
                    Point3d scaled = scale * nPt1;
                    startNode = (GSANode)allocateNode(nPt1, null, lowId, tol, true);
                    nodeOne = startNode.objectId;
                    Point3d nodePt = startNode.Position;
                    if (nodePt.DistanceTo(scaled) > 0.001)
                        offsetOne = scaled - nodePt;
                }
            }
            else
            {
                // A positive id uses the existing node and counts the new reference; if the id is
                // unknown, the end stays null and the id is still used for the element.
                startNode = AnalysisModel.Analysis.GsaNodes[nodeOne];
                if (startNode != null)
                    startNode.ReferenceCount++;
            }
            if (nodeIDTwo <= 0)
            {
                if (nPt2 != Point3d.Unset)
                {
                    Point3d scaled = scale * nPt2;
                    endNode = (GSANode)allocateNode(nPt2, null, lowId, tol, true);
                    nodeTwo = endNode.objectId;
                    Point3d nodePt = endNode.Position;
                    // The end point is compared against tol here, while the start uses the fixed
                    // 0.001 above.
                    if (nodePt.DistanceTo(scaled) > tol)
                        offsetTwo = scaled - nodePt;
                }
            }
            else
            {
                endNode = AnalysisModel.Analysis.GsaNodes[nodeTwo];
                if (endNode != null)
                    endNode.ReferenceCount++;
            }
            if (nodeIDOrient <= 0)
                nodeOrient = 0;
            // A centreline curve, when given, overrides both ends: nodes are allocated at its
            // start and end points, and offsets are measured from the scaled curve ends.
            if (cl != null)
            {
                pt = cl.PointAtStart;
                startNode = (GSANode)allocateNode(pt, null, lowId, tol, true);
                nodeOne = startNode.objectId;
                Point3d nodePt = startNode.Position;
                pt *= ZenviNia.SolviFen.SolviFen.mScaleFromCAD;
                if (nodePt.DistanceTo(pt) > tol)
                    offsetOne = pt - nodePt;
                pt = cl.PointAtEnd;
                endNode = (GSANode)allocateNode(pt, null, lowId, tol, true);
                nodeTwo = endNode.objectId;
                nodePt = endNode.Position;
                pt *= ZenviNia.SolviFen.SolviFen.mScaleFromCAD;
                if (nodePt.DistanceTo(pt) > tol)
                    offsetTwo = pt - nodePt;
            }
            // An element whose two ends land on the same node is rejected: the counts added for it
            // are undone, and the exception names the node id and its position if the node exists.
            if (nodeOne == nodeTwo)
            {
                StructNode existing = AnalysisModel.Analysis.GsaNodes[nodeOne];
                string location = "";
                if (existing != null)
                    location = existing.Position.ToString();
                if (startNode != null)
                    startNode.ReferenceCount--;
                if (endNode != null)
                    endNode.ReferenceCount--;
                throw new Exception(EncodedStringTable.GetString(10287) + nodeOne.ToString() + EncodedStringTable.GetString(10366) + location);
            }
            elem.Property = prop;
            elem.OrientationNode = nodeOrient;
            // Offsets no longer than the model's DistanceTol are dropped. A kept offset either
            // starts the pair, with zero at the other end, or is added to an existing valid offset
            // at the same end.
            if (offsetOne.IsValid && offsetOne.Length > AnalysisModel.DistanceTol)
            {
                if (offsetTwo.IsValid && offsetTwo.Length > AnalysisModel.DistanceTol)
                {
                    if (elem.mOffsets == null)
                        elem.mOffsets = new Vector3d[] { offsetOne, offsetTwo };
                    else
                    {
                        elem.mOffsets[0] = offsetOne + (elem.mOffsets[0].IsValid ? elem.mOffsets[0] : Vector3d.Zero);
                        elem.mOffsets[1] = offsetTwo + (elem.mOffsets[1].IsValid ? elem.mOffsets[1] : Vector3d.Zero);
                    }
                }
                else if (elem.mOffsets == null)
                    elem.mOffsets = new Vector3d[] { offsetOne, Vector3d.Zero };
                else
                    elem.mOffsets[0] = offsetOne + (elem.mOffsets[0].IsValid ? elem.mOffsets[0] : Vector3d.Zero);
            }
            else if (offsetTwo.IsValid && offsetTwo.Length > AnalysisModel.DistanceTol)
            {
                if (elem.mOffsets == null)
                    elem.mOffsets = new Vector3d[] { Vector3d.Zero, offsetTwo };
                else
                    elem.mOffsets[1] = offsetTwo + (elem.mOffsets[1].IsValid ? elem.mOffsets[1] : Vector3d.Zero);
            }
            // The element is added to the model before its orientation is set, and setAtts runs
            // last, after all geometry is in place.
            elem.NodeIndices = new int[] { nodeOne, nodeTwo };
            AnalysisModel.Analysis.AddElement(elem);
            // A valid orientation point, scaled to model units, sets the orientation together with
            // the angle; otherwise only the rotation angle is stored.
            if (ptOrient.IsValid)
                elem.SetOrientation(ptOrient * scale, angle);
            else
                elem.RotationAngle = angle;
            elem.setAtts(atts);
            return elem;
        }
        /// <summary>
        /// Copies the stored element when the id is known; the cast throws InvalidCastException if
        /// the element stored at that id is not a GSALineElem. An unknown id builds a copy from the
        /// given beam instead.
        /// </summary>
        public static IStructBeam duplicateBeam(IStructBeam elem)
        {
            GSAElement gsaElem = AnalysisModel.Analysis.Elements[elem.ID];
            if (gsaElem == null)
                return new GSALineElem(elem);
            IStructBeam beam = (GSALineElem)gsaElem;
            return new GSALineElem(beam);
        }
    }
}
