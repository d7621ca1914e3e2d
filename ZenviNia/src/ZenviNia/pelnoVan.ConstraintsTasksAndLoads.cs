/*
 * Builds constraint, joint, stage, assembly, task, spectrum, bridge-load and structural-load
 * records and stores them in the shared AnalysisModel.Analysis collections, then removes them
 * again by id. Most allocate methods follow one pattern: check the license, build the record from
 * the caller's objects (passing on only their ids, names or points), take an id from the target
 * collection's NextIndex, add the record and return it. Each release method calls RemoveById on
 * the same collection its allocate method filled, so the objectId it returns is the handle used to
 * release it. Some allocate methods catch any exception and return null, while the rest let
 * exceptions reach the caller.
 */
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZenviNia.Structure;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.Elements;

namespace ZenviNia
{
    public partial class pelnoVan
    {
        /// <summary>
        /// Creates a bridge load with an id from BridgeLoads.NextIndex(1), so the id is known
        /// before the record is added. The constructor takes start and end before vehicle, which is
        /// not this method's parameter order. Any exception raised while building or adding the
        /// load is swallowed and null is returned, so callers must test for null rather than catch.
        /// </summary>
        public static ZenviNia.Structure.GSA.GsaBasicBridgeLoad allocateBasicBridgeLoad(string name, int group, ZenviNia.Structure.PathVehicle path, ZenviNia.Structure.GSA.GsaBasicBridgeLoadType type, string vehicle, double start,
            double end, double interval, double intensity)
        {
            // ValidateLicense runs before the try block, so anything it throws reaches the caller
            // instead of becoming a null return.
            ValidateLicense();
            try
            {
                ZenviNia.Structure.GSA.GsaBasicBridgeLoad bl = new ZenviNia.Structure.GSA.GsaBasicBridgeLoad(AnalysisModel.Analysis.BridgeLoads.NextIndex(1), name, group, path, type, start, end, vehicle, interval, intensity);
                AnalysisModel.Analysis.BridgeLoads.Add(bl);
                return bl;
            }
            catch (Exception)
            { }
            return null;
        }
        /// <summary>
        /// Removes each listed id in turn with the second RemoveById argument set to false.
        /// releaseResponseSpectra is the only release method here that passes true.
        /// </summary>
        public static void releaseBasicBridgeLoad(List<int> ids) { foreach (int i in ids) AnalysisModel.Analysis.BridgeLoads.RemoveById(i, false); }
        /// <summary>
        /// Stores a restraint on a set of nodes and stages in the Records collection, not a
        /// dedicated restraint collection. This is why releaseRestraint also removes from Records.
        /// The id is assigned after construction, and any failure returns null.
        /// </summary>
        public static ZenviNia.Structure.StructObj allocateRestraint(string name, List<int> nodes, ZenviNia.Structure.StructNodeRestraint restraint, List<int> stages)
        {
            ValidateLicense();
            try
            {
                RestraintAssignment r = new RestraintAssignment(name, nodes, restraint, stages);
                r.objectId = AnalysisModel.Analysis.Records.NextIndex(1);
                AnalysisModel.Analysis.Records.Add(r);
                return r;
            }
            catch (Exception)
            { }
            return null;
        }
        public static void releaseRestraint(int id) { AnalysisModel.Analysis.Records.RemoveById(id, false); }
        /// <summary>
        /// Stores a rigid link in Constraints that ties the slaves string to the master node id.
        /// The slaves string is passed through as given and is not parsed here. Any exception
        /// returns null.
        /// </summary>
        public static ZenviNia.Structure.StructObj allocateRigidConstraint(int masterID, string slaves, ZenviNia.Structure.GSA.GSARIGIDLINKTYPE type, string name, ZenviNia.Structure.StructStage stage)
        {
            ValidateLicense();
            try
            {

                // A null stage is passed on as stage id 0, so an unstaged link needs no stage
                // object.
                RigidLink rc = new RigidLink(masterID, type, slaves, (stage == null ? 0 : stage.objectId));
                rc.Name = name;
                rc.objectId = AnalysisModel.Analysis.Constraints.NextIndex(1);
                AnalysisModel.Analysis.Constraints.Add(rc);
                return rc;
            }
            catch (Exception)
            { }
            return null;
        }
        public static void releaseRigidConstraint(int id) { AnalysisModel.Analysis.Constraints.RemoveById(id, false); }
        /// <summary>
        /// Creates a new slave node at the master node's point and a MarkerRecord in Markers. The
        /// record links slave.ID to master.ID with six bool flags (x, y, z, xx, yy, zz) and a stage
        /// id. This method runs its own access check instead of ValidateLicense and throws when the
        /// check is not Valid.
        /// </summary>
        public static ZenviNia.Structure.StructObj createJoint(ZenviNia.Structure.IStructNode master, ZenviNia.Structure.StructNodeAttributes atts, int loID, bool x, bool y, bool z, bool xx, bool yy, bool zz, int stageID, out ZenviNia.Structure.StructNode slave)
        {
            // slave is set to null first so the out value is defined on every path. If
            // allocateNode succeeds but building or adding the marker fails, the catch returns
            // null while slave still holds the new node.
            slave = null;
            string sMsg = "";
            if (CommandHelper.AccessChecker.CheckAccess(ref sMsg) != CommandHelper.ResultCode.Valid)
            {
                // ShowLicenseMessage only runs when DefaultsLoaded is set. The exception below is thrown
                // either way.
                if (DefaultsLoaded)
                    ShowLicenseMessage();
                // The message joins the text from the access check, a string from the encoded
                // table and the product name.
                throw new Exception(sMsg + EncodedStringTable.GetString(908) + ErrorMessages.ProductName);
            }
            try
            {
                Point3d origin = master.Point;
                // The slave copies the master's location only. It is a separate node made by
                // allocateNode with the caller's attributes and loID.
                slave = allocateNode(origin, atts, loID, -1.0, true);
                MarkerRecord sj = new MarkerRecord(slave.ID, x, y, z, xx, yy, zz, master.ID, stageID);
                sj.objectId = AnalysisModel.Analysis.Markers.NextIndex(1);
                AnalysisModel.Analysis.Markers.Add(sj);
                return sj;
            }
            catch (Exception)
            { }
            return null;
        }
        /// <summary>
        /// Releases a joint together with the slave node that createJoint made for it. The node is
        /// released before the marker is removed. When the indexer finds no marker, releaseNode is
        /// skipped, but RemoveById is still called with the id.
        /// </summary>
        public static void releaseJoint(int id)
        {
            MarkerRecord j = AnalysisModel.Analysis.Markers[id];
            if (j != null)
                releaseNode(j.slave);
            AnalysisModel.Analysis.Markers.RemoveById(id, false);
        }
        /// <summary>
        /// Stores a stage property and returns the objectId it ends up with. A positive objectId
        /// from the caller is kept unless an entry already exists under st.ID. Example: objectId 5
        /// with nothing found under st.ID stays 5; if an entry is found, a new id comes from
        /// NextIndex(1). A zero or negative objectId always gets a NextIndex(1) id.
        /// </summary>
        public static int allocateStageProp(ZenviNia.Structure.StructStageProp st)
        {
            ValidateLicense();
            int iRequired = st.objectId;
            if (iRequired > 0)
            {
                ZenviNia.Structure.StructStageProp existing = AnalysisModel.Analysis.StageProperties[st.ID];
                if (existing != null)
                    st.objectId = AnalysisModel.Analysis.StageProperties.NextIndex(1);
            }
            else
                st.objectId = AnalysisModel.Analysis.StageProperties.NextIndex(1);
            AnalysisModel.Analysis.StageProperties.Add(st);
            return st.objectId;
        }
        public static void releaseStageProp(int id) { AnalysisModel.Analysis.StageProperties.RemoveById(id, false); }
        /// <summary>
        /// Stores an assembly under an id from NextIndex. Math.Max(1, 1) is always 1. There is no
        /// try block, so a failure in the constructor or in Add reaches the caller.
        /// </summary>
        public static ZenviNia.Structure.GSA.GsaAssembly allocateAssembly(string name, ZenviNia.Structure.GSA.GsaAssemblyType type, string entity, int node1, int node2, int orient, string internalNodes, int pointCount)
        {
            ValidateLicense();
            int id = AnalysisModel.Analysis.Assemblies.NextIndex(Math.Max(1, 1));
            // A null or empty name becomes an encoded-table prefix followed by the id. For id 3
            // the name is that prefix followed by "3", so an unnamed assembly still gets a name
            // unique to its id.
            string sName = (string.IsNullOrEmpty(name) ? EncodedStringTable.GetString(1097) + id.ToString() : name);
            ZenviNia.Structure.GSA.GsaAssembly ass = new ZenviNia.Structure.GSA.GsaAssembly(id, sName, type, entity, node1, node2, orient, internalNodes, pointCount);
            AnalysisModel.Analysis.Assemblies.Add(ass);
            return ass;
        }
        public static void releaseAssembly(int id) { AnalysisModel.Analysis.Assemblies.RemoveById(id, false); }
    /// <summary>
    /// Stores an analysis task and returns its final objectId, using the same rule as
    /// allocateStageProp except that the lookup uses st.objectId itself. Example: objectId 2 with
    /// task 2 already present gets a NextIndex(1) id; if 2 is free it stays 2. Zero or negative
    /// always gets a new id.
    /// </summary>
    public static int allocateAnalysisTask(ZenviNia.Structure.StructLoads.StructTask st)
        {
            ValidateLicense();
            int id = st.objectId;
            if (id > 0)
            {
                ZenviNia.Structure.StructLoads.StructTask existing = AnalysisModel.Analysis.Tasks[st.objectId];
                if (existing != null)
                    st.objectId = AnalysisModel.Analysis.Tasks.NextIndex(1);
            }
            else
                st.objectId = AnalysisModel.Analysis.Tasks.NextIndex(1);
            AnalysisModel.Analysis.Tasks.Add(st);
            return st.objectId;
        }
        public static void releaseAnalysisTask(int id) { AnalysisModel.Analysis.Tasks.RemoveById(id, false); }
        /// <summary>
        /// Adds a face load that targets a 2D property. The target text is an encoded prefix plus
        /// p.objectId, and only lc.objectId of the load case is kept. The int axis goes through
        /// unchanged, so this overload can take values other than the -1 and 0 that the enum
        /// overload produces.
        /// </summary>
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoad2dFace(ZenviNia.Structure.Props.Struct2DProp p, ZenviNia.Structure.StructLoads.StructLoadCase lc, int axis, bool proj, ZenviNia.Structure.CARTAXIS dir, double val)
        {
            ValidateLicense();
            ZenviNia.Structure.StructLoads.StructLoad sl = new ZenviNia.Structure.StructLoads.StructLoad2DFace(EncodedStringTable.GetString(1114) + p.objectId.ToString(), lc.objectId, axis, proj, dir, val);
            sl.objectId = AnalysisModel.Analysis.Loads.NextIndex(1);
            AnalysisModel.Analysis.Loads.Add(sl);
            return sl;
        }
        /// <summary>
        /// Turns the enum axis into the int form: LOCAL becomes -1 and every other value becomes 0.
        /// It then forwards to the single-value property overload.
        /// </summary>
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoad2dFace(ZenviNia.Structure.Props.Struct2DProp p, ZenviNia.Structure.StructLoads.StructLoadCase lc, ZenviNia.Structure.StructLoads.AxisReference axis, bool proj, ZenviNia.Structure.CARTAXIS dir, double val) { return allocateLoad2dFace(p, lc, axis == ZenviNia.Structure.StructLoads.AxisReference.LOCAL ? -1 : 0, proj, dir, val); }

