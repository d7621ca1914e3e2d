/*
 * Creates and removes entries in the shared AnalysisModel.Analysis collections: section
 * properties, spring properties, materials, 2D properties, steel beam designs and loads.
 * Allocators either keep an id the caller already set or take one from the target collection's
 * NextIndex, then Add the object and return it or its id. Release methods pass an id to the
 * collection's RemoveById. Node, settlement and displacement loads are split by component: each
 * nonzero component of the input vector becomes its own load, and a fresh id is fetched after
 * every Add. Loads aimed at a StructList refer to it by its Name between two copies of a table
 * string, while single nodes and elements are referred to by their numeric ID as text.
 */
using System.Collections.Generic;
using System.Drawing;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;
using Rhino;
using Rhino.Geometry;

namespace ZenviNia
{
    public partial class pelnoVan
    {
        /// <summary>
        /// For each id, either removes the last section property or appends a placeholder,
        /// depending on whether the id equals the current list size.
        /// </summary>
        public static void releaseSectionProperty(List<int> ids)
        {
            // The order of ids matters, because each pass can change the list size that the next
            // pass compares against.
            for (int index = 0; index < ids.Count; ++index)
            {
                int id = ids[index];

                // Count is read again on every iteration, so a removal or addition in one pass
                // moves the target for the next. With count 5 and ids [5, 4], the first pass
                // removes index 4, making count 4, and the second pass then removes index 3. With
                // ids [4, 5], neither matches in turn: each pass appends a dummy instead.
                int count = AnalysisModel.Analysis.SectionProperties.Count;

                // Only an id equal to the current count is removed, and it sits at index id - 1
                // because ids here are one-based against a zero-based list.
                if (id == count)
                {
                    AnalysisModel.Analysis.SectionProperties.RemoveAt(id - 1);
                }
                else
                {
                    // Any other id is not removed. A placeholder carrying that id is appended
                    // instead, which also increases the count by one.
                    var dummy = new GSASectionProperty(id);
                    dummy.isDummy = true;

                    AnalysisModel.Analysis.SectionProperties.Add(dummy);
                }
            }
        }

        /// <summary>
        /// Builds a spring property from a full stiffness matrix. The id comes from the Springs
        /// list's NextIndex, called with loid.
        /// </summary>
        public static StructObj allocateSpringProp(int loid, string name, Color col, int axis, StructSpringMatrix matrix, double damping)
        {
            ValidateLicense();

            int id = AnalysisModel.Analysis.Springs.NextIndex(loid);

            // A null or empty name is replaced by a table string followed by the new id, so an
            // unnamed spring with id 7 gets that prefix plus "7".
            var spring = new StructPropSpring(id, string.IsNullOrEmpty(name) ? EncodedStringTable.GetString(11735) + id.ToString() : name, col, axis, matrix, damping);

            AnalysisModel.Analysis.Springs.Add(spring);

            return spring;
        }

        /// <summary>
        /// Builds a LOCKUP spring from its positive and negative lockup values and a stiffness.
        /// Naming and id follow the matrix overload, with a different table prefix.
        /// </summary>
        public static StructObj allocateSpringProp(int loid, string name, Color col, int axis, double posLockUP, double negLockUp, double stiffness, double damping)
        {
            ValidateLicense();

            int id = AnalysisModel.Analysis.Springs.NextIndex(loid);

            var spring = new StructPropSpring(id, string.IsNullOrEmpty(name) ? EncodedStringTable.GetString(4547) + id.ToString() : name, col, axis, StructPropSpring.TYPE.LOCKUP, posLockUP, negLockUp, stiffness, damping);

            AnalysisModel.Analysis.Springs.Add(spring);

            return spring;
        }

