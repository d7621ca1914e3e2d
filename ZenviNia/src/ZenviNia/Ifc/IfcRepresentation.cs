/*
 * Defines the representation contexts and the shape representations that tie geometry items to a
 * product. Each class writes its attributes as a STEP argument string in BuildStringSTEP and reads
 * them back in parse, which must consume the arguments in the same order. Links are kept two-way:
 * adding an item to a representation records the representation in the item's mRepresents, and
 * adding a representation to a product definition shape records the shape in
 * mOfProductRepresentation. A product definition shape gathers items of a chosen type by walking
 * its representations' items, edge endpoints and the faces of connected face sets.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
    /// <summary>IfcRepresentationContext: ContextIdentifier, ContextType.</summary>
    [Serializable]
    public abstract class IfcRepresentationContext : BaseClassIfc
    {
        /// <summary>
        /// Both strings start empty; parse overwrites them in declaration order, identifier first,
        /// and BuildStringSTEP writes them through S().
        /// </summary>
        internal string mContextIdentifier = "", mContextType = "";
        protected IfcRepresentationContext() : base() { }
        protected IfcRepresentationContext(DatabaseIfc db) : base(db) { }
        protected override string BuildStringSTEP(ReleaseVersion release) { return S(mContextIdentifier) + "," + S(mContextType); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            mContextIdentifier = pString(str, ref pos, len);
            mContextType = pString(str, ref pos, len);
        }
    }
    /// <summary>IfcGeometricRepresentationContext: CoordinateSpaceDimension, Precision, WorldCoordinateSystem, TrueNorth.</summary>
    [Serializable]
    public class IfcGeometricRepresentationContext : IfcRepresentationContext
    {
        /// <summary>
        /// Dimension defaults to 3 and Precision to NaN; the world coordinate system stays null for
        /// objects made by the internal constructor until parse fills it.
        /// </summary>
        internal int mCoordinateSpaceDimension = 3;
        internal double mPrecision = double.NaN;
        internal IfcAxis2Placement3D mWorldCoordinateSystem = null;
        internal IfcGeometricRepresentationContext() : base() { }
        public IfcGeometricRepresentationContext(DatabaseIfc db, string contextType, int dimension, double precision) : base(db)
        {
            mContextType = contextType;
            mCoordinateSpaceDimension = dimension;
            mPrecision = precision;
            // Each context built this way gets a new point at (0,0,0) in the same database as the
            // origin of its world coordinate system.
            mWorldCoordinateSystem = new IfcAxis2Placement3D(new IfcCartesianPoint(db, 0, 0, 0));
        }
        protected override string BuildStringSTEP(ReleaseVersion release)
        {
            // After the inherited identifier and type come dimension, precision and the world
            // coordinate system link, then a fixed $ for TrueNorth, which this class does not
            // store.
            return base.BuildStringSTEP(release) + "," + mCoordinateSpaceDimension + "," + D(mPrecision) + "," + L(mWorldCoordinateSystem) + ",$";
        }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            // Reads mirror the write order; the dimension is read as an integer, and the trailing
            // TrueNorth argument is skipped so pos ends past all six arguments.
            mCoordinateSpaceDimension = ParserSTEP.StripInt(str, ref pos, len);
            mPrecision = pDouble(str, ref pos, len);
            mWorldCoordinateSystem = pLink<IfcAxis2Placement3D>(str, ref pos, len, dictionary);
            pSkip(str, ref pos, len);
        }
    }
    /// <summary>
    /// IfcGeometricRepresentationSubContext: the inherited attributes after the context type are
    /// derived (*), then ParentContext, TargetScale, TargetView, UserDefinedTargetView.
    /// </summary>
    [Serializable]
    public class IfcGeometricRepresentationSubContext : IfcGeometricRepresentationContext
    {
        /// <summary>
        /// The member's name becomes the ContextIdentifier text, for example Body gives 'Body'.
        /// </summary>
        public enum SubContextIdentifier { Axis, Body, Box, FootPrint, Reference };
        internal IfcGeometricRepresentationContext mParentContext = null;
        internal IfcGeometricRepresentationSubContext() : base() { }
        /// <summary>
        /// Built with the parameterless base constructor and then appended to the parent's
        /// database; a null parent throws on the first line. The context type is copied from the
        /// parent, so a parent of type 'Model' gives a 'Model' sub-context.
        /// </summary>
        public IfcGeometricRepresentationSubContext(IfcGeometricRepresentationContext parent, SubContextIdentifier identifier) : base()
        {
            parent.Database.appendObject(this);
            mParentContext = parent;
            mContextIdentifier = identifier.ToString();
            mContextType = parent.mContextType;
        }
        protected override string BuildStringSTEP(ReleaseVersion release)
        {
            // The four inherited geometric attributes are derived in a sub-context and written as
            // *; after the parent link, TargetScale and UserDefinedTargetView are written as $ and
            // TargetView as .MODEL_VIEW., whatever was parsed.
            return S(mContextIdentifier) + "," + S(mContextType) + ",*,*,*,*," + L(mParentContext) + ",$,.MODEL_VIEW.,$";
        }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            mContextIdentifier = pString(str, ref pos, len);
            mContextType = pString(str, ref pos, len);
            // Skips the four derived (*) arguments so that pos lands on ParentContext.
            for (int i = 0; i < 4; i++)
                pSkip(str, ref pos, len);
            mParentContext = pLink<IfcGeometricRepresentationContext>(str, ref pos, len, dictionary);
            // TargetScale, TargetView and UserDefinedTargetView are read past and not kept;
            // BuildStringSTEP writes fixed values for them.
            pSkip(str, ref pos, len);
            pSkip(str, ref pos, len);
            pSkip(str, ref pos, len);
        }
    }
    /// <summary>IfcRepresentation: ContextOfItems, RepresentationIdentifier, RepresentationType, Items.</summary>
    [Serializable]
    public abstract class IfcRepresentation : BaseClassIfc
    {
        internal IfcRepresentationContext mContextOfItems = null;
        internal string mRepresentationIdentifier = "", mRepresentationType = "";
        internal SET<IfcRepresentationItem> mItems = new SET<IfcRepresentationItem>();
        /// <summary>
        /// Inverse side, filled by IfcProductDefinitionShape.addRepresentation rather than by this
        /// class.
        /// </summary>
        internal SET<IfcProductDefinitionShape> mOfProductRepresentation = new SET<IfcProductDefinitionShape>();
        public SET<IfcRepresentationItem> Items { get { return mItems; } }
        public IfcRepresentationContext ContextOfItems { get { return mContextOfItems; } }
        protected IfcRepresentation() : base() { }
        protected IfcRepresentation(DatabaseIfc db, IfcRepresentation r, DuplicateOptions options) : base(db, r)
        {
            // A non-null source context is replaced by the target database factory's geometric
            // context instead of being duplicated; a null source context stays null.
            mContextOfItems = r.mContextOfItems == null ? null : db.Factory.GeometricRepresentationContext();
            mRepresentationIdentifier = r.mRepresentationIdentifier;
            mRepresentationType = r.mRepresentationType;
            // Each item is duplicated into the target database with the same options and linked
            // back through addItem.
            foreach (IfcRepresentationItem item in r.mItems)
                addItem(db.Factory.Duplicate(item, options));
        }
        /// <summary>
        /// The item supplies the database, so a null item throws before any field is set.
        /// </summary>
        protected IfcRepresentation(IfcGeometricRepresentationContext context, IfcRepresentationItem item, string type) : base(item.Database)
        {
            mContextOfItems = context;
            // The identifier follows the sub-context: a Body sub-context gives 'Body', an Axis one
            // 'Axis'; a plain geometric context falls back to 'Body'.
            IfcGeometricRepresentationSubContext sub = context as IfcGeometricRepresentationSubContext;
            mRepresentationIdentifier = sub == null ? "Body" : sub.mContextIdentifier;
            mRepresentationType = type;
            addItem(item);
        }
        internal void addItem(IfcRepresentationItem item)
        {
            // A null item is ignored, so nothing is added on either side.
            if (item == null)
                return;
            mItems.AddUnique(item);
            // The item side is updated too, so the item can find this representation through
            // mRepresents.
            item.mRepresents.AddUnique(this);
        }
        /// <summary>
        /// Written in the order parse reads: context link, identifier, type, then the item list.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return L(mContextOfItems) + "," + S(mRepresentationIdentifier) + "," + S(mRepresentationType) + "," + LL(mItems); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            mContextOfItems = pLink<IfcRepresentationContext>(str, ref pos, len, dictionary);
            mRepresentationIdentifier = pString(str, ref pos, len);
            mRepresentationType = pString(str, ref pos, len);
            // Parsed items go through addItem so they get their back-links just as items added in
            // code do.
            foreach (IfcRepresentationItem item in pList<IfcRepresentationItem>(str, ref pos, len, dictionary))
                addItem(item);
        }
    }
    /// <summary>
    /// Common base for shape and topology representations; its constructors only forward to
    /// IfcRepresentation, and IfcProductDefinitionShape holds its representations as this type.
    /// </summary>
    [Serializable]
    public abstract class IfcShapeModel : IfcRepresentation
    {
        protected IfcShapeModel() : base() { }
        protected IfcShapeModel(DatabaseIfc db, IfcShapeModel r, DuplicateOptions options) : base(db, r, options) { }
        protected IfcShapeModel(IfcGeometricRepresentationContext context, IfcRepresentationItem item, string type) : base(context, item, type) { }
    }
    /// <summary>IfcShapeRepresentation: a geometric shape (Body).</summary>
    [Serializable]
    public class IfcShapeRepresentation : IfcShapeModel
    {
        internal IfcShapeRepresentation() : base() { }
        internal IfcShapeRepresentation(DatabaseIfc db, IfcShapeRepresentation r, DuplicateOptions options) : base(db, r, options) { }
        /// <summary>The item's Body representation; a triangulated face set is a Tessellation.</summary>
        public IfcShapeRepresentation(IfcGeometricRepresentationItem item) : base(item.Database.Factory.SubContext(IfcGeometricRepresentationSubContext.SubContextIdentifier.Body), item, item is IfcTriangulatedFaceSet ? "Tessellation" : "SurfaceModel") { }
        /// <summary>
        /// The caller chooses the context and type string; the identifier still comes from the
        /// context as in the base constructor.
        /// </summary>
        public IfcShapeRepresentation(IfcGeometricRepresentationContext context, IfcRepresentationItem item, string type) : base(context, item, type) { }
    }
    /// <summary>IfcTopologyRepresentation: vertices, edges and faces (analysis members).</summary>
    [Serializable]
    public class IfcTopologyRepresentation : IfcShapeModel
    {
        internal IfcTopologyRepresentation() : base() { }
        internal IfcTopologyRepresentation(DatabaseIfc db, IfcTopologyRepresentation r, DuplicateOptions options) : base(db, r, options) { }
        /// <summary>
        /// The representation type string comes from typeOf, so the item's class decides it.
        /// </summary>
        public IfcTopologyRepresentation(IfcGeometricRepresentationContext context, IfcTopologicalRepresentationItem item) : base(context, item, typeOf(item)) { }
        private static string typeOf(IfcTopologicalRepresentationItem item)
        {
            // Checks run in this order and the first match wins; any other topological item gives
            // 'Undefined'.
            if (item is IfcVertex)
                return "Vertex";
            if (item is IfcEdge)
                return "Edge";
            if (item is IfcFace)
                return "Face";
            return "Undefined";
        }
        internal static IfcTopologyRepresentation constructVertexPoint(IfcGeometricRepresentationContext context, IfcVertexPoint point)
        {
            // The type string is whatever typeOf returns for the point's class.
            return new IfcTopologyRepresentation(context, point);
        }
    }
    /// <summary>IfcProductDefinitionShape: Name, Description, Representations.</summary>
    [Serializable]
    public class IfcProductDefinitionShape : BaseClassIfc
    {
        internal string mName = "", mDescription = "";
        internal LIST<IfcShapeModel> mRepresentations = new LIST<IfcShapeModel>();
        /// <summary>
        /// Products using this shape; kept in step by the IfcProduct.Representation setter.
        /// </summary>
        internal SET<IfcProduct> mShapeOfProduct = new SET<IfcProduct>();
        public LIST<IfcShapeModel> Representations { get { return mRepresentations; } }
        public SET<IfcProduct> ShapeOfProduct { get { return mShapeOfProduct; } }
        internal IfcProductDefinitionShape() : base() { }
        internal IfcProductDefinitionShape(DatabaseIfc db, IfcProductDefinitionShape s, DuplicateOptions options) : base(db, s)
        {
            // Each representation is duplicated into the target database and linked back through
            // addRepresentation.
            foreach (IfcShapeModel r in s.mRepresentations)
                addRepresentation(db.Factory.Duplicate(r, options));
        }
        public IfcProductDefinitionShape(IfcShapeModel representation) : base(representation.Database) { addRepresentation(representation); }
        private void addRepresentation(IfcShapeModel representation)
        {
            // Appends to the ordered list and records this shape on the representation, keeping
            // both sides linked.
            mRepresentations.Add(representation);
            representation.mOfProductRepresentation.AddUnique(this);
        }
        /// <summary>
        /// Name, description, then the ordered representation list, the order parse reads them.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return S(mName) + "," + S(mDescription) + "," + LL(mRepresentations); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            mName = pString(str, ref pos, len);
            mDescription = pString(str, ref pos, len);
            foreach (IfcShapeModel r in pList<IfcShapeModel>(str, ref pos, len, dictionary))
                addRepresentation(r);
        }
        /// <summary>The items of type T in the representations, including the edges and vertices of faces.</summary>
        public List<T> Extract<T>() where T : IfcRepresentationItem
        {
            List<T> result = new List<T>();
            // Items of the representations are walked in list order, so the result keeps
            // first-seen order.
            foreach (IfcRepresentationItem item in mRepresentations.SelectMany(x => x.Items))
                collect(item, result);
            return result;
        }
        private static void collect<T>(IfcRepresentationItem item, List<T> result) where T : IfcRepresentationItem
        {
            // Guards against null items and absent edge ends reached through recursion.
            if (item == null)
                return;
            T t = item as T;
            // Contains keeps each match once even when reached twice, for example an end vertex
            // shared by two edge items is added a single time.
            if (t != null && !result.Contains(t))
                result.Add(t);
            // An edge is checked as itself and then descended into its start and end vertices; a
            // connected face set is descended into its faces, each collected as an item in turn.
            IfcEdge edge = item as IfcEdge;
            if (edge != null)
            {
                collect(edge.mEdgeStart, result);
                collect(edge.mEdgeEnd, result);
            }
            IfcConnectedFaceSet cfs = item as IfcConnectedFaceSet;
            if (cfs != null)
                foreach (IfcFace f in cfs.mCfsFaces)
                    collect(f, result);
        }
    }
}