        /// <summary>
        /// Stores a response spectrum. NextIndex is given the caller's objectId, raised to at least
        /// 1, so an id of 0 or less is treated as 1. The returned id is whatever NextIndex gives
        /// back, which may differ from the one the caller supplied.
        /// </summary>
        public static int allocateResponseSpectra(ZenviNia.Structure.StructLoads.ResponseSpectra rs)
        {
            ValidateLicense();
            rs.objectId = AnalysisModel.Analysis.ResponseSpectra.NextIndex(Math.Max(rs.objectId, 1));
            // This tests Name and, when it is null or empty, sets objectName to an encoded prefix
            // plus the new id. Because the id is assigned on the line before, the default name
            // matches the stored id.
            if (string.IsNullOrEmpty(rs.Name))
                rs.objectName = EncodedStringTable.GetString(1191) + rs.objectId.ToString();
            AnalysisModel.Analysis.ResponseSpectra.Add(rs);
            return rs.objectId;
        }
        /// <summary>
        /// This is the only release method here that passes true as the second RemoveById argument.
        /// </summary>
        public static void releaseResponseSpectra(int id) { AnalysisModel.Analysis.ResponseSpectra.RemoveById(id, true); }
        /// <summary>
        /// Adds a four-value face load on one finite element, with the element's ID written as
        /// plain decimal text as the target.
        /// </summary>
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoad2dFace(ZenviNia.Structure.Elements.IStructFiniteElement area, ZenviNia.Structure.StructLoads.StructLoadCase lc, int axis, bool proj, ZenviNia.Structure.CARTAXIS dir, double val, double val2, double val3, double val4)
        {
            int id = area.ID;
            ZenviNia.Structure.StructLoads.StructLoad sl = new ZenviNia.Structure.StructLoads.StructLoad2DFace(id.ToString(), lc.objectId, axis, proj, dir, val, val2, val3, val4);
            sl.objectId = AnalysisModel.Analysis.Loads.NextIndex(1);
            AnalysisModel.Analysis.Loads.Add(sl);
            return sl;
        }
        /// <summary>
        /// LOCAL maps to -1 and any other axis maps to 0, then the call forwards to the element
        /// overload.
        /// </summary>
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoad2dFace(ZenviNia.Structure.Elements.IStructFiniteElement area, ZenviNia.Structure.StructLoads.StructLoadCase lc, ZenviNia.Structure.StructLoads.AxisReference axis, bool proj, ZenviNia.Structure.CARTAXIS dir, double val, double val2, double val3, double val4) { return allocateLoad2dFace(area, lc, axis == ZenviNia.Structure.StructLoads.AxisReference.LOCAL ? -1 : 0, proj, dir, val, val2, val3, val4); }
        /// <summary>
        /// Adds a four-value face load on a named list. The target text is the list name with the
        /// same encoded string placed before and after it.
        /// </summary>
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoad2dFace(ZenviNia.Structure.StructLists.StructList elems, ZenviNia.Structure.StructLoads.StructLoadCase lc, int axis, bool proj, ZenviNia.Structure.CARTAXIS dir, double val, double val2, double val3, double val4)
        {
            ZenviNia.Structure.StructLoads.StructLoad sl = new ZenviNia.Structure.StructLoads.StructLoad2DFace(EncodedStringTable.GetString(1268) + elems.Name + EncodedStringTable.GetString(1268), lc.objectId, axis, proj, dir, val, val2, val3, val4);
            sl.objectId = AnalysisModel.Analysis.Loads.NextIndex(1);
            AnalysisModel.Analysis.Loads.Add(sl);
            return sl;
        }
        /// <summary>
        /// LOCAL maps to -1 and any other axis maps to 0, then the call forwards to the list
        /// overload.
        /// </summary>
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoad2dFace(ZenviNia.Structure.StructLists.StructList elems, ZenviNia.Structure.StructLoads.StructLoadCase lc, ZenviNia.Structure.StructLoads.AxisReference axis, bool proj, ZenviNia.Structure.CARTAXIS dir, double val, double val2, double val3, double val4) { return allocateLoad2dFace(elems, lc, axis == ZenviNia.Structure.StructLoads.AxisReference.LOCAL ? -1 : 0, proj, dir, val, val2, val3, val4); }