        /// <summary>
        /// Maps the axial kind onto a spring TYPE before building the spring, using the same id and
        /// naming steps as the other overloads.
        /// </summary>
        public static StructObj allocateSpringProp(int loid, string name, Color col, int axis, StructPropSpring.AXIALTYPE type, double stiffness, double damping)
        {
            ValidateLicense();

            int id = AnalysisModel.Analysis.Springs.NextIndex(loid);

            StructPropSpring.TYPE springType;

            // AXIAL and COMPRESSION map to their matching TYPE. Every other AXIALTYPE value falls
            // through to TENSION.
            if (type == StructPropSpring.AXIALTYPE.AXIAL)
            {
                springType = StructPropSpring.TYPE.AXIAL;
            }
            else if (type != StructPropSpring.AXIALTYPE.COMPRESSION)
            {
                springType = StructPropSpring.TYPE.TENSION;
            }
            else
            {
                springType = StructPropSpring.TYPE.COMPRESSION;
            }

            var spring = new StructPropSpring(id, string.IsNullOrEmpty(name) ? EncodedStringTable.GetString(5198) + id.ToString() : name, col, axis, springType, stiffness, damping);

            AnalysisModel.Analysis.Springs.Add(spring);

            return spring;
        }

        /// <summary>
        /// Builds a spring from three components plus the translational flag. The constructor
        /// receives them interleaved with zeros as 0, x, 0, y, 0, z.
        /// </summary>
        public static StructObj allocateSpringProp(int loid, string name, Color col, int axis, bool translational, double x, double y, double z, double damping)
        {
            ValidateLicense();

            int id = AnalysisModel.Analysis.Springs.NextIndex(loid);

            var spring = new StructPropSpring(id, string.IsNullOrEmpty(name) ? EncodedStringTable.GetString(6081) + id.ToString() : name, col, axis, translational, 0, x, 0, y, 0, z, damping);

            AnalysisModel.Analysis.Springs.Add(spring);

            return spring;
        }

        /// <summary>
        /// Builds a GENERAL spring from three translational and three rotational values. Each value
        /// is passed with a zero after it (x, 0, y, 0 ... zz, 0), which is the reverse of the zero
        /// placement in the translational overload.
        /// </summary>
        public static StructObj allocateSpringPropGeneral(int loid, string name, Color col, int axis, double x, double y, double z, double xx, double yy, double zz, double damping)
        {
            ValidateLicense();

            int id = AnalysisModel.Analysis.Springs.NextIndex(loid);

            var spring = new StructPropSpring(id, string.IsNullOrEmpty(name) ? EncodedStringTable.GetString(6991) + id.ToString() : name, col, axis, StructPropSpring.TYPE.GENERAL, x, 0, y, 0, z, 0, xx, 0, yy, 0, zz, 0, damping);

            AnalysisModel.Analysis.Springs.Add(spring);

            return spring;
        }

        /// <summary>
        /// Registers a spring the caller already built, replacing its objectId with the result of
        /// NextIndex.
        /// </summary>
        public static StructObj allocateSpringProp(StructPropSpring spring)
        {
            ValidateLicense();

            // Math.Max clamps a zero or negative objectId up to 1 before it is passed to
            // NextIndex, so an unset id of 0 is sent as 1.
            spring.objectId = AnalysisModel.Analysis.Springs.NextIndex(System.Math.Max(1, spring.objectId));

            AnalysisModel.Analysis.Springs.Add(spring);

            return spring;
        }

        public static void releaseSpringProperty(int id)
        {
            AnalysisModel.Analysis.Springs.RemoveById(id, false);
        }

        /// <summary>
        /// Adds a material and returns the id it was stored under. A caller-set nonzero objectId is
        /// kept as it is.
        /// </summary>
        public static int allocateMaterial(StructMaterial sm, bool isReference = false)
        {
            ValidateLicense();

            // Only an unset id of 0 is filled from NextIndex(1). Any other value, including a
            // negative one, is passed to Add unchanged.
            if (sm.objectId == 0)
            {
                sm.objectId = AnalysisModel.Analysis.Materials.NextIndex(1);
            }

            AnalysisModel.Analysis.Materials.Add(sm);

            // The EXTERNAL status is applied after Add, so the material is already in the
            // collection when its status changes.
            if (isReference)
            {
                sm.Status = StructObj.STATUS.EXTERNAL;
            }

            return sm.objectId;
        }

        public static void releaseMaterial(int id)
        {
            AnalysisModel.Analysis.Materials.RemoveById(id, false);
        }

        /// <summary>
        /// Unlike the single-argument overload, this one always overwrites the prop's objectId with
        /// the result of NextIndex(loID), even if it was set before.
        /// </summary>
        public static int allocate2dProp(Struct2DProp p, int loID)
        {
            ValidateLicense();

            int id = AnalysisModel.Analysis.Properties2D.NextIndex(loID);

            p.objectId = id;

            AnalysisModel.Analysis.Properties2D.Add(p);

            return id;
        }

