/*
 * Provides Rhino commands that work on chains and lists of structural elements.
 * exportAnalysisLayersToClipboard reads list or stage definitions from the clipboard and tests
 * every model element against each one. It then writes a rebuilt list of the matching element ids
 * back to the clipboard. getAllConnectedElements and selectConnectedBeam both grow a chain of
 * aligned elements from one start element. Each walks forward from the element's end node and then
 * backward from its start node, feeding the found element's far end point, direction and node into
 * the next FindAlignedElement call. hideLayer clears objects from a nested layer and makes that
 * layer current.
 */
using System;
using Rhino;
using Rhino.Geometry;
using Rhino.Input.Custom;
using Rhino.DocObjects;
using Rhino.Commands;
using System.Collections.Generic;
using System.Linq;
using ZenviNia;
using ZenviNia.Structure;
internal static class SelectionTool
{
    /// <summary>
    /// Returns Success on every path. Entries that fail to parse are skipped rather than reported.
    /// The layer string gains one rebuilt definition per processed entry, each ending in \r\n.
    /// </summary>
    internal static Rhino.Commands.Result exportAnalysisLayersToClipboard(ZenviNia.Structure.StructureAnalysisModel model, bool stageVisibility, bool hideLayers)
    {
        StructureModelData analysis = model.Analysis;
        List<string> names = TextParsing.ReadClipboardLines(); string layer = "";
        RhinoDoc doc = RhinoDoc.ActiveDoc;
        for (int i = 0; i < names.Count; i++)
        {
            string sn = names[i]; string lName = "";
            ZenviNia.Structure.StructLists.StructList resList = null; StructStage sStage = null;
            // In stage mode the line is parsed as a stage, and its list definition is wrapped in a
            // new element list with id 0 and an empty name. Both modes then reach the same
            // matching code.
            if (stageVisibility) { sStage = ZenviNia.Structure.StructStage.Parse(sn); if (sStage == null) continue; resList = new ZenviNia.Structure.StructLists.StructList(0, "", ZenviNia.Structure.StructLists.StructListType.ELEMENT, sStage.ListDefinition); }
            else { resList = ZenviNia.Structure.StructLists.StructList.Parse(sn); if (resList == null) continue; }
            // Only element lists are matched. Other list types add no output line.
            if (resList.Type == ZenviNia.Structure.StructLists.StructListType.ELEMENT)
            {
                // References to other lists are resolved against the model's list store before
                // expanding, so the expanded list can be tested directly.
                resList.resolveReferences(model.Analysis.ListStore);
                resList.expand();
                // The membership test is chosen once per entry. Geometric lists test element lines
                // and node coordinates within the node tolerance, numeric lists test the id, and
                // any other list tests the element's database lines.
                bool x1 = resList.isGeometric(analysis.ListStore);
                bool xN = resList.isNumeric(analysis.ListStore); int j1 = model.Analysis.Elements.Last;
                // Element indices run from 1 to Elements.Last inclusive. Empty slots and dummy
                // elements are skipped.
                for (int i1 = 1; i1 <= j1; i1++)
                {
                    ZenviNia.Structure.Elements.StructElem ele = analysis.Elements[i1]; if (ele == null || ele.isDummy) continue;
                    // With hideLayers, an element whose object is already hidden, including one
                    // hidden by an earlier clipboard entry, is skipped. Each match is then hidden,
                    // so earlier entries claim elements first.
                    if (hideLayers)
                    {
                        if (doc.Objects.Find(ele.Guid)?.IsHidden == true) continue;
                    }
                    if (x1 == true)
                    {
                        if (resList.containsGeometry(ele.GetDatabaseLines(), ele.GetNodeCoordinates(), StructureModel.DocOptions.dNodeTol) == ZenviNia.Structure.StructLists.StructList.SelectionFlag.Selected)
                        {
                            lName += ele.objectId.ToString() + " ";
                            if (hideLayers) doc.Objects.Hide(ele.Guid, true);
                        }
                    }
                    else if (xN == true)
                    {
                        // The id is padded with a space on both sides, so element 12 is tested as
                        // " 12 ".
                        if (resList.contains(new string[] { " " + ele.objectId.ToString() + " " }) == ZenviNia.Structure.StructLists.StructList.SelectionFlag.Selected)
                        {
                            lName += ele.objectId.ToString() + " ";
                            if (hideLayers) doc.Objects.Hide(ele.Guid, true);
                        }
                    }
                    else
                    {
                        if (resList.contains(ele.GetDatabaseLines()) == ZenviNia.Structure.StructLists.StructList.SelectionFlag.Selected)
                        {
                            lName += ele.objectId.ToString() + " ";
                            if (hideLayers) RhinoDoc.ActiveDoc.Objects.Hide(ele.Guid, true);
                        }
                    }
                }
                // Matched ids are gathered as e.g. "3 4 5 " and passed through compact before
                // being written into the new stage or list.
                lName = ZenviNia.Structure.StructLists.StructList.compact(lName); if (stageVisibility)
                {
                    // The rebuilt stage keeps the parsed stage's id and name. It takes the matched
                    // ids as its definition, an empty colour, and zero or empty text for the
                    // remaining fields.
                    StructStage s = new ZenviNia.Structure.StructStage(sStage.objectId, sStage.objectName, System.Drawing.Color.Empty, lName, 0, 0, "");
                    layer = layer + s.ToString() + "\r\n";
                }
                else
                {
                    ZenviNia.Structure.StructLists.StructList rs = new ZenviNia.Structure.StructLists.StructList(resList.objectId, resList.objectName, ZenviNia.Structure.StructLists.StructListType.ELEMENT, lName);
                    layer = layer + rs.ToString() + "\r\n";
                }
                RhinoDoc.ActiveDoc.Views.Redraw();
            }
        }
        // The message is printed even when nothing matched. The clipboard is overwritten only when
        // at least one entry produced output, so an empty result leaves the clipboard's text
        // unchanged.
        ggBasic.printMessage("Importing layers/stages in clipboard using ggFormatting.structureAnalysisLayersFromString\r\n" + layer);
        if (!string.IsNullOrEmpty(layer))
            System.Windows.Forms.Clipboard.SetText(layer);
        return Rhino.Commands.Result.Success;
    }
    /// <summary>
    /// Returns the chain through the element at index, ordered from its backward end to its forward
    /// end, or null when that element does not exist. Ids of elements counted as reversed are
    /// appended to reversals, which is not cleared first. Example: starting at 5, if the forward
    /// walk finds 6 then 7 and the backward walk finds 4, the result is [4, 5, 6, 7].
    /// </summary>
    internal static List<int> getAllConnectedElements(ZenviNia.Structure.StructureAnalysisModel model, int index, bool cyclic, ref List<int> reversals)
    {
        List<int> connIndices = new List<int>();
        ZenviNia.Structure.GSA.GSAElement ge = model.Analysis.Elements[index]; if (ge == null) return null;
        // Centre lines are transformed by mXformToCAD before their end points and direction are
        // taken, so all walk geometry is compared in the same space.
        Curve crv = ge.CentreLine; crv.Transform(ZenviNia.SolviFen.SolviFen.mXformToCAD);
        Vector3d dir = crv.PointAtEnd - crv.PointAtStart;
        // nid holds the id of the element just reached and end holds its node index at the walk
        // front. Both are updated every step.
        Point3d pt = crv.PointAtEnd; int nid = ge.objectId, end = ge.NodeIndices[1];
        bool reversed = false;
        ZenviNia.Structure.Elements.StructElem se = null;
        connIndices.Add(index);
        // The forward walk stops when FindAlignedElement returns null. A reversed element
        // continues the walk from its start point and start node, and is recorded in reversals.
        while ((se = model.FindAlignedElement(dir, pt, nid, end, true, ref reversed)) != null)
        {
            connIndices.Add(se.objectId); crv = se.CentreLine; crv.Transform(ZenviNia.SolviFen.SolviFen.mXformToCAD);
            if (reversed)
            {
                reversals.Add(se.objectId); dir = crv.PointAtEnd - crv.PointAtStart;
                pt = crv.PointAtStart; end = se.NodeIndices[0];
            }
            else
            {
                dir = crv.PointAtEnd - crv.PointAtStart;
                pt = crv.PointAtEnd; end = se.NodeIndices[1];
            }
            nid = se.objectId;
        }
        // The backward walk restarts from the start element's start point and start node, with the
        // direction still taken from its start to its end.
        crv = ge.CentreLine; crv.Transform(ZenviNia.SolviFen.SolviFen.mXformToCAD); dir = crv.PointAtEnd - crv.PointAtStart;
        pt = crv.PointAtStart; nid = ge.objectId; end = ge.NodeIndices[0]; se = null;
        // Here the roles flip. A reversed element continues from its start and is not recorded,
        // while a non-reversed one continues from its end and is recorded in reversals. Found ids
        // are inserted at the front so the list stays in chain order.
        while ((se = model.FindAlignedElement(dir, pt, nid, end, true, ref reversed)) != null)
        {
            connIndices.Insert(0, se.objectId); crv = se.CentreLine; crv.Transform(ZenviNia.SolviFen.SolviFen.mXformToCAD);
            if (reversed)
            {
                pt = crv.PointAtStart; dir = crv.PointAtEnd - pt;
                end = se.NodeIndices[0];
            }
            else
            {
                reversals.Add(se.objectId); pt = crv.PointAtEnd; dir = pt - crv.PointAtStart;
                end = se.NodeIndices[1];
            }
            nid = se.objectId;
        }
        return connIndices;
    }
    /// <summary>
    /// Returns 1 when the access check fails and the command result cast to int when picking does
    /// not succeed. Returns Failure when the picked curve holds no parsable element, and 0 after
    /// the chain is selected.
    /// </summary>
    internal static int selectConnectedBeam() {
        string strId = "";
        if (CommandHelper.AccessChecker.Check(ref strId) != CommandHelper.ResultCode.Valid)
        {
            ZenviNia.ggBasic.printMessage(EncodedStringTable.GetString(1389) + ErrorMessages.ProductName);
            return 1;
        }
        GetObject go = new Rhino.Input.Custom.GetObject();
        go.SetCommandPrompt("Select line element"); go.GeometryFilter = ObjectType.Curve;
        go.Get(); Result res = go.CommandResult(); if (res != Result.Success) return (int)res;
        // The model is rebuilt from the Rhino objects. The parsed element is then replaced by the
        // one with the same id in that model, so the walk runs on the rebuilt element collection.
        ZenviNia.Structure.StructureAnalysisModel m = ModelTools.ReadModelFromRhinoObjects(ZenviNia.SolviFenUtil.Instance.AnalysisModel, "", false);
        Rhino.DocObjects.ObjRef objref = go.Object(0);
        objref.Object().Select(true); string strXData = objref.Object().Attributes.GetUserString(StructureAnalysisModel.UserStringKey);
        if (string.IsNullOrEmpty(strXData)) { ZenviNia.ggBasic.printMessage("Failed to extract element #"); return (int)Result.Failure; }
        ZenviNia.Structure.Elements.StructElem element = ZenviNia.Structure.GSA.GSAElement.Parse(strXData, ZenviNia.SolviFenUtil.Instance.AnalysisModel);
        if (element == null) { ZenviNia.ggBasic.printMessage("Failed to extract element #"); return (int)Result.Failure; }
        element = m.Analysis.Elements[element.objectId];
        Curve crv = element.CentreLine; crv.Transform(ZenviNia.SolviFen.SolviFen.mXformToCAD); Point3d pt = crv.PointAtEnd;
        Vector3d dir = pt - crv.PointAtStart; int nid = element.objectId, end = element.NodeIndices[1];
        // num counts the start element plus each element found in either direction.
        bool reversed = false; int num = 1;
        // sl lists the chain as comma-separated ids with a trailing comma. Forward finds are
        // appended and backward finds prefixed, giving "4,5,6,7," for start 5. slReversed gathers
        // the ids counted as reversed.
        string sl = (nid).ToString() + ","; string slReversed = ""; ZenviNia.Structure.Elements.StructElem nextBm = null;
        while ((nextBm = m.FindAlignedElement(dir, pt, nid, end, false, ref reversed)) != null)
        {
            Rhino.DocObjects.RhinoObject ro = RhinoDoc.ActiveDoc.Objects.Find(nextBm.Guid); if (ro != null) ro.Select(true);
            crv = nextBm.CentreLine; crv.Transform(ZenviNia.SolviFen.SolviFen.mXformToCAD);
            sl += (nextBm.objectId).ToString() + ",";

            if (reversed)
            {
                slReversed += (nextBm.objectId).ToString() + ",";
                pt = crv.PointAtStart; dir = crv.PointAtEnd - pt;
                end = nextBm.NodeIndices[0];
            }
            else
            {
                pt = crv.PointAtEnd; dir = pt - crv.PointAtStart;
                end = nextBm.NodeIndices[1];

            }
            nid = nextBm.objectId; num++;
        }
        crv = element.CentreLine; crv.Transform(ZenviNia.SolviFen.SolviFen.mXformToCAD);
        pt = crv.PointAtStart; dir = crv.PointAtEnd - pt; nid = element.objectId; end = element.NodeIndices[0]; nextBm = null;
        // Follows the same backward rules as getAllConnectedElements: a non-reversed element
        // continues from its end and is the one added to slReversed.
        while ((nextBm = m.FindAlignedElement(dir, pt, nid, end, false, ref reversed)) != null)
        {
            Rhino.DocObjects.RhinoObject ro = RhinoDoc.ActiveDoc.Objects.Find(nextBm.Guid); if (ro != null) ro.Select(true);
            crv = nextBm.CentreLine; crv.Transform(ZenviNia.SolviFen.SolviFen.mXformToCAD);
            sl = (nextBm.objectId).ToString() + "," + sl;
            if (reversed)
            {
                dir = crv.PointAtEnd - crv.PointAtStart;
                pt = crv.PointAtStart;
                end = nextBm.NodeIndices[0];
            }
            else
            {
                slReversed += (nextBm.objectId).ToString() + ",";
                dir = crv.PointAtEnd - crv.PointAtStart;
                pt = crv.PointAtEnd;
                end = nextBm.NodeIndices[1];
            }
            nid = nextBm.objectId; num++;
        }
        // The clipboard is set even when only the start element was found.
        System.Windows.Forms.Clipboard.SetText(sl);
        ZenviNia.ggBasic.printMessage(num.ToString() + " beams found and selected. List of Beam Numbers available in clipboard");
        if (slReversed != "") ZenviNia.ggBasic.printMessage("Some beams were found with their nodes reversed" + slReversed + ","); RhinoDoc.ActiveDoc.Views.Redraw();
        return 0;
    }
    /// <summary>
    /// Finds the parent layer under the layer root from the analysis layer name joined to
    /// layerName, then its child built from layerName and subLayerName. With delete, every object
    /// on the child is removed; otherwise only mesh objects are. The child then becomes the current
    /// layer and its index is returned.
    /// </summary>
    private static int hideLayer(RhinoDoc doc, string layerName, string subLayerName, bool delete) {
        Rhino.DocObjects.Layer parent = ZenviNia.SolviFen.SolviFen.findLayer(doc, StructureAnalysisModel.LayerName + EncodedStringTable.GetString(1576) + layerName, StructureModel.LayerManager.layerRoot, true);
        Rhino.DocObjects.Layer l = ZenviNia.SolviFen.SolviFen.findLayer(doc, layerName + EncodedStringTable.GetString(1576) + subLayerName, parent, true);
        Rhino.DocObjects.RhinoObject[] objs = doc.Objects.FindByLayer(l);
        if (objs != null)
        {
            foreach (Rhino.DocObjects.RhinoObject obj in objs)
            {
                if (obj == null) continue;
                if (delete) doc.Objects.Delete(obj.Id, true);
                else if (obj.Geometry is Rhino.Geometry.Mesh) doc.Objects.Delete(obj.Id, true);
            }
        }
        doc.Layers.SetCurrentLayerIndex(l.Index, true);
        return l.Index;
    }
}
