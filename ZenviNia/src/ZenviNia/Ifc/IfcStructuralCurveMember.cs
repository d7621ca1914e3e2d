/*
 * Models a structural analysis member that runs between two point connections, with a predefined
 * type and an optional local axis direction. The constructors build an edge curve between the two
 * connection vertices and wrap it in an axis topology representation. They then create the start
 * relationship before the end relationship, and some overloads record every new entity's step id
 * in a caller's list. The IO region reads and writes the type and axis in JSON, STEP and XML.
 * TryCreateGsaElement turns a member with exactly two point connections into a GSA element and
 * adds it to the analysis model. Along the way it picks the element type, id, property, end nodes,
 * orientation, offsets and releases.
 */
using Newtonsoft.Json.Linq;
using Rhino.Geometry;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;

using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure.Props;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcStructuralCurveMember : IfcStructuralMember
	{
		internal IfcStructuralCurveMemberTypeEnum mPredefinedType;
		/// <summary>
		/// The setter checks the value with validPredefinedType against the database release, or
		/// against IFC4X3 when there is no database. ReadJson, parse and parseXml write
		/// mPredefinedType directly and so skip this check.
		/// </summary>
		public IfcStructuralCurveMemberTypeEnum PredefinedType { get { return mPredefinedType; } set { mPredefinedType = validPredefinedType(value, Database == null ? ReleaseVersion.IFC4X3 : Database.Release); } }
		internal IfcDirection axis;
		public IfcDirection Axis { get { return axis; } set { axis = value; } }
		#region Inverse Relationships

		/// <summary>
		/// Set by the constructors to the edge that also forms the axis representation; none of the
		/// IO methods here read or write it.
		/// </summary>
		private IfcEdgeCurve mEdgeCurve; internal IfcEdgeCurve EdgeCurve { get { return mEdgeCurve; } set { mEdgeCurve = value; } }
		#endregion

		public IfcStructuralCurveMember() : base()
		{

		}
		/// <summary>
		/// Passes a null material to the base, so a member made this way starts without a material
		/// assignment.
		/// </summary>
		protected IfcStructuralCurveMember(IfcStructuralAnalysisModel model, int id) : base(model, null, id)
		{

		}
		/// <summary>
		/// Goes through the PredefinedType setter, so the copied type is checked against the target
		/// database's release; the axis is duplicated into the target database.
		/// </summary>
		internal IfcStructuralCurveMember(DatabaseIfc db, IfcStructuralCurveMember s, DuplicateOptions options) : base(db, s, options)
		{
			PredefinedType = s.PredefinedType;
			Axis = db.Factory.Duplicate<IfcDirection>(s.Axis);
		}
		public IfcStructuralCurveMember(IfcStructuralAnalysisModel sm, IfcStructuralPointConnection A, IfcStructuralPointConnection B, IfcMaterialProfileSetUsage mp, IfcDirection dir, int id) : this(sm, A, null, B, null, mp, dir, id)
		{
		}
		/// <summary>
		/// Builds a straight polyline edge between the two connection vertices and gives the member
		/// no material. A vertex geometry that is not a Cartesian point reaches the polyline as
		/// null.
		/// </summary>
		public IfcStructuralCurveMember(IfcStructuralAnalysisModel sm, IfcStructuralPointConnection A, IfcStructuralPointConnection B, IfcDirection dir, int id) : this(sm, new IfcEdgeCurve(A.Vertex, B.Vertex, new IfcPolyline(A.Vertex.VertexGeometry as IfcCartesianPoint, B.Vertex.VertexGeometry as IfcCartesianPoint), true), A, null, B, null, null, dir, id)
		{

		}
		public IfcStructuralCurveMember(IfcStructuralAnalysisModel sm, IfcStructuralPointConnection A, ExtremityAttributes start, IfcStructuralPointConnection B, ExtremityAttributes end, IfcMaterialProfileSetUsage mp, IfcDirection dir, int id) : this(sm, new IfcEdgeCurve(A.Vertex, B.Vertex, new IfcPolyline(A.Vertex.VertexGeometry as IfcCartesianPoint, B.Vertex.VertexGeometry as IfcCartesianPoint), true), A, start, B, end, mp, dir, id)
		{
		}
		/// <summary>
		/// Sets the placement, the edge and the axis representation first. It then creates the
		/// relationships with A as the start (true) and B as the end (false), and sets Axis last.
		/// </summary>
		public IfcStructuralCurveMember(IfcStructuralAnalysisModel sm, IfcEdgeCurve e, IfcStructuralPointConnection A, ExtremityAttributes start, IfcStructuralPointConnection B, ExtremityAttributes end, IfcMaterialProfileSetUsage mp, IfcDirection dir, int id) : base(sm, mp, id)
		{
			ObjectPlacement = sm.SharedPlacement;
			EdgeCurve = e;
			Representation = new IfcProductDefinitionShape(new IfcTopologyRepresentation(sm.Database.Factory.SubContext(IfcGeometricRepresentationSubContext.SubContextIdentifier.Axis), e));
			IfcRelConnectsStructuralMember.Create(this, A, true, start);
			IfcRelConnectsStructuralMember.Create(this, B, false, end);
			Axis = dir;
		}
		#region IO
		/// <summary>
		/// An unparsable type string leaves mPredefinedType at the enum's zero value. Axis is read
		/// only when the token is a JSON object.
		/// </summary>
		internal override void ReadJson(JObject obj)
		{
			base.ReadJson(obj);
			JToken t = obj[nameof(PredefinedType)];
			if (t != null)
				Enum.TryParse<IfcStructuralCurveMemberTypeEnum>(t.GetValue<string>(), true, out mPredefinedType);
			JObject o = obj[nameof(Axis)] as JObject;
			if (o != null)
				Axis = Database.ParseJsonObject<IfcDirection>(o);
		}
		/// <summary>
		/// NOTDEFINED and a null axis are omitted, and ReadJson then leaves the defaults in place
		/// for them.
		/// </summary>
		protected override void setJSON(JObject obj, BaseClassIfc host, SetJsonOptions options)
		{
			base.setJSON(obj, host, options);
			if (mPredefinedType != IfcStructuralCurveMemberTypeEnum.NOTDEFINED)
				obj[nameof(PredefinedType)] = mPredefinedType.ToString();
			if (Axis != null)
				obj[nameof(Axis)] = Axis.getJson(this, options);
		}
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			// Field order is PredefinedType, then Axis, and parse reads them back in that
			// order. Releases before IFC4 always get "$" for Axis, and so does a member with no
			// axis.
			return base.BuildStringSTEP(release) + ",." + mPredefinedType.ToString() + "." + (release < ReleaseVersion.IFC4 || axis == null ? ",$" : ",#" + axis.StepId);
		}
		/// <summary>
		/// Fields are read in the same order BuildStringSTEP writes them, after the base fields.
		/// </summary>
		internal override void parse(string page, ref int pos, ReleaseVersion release, int step, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.parse(page, ref pos, release, step, dictionary);
			// The dots of the enumeration are stripped before a case-insensitive parse. If the
			// parse fails, Enum.TryParse stores the enum's zero value in mPredefinedType.
			Enum.TryParse<IfcStructuralCurveMemberTypeEnum>(STEP.ParserSTEP.StripField(page, ref pos, step).Replace(".", ""), true, out mPredefinedType);
			// IFC2x3 rows are read without an Axis field, so pos is not advanced past one for that
			// release.
			if (release != ReleaseVersion.IFC2x3)
				axis = dictionary[STEP.ParserSTEP.StripLink(page, ref pos, step)] as IfcDirection;
		}
		/// <summary>
		/// The attribute is looked up under the upper-case name "PREDEFINEDTYPE". WriteXml stores
		/// the value in lower case, and the case-insensitive parse reads it back. The child element
		/// must be named exactly "Axis"; if there are several, the last one wins.
		/// </summary>
		internal override void parseXml(XmlElement e)
		{
			base.parseXml(e);
			if (e.HasAttribute(nameof(PredefinedType).ToUpper()))
				Enum.TryParse<IfcStructuralCurveMemberTypeEnum>(e.Attributes[nameof(PredefinedType).ToUpper()].Value, true, out mPredefinedType);
			foreach (XmlNode n in e.ChildNodes)
				if (string.Compare(n.Name, nameof(Axis)) == 0)
					Axis = Database.ParseXml<IfcDirection>(n as XmlElement);
		}

		internal override void WriteXml(XmlElement e, BaseClassIfc host, Dictionary<string, XmlElement> dictionary)
		{
			base.WriteXml(e, host, dictionary);
			if (mPredefinedType != IfcStructuralCurveMemberTypeEnum.NOTDEFINED)
				e.SetAttribute(nameof(PredefinedType).ToUpper(), mPredefinedType.ToString().ToLower());
			if (Axis != null)
				e.AppendChild(Axis.GetXml(e.OwnerDocument, nameof(Axis), this, dictionary));
		}
		#endregion
		/// <summary>
		/// Returns false, and changes nothing, unless exactly two connection relations point at
		/// point connections. On success it advances the ref id and overwrites this member's ID
		/// with the element id. It may also add a spring property to the model. The GSA nodes for
		/// both connection IDs must already exist, because positions are looked up by those IDs.
		/// </summary>
		internal bool TryCreateGsaElement(StructureAnalysisModel model, ref int id, IfcStructuralAnalysisModel ifcModel)
		{
			double tol = Database.Tolerance;
			List<IfcRelConnectsStructuralMember> rcs = (from x in ConnectionRelations where x.RelatedStructuralConnection is IfcStructuralPointConnection select x).ToList();
			if (rcs.Count == 2) {
				GSAElement elem = new GSAElement();
				// First pass at the element type; the block before AddElement can override TIE,
				// STRUT and BAR later.
				if (mPredefinedType == IfcStructuralCurveMemberTypeEnum.COMPRESSION_MEMBER)
					elem.mElemType = ELEMTYPE.STRUT;
				else if (mPredefinedType == IfcStructuralCurveMemberTypeEnum.TENSION_MEMBER || mPredefinedType == IfcStructuralCurveMemberTypeEnum.CABLE)
					elem.mElemType = ELEMTYPE.TIE;
				else if (string.Compare(mObjectType, "SPRING", true) == 0)
					elem.mElemType = ELEMTYPE.SPRING;
				elem.analysisModel = model;
				elem.Guid = Guid;
				// id always moves to the next free index. A positive numeric Name whose slot is
				// empty takes precedence, then a numeric Description, so id and elemId can differ.
				// Example: Name "12" with slot 12 empty gives element 12, while id still takes the
				// next free index.
				int elemId = id = model.Analysis.Elements.NextIndex(id);
				int parsed;
				if (int.TryParse(Name, out parsed) && parsed > 0 && model.Analysis.Elements[parsed] == null)
					elemId = parsed;
				else if (int.TryParse(Description, out parsed) && parsed > 0 && model.Analysis.Elements[parsed] == null)
					elemId = parsed;
				elem.ID = ID = elemId;
				// A member with no name gets "El" plus its id, for example "El7".
				elem.Name = string.IsNullOrEmpty(Name) ? "El" + ID.ToString() : Name;
				// Falls back to the material of the related physical element when the member has
				// none of its own.
				IfcMaterialSelect matSelect = MaterialSelect;
				if (matSelect == null && StructuralElementRelation != null)
					matSelect = StructuralElementRelation.RelatingElement?.MaterialSelect();
				StructPropSec prop = detectProp(matSelect, model);
				if (prop != null)
					elem.Property = prop.ID;
				else if (elem.mElemType == ELEMTYPE.SPRING) {
					// Each value listed below stays 0 when its property is missing or its value is
					// not a measure. The spring name comes from the string form of the
					// "PSet_Spring_Common" property's value.
					IfcPropertySet pset = FindPropertySet("Ifc Precast Shear Spring", true) as IfcPropertySet;
					if (pset != null) {
						string name = "";
						IfcPropertySingleValue psv = pset.FindProperty("PSet_Spring_Common") as IfcPropertySingleValue;
						if (psv != null)
							name = (psv.NominalValue as IValue).ValueString;
						double value1 = 0, value2 = 0, value3 = 0, value4 = 0, value5 = 0, value6 = 0;
						psv = pset.FindProperty("StiffnessCoefficientX") as IfcPropertySingleValue;
						if (psv != null) {
							IfcMeasureValue measure = psv.NominalValue as IfcMeasureValue;
							if (measure != null)
								value1 = measure.Measure;
						}
						psv = pset.FindProperty("RotationDampingX") as IfcPropertySingleValue;
						if (psv != null) {
							IfcMeasureValue measure = psv.NominalValue as IfcMeasureValue;
							if (measure != null)
								value2 = measure.Measure;
						}
						psv = pset.FindProperty("RotationDampingY") as IfcPropertySingleValue;
						if (psv != null) {
							IfcMeasureValue measure = psv.NominalValue as IfcMeasureValue;
							if (measure != null)
								value3 = measure.Measure;
						}
						psv = pset.FindProperty("StiffnessCoefficientZ") as IfcPropertySingleValue;
						if (psv != null) {
							IfcMeasureValue measure = psv.NominalValue as IfcMeasureValue;
							if (measure != null)
								value4 = measure.Measure;
						}
						psv = pset.FindProperty("StiffnessCoefficientY") as IfcPropertySingleValue;
						if (psv != null) {
							IfcMeasureValue measure = psv.NominalValue as IfcMeasureValue;
							if (measure != null)
								value5 = measure.Measure;
						}
						psv = pset.FindProperty("DampingY") as IfcPropertySingleValue;
						if (psv != null) {
							IfcMeasureValue measure = psv.NominalValue as IfcMeasureValue;
							if (measure != null)
								value6 = measure.Measure;
						}
						// The spring takes the next free id of the spring store. The six values go
						// into alternating slots, with zeros between them.
						StructPropSpring spring = new StructPropSpring(model.Analysis.Springs.NextIndex(1), name, Color.Empty, 0, StructPropSpring.TYPE.GENERAL, value1, 0, value2, 0, value3, 0, value4, 0, value5, 0, value6, 0, 0);
						model.Analysis.Springs.Add(spring);
						elem.Property = spring.ID;
					}
				}
				// Slot 0 holds the start node and slot 1 the end node.
				elem.NodeIndices = new int[2];
				// An axis curve is taken only when the representation holds exactly one edge. That
				// curve later drives the end offsets.
				List<IfcEdge> edges = Representation.Extract<IfcEdge>();
				Transform transform = ifcModel.ProductTransform(this);
				if (edges.Count == 1) {
					Curve curve = edges[0].GetCurve(tol);
					if (curve != null) {
						Point3d start = curve.PointAtStart;
						List<IfcVertexPoint> startVertices = rcs[0].RelatedStructuralConnection.Representation.Extract<IfcVertexPoint>();
						List<IfcVertexPoint> endVertices = rcs[1].RelatedStructuralConnection.Representation.Extract<IfcVertexPoint>();
						// Swaps the relations when the curve start lies nearer the second
						// relation's vertex, so rcs[0] is always the curve's start end. Example:
						// curve start (0,0,0), rcs[0] vertex at (5,0,0) and rcs[1] vertex at
						// (0,0,0) give 5 > 0, so the two swap.
						if (startVertices.Count == 1 && endVertices.Count == 1 && start.DistanceTo(startVertices[0].VertexGeometry.Location) > start.DistanceTo(endVertices[0].VertexGeometry.Location))
							rcs = new List<IfcRelConnectsStructuralMember>() { rcs[1], rcs[0] };
						// The curve is moved by the product transform and scaled to SI units, so
						// it matches the node positions it is compared with below.
						curve.Transform(transform);
						curve.Scale(Database.ScaleSI);
						elem.mAxisCurve = curve;
					}
				}
				// Node indices are the connection IDs, so this relies on the connections carrying
				// the IDs of their GSA nodes.
				elem.NodeIndices[0] = rcs[0].RelatedStructuralConnection.ID;
				// Only the start condition is known here, so the end gets a default release until
				// the end condition is checked below.
				if (rcs[0].AppliedCondition is IfcBoundaryNodeCondition bnc)
					elem.mReleases = new StructElementRelease[2] { bnc.ElementRelease(), new StructElementRelease() };
				elem.NodeIndices[1] = rcs[1].RelatedStructuralConnection.ID;
				// This runs after both end node ids are set. The point passed to SetOrientation is node A
				// moved by the cross product of the plane X axis and Axis.
				if (Axis != null) {
					Plane plane = elem.OrientationPlane();
					Vector3d normal = Vector3d.CrossProduct(plane.XAxis, Axis.Vector3d);
					elem.SetOrientation(model.Analysis.GsaNodes[elem.NodeA].Position + normal, 0);
				}
				// Fills the end slot. With no start condition, the pair is created with a default
				// start release.
				if (rcs[1].AppliedCondition is IfcBoundaryNodeCondition) {
					IfcBoundaryNodeCondition bnc2 = rcs[1].AppliedCondition as IfcBoundaryNodeCondition;
					if (elem.mReleases != null)
						elem.mReleases[1] = bnc2.ElementRelease();
					else
						elem.mReleases = new StructElementRelease[2] { new StructElementRelease(), bnc2.ElementRelease() };
				}
				if (elem.mAxisCurve != null) {
					Point3d startNode = model.Analysis.GsaNodes[elem.NodeIndices[0]].Position, endNode = model.Analysis.GsaNodes[elem.NodeIndices[1]].Position;
					// Offsets are recorded only when either end lies farther than tol from its
					// node. Each offset is the curve end minus the node. Example: curve start
					// (0,0,0.2) and node (0,0,0) give mOffsets[0] = (0,0,0.2). The curve is cleared
					// afterwards.
					if (elem.mAxisCurve.PointAtStart.DistanceTo(startNode) > tol || elem.mAxisCurve.PointAtEnd.DistanceTo(endNode) > tol)
						elem.mOffsets = new Vector3d[2] { elem.mAxisCurve.PointAtStart - startNode, elem.mAxisCurve.PointAtEnd - endNode };
					// The curve serves only to work out offsets and is not kept on the element.
					elem.mAxisCurve = null;
				}
				else {
					// With no axis curve, offsets come from eccentricity relationships given in
					// the element's orientation plane. PointAt maps local (x, y, z) to origin +
					// x·X + y·Y + z·Z, and subtracting the origin leaves a global vector. Example:
					// local (0,0,100) with ScaleSI 0.001 becomes an offset of 0.1 along the
					// plane's Z axis.
					Plane plane = elem.OrientationPlane();
					if (rcs[0] is IfcRelConnectsWithEccentricity startRel) {
						// A start relation with eccentricity creates the zero pair even when its
						// constraint is not a point eccentricity. An end relation creates the pair
						// only when it has one.
						elem.mOffsets = new Vector3d[2] { Vector3d.Zero, Vector3d.Zero };
						if (startRel.ConnectionConstraint is IfcConnectionPointEccentricity startEccentricity) {
							if (startEccentricity.PointOnRelatingElement is IfcPointOrVertexPoint startPoint) {
								Point3d location = startPoint.Location * Database.ScaleSI;
								Point3d point = plane.PointAt(location.X, location.Y, location.Z);
								elem.mOffsets[0] = point - plane.Origin;
							}
							else {
								Vector3d offset = startEccentricity.EccentricityVector;
								// An invalid eccentricity vector leaves this end's offset at zero.
								if (offset.IsValid) {
									offset = startEccentricity.EccentricityVector * Database.ScaleSI;
									Point3d point = plane.PointAt(offset.X, offset.Y, offset.Z);
									elem.mOffsets[0] = point - plane.Origin;
								}
							}
						}
					}
					if (rcs[1] is IfcRelConnectsWithEccentricity endRel) {
						if (endRel.ConnectionConstraint is IfcConnectionPointEccentricity endEccentricity) {
							if (elem.mOffsets == null)
								elem.mOffsets = new Vector3d[2] { Vector3d.Zero, Vector3d.Zero };
							if (endEccentricity.PointOnRelatingElement is IfcPointOrVertexPoint endPoint) {
								Point3d location = endPoint.Location * Database.ScaleSI;
								Point3d point = plane.PointAt(location.X, location.Y, location.Z);
								elem.mOffsets[1] = point - plane.Origin;
							}
							else {
								Vector3d offset = endEccentricity.EccentricityVector;
								if (offset.IsValid) {
									offset = endEccentricity.EccentricityVector * Database.ScaleSI;
									Point3d point = plane.PointAt(offset.X, offset.Y, offset.Z);
									elem.mOffsets[1] = point - plane.Origin;
								}
							}
						}
					}
				}
				// Final type choice. A pin-joined member without releases becomes a BAR with
				// preset releases; its start and end flags differ only in the fourth position.
				// CABLE and SPRING keep the first-pass type. A pin-joined member that already has
				// releases falls through to the release check.
				if (mPredefinedType == IfcStructuralCurveMemberTypeEnum.PIN_JOINED_MEMBER && elem.mReleases == null) {
					elem.mReleases = new StructElementRelease[2] { new StructElementRelease(false, false, false, true, true, true), new StructElementRelease(false, false, false, false, true, true) };
					elem.mElemType = ELEMTYPE.BAR;
				}
				else if (mPredefinedType == IfcStructuralCurveMemberTypeEnum.TENSION_MEMBER)
					elem.mElemType = ELEMTYPE.TIE;
				else if (mPredefinedType == IfcStructuralCurveMemberTypeEnum.COMPRESSION_MEMBER)
					elem.mElemType = ELEMTYPE.STRUT;
				else if (elem.mReleases != null) {
					StructElementRelease startRelease = elem.mReleases[0], endRelease = elem.mReleases[1];
					// BAR is chosen only when both ends leave X fixed and release every other
					// direction.
					if (!startRelease.ReleaseX && startRelease.ReleaseY && startRelease.ReleaseZ && startRelease.ReleaseXx && startRelease.ReleaseYy && startRelease.ReleaseZz && !endRelease.ReleaseX && endRelease.ReleaseY && endRelease.ReleaseZ && endRelease.ReleaseXx && endRelease.ReleaseYy && endRelease.ReleaseZz)
						elem.mElemType = ELEMTYPE.BAR;
				}
				model.Analysis.AddElement(elem);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Per-end data handed to IfcRelConnectsStructuralMember.Create for the start or end
		/// connection; a null instance is accepted by the constructors.
		/// </summary>
		public class ExtremityAttributes
		{
			private IfcBoundaryNodeCondition mBoundaryCondition; public IfcBoundaryNodeCondition BoundaryCondition { get { return mBoundaryCondition; } set { mBoundaryCondition = value; } }
			private IfcStructuralConnectionCondition mStructuralConnectionCondition; public IfcStructuralConnectionCondition StructuralConnectionCondition { get { return mStructuralConnectionCondition; } set { mStructuralConnectionCondition = value; } }
			private double mSupportedLength; public double SupportedLength { get { return mSupportedLength; } set { mSupportedLength = value; } }
			private Tuple<double, double, double> mEccentricity; public Tuple<double, double, double> Eccentricity { get { return mEccentricity; } set { mEccentricity = value; } }
			private IfcAxis2Placement3D mPlacement; internal IfcAxis2Placement3D Placement { get { return mPlacement; } set { mPlacement = value; } }

			public ExtremityAttributes()
			{
				SupportedLength = 0;
				Eccentricity = null;
				Placement = null;
			}
			/// <summary>
			/// Copies each property value, so reference-typed values end up shared with the source.
			/// A null source leaves the defaults.
			/// </summary>
			public ExtremityAttributes(ExtremityAttributes atts)
			{
				if (atts != null) {
					BoundaryCondition = atts.BoundaryCondition;
					StructuralConnectionCondition = atts.StructuralConnectionCondition;
					SupportedLength = atts.SupportedLength;
					Eccentricity = atts.Eccentricity;
					Placement = atts.Placement;
				}
			}
			/// <summary>
			/// Sets only the boundary condition; SupportedLength keeps its default of 0.
			/// </summary>
			public ExtremityAttributes(IfcBoundaryNodeCondition boundary)
			{
				BoundaryCondition = boundary;
			}
		}

		/// <summary>
		/// Connects both ends with no extremity attributes and collects the new step ids into
		/// impactedStepIds.
		/// </summary>
		internal IfcStructuralCurveMember(IfcStructuralAnalysisModel model, IfcElement re, IfcStructuralPointConnection v1, IfcStructuralPointConnection v2, int id, List<int> impactedStepIds) : this(model, re, v1, null, v2, null, id, impactedStepIds)
		{
		}
		/// <summary>
		/// The step-id list it passes on is a fresh one that the caller never sees.
		/// </summary>
		public IfcStructuralCurveMember(IfcStructuralAnalysisModel sm, IfcElement physical, IfcStructuralPointConnection A, ExtremityAttributes start, IfcStructuralPointConnection B, ExtremityAttributes end, int id) : this(sm, physical, A, start, B, end, id, new List<int>())
		{
		}
		/// <summary>
		/// Takes the material profile and local Z axis from the physical element. With no physical
		/// element, dir is Vector3d.Unset, which fails IsValid, so no Axis is set. The member is
		/// then registered with the physical element.
		/// </summary>
		internal IfcStructuralCurveMember(IfcStructuralAnalysisModel sm, IfcElement physical, IfcStructuralPointConnection A, ExtremityAttributes start, IfcStructuralPointConnection B, ExtremityAttributes end, int id, List<int> impactedStepIds) : this(sm, A, start, B, end, physical?.GetMaterialProfile(), physical?.LocalZAxis() ?? Vector3d.Unset, id, impactedStepIds)
		{
			if (physical != null)
				physical.AddMember(this);
		}
		/// <summary>
		/// Uses a new step-id list, so the ids recorded by the core constructor are dropped.
		/// </summary>
		public IfcStructuralCurveMember(IfcStructuralAnalysisModel sm, IfcStructuralPointConnection A, ExtremityAttributes start, IfcStructuralPointConnection B, ExtremityAttributes end, IfcMaterialProfile mp, Vector3d dir, int id) : this(sm, new IfcEdgeCurve(A.Vertex, B.Vertex, new IfcPolyline(A.Vertex.VertexGeometry as IfcCartesianPoint, B.Vertex.VertexGeometry as IfcCartesianPoint), true), A, start, B, end, mp, dir, id, new List<int>())
		{

		}
		public IfcStructuralCurveMember(IfcStructuralAnalysisModel sm, IfcStructuralPointConnection A, ExtremityAttributes start, IfcStructuralPointConnection B, ExtremityAttributes end, IfcMaterialProfileSetUsage mp, Rhino.Geometry.Vector3d dir, int id) : this(sm, new IfcEdgeCurve(A.Vertex, B.Vertex, new IfcPolyline(A.Vertex.VertexGeometry as IfcCartesianPoint,
B.Vertex.VertexGeometry as IfcCartesianPoint), true), A, start, B, end, mp, dir, id, new List<int>())
		{

		}

		/// <summary>
		/// The polyline and edge curve add their own step ids to impactedStepIds before the member
		/// records its ids.
		/// </summary>
		internal IfcStructuralCurveMember(IfcStructuralAnalysisModel model, IfcStructuralPointConnection v1, ExtremityAttributes v1attributes, IfcStructuralPointConnection v2, ExtremityAttributes v2attributes, IfcMaterialProfile mp, Vector3d dir, int id, List<int> impactedStepIds)
			: this(model, new IfcEdgeCurve(v1.Vertex, v2.Vertex, new IfcPolyline(v1.Vertex.VertexGeometry as IfcCartesianPoint, v2.Vertex.VertexGeometry as IfcCartesianPoint, impactedStepIds), true, impactedStepIds), v1, v1attributes, v2, v2attributes, mp, dir, id, impactedStepIds)
		{
		}
		internal IfcStructuralCurveMember(IfcStructuralAnalysisModel model, IfcEdgeCurve edgeCurve, IfcStructuralPointConnection v1, ExtremityAttributes v1attributes, IfcStructuralPointConnection v2, ExtremityAttributes v2attributes, IfcMaterialProfile mp, Vector3d dir, int id, List<int> impactedStepIds) : this(model, mp, id, edgeCurve, v1, v1attributes, v2, v2attributes, dir, impactedStepIds)
		{
		}
		internal IfcStructuralCurveMember(IfcStructuralAnalysisModel model, IfcEdgeCurve edgeCurve, IfcStructuralPointConnection v1, ExtremityAttributes v1attributes, IfcStructuralPointConnection v2, ExtremityAttributes v2attributes, IfcMaterialProfileSetUsage mp, Vector3d dir, int id, List<int> impactedStepIds) : this(model, mp, id, edgeCurve, v1, v1attributes, v2, v2attributes, dir, impactedStepIds)
		{
		}
		/// <summary>
		/// Records the step ids of the member, its topology representation, its shape and both
		/// relations in impactedStepIds, in creation order; the list must not be null. The member
		/// is added to model.mCurveMembers last, after its relations exist.
		/// </summary>
		private IfcStructuralCurveMember(IfcStructuralAnalysisModel model, IfcMaterialSelect matSelect, int id, IfcEdgeCurve edgeCurve, IfcStructuralPointConnection v1, ExtremityAttributes v1attributes, IfcStructuralPointConnection v2, ExtremityAttributes v2attributes, Vector3d dir, List<int> impactedStepIds) : base(model, matSelect, id)
		{
			impactedStepIds.Add(this.StepId);
			this.ObjectPlacement = model.GetSharedPlacement();
			this.EdgeCurve = edgeCurve;
			IfcTopologyRepresentation tr = new IfcTopologyRepresentation(Database.Factory.SubContext(IfcGeometricRepresentationSubContext.SubContextIdentifier.Axis), edgeCurve);
			impactedStepIds.Add(tr.StepId);
			this.Representation = new IfcProductDefinitionShape(tr);
			impactedStepIds.Add(this.Representation.StepId);
			IfcRelConnectsStructuralMember rel = IfcRelConnectsStructuralMember.Create(this, v1, true, v1attributes);
			impactedStepIds.Add(rel.StepId);
			rel = IfcRelConnectsStructuralMember.Create(this, v2, false, v2attributes);
			impactedStepIds.Add(rel.StepId);
			// An invalid direction only prints a message; the member is still built and added,
			// with Axis left unset.
			if (dir.IsValid)
				Axis = IfcDirection.fromVector(Database, dir, impactedStepIds);
			else
				ggBasic.printMessage("might be a xyz");
			model.mCurveMembers.Add(this);
		}
		#region Display


		/// <summary>
		/// Returns the line of the first edge found in the first topology representation that has
		/// one, or Line.Unset when there is no shape or no edge.
		/// </summary>
		internal Line GetAxisLine(double tol)
		{
			IfcProductDefinitionShape shape = Representation;
			if (shape != null) {
				foreach (IfcTopologyRepresentation tr in shape.Representations.OfType<IfcTopologyRepresentation>()) {
					foreach (IfcRepresentationItem item in tr.Items) {
						IfcEdge edge = item as IfcEdge;
						if (edge != null)
							return edge.GetLine(tol);
					}
				}
			}
			return Line.Unset;
		}
		/// <summary>
		/// Defaults are one segment, one represented member, zero depth and no extremity
		/// attributes.
		/// </summary>
		internal class CurveMemberOptions
		{
			internal IfcStructuralCurveMemberTypeEnum mCurveMemberType;
			internal ExtremityAttributes mStart = null, mEnd = null;
			internal int mNumSegments = 1, mNumRepresented = 1;
			internal double mDepth = 0;
		}
		#endregion
	}
}