        /// <summary>
        /// Keeps a caller-set nonzero objectId and only assigns a new id when it is 0. Nothing is
        /// returned, so callers read the id from p afterwards.
        /// </summary>
        public static void allocate2dProp(Struct2DProp p)
        {
            ValidateLicense();

            if (p.objectId == 0)
            {
                p.objectId = AnalysisModel.Analysis.Properties2D.NextIndex(1);
            }

            AnalysisModel.Analysis.Properties2D.Add(p);
        }

        /// <summary>
        /// Creates an empty 2D property known only by name and marks it EXTERNAL before adding it.
        /// This order differs from allocateMaterial, which sets the status after Add.
        /// </summary>
        public static Struct2DProp allocate2dPropByRef(string name)
        {
            ValidateLicense();

            var prop = new Struct2DProp(AnalysisModel.Analysis.Properties2D.NextIndex(1), name);

            prop.Status = StructObj.STATUS.EXTERNAL;

            AnalysisModel.Analysis.Properties2D.Add(prop);

            return prop;
        }

        public static void release2dProp(int id)
        {
            AnalysisModel.Analysis.Properties2D.RemoveById(id, false);
        }

        /// <summary>
        /// Creates a steel beam design whose id comes from NextIndex(loid), adds it, and returns
        /// the design object.
        /// </summary>
        public static SteelBeamDesign allocateSteelDesign(int loid, string name, string grade, double areaRatio, double plasticElastic, SteelBeamDesign.Exposure exposure)
        {
            ValidateLicense();

            var design = new SteelBeamDesign(AnalysisModel.Analysis.SteelBeamDesigns.NextIndex(loid), name, grade, areaRatio, plasticElastic, exposure);

            AnalysisModel.Analysis.SteelBeamDesigns.Add(design);

            return design;
        }

        public static void releaseSteelDesign(int id)
        {
            AnalysisModel.Analysis.SteelBeamDesigns.RemoveById(id, false);
        }

        /// <summary>
        /// Creates a single gravity load over the given element string. It reads the load case
        /// through lc.ID, while the other load allocators use lc.objectId, and it does not call
        /// ValidateLicense.
        /// </summary>
        public static StructLoad allocateLoadGravity(string elems, StructLoadCase lc, Rhino.Geometry.Vector3d grav)
        {
            StructLoad load = new StructLoadGravity(elems, lc.ID, grav);

            load.objectId = AnalysisModel.Analysis.Loads.NextIndex(1);

            AnalysisModel.Analysis.Loads.Add(load);

            return load;
        }