        /// <summary>
        /// Adds a four-value face load on a 2D property. Its target prefix comes from a different
        /// table entry than the single-value property overload, which uses entry 1114.
        /// </summary>
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoad2dFace(ZenviNia.Structure.Props.Struct2DProp p, ZenviNia.Structure.StructLoads.StructLoadCase lc, int axis, bool proj, ZenviNia.Structure.CARTAXIS dir, double val, double val2, double val3, double val4)
        {
            ValidateLicense();
            ZenviNia.Structure.StructLoads.StructLoad sl = new ZenviNia.Structure.StructLoads.StructLoad2DFace(EncodedStringTable.GetString(2010) + p.objectId.ToString(), lc.objectId, axis, proj, dir, val, val2, val3, val4);
            sl.objectId = AnalysisModel.Analysis.Loads.NextIndex(1);
            AnalysisModel.Analysis.Loads.Add(sl);
            return sl;
        }
        /// <summary>
        /// LOCAL maps to -1 and any other axis maps to 0, then the call forwards to the four-value
        /// property overload.
        /// </summary>
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoad2dFace(ZenviNia.Structure.Props.Struct2DProp p, ZenviNia.Structure.StructLoads.StructLoadCase lc, ZenviNia.Structure.StructLoads.AxisReference axis, bool proj, ZenviNia.Structure.CARTAXIS dir, double val, double val2, double val3, double val4) { return allocateLoad2dFace(p, lc, axis == ZenviNia.Structure.StructLoads.AxisReference.LOCAL ? -1 : 0, proj, dir, val, val2, val3, val4); }
        /// <summary>
        /// Adds an area load on a grid surface, keeping only the surface, polyline and load case
        /// ids. A null polyline is stored as id 0. The axis stays an enum here and is not turned
        /// into an int.
        /// </summary>
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoadGridArea(ZenviNia.Structure.StructGridSurface gridSurface, ZenviNia.Structure.StructPolyLine polyline, ZenviNia.Structure.StructLoads.StructLoadCase lc, ZenviNia.Structure.StructLoads.AxisReference axis, bool proj, ZenviNia.Structure.CARTAXIS dir, double val)
        {
            ZenviNia.Structure.StructLoads.StructLoad sl = new ZenviNia.Structure.StructLoads.StructLoadGridArea(gridSurface.objectId, (polyline == null ? 0 : polyline.objectId), lc.objectId, axis, proj, dir, val);
            sl.objectId = AnalysisModel.Analysis.Loads.NextIndex(1);
            AnalysisModel.Analysis.Loads.Add(sl);
            return sl;
        }
        /// <summary>
        /// Adds a line load on a grid surface with separate start and end values. A null polyline
        /// is stored as polyline id 0.
        /// </summary>
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoadGridLine(ZenviNia.Structure.StructGridSurface gridSurface, ZenviNia.Structure.StructPolyLine polyline, ZenviNia.Structure.StructLoads.StructLoadCase lc, ZenviNia.Structure.StructLoads.AxisReference axis, bool proj, ZenviNia.Structure.CARTAXIS dir, double start, double end)
        {
            ZenviNia.Structure.StructLoads.StructLoad sl = new ZenviNia.Structure.StructLoads.StructLoadGridLine(gridSurface.objectId, (polyline == null ? 0 : polyline.objectId), lc.objectId, axis, proj, dir, start, end);
            sl.objectId = AnalysisModel.Analysis.Loads.NextIndex(1);
            AnalysisModel.Analysis.Loads.Add(sl);
            return sl;
        }
        /// <summary>
        /// Adds a point load at coordinates x and y on the grid surface. The coordinates are passed
        /// on as given and are not checked against the surface.
        /// </summary>
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoadGridPoint(ZenviNia.Structure.StructGridSurface gridSurface, double x, double y, ZenviNia.Structure.StructLoads.StructLoadCase lc, ZenviNia.Structure.StructLoads.AxisReference axis, bool proj, ZenviNia.Structure.CARTAXIS dir, double val)
        {
            ZenviNia.Structure.StructLoads.StructLoad sl = new ZenviNia.Structure.StructLoads.StructLoadGridPoint(gridSurface.objectId, x, y, lc.objectId, axis, proj, dir, val);
            sl.objectId = AnalysisModel.Analysis.Loads.NextIndex(1);
            AnalysisModel.Analysis.Loads.Add(sl);
            return sl;
        }
        /// <summary>
        /// Grid-plane form of the area load, kept with a non-error Obsolete attribute. It builds
        /// the same StructLoadGridArea but uses the plane's objectId where the newer overload uses
        /// the surface's.
        /// </summary>
        [Obsolete("Obsolete, use StructGridSurface", false)]
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoadGridArea(ZenviNia.Structure.StructGridPlane gridPlane, ZenviNia.Structure.StructPolyLine polyline, ZenviNia.Structure.StructLoads.StructLoadCase lc, ZenviNia.Structure.StructLoads.AxisReference axis, bool proj, ZenviNia.Structure.CARTAXIS dir, double val)
        {
            ZenviNia.Structure.StructLoads.StructLoad sl = new ZenviNia.Structure.StructLoads.StructLoadGridArea(gridPlane.objectId, (polyline == null ? 0 : polyline.objectId), lc.objectId, axis, proj, dir, val);
            sl.objectId = AnalysisModel.Analysis.Loads.NextIndex(1);
            AnalysisModel.Analysis.Loads.Add(sl);
            return sl;
        }
        /// <summary>
        /// Grid-plane form of the line load. It matches the surface overload except that it uses
        /// gridPlane.objectId.
        /// </summary>
        [Obsolete("Obsolete, use StructGridSurface", false)]
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoadGridLine(ZenviNia.Structure.StructGridPlane gridPlane, ZenviNia.Structure.StructPolyLine polyline, ZenviNia.Structure.StructLoads.StructLoadCase lc, ZenviNia.Structure.StructLoads.AxisReference axis, bool proj, ZenviNia.Structure.CARTAXIS dir, double start, double end)
        {
            ZenviNia.Structure.StructLoads.StructLoad sl = new ZenviNia.Structure.StructLoads.StructLoadGridLine(gridPlane.objectId, (polyline == null ? 0 : polyline.objectId), lc.objectId, axis, proj, dir, start, end);
            sl.objectId = AnalysisModel.Analysis.Loads.NextIndex(1);
            AnalysisModel.Analysis.Loads.Add(sl);
            return sl;
        }
        /// <summary>
        /// Grid-plane form of the point load. It matches the surface overload except that it uses
        /// gridPlane.objectId.
        /// </summary>
        [Obsolete("Obsolete, use StructGridSurface", false)]
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoadGridPoint(ZenviNia.Structure.StructGridPlane gridPlane, double x, double y, ZenviNia.Structure.StructLoads.StructLoadCase lc, ZenviNia.Structure.StructLoads.AxisReference axis, bool proj, ZenviNia.Structure.CARTAXIS dir, double val)
        {
            ZenviNia.Structure.StructLoads.StructLoad sl = new ZenviNia.Structure.StructLoads.StructLoadGridPoint(gridPlane.objectId, x, y, lc.objectId, axis, proj, dir, val);
            sl.objectId = AnalysisModel.Analysis.Loads.NextIndex(1);
            AnalysisModel.Analysis.Loads.Add(sl);
            return sl;
        }
        /// <summary>
        /// Adds a prescribed node displacement for a named node list, with the list name wrapped on
        /// both sides by the same encoded string. The id is taken from NextIndex before
        /// construction and set afterwards. No other call to Loads comes between the two, so the id
        /// is still the next one when Add runs.
        /// </summary>
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoadNodeDisplacement(ZenviNia.Structure.StructLists.StructList nodes, ZenviNia.Structure.StructLoads.StructLoadCase lc, int axis, ZenviNia.Structure.DIRECTION dir, double loadValue)
        {
            ValidateLicense();
            int id = AnalysisModel.Analysis.Loads.NextIndex(1);
            ZenviNia.Structure.StructLoads.StructLoadNodeDisp p = new ZenviNia.Structure.StructLoads.StructLoadNodeDisp(EncodedStringTable.GetString(2025) + nodes.Name + EncodedStringTable.GetString(2025), lc.objectId, axis, dir, loadValue);
            p.objectId = id;
            AnalysisModel.Analysis.Loads.Add(p);
            return p;
        }
        /// <summary>
        /// Single-node form, targeting the node's ID as decimal text. The load is built as
        /// StructLoadNodeDisp and returned through the base StructLoad type.
        /// </summary>
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoadNodeDisplacement(ZenviNia.Structure.IStructNode node, ZenviNia.Structure.StructLoads.StructLoadCase lc, int axis, ZenviNia.Structure.DIRECTION dir, double loadValue)
        {
            ValidateLicense();
            int id = AnalysisModel.Analysis.Loads.NextIndex(1);
            ZenviNia.Structure.StructLoads.StructLoad p = new ZenviNia.Structure.StructLoads.StructLoadNodeDisp(node.ID.ToString(), lc.objectId, axis, dir, loadValue);
            p.objectId = id;
            AnalysisModel.Analysis.Loads.Add(p);
            return p;
        }
        
