/*
 * Represents one load case of a structural analysis model and moves it between three forms. It
 * reads and writes GSA text rows through Parse, ParseCaseFields and ToString, and builds IFC
 * load-case objects through CreateIfcLoadCase and the enum mappings. The createOrAdd and
 * createCurve methods build up the case's loads, merging a new member list into an existing load
 * with matching values rather than adding a second one. Each new load is registered both in this
 * case's loads list and in the analysis-wide load store. Most instance methods read analysisModel,
 * so it must be set before they are called.
 */
using Eto.Forms;
using ZenviNia.Ifc;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLists;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenviNia.Structure
{
    namespace StructLoads
    {
        public class StructLoadCase : StructLoadAggregate
        {
            /// <summary>
            /// Short category set used by the five-field text layout, written by name in ToString
            /// and mapped to IFC action types; UNDEF marks anything without a mapping.
            /// </summary>
            public enum TYPE
            {
                DEAD, IMPOSED, WIND, SNOW, NOTIONAL, SEISMIC,
                UNDEF
            }
            /// <summary>
            /// Longer category set read from the other text layout; ConvertGsaType folds it into
            /// TYPE.
            /// </summary>
            public enum TYPE2 { UNDEF, PERM_SELF, PERM_SOIL, PERM_EQUIV, PRESTRESS, VAR_IMP, VAR_ROOF, VAR_WIND, VAR_SNOW, VAR_RAIN, VAR_TEMP, VAR_EQUIV, ACCIDENTAL, EQE_ACC };
            /// <summary>
            /// A case built with the parameterless constructor keeps DEAD here, the enum's zero
            /// value.
            /// </summary>
            public TYPE mType;
            public bool mBridge;
            string mDesignation = "";
            /// <summary>
            /// Loads created through this case; the merge searches below look only in this list,
            /// not in the analysis-wide store.
            /// </summary>
            internal List<StructLoad> loads = new List<StructLoad>();
            public string Description { get { return mDesignation; } set { mDesignation = value; } }
            /// <summary>
            /// SYSTEM_IMPERFECTION gives NOTIONAL, while USERDEFINED and any other unlisted source
            /// give UNDEF.
            /// </summary>
            internal static TYPE FromActionSourceType(IfcActionSourceTypeEnum type)
            {
                switch (type)
                {
                    case IfcActionSourceTypeEnum.DEAD_LOAD_G:
                        return TYPE.DEAD;
                    case IfcActionSourceTypeEnum.LIVE_LOAD_Q:
                        return TYPE.IMPOSED;
                    case IfcActionSourceTypeEnum.SNOW_S:
                        return TYPE.SNOW;
                    case IfcActionSourceTypeEnum.SYSTEM_IMPERFECTION:
                        return TYPE.NOTIONAL;
                    case IfcActionSourceTypeEnum.WIND_W:
                        return TYPE.WIND;
                    case IfcActionSourceTypeEnum.EARTHQUAKE_E:
                        return TYPE.SEISMIC;
                    default:
                        return TYPE.UNDEF;
                }
            }
            /// <summary>
            /// NOTIONAL and UNDEF both fall to USERDEFINED, which FromActionSourceType turns into
            /// UNDEF.
            /// </summary>
            internal static IfcActionSourceTypeEnum ToActionSourceType(TYPE type)
            {
                switch (type)
                {
                    case TYPE.DEAD:
                        return IfcActionSourceTypeEnum.DEAD_LOAD_G;
                    case TYPE.IMPOSED:
                        return IfcActionSourceTypeEnum.LIVE_LOAD_Q;
                    case TYPE.SNOW:
                        return IfcActionSourceTypeEnum.SNOW_S;
                    case TYPE.WIND:
                        return IfcActionSourceTypeEnum.WIND_W;
                    case TYPE.SEISMIC:
                        return IfcActionSourceTypeEnum.EARTHQUAKE_E;
                    default:
                        return IfcActionSourceTypeEnum.USERDEFINED;
                }
            }
            /// <summary>
            /// Only DEAD is permanent; the four other named types are variable, and NOTIONAL or
            /// UNDEF give NOTDEFINED.
            /// </summary>
            internal static IfcActionTypeEnum ToActionType(TYPE type)
            {
                switch (type)
                {
                    case TYPE.DEAD:
                        return IfcActionTypeEnum.PERMANENT_G;
                    case TYPE.IMPOSED:
                    case TYPE.SNOW:
                    case TYPE.WIND:
                    case TYPE.SEISMIC:
                        return IfcActionTypeEnum.VARIABLE_Q;
                    default:
                        return IfcActionTypeEnum.NOTDEFINED;
                }
            }
            public StructLoadCase() : base()
            {
            }
            public StructLoadCase(int caseID, string title, TYPE type, bool bridge) : base(caseID, title)
            {
                mType = type;
                mBridge = bridge;
            }
            protected StructLoadCase(int caseID, string title) : base(caseID, title)
            {
            }
            /// <summary>
            /// The new modifier hides the base Parse so callers get a StructLoadCase; getFields
            /// splits the row and ParseCaseFields builds the object.
            /// </summary>
            internal static new StructLoadCase Parse(string str)
            {
                return ParseCaseFields(getFields(str));
            }
            /// <summary>
            /// Returns null for a null list or a first field other than LOAD_CASE, compared without
            /// case after TruncateAtMarker; int.Parse and Enum.Parse throw on a bad id or type name
            /// instead of returning null.
            /// </summary>
            internal static StructLoadCase ParseCaseFields(List<string> fields)
            {
                if (fields == null)
                    return null;
                if (string.Compare(TextParsing.TruncateAtMarker(fields[0]), "LOAD_CASE", true) == 0)
                {
                    // Five fields is the short layout: the type name is a TYPE member and field 4
                    // is "BRIDGE" for a bridge case, as ToString writes it.
                    if (fields.Count == 5)
                        return new StructLoadCase(int.Parse(fields[1]), fields[2], (TYPE)Enum.Parse(typeof(TYPE), fields[3]), fields[4] == "BRIDGE");
                    else
                    {
                        // The first three characters of field 3 are dropped and the rest must name
                        // a TYPE2 member, so ConvertGsaType decides the category.
                        TYPE type = ConvertGsaType((TYPE2)Enum.Parse(typeof(TYPE2), fields[3].Substring(3)));
                        // The bridge flag is read from field 8 only when there are at least nine
                        // fields; otherwise the case is not a bridge case.
                        return new StructLoadCase(int.Parse(fields[1]), fields[2], type, fields.Count>8?fields[8].Contains("BRIDGE"):false);
                    }
                }
                return null;
            }
            /// <summary>
            /// Only PERM_SELF, VAR_IMP, VAR_SNOW, VAR_WIND and EQE_ACC keep a category; every other
            /// member, such as VAR_ROOF or PERM_SOIL, becomes UNDEF.
            /// </summary>
            internal static TYPE ConvertGsaType(TYPE2 type)
            {
                switch (type)
                {
                    case TYPE2.PERM_SELF:
                        return StructLoadCase.TYPE.DEAD;
                    case TYPE2.VAR_IMP:
                        return StructLoadCase.TYPE.IMPOSED;
                    case TYPE2.VAR_SNOW:
                        return StructLoadCase.TYPE.SNOW;
                    case TYPE2.VAR_WIND:
                        return StructLoadCase.TYPE.WIND;
                    case TYPE2.EQE_ACC:
                        return StructLoadCase.TYPE.SEISMIC;
                    default:
                        return StructLoadCase.TYPE.UNDEF;
                }
            }
            public override string ToString(GSAVersion version)
            {
                string str = "SET LOAD_CASE.1 \n";
                // With hidden data included the note is written even when empty, and double quotes are
                // replaced with underscores first. This changes extraText on the object, not just
                // the output.
                if (extraText != "" || analysisModel.IncludeHidden)
                {
                    if (analysisModel.IncludeHidden)
                        extraText = TextParsing.ReplaceMatchingToken(extraText, "\"", "_");
                    str += "SET LOAD_CASE.2 NOTE " + extraText + "\n";
                }
                // The row is comma-separated: id, name, TYPE name, then BRIDGE or CASE, which is
                // the five-field form ParseCaseFields reads back.
                if ((int)version < (int)GSAVersion.v10)
                    return str + "," + objectId.ToString() + "," + objectName + "," + mType.ToString() + "," + (mBridge ? "BRIDGE" : "CASE");
                return str + "," + objectId.ToString() + "," + objectName + "," + mType.ToString() + "," +  (mBridge ? "BRIDGE" : "CASE");
            }
            /// <summary>
            /// Rewrites each load's listText in place: a throwaway StructList with id 0 and no name
            /// is built from the current text with the load's list type, resolved against the
            /// analysis list store, and trimmed.
            /// </summary>
            public void retractLists()
            {
                foreach (StructLoad sl in loads)
                {
                    StructListType type = sl.GetStructListType();
                    StructList sll = new StructList(0, "", type, sl.listText, analysisModel);
                    sl.listText = sll.getResolvedDefinition(analysisModel.Analysis.ListStore).Trim();
                }
            }
            /// <summary>
            /// Scans the analysis-wide store rather than this case's list, keeping non-null loads
            /// whose caseId equals this objectId. The caller's types list gets each match's
            /// unqualified class name, appended without clearing, so it must not be null.
            /// </summary>
            public List<StructLoad> getLoads(List<string> types)
            {
                List<StructLoad> results = new List<StructLoad>();
                foreach (StructLoad sl in analysisModel.Analysis.Loads)
                {
                    if (sl == null)
                        continue;
                    if (objectId != sl.caseId)
                        continue;
                    types.Add(sl.GetType().ToString().Split('.').Last());
                    results.Add(sl);
                }
                return results;
            }
            /// <summary>
            /// Merges into the first point load here with the same direction, the same axis id and
            /// a value within 0.0001: against an existing 5.0, a new 5.00005 only appends list
            /// after a space, while 5.0002 creates a new load. On a merge the name is not used.
            /// </summary>
            public void createOrAddPointLoad(string name, string list, int axisID, DIRECTION dir, double load)
            {
                foreach (StructLoadNode pl in loads.OfType<StructLoadNode>())
                {
                    if (pl.Direction != dir || Math.Abs(pl.loadValue - load) >= 0.0001)
                        continue;
                    if (pl.AxisId != axisID)
                        continue;
                    pl.listText = pl.listText + " " + list;
                    return;
                }
                StructLoadNode loadNew = new StructLoadNode(list, objectId, axisID, dir, load);
                loadNew.Name = name;
                // A new load takes the next free index from the analysis-wide store and is added
                // both there and to this case's list; each method below ends with the same steps.
                loadNew.objectId = analysisModel.Analysis.Loads.NextIndex(1);
                analysisModel.Analysis.Loads.Add(loadNew);
                loads.Add(loadNew);
            }
            /// <summary>
            /// Same merge rule as createOrAddPointLoad, except the axis reference and the projected
            /// flag must also match.
            /// </summary>
            public void createOrAddUDL(string name, string list, AxisReference axis, bool proj, DIRECTION dir, double load)
            {
                foreach (StructLoadBeamUDL udl in loads.OfType<StructLoadBeamUDL>())
                {
                    if (udl.mDir != dir || Math.Abs(udl.loadValue - load) >= 0.0001)
                        continue;
                    if (udl.mAxisRef != axis)
                        continue;
                    if (udl.mProjected != proj)
                        continue;
                    udl.listText = udl.listText + " " + list;
                    return;
                }
                StructLoadBeamUDL loadNew = new StructLoadBeamUDL(list, objectId, axis, proj, dir, load);
                loadNew.Name = name;
                loadNew.objectId = analysisModel.Analysis.Loads.NextIndex(1);
                analysisModel.Analysis.Loads.Add(loadNew);
                loads.Add(loadNew);
            }
            public void createOrAddUniform(string name, string list, AxisReference axis, bool proj, CARTAXIS dir, double load)
            {
                // CARTAXIS is mapped to DIRECTION only for the comparison; any value other than X
                // or Y counts as Z, and the new load's constructor still receives the CARTAXIS
                // value.
                DIRECTION dirNew = dir == CARTAXIS.X ? DIRECTION.X : (dir == CARTAXIS.Y ? DIRECTION.Y : DIRECTION.Z);
                foreach (StructLoad2DFace sl in loads.OfType<StructLoad2DFace>())
                {
                    if (sl.mDir != dirNew || Math.Abs(sl.loadValue - load) >= 0.0001)
                        continue;
                    if (sl.mAxisRef != axis)
                        continue;
                    if (sl.mProjected != proj)
                        continue;
                    sl.listText = sl.listText + " " + list;
                    return;
                }
                StructLoad2DFace loadNew = new StructLoad2DFace(list, objectId, axis, proj, dir, load);
                loadNew.Name = name;
                loadNew.objectId = analysisModel.Analysis.Loads.NextIndex(1);
                analysisModel.Analysis.Loads.Add(loadNew);
                loads.Add(loadNew);
            }
            /// <summary>
            /// Prestress loads merge on value alone, within 0.0001.
            /// </summary>
            public void createCurvePreTension(string name, string list, double load)
            {
                foreach (StructLoadBeamPrestress sl in loads.OfType<StructLoadBeamPrestress>())
                {
                    if (Math.Abs(sl.loadValue - load) >= 0.0001)
                        continue;
                    sl.listText = sl.listText + " " + list;
                    return;
                }
                StructLoadBeamPrestress loadNew = new StructLoadBeamPrestress(list, objectId, load);
                loadNew.Name = name;
                loadNew.objectId = analysisModel.Analysis.Loads.NextIndex(1);
                analysisModel.Analysis.Loads.Add(loadNew);
                loads.Add(loadNew);
            }
            /// <summary>
            /// Thermal loads merge only when both the temperature type and the value within 0.0001
            /// match.
            /// </summary>
            public void createCurveThermal(string name, string list, StructLoadBeamTemp.TYPE type, double load)
            {
                foreach (StructLoadBeamTemp sl in loads.OfType<StructLoadBeamTemp>())
                {
                    if (sl.LoadType != type)
                        continue;
                    if (Math.Abs(sl.loadValue - load) >= 0.0001)
                        continue;
                    sl.listText = sl.listText + " " + list;
                    return;
                }
                StructLoadBeamTemp loadNew = new StructLoadBeamTemp(list, objectId, type, load);
                loadNew.Name = name;
                loadNew.objectId = analysisModel.Analysis.Loads.NextIndex(1);
                analysisModel.Analysis.Loads.Add(loadNew);
                loads.Add(loadNew);
            }
            /// <summary>
            /// Strain loads merge on value alone, within 0.0001.
            /// </summary>
            public void createCurveStrain(string name, string list, double load)
            {
                foreach (StructLoadBeamStrain sl in loads.OfType<StructLoadBeamStrain>())
                {
                    if (Math.Abs(sl.loadValue - load) >= 0.0001)
                        continue;
                    sl.listText = sl.listText + " " + list;
                    return;
                }
                StructLoadBeamStrain loadNew = new StructLoadBeamStrain(list, objectId, load);
                loadNew.Name = name;
                loadNew.objectId = analysisModel.Analysis.Loads.NextIndex(1);
                analysisModel.Analysis.Loads.Add(loadNew);
                loads.Add(loadNew);
            }
            /// <summary>
            /// Holds the IFC load case from the latest CreateIfcLoadCase call; null until then.
            /// </summary>
            internal IfcStructuralLoadCase ifcLoadCase;
            /// <summary>
            /// Copies the Guid and stores objectId as the description text; the action type and
            /// source follow mType, so SNOW gives VARIABLE_Q and SNOW_S, and NOTIONAL gives
            /// NOTDEFINED and USERDEFINED.
            /// </summary>
            internal IfcStructuralLoadCase CreateIfcLoadCase(IfcStructuralAnalysisModel rel)
            {
                IfcStructuralLoadCase slc = new IfcStructuralLoadCase(rel, objectName);
                slc.Guid = Guid;
                slc.Description = objectId.ToString();
                ifcLoadCase = slc;
                ifcLoadCase.ActionType = ToActionType(mType);
                ifcLoadCase.ActionSource = ToActionSourceType(mType);
                return ifcLoadCase;
            }
        }
    }
}