        /// <summary>
        /// Splits a force vector and a moment vector into one node load per nonzero component, all
        /// tagged with the caller's name. It returns every load created, or an empty list if every
        /// component is zero or both vectors are invalid.
        /// </summary>
        public static List<StructLoad> allocateLoadNode(IStructNode node, StructLoadCase lc, Rhino.Geometry.Vector3d dir, Rhino.Geometry.Vector3d moment, string name = "")
        {
            ValidateLicense();

            var loads = new List<StructLoad>();

            // Taken once before any load is made; each branch below uses this id and then fetches
            // the next one.
            int loadId = AnalysisModel.Analysis.Loads.NextIndex(1);

            // An invalid vector skips all three of its components, but the moment vector is still
            // checked on its own.
            if (dir.IsValid)
            {
                // The comparison is exact, so even a component of 1e-12 produces a load. For
                // example, dir (5, 0, -2) with a zero moment yields two loads, X = 5 and Z = -2.
                if (dir.X != 0)
                {
                    var loadX = new StructLoadNode(node.ID.ToString(), lc.objectId, 0, DIRECTION.X, dir.X);

                    loadX.objectName = name;
                    loadX.objectId = loadId;

                    AnalysisModel.Analysis.Loads.Add(loadX);
                    // The next id is requested only after Add, so NextIndex is called with the id
                    // just used, after that load is already in the collection.
                    loadId = AnalysisModel.Analysis.Loads.NextIndex(loadId);

                    loads.Add(loadX);
                }

                if (dir.Y != 0)
                {
                    var loadY = new StructLoadNode(node.ID.ToString(), lc.objectId, 0, DIRECTION.Y, dir.Y);

                    loadY.objectName = name;
                    loadY.objectId = loadId;

                    AnalysisModel.Analysis.Loads.Add(loadY);
                    loadId = AnalysisModel.Analysis.Loads.NextIndex(loadId);

                    loads.Add(loadY);
                }

                if (dir.Z != 0)
                {
                    var loadZ = new StructLoadNode(node.ID.ToString(), lc.objectId, 0, DIRECTION.Z, dir.Z);

                    loadZ.objectName = name;
                    loadZ.objectId = loadId;

                    AnalysisModel.Analysis.Loads.Add(loadZ);
                    loadId = AnalysisModel.Analysis.Loads.NextIndex(loadId);

                    loads.Add(loadZ);
                }
            }

            // Moment components become XX, YY and ZZ loads, built and numbered the same way as the
            // force components above.
            if (moment.IsValid)
            {
                if (moment.X != 0)
                {
                    var loadXX = new StructLoadNode(node.ID.ToString(), lc.objectId, 0, DIRECTION.XX, moment.X);
                    loadXX.objectName = name;
                    loadXX.objectId = loadId;

                    AnalysisModel.Analysis.Loads.Add(loadXX);
                    loadId = AnalysisModel.Analysis.Loads.NextIndex(loadId);

                    loads.Add(loadXX);
                }

                if (moment.Y != 0)
                {
                    var loadYY = new StructLoadNode(node.ID.ToString(), lc.objectId, 0, DIRECTION.YY, moment.Y);
                    loadYY.objectName = name;
                    loadYY.objectId = loadId;

                    AnalysisModel.Analysis.Loads.Add(loadYY);
                    loadId = AnalysisModel.Analysis.Loads.NextIndex(loadId);

                    loads.Add(loadYY);
                }

                if (moment.Z != 0)
                {
                    var loadZZ = new StructLoadNode(node.ID.ToString(), lc.objectId, 0, DIRECTION.ZZ, moment.Z);

                    loadZZ.objectName = name;
                    loadZZ.objectId = loadId;

                    AnalysisModel.Analysis.Loads.Add(loadZZ);
                    loadId = AnalysisModel.Analysis.Loads.NextIndex(loadId);

                    loads.Add(loadZZ);
                }
            }

            return loads;
        }

