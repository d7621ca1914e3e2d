/*
 * StructLoad holds a target list text, a load case id and an unscaled value, and serves as the
 * common base for load records. A text record is split into fields and passed along a chain of
 * subclass parsers, and the first one that returns non-null decides the concrete load type. After
 * parsing, a load uses the inherited analysisModel to resolve its list text into node or element
 * ids. It then maps those ids to IFC point connections, curve members or surface members, reading
 * the model's list store, node table and element table. All resolution and export methods
 * dereference analysisModel.Analysis, so the load must be attached to a model before any of them
 * is called.
 */
using Eto.Forms;
using ZenviNia.Ifc;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure.StructLists;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using static ZenviNia.Structure.StructLoads.StructLoad;

namespace ZenviNia.Structure
{
    namespace StructLoads
    {
        /// <summary>
        /// Base for all loads: the target list text, the owning case id and a scalar value.
        /// </summary>
        public class StructLoad : StructObj
        {
            /// <summary>
            /// Raw list expression naming the load's targets: quoted, a named list, or literal ids;
            /// null or empty means getIDs returns null.
            /// </summary>
            internal string listText;
            /// <summary>
            /// Key into the model's LoadCases, used only by getLoadCase.
            /// </summary>
            internal int caseId;
            /// <summary>
            /// Stored unscaled; getLoad applies a caller-supplied factor each time it is read.
            /// </summary>
            internal double loadValue;
            /// <summary>
            /// Leaves listText null, caseId 0 and loadValue 0 until a subclass or parser sets them.
            /// </summary>
            public StructLoad() : base()
            {
            }
            /// <summary>
            /// Subclass parsers pass the values read from a record here.
            /// </summary>
            protected StructLoad(string list, int caseID, double load)
            {
                listText = list;
                caseId = caseID;
                loadValue = load;
            }
            /// <summary>
            /// The base constructor copies the inherited state before the three load fields are
            /// copied.
            /// </summary>
            protected StructLoad(StructLoad sl) : base(sl)
            {
                listText = sl.listText;
                caseId = sl.caseId;
                loadValue = sl.loadValue;
            }
            /// <summary>
            /// Hides the base Parse and uses a freshly constructed ScaleFactors instead of a
            /// model's factors; it returns null when no subclass accepts the fields.
            /// </summary>
            internal static new StructLoad Parse(string str)
            {
                return ParseWithScale(getFields(str), new StructureModel.ScaleFactors());
            }
            /// <summary>
            /// The parsers are tried in a fixed order and the first non-null result wins. If two
            /// parsers could accept the same record, changing the order changes which class is
            /// built.
            /// </summary>
            internal static StructLoad ParseWithScale(List<string> fields, StructureModel.ScaleFactors scaleFactors)
            {
                // StructLoadGravity2 is tried first, well ahead of StructLoadGravity near the end
                // of the chain.
                StructLoad sl = StructLoadGravity2.ParseFromList(fields, scaleFactors);
                if (sl != null)
                    return sl;
                sl = StructLoadBeamUniform.ParseFromList(fields, scaleFactors);
                if (sl != null)
                    return sl;
                sl = StructLoadBeamPrestress.ParsePrestressFields(fields, scaleFactors);
                if (sl != null)
                    return sl;
                sl = StructLoadBeamTrapezoid.ParseFromList(fields, scaleFactors);
                if (sl != null)
                    return sl;
                sl = StructLoadBeamStrain.ParseStrainFields(fields, scaleFactors);
                if (sl != null)
                    return sl;
                sl = StructLoadBeamPoint.ParseFromList(fields, scaleFactors);
                if (sl != null)
                    return sl;
                sl = StructLoadBeamTemp.ParseTempFields(fields, scaleFactors);
                if (sl != null)
                    return sl;
                sl = StructLoadBeamUDL.ParseUdlFields(fields, scaleFactors);
                if (sl != null)
                    return sl;
                sl = StructLoadNode.ParseNodeFields(fields, scaleFactors);
                if (sl != null)
                    return sl;
                sl = StructLoadGravity.ParseGravityFields(fields, scaleFactors);
                if (sl != null)
                    return sl;
                sl = StructLoadSettlement.ParseSettlementFields(fields, scaleFactors);
                if (sl != null)
                    return sl;
                sl = StructLoadGridArea.ParseFields(fields, scaleFactors);
                if (sl != null)
                    return sl;
                sl = StructLoad2DFace.ParseFields(fields, scaleFactors);
                if (sl != null)
                    return sl;
                sl = StructLoadDirection2DOffset.ParseFields(fields, scaleFactors);
                if (sl != null)
                    return sl;
                // A record that no subclass recognises yields null, so callers must check the
                // result.
                return null;
            }
            /// <summary>
            /// Subclasses can override this to change how GetPointConnections interprets the list
            /// text; the curve and surface lookups ignore it.
            /// </summary>
            internal virtual StructListType GetStructListType()
            {
                return StructListType.ELEMENT;
            }
            public StructLoadCase getLoadCase()
            {
                // The lookup uses caseId directly, so the result for a missing case depends on the
                // LoadCases indexer.
                return analysisModel.Analysis.LoadCases[caseId];
            }
            public double getLoad(double scaleFactor)
            {
                // For example, a loadValue of 5 with a scaleFactor of 1000 gives 5000.
                return loadValue * scaleFactor;
            }
            /// <summary>
            /// Returns null for an empty list, so callers such as GetPointConnections must handle
            /// that. Surrounding quotes are stripped once. If a quote still leads after that, the
            /// text is treated as a named list; when no such list exists, it is parsed as a literal
            /// list.
            /// </summary>
            public List<int> getIDs(StructListType type)
            {
                if (string.IsNullOrEmpty(listText))
                    return null;
                else
                {
                    string lstNew = listText.Trim();
                    // For example, "Beams" in quotes becomes Beams, while ""Beams"" becomes
                    // "Beams", which keeps a leading quote and goes to the named-list branch.
                    if (lstNew[0] == '"' && lstNew[lstNew.Length - 1] == '"')
                        lstNew = lstNew.Substring(1, lstNew.Length - 2);
                    if (lstNew[0] == '"')
                    {
                        // Replace removes every remaining quote, including embedded ones, before
                        // the name lookup.
                        StructList sl = analysisModel.Analysis.ListStore.establishByName(lstNew.Replace("\"", ""));
                        if (sl != null)
                            return sl.getIDs(analysisModel.Analysis.ListStore);
                    }
                    // Reached when the text is unquoted or no list has that name: a temporary
                    // unnamed list with id 0 parses the text as a literal list.
                    StructList sll = new StructList(0, "", type, lstNew);
                    return sll.getIDs(analysisModel.Analysis.ListStore);
                }
            }
            protected string listString(GSAVersion version)
            {
                // formatListAttribute writes the raw listText in the form required by the
                // requested GSA version.
                return formatListAttribute(version, listText);
            }
            /// <summary>
            /// Does nothing by default; subclasses override it to add their own IFC load for the
            /// given case.
            /// </summary>
            internal virtual void UpdateIfcLoad(IfcStructuralAnalysisModel rel, IfcStructuralLoadCase loadcase)
            {

            }
            internal List<IfcStructuralPointConnection> GetPointConnections()
            {
                StructListType type = GetStructListType();
                // A null from getIDs becomes an empty list, so an empty listText produces no
                // connections.
                List<int> ids = getIDs(type) ?? new List<int>();
                List<IfcStructuralPointConnection> results = new List<IfcStructuralPointConnection>(ids.Count);
                foreach (int id in ids)
                {
                    // A null node for an id is skipped; whether a missing id gives null depends on
                    // the GsaNodes indexer.
                    StructNode pln = analysisModel.Analysis.GsaNodes[id];
                    if (pln == null)
                        continue;
                    results.Add(pln.mIFC);
                }
                return results;
            }
            /// <summary>
            /// Curve and surface lookups always use ELEMENT lists and pass no list table, unlike
            /// getIDs. Elements without a matching IFC member are skipped.
            /// </summary>
            internal List<IfcStructuralCurveMember> GetCurveMembers()
            {
                StructList structList = new StructList(0, "", StructListType.ELEMENT, listText);
                List<int> ids = structList.getIDs(null);
                List<IfcStructuralCurveMember> results = new List<IfcStructuralCurveMember>(ids.Count);
                foreach (int id in ids)
                {
                    StructElem memb = analysisModel.Analysis.Elements[id];
                    if (memb == null)
                        continue;
                    // The as cast drops elements whose IFC object is not a curve member, such as
                    // surface members.
                    IfcStructuralCurveMember el = memb.mIFC as IfcStructuralCurveMember;
                    if (el == null)
                        continue;
                    results.Add(el);
                }
                return results;
            }
            internal List<IfcStructuralSurfaceMember> GetSurfaceMembers()
            {
                StructList structList = new StructList(0, "", StructListType.ELEMENT, listText);
                List<int> ids = structList.getIDs(null);
                List<IfcStructuralSurfaceMember> results = new List<IfcStructuralSurfaceMember>(ids.Count);
                foreach (int id in ids)
                {
                    StructElem el = analysisModel.Analysis.Elements[id];
                    if (el == null)
                        continue;
                    // The check mirrors the curve lookup, so only surface members are kept and
                    // other elements are skipped.
                    if (!(el.mIFC is IfcStructuralSurfaceMember))
                        continue;
                    results.Add(el.mIFC as IfcStructuralSurfaceMember);
                }
                return results;
            }
        }
    }
}