        /// <summary>
        /// Adds a load built as StructLoadGravity2. Its target text is an encoded prefix plus the
        /// section's ID, and it carries one load value for the load case.
        /// </summary>
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoadBeamLackOfFit(ZenviNia.Structure.Props.StructPropSec sp, ZenviNia.Structure.StructLoads.StructLoadCase lc, double load)
        {
            ValidateLicense();
            ZenviNia.Structure.StructLoads.StructLoad sl = new StructLoadGravity2(EncodedStringTable.GetString(2615) + sp.ID.ToString(), lc.objectId, load);
            sl.objectId = AnalysisModel.Analysis.Loads.NextIndex(1);
            AnalysisModel.Analysis.Loads.Add(sl);
            return sl;
        }
        /// <summary>
        /// Adds a beam prestress load for every beam that uses the section. The target is an
        /// encoded prefix plus sp.ID, which is the ID property and not objectId.
        /// </summary>
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoadBeamPrestress(ZenviNia.Structure.Props.StructPropSec sp, ZenviNia.Structure.StructLoads.StructLoadCase lc, double load)
        {
            ValidateLicense();
            ZenviNia.Structure.StructLoads.StructLoad sl = new ZenviNia.Structure.StructLoads.StructLoadBeamPrestress(EncodedStringTable.GetString(2648) + sp.ID.ToString(), lc.objectId, load);
            sl.objectId = AnalysisModel.Analysis.Loads.NextIndex(1);
            AnalysisModel.Analysis.Loads.Add(sl);
            return sl;
        }
        /// <summary>
        /// Adds a beam temperature load on a named list. The lower and upper positions and
        /// temperatures are passed through unchecked, and type picks how the constructor reads
        /// them.
        /// </summary>
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoadBeamThermal(ZenviNia.Structure.StructLists.StructList elems, ZenviNia.Structure.StructLoads.StructLoadCase lc, ZenviNia.Structure.StructLoads.StructLoadBeamTemp.TYPE type, double posLower, double tempLower, double posUpper, double tempUpper)
        {
            ValidateLicense();
            ZenviNia.Structure.StructLoads.StructLoad sl = new ZenviNia.Structure.StructLoads.StructLoadBeamTemp(EncodedStringTable.GetString(3591) + elems.Name + EncodedStringTable.GetString(3591), lc.objectId, type, posLower, tempLower, posUpper, tempUpper);
            sl.objectId = AnalysisModel.Analysis.Loads.NextIndex(1);
            AnalysisModel.Analysis.Loads.Add(sl);
            return sl;
        }
        /// <summary>
        /// Adds a beam temperature load on one beam, targeting its ID as decimal text. The
        /// arguments are the same as in the list overload.
        /// </summary>
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoadBeamThermal(ZenviNia.Structure.Elements.IStructBeam beam, ZenviNia.Structure.StructLoads.StructLoadCase lc, ZenviNia.Structure.StructLoads.StructLoadBeamTemp.TYPE type, double posLower, double tempLower, double posUpper, double tempUpper)
        {
            ValidateLicense();
            int id = beam.ID;
            ZenviNia.Structure.StructLoads.StructLoad sl = new ZenviNia.Structure.StructLoads.StructLoadBeamTemp(id.ToString(), lc.objectId, type, posLower, tempLower, posUpper, tempUpper);
            sl.objectId = AnalysisModel.Analysis.Loads.NextIndex(1);
            AnalysisModel.Analysis.Loads.Add(sl);
            return sl;
        }
        /// <summary>
        /// Adds a temperature load on a named list of 2D elements, with the list name wrapped on
        /// both sides by an encoded string. The load and bottom values are passed through as given.
        /// </summary>
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoad2DThermal(ZenviNia.Structure.StructLists.StructList elems, ZenviNia.Structure.StructLoads.StructLoadCase lc, double load, double bottom)
        {
            ValidateLicense();
            ZenviNia.Structure.StructLoads.StructLoad sl = new ZenviNia.Structure.StructLoads.StructLoad2DTemp(EncodedStringTable.GetString(3636) + elems.Name + EncodedStringTable.GetString(3636), lc.objectId, load, bottom);
            sl.objectId = AnalysisModel.Analysis.Loads.NextIndex(1);
            AnalysisModel.Analysis.Loads.Add(sl);
            return sl;
        }
        /// <summary>
        /// Adds the same 2D temperature load on a single finite element, targeting its ID as
        /// decimal text.
        /// </summary>
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoad2DThermal(ZenviNia.Structure.Elements.IStructFiniteElement fe, ZenviNia.Structure.StructLoads.StructLoadCase lc, double load, double bottom)
        {
            ValidateLicense();
            int id = fe.ID;
            ZenviNia.Structure.StructLoads.StructLoad sl = new ZenviNia.Structure.StructLoads.StructLoad2DTemp(id.ToString(), lc.objectId, load, bottom);
            sl.objectId = AnalysisModel.Analysis.Loads.NextIndex(1);
            AnalysisModel.Analysis.Loads.Add(sl);
            return sl;
        }
        /// <summary>
        /// Adds a 2D prestress load in direction dir on a named list, stored as
        /// StructLoadDirection2D.
        /// </summary>
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoad2dPrestress(ZenviNia.Structure.StructLists.StructList elems, ZenviNia.Structure.StructLoads.StructLoadCase lc, ZenviNia.Structure.StructLoads.DIRECTION2d dir, double load)
        {
            ValidateLicense();
            ZenviNia.Structure.StructLoads.StructLoad sl = new StructLoadDirection2D(EncodedStringTable.GetString(3796) + elems.Name + EncodedStringTable.GetString(3796), lc.objectId, dir, load);
            sl.objectId = AnalysisModel.Analysis.Loads.NextIndex(1);
            AnalysisModel.Analysis.Loads.Add(sl);
            return sl;
        }
        /// <summary>
        /// Adds a 2D strain load on a named list. It matches the prestress method except that it
        /// builds StructLoadDirection2DOffset and uses its own encoded wrapper string.
        /// </summary>
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoad2dStrain(ZenviNia.Structure.StructLists.StructList elems, ZenviNia.Structure.StructLoads.StructLoadCase lc, ZenviNia.Structure.StructLoads.DIRECTION2d dir, double load)
        {
            ValidateLicense();
            ZenviNia.Structure.StructLoads.StructLoad sl = new StructLoadDirection2DOffset(EncodedStringTable.GetString(3818) + elems.Name + EncodedStringTable.GetString(3818), lc.objectId, dir, load);
            sl.objectId = AnalysisModel.Analysis.Loads.NextIndex(1);
            AnalysisModel.Analysis.Loads.Add(sl);
            return sl;
        }
    }
}