        /// <summary>
        /// The list version of allocateLoadNode. It ignores components whose size is within an
        /// absolute tolerance and does not set objectName on the loads it creates.
        /// </summary>
        public static List<StructLoad> allocateLoadNode(StructList nodes, StructLoadCase lc, Rhino.Geometry.Vector3d dir, Rhino.Geometry.Vector3d moment, string name = "")
        {
            ValidateLicense();

            var loads = new List<StructLoad>();

            int loadId = AnalysisModel.Analysis.Loads.NextIndex(1);

            // Absolute tolerance: a component of 5e-7 is treated as zero and creates no load,
            // while 2e-6 creates one.
            double tolerance = 1e-6;

            if (dir.IsValid)
            {
                if (System.Math.Abs(dir.X) > tolerance)
                {
                    // The target string is the list name with the same table string on both sides;
                    // every load in this method builds it the same way.
                    var loadX = new StructLoadNode(EncodedStringTable.GetString(7017) + nodes.Name + EncodedStringTable.GetString(7017), lc.objectId, 0, DIRECTION.X, dir.X);

                    loadX.objectId = loadId;

                    AnalysisModel.Analysis.Loads.Add(loadX);
                    loadId = AnalysisModel.Analysis.Loads.NextIndex(loadId);

                    loads.Add(loadX);
                }

                if (System.Math.Abs(dir.Y) > tolerance)
                {
                    var loadY = new StructLoadNode(EncodedStringTable.GetString(7017) + nodes.Name + EncodedStringTable.GetString(7017), lc.objectId, 0, DIRECTION.Y, dir.Y);

                    loadY.objectId = loadId;

                    AnalysisModel.Analysis.Loads.Add(loadY);
                    loadId = AnalysisModel.Analysis.Loads.NextIndex(loadId);

                    loads.Add(loadY);
                }

                if (System.Math.Abs(dir.Z) > tolerance)
                {
                    var loadZ = new StructLoadNode(EncodedStringTable.GetString(7017) + nodes.Name + EncodedStringTable.GetString(7017), lc.objectId, 0, DIRECTION.Z, dir.Z);

                    loadZ.objectId = loadId;

                    AnalysisModel.Analysis.Loads.Add(loadZ);
                    loadId = AnalysisModel.Analysis.Loads.NextIndex(loadId);

                    loads.Add(loadZ);
                }
            }

            if (moment.IsValid)
            {
                if (System.Math.Abs(moment.X) > tolerance)
                {
                    var loadXX = new StructLoadNode(EncodedStringTable.GetString(7017) + nodes.Name + EncodedStringTable.GetString(7017), lc.objectId, 0, DIRECTION.XX, moment.X);

                    loadXX.objectId = loadId;

                    AnalysisModel.Analysis.Loads.Add(loadXX);
                    loadId = AnalysisModel.Analysis.Loads.NextIndex(loadId);

                    loads.Add(loadXX);
                }

                if (System.Math.Abs(moment.Y) > tolerance)
                {
                    var loadYY = new StructLoadNode(EncodedStringTable.GetString(7017) + nodes.Name + EncodedStringTable.GetString(7017), lc.objectId, 0, DIRECTION.YY, moment.Y);

                    loadYY.objectId = loadId;

                    AnalysisModel.Analysis.Loads.Add(loadYY);
                    loadId = AnalysisModel.Analysis.Loads.NextIndex(loadId);

                    loads.Add(loadYY);
                }

                if (System.Math.Abs(moment.Z) > tolerance)
                {
                    var loadZZ = new StructLoadNode(EncodedStringTable.GetString(7017) + nodes.Name + EncodedStringTable.GetString(7017), lc.objectId, 0, DIRECTION.ZZ, moment.Z);

                    loadZZ.objectId = loadId;

                    AnalysisModel.Analysis.Loads.Add(loadZZ);
                    loadId = AnalysisModel.Analysis.Loads.NextIndex(loadId);

                    loads.Add(loadZZ);
                }
            }

            return loads;
        }

        /// <summary>
        /// Converts the axis reference to the integer code used by the int overload. LOCAL becomes
        /// -1 and every other value becomes 0.
        /// </summary>
        public static StructLoad allocateLoad2dFace(IStructFiniteElement area, StructLoadCase lc, AxisReference axis, bool proj, CARTAXIS dir, double val)
        {
            int axis0 = axis == AxisReference.LOCAL ? -1 : 0;

            return allocateLoad2dFace(area, lc, axis0, proj, dir, val);
        }

        /// <summary>
        /// Same conversion as the element overload, forwarding to the StructList version instead.
        /// </summary>
        public static StructLoad allocateLoad2dFace(StructList elems, StructLoadCase lc, AxisReference axis, bool proj, CARTAXIS dir, double val)
        {
            int axis0 = axis == AxisReference.LOCAL ? -1 : 0;

            return allocateLoad2dFace(elems, lc, axis0, proj, dir, val);
        }

        /// <summary>
        /// Creates one face load on a single element, identified by its ID as text. Like the other
        /// face-load overloads, it does not call ValidateLicense.
        /// </summary>
        public static StructLoad allocateLoad2dFace(IStructFiniteElement area, StructLoadCase lc, int axis, bool proj, CARTAXIS dir, double val)
        {
            int elementId = area.ID;

            StructLoad load = new StructLoad2DFace(elementId.ToString(), lc.objectId, axis, proj, dir, val);

            load.objectId = AnalysisModel.Analysis.Loads.NextIndex(1);

            AnalysisModel.Analysis.Loads.Add(load);

            return load;
        }

        /// <summary>
        /// Creates one face load on an element list, with the list name between two copies of a
        /// table string as the target.
        /// </summary>
        public static StructLoad allocateLoad2dFace(StructList elems, StructLoadCase lc, int axis, bool proj, CARTAXIS dir, double val)
        {
            StructLoad load = new StructLoad2DFace(EncodedStringTable.GetString(7526) + elems.Name + EncodedStringTable.GetString(7526), lc.objectId, axis, proj, dir, val);

            load.objectId = AnalysisModel.Analysis.Loads.NextIndex(1);

            AnalysisModel.Analysis.Loads.Add(load);

            return load;
        }

