/*
 * Represents a structural surface member as a predefined type plus a thickness, where NaN means
 * the thickness is unset. Both values are read and written in JSON and in STEP after the base
 * fields. The constructors attach a face or a triangulated face set as the representation, and
 * most of them register the member with the analysis model through init. AddToStructureModel
 * converts the member into a ZenviNia.Structure model: it first resolves or creates a 2D section
 * property, then turns the first usable representation item into nodes, elements, lines or areas.
 * SplitByStoreys cuts a single face at storey elevations, and FilterSmallBounds prunes and
 * rebuilds face bounds.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Rhino.Geometry;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcStructuralSurfaceMember : IfcStructuralMember
	{
		/// <summary>
		/// Backing field. ReadJson, parse and most constructors write it directly, so only the
		/// PredefinedType setter passes a value through validPredefinedType.
		/// </summary>
		private IfcStructuralSurfaceMemberTypeEnum mPredefinedType;		
		/// <summary>
		/// Validates against the database release, or against IFC4X3 while the member has no
		/// database.
		/// </summary>
		public IfcStructuralSurfaceMemberTypeEnum PredefinedType { get { return mPredefinedType; } set { mPredefinedType = validPredefinedType(value, Database == null ? ReleaseVersion.IFC4X3 : Database.Release);} }
		public double Thickness { get { return ThicknessValue; } set { ThicknessValue = value; } }
		/// <summary>
		/// NaN marks an unset thickness; AddToStructureModel ignores it unless it is a number above
		/// the tolerance.
		/// </summary>
		internal double ThicknessValue = double.NaN;
		/// <summary>
		/// AddToStructureModel appends element indices here for triangulated and connected face
		/// sets; nothing in this class clears it, so repeated conversion keeps adding.
		/// </summary>
		internal List<int> ElementIds = new List<int>();
		public IfcStructuralSurfaceMember() : base() { }
		protected IfcStructuralSurfaceMember(IfcStructuralAnalysisModel model, int id) : base(model, null, id) { }
		/// <summary>
		/// The type goes through the setter, so it is validated again against the release of the
		/// target database.
		/// </summary>
		internal IfcStructuralSurfaceMember(DatabaseIfc m, IfcStructuralSurfaceMember p, DuplicateOptions options) : base(m, p, options)
		{
			PredefinedType = p.PredefinedType;
			ThicknessValue = p.ThicknessValue;
		}
		/// <summary>
		/// Uses the model's shared placement and an Axis sub-context topology representation; this
		/// constructor does not call init.
		/// </summary>
		public IfcStructuralSurfaceMember(IfcStructuralAnalysisModel sm, IfcFaceSurface f, IfcMaterial material, int id, double thickness) : base(sm, material, id)
		{
			ObjectPlacement = sm.SharedPlacement;
			Representation = new IfcProductDefinitionShape(new IfcTopologyRepresentation(Database.Factory.SubContext(IfcGeometricRepresentationSubContext.SubContextIdentifier.Axis), f));
			ThicknessValue = thickness;
		}
		public IfcStructuralSurfaceMember(IfcStructuralAnalysisModel sm, IfcFaceSurface f, IfcMaterialLayer materialLayer, int id) : base(sm, materialLayer, id)
		{
			ObjectPlacement = sm.SharedPlacement;
			Representation = new IfcProductDefinitionShape(new IfcTopologyRepresentation(Database.Factory.SubContext(IfcGeometricRepresentationSubContext.SubContextIdentifier.Axis), f));
		}
		/// <summary>
		/// A missing key keeps the current value. A present key that fails to parse still
		/// overwrites the field, because TryParse writes the type default, so the enum gets its
		/// default value and the thickness gets 0.
		/// </summary>
		internal override void ReadJson(JObject jarr)
		{
			base.ReadJson(jarr);
			JToken jToken = jarr["PredefinedType"];
			if (jToken != null)
				Enum.TryParse<IfcStructuralSurfaceMemberTypeEnum>(jToken.GetValue<string>(), true, out mPredefinedType);
			jToken = jarr["Thickness"];
			if (jToken != null)
				double.TryParse(jToken.GetValue<string>(), out ThicknessValue);
		}
		/// <summary>
		/// NOTDEFINED is left out of the JSON, while Thickness is always written, even when it is
		/// NaN.
		/// </summary>
		protected override void setJSON(JObject obj, BaseClassIfc host, SetJsonOptions options)
		{
			base.setJSON(obj, host, options);
			if (mPredefinedType != IfcStructuralSurfaceMemberTypeEnum.NOTDEFINED)
				obj["PredefinedType"] = mPredefinedType.ToString();
			obj["Thickness"] = ThicknessValue;
		}
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			// Field order must match parse: the base fields, then the type as a dotted
			// enumeration, then the optional thickness.
			return base.BuildStringSTEP(release) + ",." +mPredefinedType.ToString() + ".," + ZenviNia.STEP.ParserSTEP.DoubleOptionalToString(ThicknessValue);
		}
		/// <summary>
		/// Reads the fields in the order BuildStringSTEP writes them; the dots of the enumeration
		/// are removed first, so ".NOTDEFINED." parses as "NOTDEFINED".
		/// </summary>
		internal override void parse(string fields, ref int nFields, ReleaseVersion schema, int numFields, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{ 
			base.parse(fields, ref nFields, schema, numFields, dictionary);
			Enum.TryParse<IfcStructuralSurfaceMemberTypeEnum>(ZenviNia.STEP.ParserSTEP.StripField(fields, ref nFields, numFields).Replace(".", ""), true, out mPredefinedType);
			ThicknessValue = ZenviNia.STEP.ParserSTEP.StripDouble(fields, ref nFields, numFields);
		}
		/// <summary>
		/// Convenience overload that passes a fresh list, so the collected ids are discarded.
		/// </summary>
		public IfcStructuralSurfaceMember(IfcStructuralAnalysisModel sm, IfcObjectPlacement placement, IfcFace f, IfcStructuralSurfaceMemberTypeEnum type, IfcMaterialLayerSetUsage m, int id) : this(sm, placement, f, type, m, id, new List<int>())  {  }
		/// <summary>Internal constructor for IfcStructuralSurfaceMember </summary>
		/// <param name="sm">Parent IfcStructuralAnalysisModel</param>
        /// <param name="placement">Optional IfcObjectPlacement</param>
        /// <param name="f">IfcFace</param>
        /// <param name="type">IfcStructuralSurfaceMemberTypeEnum</param>
        /// <param name="m">IfcMaterialLayerSetUsage</param>
        /// <param name="parentIDs">Receives the step ids of the created entities</param>
        /// <param name="id">Line id for step file parsing</param>
		internal IfcStructuralSurfaceMember(IfcStructuralAnalysisModel sm, IfcObjectPlacement placement, IfcFace f, IfcStructuralSurfaceMemberTypeEnum type, IfcMaterialLayerSetUsage m, int id, List<int> parentIDs) : base(sm, m, id)
		{
			// parentIDs receives, in this order, this member's id, the topology representation's
			// id and the product shape's id.
			parentIDs.Add(StepId);
			ObjectPlacement = placement;
			IfcTopologyRepresentation tr = new IfcTopologyRepresentation(Database.Factory.SubContext(IfcGeometricRepresentationSubContext.SubContextIdentifier.Axis), f);
			parentIDs.Add(tr.StepId);
			Representation = new IfcProductDefinitionShape(tr);
			parentIDs.Add(Representation.StepId);
			// init only adds the member to sm.mSurfaceMembers, so the type and thickness can still
			// be set after it.
			init(sm, id);
			mPredefinedType = type;
			// The thickness is the total of the layer set usage, not a separate argument.
			ThicknessValue = m.totalThickness();
		}

		/// <summary>
		/// Convenience overload that discards the collected ids.
		/// </summary>
		public IfcStructuralSurfaceMember(IfcStructuralAnalysisModel sm, IfcObjectPlacement placement, IfcTriangulatedFaceSet tfs, IfcStructuralSurfaceMemberTypeEnum type, IfcMaterialLayerSetUsage m, int id) : this(sm, placement, tfs, type, m, id, new List<int>()) { }
		/// <summary>Internal constructor for IfcStructuralSurfaceMember </summary>
		/// <param name="sm">Parent IfcStructuralAnalysisModel</param>
        /// <param name="placement">Optional IfcObjectPlacement</param>
        /// <param name="tfs">IfcTriangulatedFaceSet</param>
        /// <param name="type">IfcStructuralSurfaceMemberTypeEnum</param>
        /// <param name="m">IfcMaterialLayerSetUsage</param>
        /// <param name="parentIDs">Receives the step ids of the created entities</param>
        /// <param name="id">Line id for step file parsing</param>
		internal IfcStructuralSurfaceMember(IfcStructuralAnalysisModel sm, IfcObjectPlacement placement, IfcTriangulatedFaceSet tfs, IfcStructuralSurfaceMemberTypeEnum type, IfcMaterialLayerSetUsage m, int id, List<int> parentIDs) : base(sm, m, id)
		{
			// The same id order as the face version, with the shape representation in place of the
			// topology representation.
			parentIDs.Add(StepId);
			ObjectPlacement = placement;
			IfcShapeRepresentation sr = new IfcShapeRepresentation(tfs);
			parentIDs.Add(sr.StepId);
			Representation = new IfcProductDefinitionShape(sr);
			parentIDs.Add(Representation.StepId);
			init(sm, id);
			mPredefinedType = type;
			ThicknessValue = m.totalThickness();
		}

		/// <summary>
		/// Leaves ThicknessValue NaN; AddToStructureModel then takes the thickness from the
		/// material layer.
		/// </summary>
		public IfcStructuralSurfaceMember(IfcStructuralAnalysisModel sm, IfcObjectPlacement placement, IfcFace f, IfcStructuralSurfaceMemberTypeEnum type, IfcMaterialLayer layer, int id) : base(sm, layer, id)
		{
			ObjectPlacement = placement;
			IfcTopologyRepresentation tr = new IfcTopologyRepresentation(Database.Factory.SubContext(IfcGeometricRepresentationSubContext.SubContextIdentifier.Axis), f);
			Representation = new IfcProductDefinitionShape(tr);
			init(sm, id);
			mPredefinedType = type;
		}
		/// <summary>
		/// Convenience overload that discards the collected ids.
		/// </summary>
		public IfcStructuralSurfaceMember(IfcStructuralAnalysisModel sm, IfcFace f, IfcStructuralSurfaceMemberTypeEnum type, double thickness, IfcMaterial m, int id) : this(sm, f, type, thickness, m, id, new List<int>())  {  }
		/// <summary>Internal constructor for IfcStructuralSurfaceMember </summary>
		/// <param name="sm">Parent IfcStructuralAnalysisModel</param>
        /// <param name="f">IfcFace</param>
        /// <param name="type">IfcStructuralSurfaceMemberTypeEnum</param>
        /// <param name="thickness">Thickness</param>
        /// <param name="m">IfcMaterial</param>
        /// <param name="parentIDs">Receives the step ids of the created entities</param>
        /// <param name="id">Line id for step file parsing</param>
		internal IfcStructuralSurfaceMember(IfcStructuralAnalysisModel sm, IfcFace f, IfcStructuralSurfaceMemberTypeEnum type, double thickness, IfcMaterial m, int id, List<int> parentIDs) : base(sm, m, id)
		{
			// Placed at the model's shared placement, with an explicit thickness instead of one
			// taken from a layer set.
			parentIDs.Add(StepId);
			ObjectPlacement = sm.SharedPlacement;
			IfcTopologyRepresentation tr = new IfcTopologyRepresentation(Database.Factory.SubContext(IfcGeometricRepresentationSubContext.SubContextIdentifier.Axis), f);
			parentIDs.Add(tr.StepId);
			Representation = new IfcProductDefinitionShape(tr);
			parentIDs.Add(Representation.StepId);
			init(sm, id);
			mPredefinedType = type;
			ThicknessValue = thickness;
		}
		/// <summary>
		/// Leaves ThicknessValue NaN, so the thickness comes from the material layer during
		/// conversion.
		/// </summary>
		public IfcStructuralSurfaceMember(IfcStructuralAnalysisModel sm, IfcTriangulatedFaceSet tfs, IfcStructuralSurfaceMemberTypeEnum type, IfcMaterialLayer materialLayer, int id) : base(sm, materialLayer, id)
		{
			ObjectPlacement = sm.SharedPlacement;
			IfcShapeRepresentation sr = new IfcShapeRepresentation(tfs);
			Representation = new IfcProductDefinitionShape(sr);
			init(sm, id);
			mPredefinedType = type;
		}
		/// <summary>
		/// Convenience overload that discards the collected ids.
		/// </summary>
		public IfcStructuralSurfaceMember(IfcStructuralAnalysisModel sm, IfcTriangulatedFaceSet tfs, IfcStructuralSurfaceMemberTypeEnum type, double thickness, IfcMaterial m, int id) : this (sm, tfs, type, thickness, m, id, new List<int>()) { }
		/// <summary>Internal constructor for IfcStructuralSurfaceMember </summary>
		/// <param name="sm">Parent IfcStructuralAnalysisModel</param>
        /// <param name="tfs">IfcTriangulatedFaceSet</param>
        /// <param name="type">IfcStructuralSurfaceMemberTypeEnum</param>
        /// <param name="thickness">Thickness</param>
        /// <param name="m">IfcMaterial</param>
        /// <param name="parentIDs">Receives the step ids of the created entities</param>
        /// <param name="id">Line id for step file parsing</param>
		internal IfcStructuralSurfaceMember(IfcStructuralAnalysisModel sm, IfcTriangulatedFaceSet tfs, IfcStructuralSurfaceMemberTypeEnum type, double thickness, IfcMaterial m, int id, List<int> parentIDs) : base(sm, m, id)
		{
			// Records ids in the order member, shape representation, product shape.
			parentIDs.Add(StepId);
			ObjectPlacement = sm.SharedPlacement;
			IfcShapeRepresentation sr = new IfcShapeRepresentation(tfs);
			parentIDs.Add(sr.StepId);
			Representation = new IfcProductDefinitionShape(sr);
			parentIDs.Add(Representation.StepId);
			init(sm, id);
			mPredefinedType = type;
			ThicknessValue = thickness;
		}
		/// <summary>
		/// This is the point where a member joins the model's surface member list; SplitByStoreys
		/// depends on it for the new members it creates.
		/// </summary>
		private void init(IfcStructuralAnalysisModel sm, int id)
		{
			sm.mSurfaceMembers.Add(this);
		}
		/// <summary>Import IfcStructuralSurfaceMember from generic IFC</summary>
        /// <param name="s">GSA Model</param>
        /// <param name="options">Model Conversion Options</param>
        /// <param name="maxID">The maximum ID parsed</param>
        /// <returns>true if geometry was parsed </returns>
        /// <remarks>The IfcStructuralSurfaceMember parsed is added to the GSA Model (s)</remarks>
		internal bool AddToStructureModel(ZenviNia.Structure.StructureAnalysisModel s, IfcStructuralAnalysisModel.ConvertFromIfcOptions options, ref int maxID)
		{
			IfcElement element = GetParentElement();
			int secID = 0;
			int matID = 0;
			IfcMaterialSelect ms = MaterialSelect;
			// The parent element's material is used only when the member has none of its own.
			if (ms == null && element != null)
				ms = element.MaterialSelect();
			double tolerance = Database == null ? 0.00001 : Database.Tolerance;
			IfcMaterialLayerSet mls = ms as IfcMaterialLayerSet;
			// A layer set that already has a linked property supplies the section id directly, and
			// the property search below is skipped.
			if (mls != null && mls.mProp != null)
				secID = mls.mProp.ID;
			// The thickness is resolved step by step: the own value, then the layer thickness,
			// then Thickness, then the layer set total, and finally the own value again when it is
			// a number above the tolerance. For example, a layer of 200 with ThicknessValue 250
			// and ScaleSI 0.001 ends as 0.25.
			if (secID == 0)
			{
				IfcMaterial mat = null;
				double thickness = ThicknessValue;
				string name = "";
				IfcMaterialLayer ml = ms as IfcMaterialLayer;
				if (ml != null)
				{
					mat = ml.Material;
					thickness = ml.LayerThickness;
					name = ml.Name;
				}
				if (mat == null)
					mat = Material;
				// A NaN thickness fails this comparison, so it stays NaN at this point.
				if (thickness < Database.Tolerance)
					thickness = Thickness;
				if (mat == null)
				{
					mls = ms as IfcMaterialLayerSet;
					if (mls != null) mls.totalThickness(out thickness, out mat);
				}
				if ((!double.IsNaN(ThicknessValue)) && ThicknessValue > tolerance)
					thickness = ThicknessValue;
				thickness *= Database.ScaleSI;
				if (mat != null)
				{
					// mStructMaterial is dereferenced here, so the material must already have been
					// converted into the structure model.
					matID = mat.mStructMaterial.ID;
					int lastSec = s.Analysis.Properties2D.Last;
					// Without a layer name, the layer set name is used, or else the material name
					// joined to the thickness, for example "Concrete_0.25".
					if (string.IsNullOrEmpty(name))
						name = mls != null ? mls.Name : (mat != null ? mat.Name + "_" + thickness.ToString() : "IfcStructuralSurfaceMember");
					// Linear search over indices 1..Last for a property that matches the name
					// case-insensitively, the material index and the thickness within tolerance;
					// the first match is reused.
					for (int i = 1; i <= lastSec; i++)
					{
						ZenviNia.Structure.Props.Struct2DProp prop = s.Analysis.Properties2D[i];
						if (prop != null && string.Compare(name, prop.Name, true) == 0 && prop.mMatIndex == matID && Math.Abs(prop.mThickness - thickness) < tolerance)
						{
							secID = prop.ID;
							break;
						}
					}
					if (secID == 0)
					{
						// When no property matches, a new one is created at the next free index
						// counting from 1.
						secID = s.Analysis.Properties2D.NextIndex(1);
						if (string.IsNullOrEmpty(name))
							name = "GSAProp" + secID.ToString();
						ZenviNia.Structure.Props.Struct2DProp prop = new ZenviNia.Structure.Props.Struct2DProp(secID, name, thickness, mat.mStructMaterial, new ZenviNia.Structure.Props.Struct2DProp.Parameters());
						prop.mMatIndex = matID;
						s.Analysis.Properties2D.Add(prop);
					}
				}
			}
			StructureModelData refContainer = s.Analysis;
			// Every branch below returns on the first face, triangulated face set or connected
			// face set it handles, so in practice only the first convertible item is used.
			foreach (IfcRepresentationItem ifcRI in Representation.Representations.SelectMany(r => r.Items).ToList())
			{
				IfcFace face = ifcRI as IfcFace;
				if (face != null)
				{
					IfcFaceSurface ifcfs = face as IfcFaceSurface;
					// A face on any surface other than a plane stops the conversion with false.
					if (ifcfs != null && !(ifcfs.FaceSurface is IfcPlane))
						return false;
					// Only the first bound is converted; any further bounds are ignored.
					IfcFaceBound fb = face.Bounds[0];
					List<int> nodes = new List<int>();
					IfcPolyLoop ipl = fb.Bound as IfcPolyLoop;
					if (ipl != null)
					{
						// A point reuses an existing point connection's node only when the chain
						// vertex, representation, product shape and product is one-to-one at each
						// step and ends in an IfcStructuralPointConnection; any other point
						// discards the whole list.
						foreach (IfcCartesianPoint ifcPt in ipl.Polygon)
						{
							if (ifcPt.mOfVertex != null && ifcPt.mOfVertex.Represents.Count == 1)
							{
								ZenviNia.STEP.SET<IfcProductDefinitionShape> ifcPDSs = ifcPt.mOfVertex.Represents.FirstOrDefault().mOfProductRepresentation;
								if (ifcPDSs.Count == 1)
								{
									ZenviNia.STEP.SET<IfcProduct> ifcPs = ifcPDSs.First().ShapeOfProduct;
									if (ifcPs.Count == 1)
									{
										IfcStructuralPointConnection sName = ifcPs.First() as IfcStructuralPointConnection;
										if (sName != null)
										{
											nodes.Add(sName.ID);
											continue;
										}
									}
								}
							}
							nodes = null;
							break;
						}
					}
					else
						nodes = null;
					// Fallback: nodes are built from a polyline scaled to SI. The last point is
					// skipped because a closed polyline repeats its start, so a square's five
					// points give four nodes.
					if (nodes == null)
					{
						Polyline pline = fb.Bound.Polyline(tolerance);
						if (pline == null)
							continue;
						pline.Transform(Transform.Scale(Point3d.Origin, Database.ScaleSI));
						nodes = new List<int>();
						foreach (Point3d pt in pline.Take(pline.Count - 1))
						{
							int n = refContainer.FindOrCreateNode(pt).ID;
							nodes.Add(n);
						}
					}
					// Fewer than three nodes cannot form an element, so the item is skipped.
					if (nodes == null || nodes.Count < 3)
						continue;
					// With finite elements requested, three nodes give a Tri3 and four give a
					// Quad4, and both maxID and this member's ID take the new element index. Other
					// node counts fall through to the region path.
					if (options.GenerateFiniteElements)
					{
						if (nodes.Count == 3)
						{
							maxID = ID = s.Analysis.Elements.NextIndex(maxID);
							s.Analysis.AddElement(new ZenviNia.Structure.GSA.GSATri3(maxID, secID, nodes.ToArray()));
							return true;
						}
						else if (nodes.Count == 4)
						{
							maxID = ID = s.Analysis.Elements.NextIndex(maxID);
							s.Analysis.AddElement(new Quad4Elem(maxID, secID, nodes.ToArray()));
							return true;
						}
					}
					// Region path: each boundary segment becomes a straight line, or an arc
					// through three points that uses the segment midpoint, chained from the
					// previous end node.
					PolyCurve pc = fb.Bound.polyCurve(tolerance);
					if (pc == null)
						return false;
					List<int> lines = new List<int>();
					List<int> nodeIndices = new List<int>();
					int lineID = s.Analysis.Lines.NextIndex(1);
					Curve crv = pc.SegmentCurve(0);
					ZenviNia.Structure.StructNode lastNode = s.Analysis.FindOrCreateNode(crv.PointAtStart * Database.ScaleSI);
					nodeIndices.Add(lastNode.ID);
					for (int i = 0; i < pc.SegmentCount; i++)
					{
						crv = pc.SegmentCurve(i);
						ZenviNia.Structure.StructNode node = s.Analysis.FindOrCreateNode(crv.PointAtEnd * Database.ScaleSI);
						// Closed boundaries end at their start node, so this check keeps each node
						// only once in the region's node list.
						if (!nodeIndices.Contains(node.ID))
							nodeIndices.Add(node.ID);
						if (crv.IsLinear(tolerance))
						{
							LineMember line = new LineMember(lineID, "", ZenviNia.Structure.StructLine.LINETYPE.LINE, new int[3] { lastNode.ID, node.ID, 0 } );
							s.Analysis.Lines.Add(line);
							lines.Add(line.ID);
						}
						else
						{
							ZenviNia.Structure.StructNode mid = s.Analysis.FindOrCreateNode(crv.PointAt(crv.Domain.Mid) * Database.ScaleSI);
							if(!nodeIndices.Contains(mid.ID))
								nodeIndices.Add(mid.ID);
							LineMember line = new LineMember(lineID, "", ZenviNia.Structure.StructLine.LINETYPE.ARC_THIRD_PT, new int[3] { lastNode.ID, node.ID, mid.ID });
							s.Analysis.Lines.Add(line);
							lines.Add(line.ID);
						}
						// The next line id is computed from the one just used, which keeps ids in
						// step with the lines that were added.
						lineID = s.Analysis.Lines.NextIndex(lineID);
						lastNode = node;
					}
					// One two-way area references all the boundary lines and the section. A region
					// entry then takes this member's ID and its name without the "Topological "
					// prefix.
					int elemID = s.Analysis.Items.NextIndex(1);
					GsaArea gsaRegion = new GsaArea(elemID, ZenviNia.Structure.GSA.AREATYPE.TWO_WAY, 0, secID, lines, 0);
					s.Analysis.Items.Add(gsaRegion);
					maxID = ID = s.Analysis.Entries.NextIndex(maxID);
					List<int> poly_elems = new List<int>();
					poly_elems.Add(elemID);
					GsaRegion gsaPoly = new GsaRegion(ID, Name.Replace("Topological ", ""), System.Drawing.Color.Empty, nodeIndices, lines, poly_elems, new ZenviNia.Structure.GSA.RegionAttributes());
					s.Analysis.Entries.Add(gsaPoly);
					return true;
				}
				else
				{
					IfcTriangulatedFaceSet tfs = ifcRI as IfcTriangulatedFaceSet;
					if (tfs != null)
					{
						// Every mesh vertex becomes a scaled node, and each face becomes a TRI3
						// from corners A, B and C only, so the fourth corner of a quad face is not
						// read.
						Mesh m = tfs.Mesh();
						if (m == null)
							return false;
						List<int> nodeIndices = new List<int>(m.Vertices.Count);
						double scale = Database.ScaleSI;
						int lastNode = 1;
						int polyId = s.Analysis.Elements.NextIndex(1);
						bool found = false;
						for (int i = 0; i < m.Vertices.Count; i++)
						{
							Point3f pt = m.Vertices[i];
							nodeIndices.Add(s.Analysis.FindOrCreateNodeReport(scale * new Point3d(pt.X, pt.Y, pt.Z), ref lastNode, out found).ID);
						}
						foreach (MeshFace meshFace in m.Faces)
						{
							// Each element index is recorded in ElementIds before the next index
							// is computed.
							ElementIds.Add(polyId);
							s.Analysis.Elements.Add(new ZenviNia.Structure.GSA.GSAElement(polyId, secID, new int[3] { nodeIndices[meshFace.A], nodeIndices[meshFace.B], nodeIndices[meshFace.C] }) { mElemType = ZenviNia.Structure.GSA.ELEMTYPE.TRI3 });
							polyId = s.Analysis.Elements.NextIndex(polyId);
						}
						return true;
					}
					else
					{
						IfcConnectedFaceSet cfs = ifcRI as IfcConnectedFaceSet;
						if (cfs != null)
						{
							// Each face whose first bound gives a polyline of fewer than six
							// points has its points found or created as nodes and uses up one
							// element index, which is recorded in ElementIds.
							int polyId = s.Analysis.Elements.NextIndex(1);
							foreach (IfcFace fi in cfs.CfsFaces)
							{
								Polyline polyline = fi.Bounds[0].Bound.Polyline(tolerance);
								if (polyline != null && polyline.Count < 6)
								{
									List<int> nodeIndices = new List<int>();
									for (int i = 0; i < polyline.Count; i++)
										nodeIndices.Add(s.Analysis.FindOrCreateNode(polyline[i]).ID);
									ElementIds.Add(polyId);
									polyId = s.Analysis.Elements.NextIndex(polyId);
								}
							}
							return true;
						}
					}
				}
			}
			// Reached when no item is a face, a triangulated face set or a connected face set.
			return false;
		}
		/// <summary>Split IfcStructuralSurfaceMember along IfcBuildingStoreys</summary>
        /// <param name="zDistance">Offset from IfcBuildingStorey</param>
        /// <param name="extents">Bounding box for octree</param>
        /// <param name="storeys">List of candidate IfcBuildingStoreys</param>
        /// <param name="structuralAnalysisModel">The IfcStructuralAnalysisModel the resultant IfcStructuralSurfaceMembers are added to</param>
		internal void SplitByStoreys(double zDistance, BoundingBox extents, List<IfcBuildingStorey> storeys, IfcStructuralAnalysisModel structuralAnalysisModel, ZenviNia.Geometry.NodeOctree octree)
		{
			IfcProductDefinitionShape psd = Representation;
			// Only a single representation holding a single item is split; anything else returns
			// unchanged.
			if (psd == null)
				return;
			if (psd.Representations.Count > 1)
				return;
			List<IfcRepresentationItem> representationItems = psd.Representations.SelectMany(x => x.Items).ToList();
			if (representationItems.Count > 1)
				return;
			double tolerance = Database == null ? 0.00001 : Database.Tolerance;
			IfcFace face = representationItems[0] as IfcFace;
			// Only face items are split; any other item type is left as it is.
			if (face != null)
			{
				Brep brep = face.Brep(new IfcRepresentationItem.GeometryGenerateOptions(Database));
				if (brep == null)
					return;

				List<Brep> sortedBreps = new List<Brep>();
				List<Brep> breps = new List<Brep>() { brep };
				BoundingBox faceBox = face.GetBoundingBox(false, tolerance);
				foreach (IfcBuildingStorey storey in storeys)
				{
					if (breps.Count == 0)
						break;
					Plane plane = storey.ElevationPlane();
					// A storey splits only when its plane lies strictly inside the face's height
					// range with a margin of zDistance at each end. With a face from 0 to 6 and
					// zDistance 0.5, a storey at 3 splits it and a storey at 5.8 does not.
					if (plane.OriginZ > faceBox.Min.Z + zDistance && plane.OriginZ < faceBox.Max.Z - zDistance)
					{
						Brep brepPlane = PlaneSurface.CreateThroughBox(plane, extents).ToBrep();
						List<Brep> remainingBreps = new List<Brep>();
						foreach (Brep b in breps)
						{
							Brep[] splitResult = b.Split(brepPlane, Database.Tolerance);
							if (splitResult != null && splitResult.Length > 1)
							{
								foreach (Brep split in splitResult)
								{
									BoundingBox extentsSR = split.GetBoundingBox(true);
									// A piece whose top reaches above the plane plus half of
									// zDistance stays available for higher storeys; any other
									// piece is final. With the plane at 3 and zDistance 0.5, a
									// piece topping at 6 stays and a piece topping at 3 is final.
									if (extentsSR.Max.Z > plane.OriginZ + zDistance / 2)
										remainingBreps.Add(split);
									else
										sortedBreps.Add(split);
								}
							}
							else
								remainingBreps.Add(b);
						}
						// Pieces that were not split are carried forward unchanged, so a later
						// storey can still cut them.
						breps = remainingBreps;
					}
				}
				// Final pieces come first and the remaining upper pieces follow; with only one
				// piece, nothing changes.
				breps.InsertRange(0, sortedBreps);
				if (breps.Count > 1)
				{
					IfcElement element = GetParentElement();
					IfcMaterial mat = Material;
					{
						// This member keeps the first piece: the items of its first representation
						// are replaced by the faces that fromBrep builds from that piece.
						IfcShapeModel sm = Representation.Representations[0];
						sm.Items.Clear();
						sm.Items.AddRange(IfcConnectedFaceSet.fromBrep(Database, breps[0], new List<int>()));
					}
					for(int i = 1; i < breps.Count; i++)
					{
						foreach (IfcFace fi in IfcConnectedFaceSet.fromBrep(Database, breps[i], new List<int>()))
						{
							// Coincident vertices are merged through the octree before a new
							// member is made from each face, so neighbouring pieces share
							// vertices.
							fi.mergeCoincidentVertices(octree);
							// The new member copies the type, thickness and material, uses the
							// shared placement and is registered with the given model; the parent
							// element also receives it when there is one.
							IfcStructuralSurfaceMember newSM = new IfcStructuralSurfaceMember(structuralAnalysisModel, fi, mPredefinedType, ThicknessValue, mat, 0);
							if (element != null)
								element.AddMember(newSM);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Groups, for one storey, two sets of connected face sets keyed by int.
		/// </summary>
		internal class StoreyFaces
		{
			internal IfcBuildingStorey Storey;
			internal Dictionary<int, IfcConnectedFaceSet> FaceSetsById = new Dictionary<int, IfcConnectedFaceSet>();
			internal Dictionary<int, IfcConnectedFaceSet> OtherFaceSetsById = new Dictionary<int, IfcConnectedFaceSet>();
			internal StoreyFaces(IfcBuildingStorey storey)
			{
				Storey = storey;
			}
		}
		/// <summary>Simplifies internal geometry by removing unnecessary vertices</summary>
        /// <param name="minEdgeLength">Minimum edge length</param>
        /// <param name="octree">Node store for model</param>
		internal void FilterSmallBounds(double minArea, double minEdgeLength, ZenviNia.Geometry.NodeOctree octree)
		{
			IfcProductDefinitionShape psd = Representation;
			if (psd == null)
				return;
			double tolerance = Database == null ? 0.00001 : Database.Tolerance;
			foreach (IfcRepresentationItem ifcRI in psd.Representations.SelectMany(x => x.Items))
			{
				IfcFace ifcF = ifcRI as IfcFace;
				if (ifcF != null)
				{
					List<IfcFaceBound> bounds = new List<IfcFaceBound>();
					// When a face has several bounds, only those whose bounding box diagonal
					// exceeds minEdgeLength are kept, so a diagonal of 0.05 is dropped at a limit
					// of 0.1. A face with a single bound always keeps it.
					if(ifcF.Bounds.Count > 1)
					{
						foreach (IfcFaceBound ifcFb in ifcF.Bounds)
						{
							if(ifcFb.GetBoundingBox(false, tolerance).Diagonal.Length > minEdgeLength)
								bounds.Add(ifcFb);
						}
					} else
						bounds.AddRange(ifcF.Bounds);
					// The bound list is rebuilt in its original order, and each kept loop is
					// passed through plBound with the octree before it is added back.
					ifcF.Bounds.Clear();
					foreach(IfcFaceBound fb in bounds)
					{
						fb.Bound.plBound(octree);
						ifcF.Bounds.Add(fb);
					}
				}
			}
		}
	}
}
