/*
 * Relationship entities link IFC objects and keep both ends in step. Each public constructor and
 * each parse stores the forward references, then records the relation in the matching inverse
 * collection or field of the objects involved, such as mIsDecomposedBy, mDecomposes or
 * mHasAssignments. The addRelated helpers do both steps for one related object and use AddUnique,
 * so adding the same object twice leaves one entry. Where a record lists the related objects
 * before the relating one, parse reads them into a local list and attaches them after the relating
 * attribute is read. BuildStringSTEP appends each class's fields after the base IfcRoot fields in
 * record order.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
    /// <summary>IfcRelationship: the relations set the inverse attributes of the objects they relate.</summary>
    [Serializable]
    public abstract class IfcRelationship : IfcRoot
    {
        protected IfcRelationship() : base() { }
        protected IfcRelationship(DatabaseIfc db) : base(db) { }
        protected IfcRelationship(DatabaseIfc db, IfcRelationship r) : base(db, r) { }
    }
    [Serializable]
    public abstract class IfcRelConnects : IfcRelationship
    {
        protected IfcRelConnects() : base() { }
        protected IfcRelConnects(DatabaseIfc db) : base(db) { }
        protected IfcRelConnects(DatabaseIfc db, IfcRelConnects r) : base(db, r) { }
    }
    /// <summary>IfcRelAggregates: RelatingObject, RelatedObjects.</summary>
    [Serializable]
    public class IfcRelAggregates : IfcRelationship
    {
        internal IfcObjectDefinition mRelatingObject = null;
        internal SET<IfcObjectDefinition> mRelatedObjects = new SET<IfcObjectDefinition>();
        public IfcObjectDefinition RelatingObject { get { return mRelatingObject; } }
        public SET<IfcObjectDefinition> RelatedObjects { get { return mRelatedObjects; } }
        internal IfcRelAggregates() : base() { }
        public IfcRelAggregates(IfcObjectDefinition relating, IfcObjectDefinition related) : base(relating.Database)
        {
            mRelatingObject = relating;
            // The relating side keeps a collection of relations, but each related object keeps the
            // single field mDecomposes. An object added to a second aggregation therefore points
            // back only to the last one.
            relating.mIsDecomposedBy.AddUnique(this);
            addRelated(related);
        }
        internal void addRelated(IfcObjectDefinition related)
        {
            // A null related object is skipped, so the constructor can create an aggregation with
            // no parts yet.
            if (related == null)
                return;
            mRelatedObjects.AddUnique(related);
            related.mDecomposes = this;
        }
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + L(mRelatingObject) + "," + LL(mRelatedObjects); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            // Mirrors the constructor. The back link is added only when the reference resolved,
            // then each parsed part goes through addRelated.
            mRelatingObject = pLink<IfcObjectDefinition>(str, ref pos, len, dictionary);
            if (mRelatingObject != null)
                mRelatingObject.mIsDecomposedBy.AddUnique(this);
            foreach (IfcObjectDefinition o in pList<IfcObjectDefinition>(str, ref pos, len, dictionary))
                addRelated(o);
        }
    }
    /// <summary>IfcRelDeclares: RelatingContext, RelatedDefinitions.</summary>
    [Serializable]
    public class IfcRelDeclares : IfcRelationship
    {
        internal IfcContext mRelatingContext = null;
        internal SET<IfcDefinitionSelect> mRelatedDefinitions = new SET<IfcDefinitionSelect>();
        public IfcContext RelatingContext { get { return mRelatingContext; } }
        public SET<IfcDefinitionSelect> RelatedDefinitions { get { return mRelatedDefinitions; } }
        internal IfcRelDeclares() : base() { }
        public IfcRelDeclares(IfcContext context, IfcDefinitionSelect definition) : base(context.Database)
        {
            mRelatingContext = context;
            // The context's mDeclares collects every declaration made in it.
            context.mDeclares.AddUnique(this);
            addRelated(definition);
        }
        internal void addRelated(IfcDefinitionSelect definition)
        {
            if (definition == null)
                return;
            mRelatedDefinitions.AddUnique(definition);
            // Only object definitions get a back link through mHasContext. Other
            // IfcDefinitionSelect members, such as property set definitions, are stored in the set
            // without one.
            IfcObjectDefinition o = definition as IfcObjectDefinition;
            if (o != null)
                o.mHasContext = this;
        }
        /// <summary>
        /// LL takes BaseClassIfc items, so the interface-typed set is filtered with OfType and only
        /// entries that derive from BaseClassIfc are written.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + L(mRelatingContext) + "," + LL(mRelatedDefinitions.OfType<BaseClassIfc>()); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            mRelatingContext = pLink<IfcContext>(str, ref pos, len, dictionary);
            if (mRelatingContext != null)
                mRelatingContext.mDeclares.AddUnique(this);
            foreach (IfcDefinitionSelect d in pList<IfcDefinitionSelect>(str, ref pos, len, dictionary))
                addRelated(d);
        }
    }
    /// <summary>IfcRelContainedInSpatialStructure: RelatedElements, RelatingStructure.</summary>
    [Serializable]
    public class IfcRelContainedInSpatialStructure : IfcRelConnects
    {
        /// <summary>
        /// In this record RelatedElements comes before RelatingStructure, the reverse of
        /// IfcRelAggregates.
        /// </summary>
        internal SET<IfcProduct> mRelatedElements = new SET<IfcProduct>();
        internal IfcSpatialElement mRelatingStructure = null;
        public SET<IfcProduct> RelatedElements { get { return mRelatedElements; } }
        public IfcSpatialElement RelatingStructure { get { return mRelatingStructure; } }
        internal IfcRelContainedInSpatialStructure() : base() { }
        /// <summary>
        /// Only the structure is linked here; elements are attached afterwards one at a time
        /// through addRelated.
        /// </summary>
        public IfcRelContainedInSpatialStructure(IfcSpatialElement structure) : base(structure.Database)
        {
            mRelatingStructure = structure;
            structure.mContainsElements.AddUnique(this);
        }
        internal void addRelated(IfcProduct product)
        {
            // There is no null guard, so product must be non-null: its mContainedInStructure, a
            // single reference, is set to this relation.
            mRelatedElements.AddUnique(product);
            product.mContainedInStructure = this;
        }
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + LL(mRelatedElements) + "," + L(mRelatingStructure); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            // The element list comes first in the record, so it is read into a local list and
            // attached only after the structure reference is read.
            List<IfcProduct> products = pList<IfcProduct>(str, ref pos, len, dictionary);
            mRelatingStructure = pLink<IfcSpatialElement>(str, ref pos, len, dictionary);
            if (mRelatingStructure != null)
                mRelatingStructure.mContainsElements.AddUnique(this);
            foreach (IfcProduct p in products)
                addRelated(p);
        }
    }
    /// <summary>IfcRelAssigns: RelatedObjects, RelatedObjectsType.</summary>
    [Serializable]
    public abstract class IfcRelAssigns : IfcRelationship
    {
        internal SET<IfcObjectDefinition> mRelatedObjects = new SET<IfcObjectDefinition>();
        public SET<IfcObjectDefinition> RelatedObjects { get { return mRelatedObjects; } }
        protected IfcRelAssigns() : base() { }
        protected IfcRelAssigns(DatabaseIfc db) : base(db) { }
        internal void addRelated(IfcObjectDefinition o)
        {
            if (o == null)
                return;
            mRelatedObjects.AddUnique(o);
            o.mHasAssignments.AddUnique(this);
        }
        /// <summary>
        /// RelatedObjectsType is always written as $, and parse skips that field to match.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + LL(mRelatedObjects) + ",$"; }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            // Each parsed object gains this relation in mHasAssignments; null entries are ignored
            // by addRelated.
            foreach (IfcObjectDefinition o in pList<IfcObjectDefinition>(str, ref pos, len, dictionary))
                addRelated(o);
            pSkip(str, ref pos, len);
        }
    }
    /// <summary>IfcRelAssignsToGroup: RelatingGroup.</summary>
    [Serializable]
    public class IfcRelAssignsToGroup : IfcRelAssigns
    {
        internal IfcGroup mRelatingGroup = null;
        public IfcGroup RelatingGroup { get { return mRelatingGroup; } }
        internal IfcRelAssignsToGroup() : base() { }
        public IfcRelAssignsToGroup(IfcGroup group, IfcObjectDefinition related) : base(group.Database)
        {
            mRelatingGroup = group;
            // The group lists the relation in mIsGroupedBy before the first member is added
            // through the base addRelated.
            group.mIsGroupedBy.AddUnique(this);
            addRelated(related);
        }
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + L(mRelatingGroup); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            // RelatingGroup follows the base fields in the record, so it is read after the related
            // objects and the skipped type field.
            mRelatingGroup = pLink<IfcGroup>(str, ref pos, len, dictionary);
            if (mRelatingGroup != null)
                mRelatingGroup.mIsGroupedBy.AddUnique(this);
        }
    }
    /// <summary>IfcRelAssignsToProduct: RelatingProduct (a physical element and its analysis members).</summary>
    [Serializable]
    public class IfcRelAssignsToProduct : IfcRelAssigns
    {
        internal IfcProduct mRelatingProduct = null;
        public IfcProduct RelatingProduct { get { return mRelatingProduct; } }
        internal IfcRelAssignsToProduct() : base() { }
        public IfcRelAssignsToProduct(IfcProduct product, IfcObjectDefinition related) : base(product.Database)
        {
            mRelatingProduct = product;
            // On the relating product the inverse collection is mReferencedBy; the related objects
            // get mHasAssignments through the base addRelated.
            product.mReferencedBy.AddUnique(this);
            addRelated(related);
        }
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + L(mRelatingProduct); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            mRelatingProduct = pLink<IfcProduct>(str, ref pos, len, dictionary);
            if (mRelatingProduct != null)
                mRelatingProduct.mReferencedBy.AddUnique(this);
        }
    }
    /// <summary>IfcRelServicesBuildings: RelatingSystem, RelatedBuildings.</summary>
    [Serializable]
    public class IfcRelServicesBuildings : IfcRelConnects
    {
        internal IfcSystem mRelatingSystem = null;
        internal SET<IfcSpatialElement> mRelatedBuildings = new SET<IfcSpatialElement>();
        public IfcSystem RelatingSystem { get { return mRelatingSystem; } }
        public SET<IfcSpatialElement> RelatedBuildings { get { return mRelatedBuildings; } }
        internal IfcRelServicesBuildings() : base() { }
        public IfcRelServicesBuildings(IfcSystem system, IfcSpatialElement building) : base(system.Database)
        {
            mRelatingSystem = system;
            system.mServicesBuildings.AddUnique(this);
            addRelated(building);
        }
        /// <summary>
        /// Private, so buildings join only through the constructor or parse. Each building records
        /// the system in mServicedBySystems.
        /// </summary>
        private void addRelated(IfcSpatialElement building)
        {
            if (building == null)
                return;
            mRelatedBuildings.AddUnique(building);
            building.mServicedBySystems.AddUnique(this);
        }
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + L(mRelatingSystem) + "," + LL(mRelatedBuildings); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            mRelatingSystem = pLink<IfcSystem>(str, ref pos, len, dictionary);
            if (mRelatingSystem != null)
                mRelatingSystem.mServicesBuildings.AddUnique(this);
            foreach (IfcSpatialElement s in pList<IfcSpatialElement>(str, ref pos, len, dictionary))
                addRelated(s);
        }
    }
    /// <summary>IfcRelAssociates: RelatedObjects.</summary>
    [Serializable]
    public abstract class IfcRelAssociates : IfcRelationship
    {
        internal SET<IfcObjectDefinition> mRelatedObjects = new SET<IfcObjectDefinition>();
        public SET<IfcObjectDefinition> RelatedObjects { get { return mRelatedObjects; } }
        protected IfcRelAssociates() : base() { }
        protected IfcRelAssociates(DatabaseIfc db) : base(db) { }
        internal void addRelated(IfcObjectDefinition o)
        {
            // There is no null guard here, so o must be non-null.
            mRelatedObjects.AddUnique(o);
            o.mHasAssociations.AddUnique(this);
        }
        internal void removeRelated(IfcObjectDefinition o)
        {
            // Undoes addRelated on both sides, so the object no longer lists this relation in
            // mHasAssociations.
            mRelatedObjects.Remove(o);
            o.mHasAssociations.Remove(this);
        }
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + LL(mRelatedObjects); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            foreach (IfcObjectDefinition o in pList<IfcObjectDefinition>(str, ref pos, len, dictionary))
                addRelated(o);
        }
    }
    /// <summary>IfcRelAssociatesMaterial: RelatingMaterial.</summary>
    [Serializable]
    public class IfcRelAssociatesMaterial : IfcRelAssociates
    {
        internal IfcMaterialSelect mRelatingMaterial = null;
        public IfcMaterialSelect RelatingMaterial { get { return mRelatingMaterial; } }
        internal IfcRelAssociatesMaterial() : base() { }
        /// <summary>
        /// The material must be a BaseClassIfc, or the cast gives null and reading Database throws.
        /// This constructor stores only the forward link; the mAssociates back links are set in
        /// parse.
        /// </summary>
        public IfcRelAssociatesMaterial(IfcMaterialSelect material) : base((material as BaseClassIfc).Database)
        {
            mRelatingMaterial = material;
        }
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + L(mRelatingMaterial as BaseClassIfc); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            mRelatingMaterial = pLink<IfcMaterialSelect>(str, ref pos, len, dictionary);
            // The material can be either a definition or a usage definition, and each kind has its
            // own single mAssociates field. When several associations name one material, the last
            // one parsed is the one it points to.
            IfcMaterialDefinition definition = mRelatingMaterial as IfcMaterialDefinition;
            if (definition != null)
                definition.mAssociates = this;
            IfcMaterialUsageDefinition usage = mRelatingMaterial as IfcMaterialUsageDefinition;
            if (usage != null)
                usage.mAssociates = this;
        }
    }
    /// <summary>IfcRelDefinesByProperties: RelatedObjects, RelatingPropertyDefinition.</summary>
    [Serializable]
    public class IfcRelDefinesByProperties : IfcRelationship
    {
        /// <summary>
        /// The related objects have no public getter here; they are reached through each object's
        /// mIsDefinedBy.
        /// </summary>
        internal SET<IfcObject> mRelatedObjects = new SET<IfcObject>();
        internal IfcPropertySetDefinition mRelatingPropertyDefinition = null;
        public IfcPropertySetDefinition RelatingPropertyDefinition { get { return mRelatingPropertyDefinition; } }
        internal IfcRelDefinesByProperties() : base() { }
        public IfcRelDefinesByProperties(IfcObject related, IfcPropertySetDefinition pset) : base(pset.Database)
        {
            // Only the objects get an inverse entry, through mIsDefinedBy; nothing is recorded on
            // the property set.
            mRelatingPropertyDefinition = pset;
            addRelated(related);
        }
        private void addRelated(IfcObject o)
        {
            mRelatedObjects.AddUnique(o);
            o.mIsDefinedBy.AddUnique(this);
        }
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + LL(mRelatedObjects) + "," + L(mRelatingPropertyDefinition); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            // Objects come before the property definition in the record, so they are buffered and
            // attached after that link is read.
            List<IfcObject> objects = pList<IfcObject>(str, ref pos, len, dictionary);
            mRelatingPropertyDefinition = pLink<IfcPropertySetDefinition>(str, ref pos, len, dictionary);
            foreach (IfcObject o in objects)
                addRelated(o);
        }
    }
    /// <summary>IfcRelDefinesByType: RelatedObjects, RelatingType.</summary>
    [Serializable]
    public class IfcRelDefinesByType : IfcRelationship
    {
        internal SET<IfcObject> mRelatedObjects = new SET<IfcObject>();
        internal IfcTypeObject mRelatingType = null;
        public IfcTypeObject RelatingType { get { return mRelatingType; } }
        internal IfcRelDefinesByType() : base() { }
        public IfcRelDefinesByType(IfcTypeObject type) : base(type.Database)
        {
            mRelatingType = type;
            // mTypes is a single reference, so a type keeps only the latest relation that names
            // it.
            type.mTypes = this;
        }
        internal void addRelated(IfcObject o)
        {
            mRelatedObjects.AddUnique(o);
            // Each object's mIsTypedBy points to this relation, replacing any earlier one.
            o.mIsTypedBy = this;
        }
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + LL(mRelatedObjects) + "," + L(mRelatingType); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            List<IfcObject> objects = pList<IfcObject>(str, ref pos, len, dictionary);
            mRelatingType = pLink<IfcTypeObject>(str, ref pos, len, dictionary);
            if (mRelatingType != null)
                mRelatingType.mTypes = this;
            foreach (IfcObject o in objects)
                addRelated(o);
        }
    }
    /// <summary>IfcRelConnectsStructuralElement: RelatingElement, RelatedStructuralMember (IFC2x3 link of a physical element to its analysis member).</summary>
    [Serializable]
    public class IfcRelConnectsStructuralElement : IfcRelConnects
    {
        internal IfcElement mRelatingElement = null;
        internal IfcStructuralMember mRelatedStructuralMember = null;
        public IfcElement RelatingElement { get { return mRelatingElement; } }
        public IfcStructuralMember RelatedStructuralMember { get { return mRelatedStructuralMember; } }
        internal IfcRelConnectsStructuralElement() : base() { }
        public IfcRelConnectsStructuralElement(IfcElement element, IfcStructuralMember member) : base(element.Database)
        {
            mRelatingElement = element;
            mRelatedStructuralMember = member;
            element.mHasStructuralMember.AddUnique(this);
            // The member's back link is set through the StructuralElementRelation property, while
            // the element collects relations in mHasStructuralMember.
            member.StructuralElementRelation = this;
        }
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + L(mRelatingElement) + "," + L(mRelatedStructuralMember); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            mRelatingElement = pLink<IfcElement>(str, ref pos, len, dictionary);
            mRelatedStructuralMember = pLink<IfcStructuralMember>(str, ref pos, len, dictionary);
            // Each back link is set only when its own reference resolved, so one missing end does
            // not stop the other from being linked.
            if (mRelatingElement != null)
                mRelatingElement.mHasStructuralMember.AddUnique(this);
            if (mRelatedStructuralMember != null)
                mRelatedStructuralMember.StructuralElementRelation = this;
        }
    }
    /// <summary>Entities a context can declare (object and property definitions).</summary>
    public interface IfcDefinitionSelect { }
}