        /// <summary>
        /// Creates one settlement load per nonzero component of dir on a node list. There is no
        /// IsValid check here, and the comparisons with zero are exact.
        /// </summary>
        public static List<StructLoad> allocateLoadSettlements(StructList nodes, StructLoadCase lc, Rhino.Geometry.Vector3d dir)
        {
            ValidateLicense();

            var loads = new List<StructLoad>();

            // Ids follow the same pattern as allocateLoadNode: one from NextIndex(1) first, then a
            // fresh one after each Add.
            int loadId = AnalysisModel.Analysis.Loads.NextIndex(1);

            if (dir.X != 0)
            {
                var loadX = new StructLoadSettlement(EncodedStringTable.GetString(7542) + nodes.Name + EncodedStringTable.GetString(7542), lc.objectId, DIRECTION.X, dir.X);

                loadX.objectId = loadId;

                AnalysisModel.Analysis.Loads.Add(loadX);
                loadId = AnalysisModel.Analysis.Loads.NextIndex(loadId);

                loads.Add(loadX);
            }

            if (dir.Y != 0)
            {
                var loadY = new StructLoadSettlement(EncodedStringTable.GetString(7542) + nodes.Name + EncodedStringTable.GetString(7542), lc.objectId, DIRECTION.Y, dir.Y);

                loadY.objectId = loadId;

                AnalysisModel.Analysis.Loads.Add(loadY);
                loadId = AnalysisModel.Analysis.Loads.NextIndex(loadId);

                loads.Add(loadY);
            }

            if (dir.Z != 0)
            {
                var loadZ = new StructLoadSettlement(EncodedStringTable.GetString(7542) + nodes.Name + EncodedStringTable.GetString(7542), lc.objectId, DIRECTION.Z, dir.Z);

                loadZ.objectId = loadId;

                AnalysisModel.Analysis.Loads.Add(loadZ);
                loadId = AnalysisModel.Analysis.Loads.NextIndex(loadId);

                loads.Add(loadZ);
            }

            return loads;
        }

        /// <summary>
        /// The single-node version of the settlement split. It targets node.ID as text rather than
        /// a list name.
        /// </summary>
        public static List<StructLoad> allocateLoadSettlements(StructNode node, StructLoadCase lc, Rhino.Geometry.Vector3d dir)
        {
            ValidateLicense();

            var loads = new List<StructLoad>();

            int loadId = AnalysisModel.Analysis.Loads.NextIndex(1);

            if (dir.X != 0)
            {
                var loadX = new StructLoadSettlement(node.ID.ToString(), lc.objectId, DIRECTION.X, dir.X);

                loadX.objectId = loadId;

                AnalysisModel.Analysis.Loads.Add(loadX);
                loadId = AnalysisModel.Analysis.Loads.NextIndex(loadId);

                loads.Add(loadX);
            }

            if (dir.Y != 0)
            {
                var loadY = new StructLoadSettlement(node.ID.ToString(), lc.objectId, DIRECTION.Y, dir.Y);

                loadY.objectId = loadId;

                AnalysisModel.Analysis.Loads.Add(loadY);
                loadId = AnalysisModel.Analysis.Loads.NextIndex(loadId);

                loads.Add(loadY);
            }

            if (dir.Z != 0)
            {
                var loadZ = new StructLoadSettlement(node.ID.ToString(), lc.objectId, DIRECTION.Z, dir.Z);

                loadZ.objectId = loadId;

                AnalysisModel.Analysis.Loads.Add(loadZ);
                loadId = AnalysisModel.Analysis.Loads.NextIndex(loadId);

                loads.Add(loadZ);
            }

            return loads;
        }

        /// <summary>
        /// Creates one prescribed-displacement load per component of dir whose size is above 1e-8,
        /// targeting the node list by name.
        /// </summary>
        public static List<StructLoad> allocateLoadNodeDisplacement(StructList nodes, StructLoadCase lc, Rhino.Geometry.Vector3d dir)
        {
            ValidateLicense();

            var loads = new List<StructLoad>();

            int loadId = AnalysisModel.Analysis.Loads.NextIndex(1);

            // This tolerance is 1e-8, tighter than the 1e-6 used for node forces. A displacement
            // of 5e-7 therefore still creates a load here.
            double tolerance = 1e-8;

            if (System.Math.Abs(dir.X) > tolerance)
            {
                var loadX = new StructLoadNodeDisp(EncodedStringTable.GetString(7555) + nodes.Name + EncodedStringTable.GetString(7555), lc.objectId, 0, DIRECTION.X, dir.X);

                loadX.objectId = loadId;

                AnalysisModel.Analysis.Loads.Add(loadX);
                loadId = AnalysisModel.Analysis.Loads.NextIndex(loadId);

                loads.Add(loadX);
            }

            if (System.Math.Abs(dir.Y) > tolerance)
            {
                var loadY = new StructLoadNodeDisp(EncodedStringTable.GetString(7555) + nodes.Name + EncodedStringTable.GetString(7555), lc.objectId, 0, DIRECTION.Y, dir.Y);

                loadY.objectId = loadId;

                AnalysisModel.Analysis.Loads.Add(loadY);
                loadId = AnalysisModel.Analysis.Loads.NextIndex(loadId);

                loads.Add(loadY);
            }

            if (System.Math.Abs(dir.Z) > tolerance)
            {
                var loadZ = new StructLoadNodeDisp(EncodedStringTable.GetString(7555) + nodes.Name + EncodedStringTable.GetString(7555), lc.objectId, 0, DIRECTION.Z, dir.Z);

                loadZ.objectId = loadId;

                // Z is the last branch, so loadId is not advanced after this Add.
                AnalysisModel.Analysis.Loads.Add(loadZ);

                loads.Add(loadZ);
            }

            return loads;
        }

        /// <summary>
        /// The single-node version of the displacement split, using exact comparisons with zero and
        /// node.ID as the target.
        /// </summary>
        public static List<StructLoad> allocateLoadNodeDisplacement(IStructNode node, StructLoadCase lc, Rhino.Geometry.Vector3d dir)
        {
            ValidateLicense();

            var loads = new List<StructLoad>();

            int loadId = AnalysisModel.Analysis.Loads.NextIndex(1);

            if (dir.X != 0)
            {
                var loadX = new StructLoadNodeDisp(node.ID.ToString(), lc.objectId, 0, DIRECTION.X, dir.X);

                loadX.objectId = loadId;

                AnalysisModel.Analysis.Loads.Add(loadX);
                loadId = AnalysisModel.Analysis.Loads.NextIndex(loadId);

                loads.Add(loadX);
            }

            if (dir.Y != 0)
            {
                var loadY = new StructLoadNodeDisp(node.ID.ToString(), lc.objectId, 0, DIRECTION.Y, dir.Y);

                loadY.objectId = loadId;

                AnalysisModel.Analysis.Loads.Add(loadY);
                loadId = AnalysisModel.Analysis.Loads.NextIndex(loadId);

                loads.Add(loadY);
            }

            if (dir.Z != 0)
            {
                var loadZ = new StructLoadNodeDisp(node.ID.ToString(), lc.objectId, 0, DIRECTION.Z, dir.Z);

                loadZ.objectId = loadId;

                AnalysisModel.Analysis.Loads.Add(loadZ);

                loads.Add(loadZ);
            }

            return loads;
        }

        /// <summary>
        /// Creates one uniform beam load on an element list. The AxisReference is passed through as
        /// given rather than converted to an integer, and the caller's name is applied to the load.
        /// </summary>
        public static StructLoad allocateLoadBeamUDL(StructList elem, StructLoadCase lc, AxisReference axis, DIRECTION dir, double load, bool projected, string name = "")
        {
            ValidateLicense();

            int loadId = AnalysisModel.Analysis.Loads.NextIndex(1);

            var beamLoad = new StructLoadBeamUDL(EncodedStringTable.GetString(7639) + elem.Name + EncodedStringTable.GetString(7639), lc.objectId, axis, projected, dir, load);

            beamLoad.objectName = name;

            beamLoad.objectId = loadId;

            AnalysisModel.Analysis.Loads.Add(beamLoad);

            return beamLoad;
        }
    }
}
