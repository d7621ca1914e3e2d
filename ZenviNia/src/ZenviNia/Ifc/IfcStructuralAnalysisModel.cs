using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

using ZenviNia.STEP;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Ifc
{
    /// <summary>
    /// IfcStructuralAnalysisModel: PredefinedType, OrientationOf2DPlane, LoadedBy, HasResults,
    /// SharedPlacement. Its members (connections, members, load groups) are assigned to it as a
    /// group; it services the building it was made for.
    /// </summary>
    [Serializable]
    public class IfcStructuralAnalysisModel : IfcSystem
    {
        internal IfcAnalysisModelTypeEnum mPredefinedType = IfcAnalysisModelTypeEnum.NOTDEFINED;
        internal SET<IfcStructuralLoadGroup> mLoadedBy = new SET<IfcStructuralLoadGroup>();
        internal IfcObjectPlacement mSharedPlacement = null;
        internal List<IfcStructuralCurveMember> mCurveMembers = new List<IfcStructuralCurveMember>();
        internal List<IfcStructuralSurfaceMember> mSurfaceMembers = new List<IfcStructuralSurfaceMember>();
        internal List<IfcStructuralPointConnection> mPoints = new List<IfcStructuralPointConnection>();
        [NonSerialized]
        internal ZenviNia.Geometry.NodeOctree mOcTree = null;
        public IfcAnalysisModelTypeEnum PredefinedType { get { return mPredefinedType; } set { mPredefinedType = value; } }
        public SET<IfcStructuralLoadGroup> LoadedBy { get { return mLoadedBy; } }
        public IfcObjectPlacement SharedPlacement { get { return mSharedPlacement; } set { mSharedPlacement = value; } }

        internal IfcStructuralAnalysisModel() : base()
        {
            mOcTree = new ZenviNia.Geometry.NodeOctree(0.0001, new BoundingBox(-1e6, -1e6, -1e6, 1e6, 1e6, 1e6));
        }
        /// <summary>A model servicing the building, sharing one placement at the building's origin.</summary>
        public IfcStructuralAnalysisModel(IfcSpatialElement building, string name, IfcAnalysisModelTypeEnum type) : base(building.Database)
        {
            Name = name;
            mPredefinedType = type;
            new IfcRelServicesBuildings(this, building);
            mSharedPlacement = new IfcLocalPlacement(building.ObjectPlacement, new IfcAxis2Placement3D(new IfcCartesianPoint(mDatabase, 0, 0, 0)));
            IfcContext context = mDatabase.Context;
            if (context != null)
            {
                IfcRelDeclares declares = context.mDeclares.FirstOrDefault();
                if (declares == null)
                    new IfcRelDeclares(context, this);
                else
                    declares.addRelated(this);
            }
            mOcTree = new ZenviNia.Geometry.NodeOctree(mDatabase.Tolerance, new BoundingBox(-1e6, -1e6, -1e6, 1e6, 1e6, 1e6));
        }
        /// <summary>The placement shared by the model's items (created at the origin when missing).</summary>
        internal IfcObjectPlacement GetSharedPlacement()
        {
            if (mSharedPlacement == null)
                mSharedPlacement = new IfcLocalPlacement(null, new IfcAxis2Placement3D(new IfcCartesianPoint(mDatabase, 0, 0, 0)));
            return mSharedPlacement;
        }
        /// <summary>The transform from a product's placement to world coordinates.</summary>
        internal Transform ProductTransform(IfcProduct product)
        {
            return product.PlacementTransform();
        }
        protected override string BuildStringSTEP(ReleaseVersion release)
        {
            return base.BuildStringSTEP(release) + "," + E(mPredefinedType) + ",$," + (mLoadedBy.Count == 0 ? "$" : LL(mLoadedBy)) + ",$" + (release < ReleaseVersion.IFC4 ? "" : "," + L(mSharedPlacement));
        }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            mPredefinedType = pEnum(str, ref pos, len, IfcAnalysisModelTypeEnum.NOTDEFINED);
            pSkip(str, ref pos, len);
            foreach (IfcStructuralLoadGroup g in pList<IfcStructuralLoadGroup>(str, ref pos, len, dictionary))
                mLoadedBy.AddUnique(g);
            pSkip(str, ref pos, len);
            if (release >= ReleaseVersion.IFC4)
                mSharedPlacement = pLink<IfcObjectPlacement>(str, ref pos, len, dictionary);
        }

        /// <summary>
        /// Adds this model's nodes, elements, 2D members and loads to the analysis model s:
        /// connections first (so that members find their nodes), then curve and surface members,
        /// then each load case with its actions.
        /// </summary>
        internal void ConvertTo(StructureAnalysisModel s, ConvertFromIfcOptions options)
        {
            List<IfcObjectDefinition> members = Members.ToList();
            foreach (IfcMaterial material in mDatabase.Objects.OfType<IfcMaterial>())
                material.GetOrAddStructMaterial(s.Analysis);
            Transform xform = Transform.Scale(Point3d.Origin, mDatabase.ScaleSI);
            int maxId = 1;
            foreach (IfcStructuralPointConnection connection in members.OfType<IfcStructuralPointConnection>())
                connection.AddToAnalysisModel(s, xform * connection.PlacementTransform(), ref maxId);
            int id = 1;
            foreach (IfcStructuralCurveMember member in members.OfType<IfcStructuralCurveMember>())
                member.TryCreateGsaElement(s, ref id, this);
            int maxID = 1;
            foreach (IfcStructuralSurfaceMember member in members.OfType<IfcStructuralSurfaceMember>())
                member.AddToStructureModel(s, options, ref maxID);
            // Forces are in the model's force unit (newtons when none is given), lengths in its
            // length unit.
            IfcUnitAssignment units = mDatabase.Context == null ? null : mDatabase.Context.UnitsInContext;
            IfcNamedUnit forceUnit = units == null ? null : units[IfcUnitEnum.FORCEUNIT];
            double force = forceUnit == null ? 1 : forceUnit.SIFactor, length = mDatabase.ScaleSI;
            act factors = new act(force, force / (length * length), force * length);
            foreach (IfcStructuralLoadGroup group in mLoadedBy.Concat(members.OfType<IfcStructuralLoadGroup>()).Distinct())
            {
                int caseId = s.Analysis.LoadCases.NextIndex(1);
                StructLoadCase lc = new StructLoadCase(caseId, group.Name, StructLoadCase.FromActionSourceType(group.ActionSource), false);
                s.Analysis.LoadCases.Add(lc);
                foreach (IfcStructuralAction action in group.Members.OfType<IfcStructuralAction>())
                    action.ApplyLoads(lc, factors);
            }
        }

        /// <summary>Tolerances and planes for finding analysis elements in physical elements.</summary>
        public class DetectOptions
        {
            public double NodeSeekTolerance, VerticalTolerance, BraceNodeSeekTolerance, FlexTolerance, OpeningThresholdTolerance;
            public bool SplitMembersToElements = true, ProjectNodesToStories = true;
            public List<ProjectionPlaneCurve> HorizontalPlanes = new List<ProjectionPlaneCurve>();
            public List<ProjectionPlaneCurve> ProjectionPlanes = new List<ProjectionPlaneCurve>();
            public List<ProjectionPlaneCurve> RestraintPlanes = new List<ProjectionPlaneCurve>();
            /// <summary>Default tolerances for a model whose length unit is scale metres.</summary>
            public DetectOptions(double scale)
            {
                NodeSeekTolerance = 0.5 / scale;
                VerticalTolerance = 0.5 / scale;
                BraceNodeSeekTolerance = 0.1 / scale;
                FlexTolerance = 0.05 / scale;
                OpeningThresholdTolerance = 0.5 / scale;
            }
        }
        /// <summary>A plane (optionally bounded by a closed curve) that nodes within the tolerances are projected to.</summary>
        public class ProjectionPlaneCurve
        {
            public Plane Plane;
            public Curve Boundary = null;
            public double Tolerance, VerticalTolerance;
            public ProjectionPlaneCurve(Plane plane, double tolerance) : this(plane, null, tolerance, tolerance) { }
            public ProjectionPlaneCurve(Plane plane, Curve boundary, double tolerance) : this(plane, boundary, tolerance, tolerance) { }
            public ProjectionPlaneCurve(Plane plane, Curve boundary, double tolerance, double verticalTolerance)
            {
                Plane = plane;
                Boundary = boundary;
                Tolerance = tolerance;
                VerticalTolerance = verticalTolerance;
            }
        }
        /// <summary>Options for converting an IFC model to an analysis model.</summary>
        public class ConvertFromIfcOptions
        {
            public double ScaleSI = 1;
            public DetectOptions mDetect;
            /// <summary>Only the analysis members of an IfcStructuralAnalysisModel are taken (not the physical elements).</summary>
            public bool AnalysisMembersOnly = true;
            public bool GenerateFiniteElements = false;
            public string MappingMaterialsFilename = "", MappingProfilesFilename = "";
            public List<ClassFilter> includedFilterList = new List<ClassFilter>();
            public List<ClassFilter> excludedFilterList = new List<ClassFilter>();
            public ConvertFromIfcOptions(double scaleSI)
            {
                ScaleSI = scaleSI;
                mDetect = new DetectOptions(scaleSI);
            }
            /// <summary>Elements of the filter's classes whose type, name, tag and description contain one of the given texts (an empty list accepts all).</summary>
            public class ClassFilter
            {
                public ApplicableFilter filterClass = new ApplicableFilter("");
                public List<string> typeContains = new List<string>(), nameContains = new List<string>(), tagContains = new List<string>(), descContains = new List<string>();
                public ClassFilter() { }
                public ClassFilter(ApplicableFilter filter) { filterClass = filter; }
                public ClassFilter(ApplicableFilter filter, List<string> types, List<string> names, List<string> tags, List<string> descriptions)
                {
                    filterClass = filter;
                    typeContains = types ?? new List<string>();
                    nameContains = names ?? new List<string>();
                    tagContains = tags ?? new List<string>();
                    descContains = descriptions ?? new List<string>();
                }
                private static bool contains(List<string> texts, string value)
                {
                    return texts.Count == 0 || texts.Any(t => (value ?? "").IndexOf(t, StringComparison.OrdinalIgnoreCase) >= 0);
                }
                public bool Accepts(IfcElement element)
                {
                    return filterClass.Accepts(element) && contains(typeContains, element.ObjectType) && contains(nameContains, element.Name) && contains(tagContains, element.Tag) && contains(descContains, element.Description);
                }
            }
        }
    }
    /// <summary>A comma-delimited list of IFC class names; an object passes when it is of one of the classes (or of a subclass).</summary>
    public class ApplicableFilter
    {
        public List<string> ClassNames { get; } = new List<string>();
        public ApplicableFilter(string classNames)
        {
            foreach (string name in (classNames ?? "").Split(','))
                if (name.Trim().Length > 0)
                    ClassNames.Add(name.Trim());
        }
        public bool Accepts(BaseClassIfc obj)
        {
            if (ClassNames.Count == 0)
                return true;
            for (Type t = obj.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                // IfcBuildingElement is the name of IfcBuiltElement before IFC4X3.
                if (ClassNames.Any(n => string.Compare(n, t.Name, true) == 0 || (t == typeof(IfcBuiltElement) && string.Compare(n, "IfcBuildingElement", true) == 0)))
                    return true;
            }
            return false;
        }
        public override string ToString() { return string.Join(",", ClassNames); }
    }

    /// <summary>
    /// IfcStructuralLoadGroup: PredefinedType, ActionType, ActionSource, Coefficient, Purpose.
    /// Its actions are assigned to it as a group.
    /// </summary>
    [Serializable]
    public class IfcStructuralLoadGroup : IfcGroup
    {
        internal IfcLoadGroupTypeEnum mPredefinedType = IfcLoadGroupTypeEnum.LOAD_GROUP;
        internal IfcActionTypeEnum mActionType = IfcActionTypeEnum.NOTDEFINED;
        internal IfcActionSourceTypeEnum mActionSource = IfcActionSourceTypeEnum.NOTDEFINED;
        internal double mCoefficient = double.NaN;
        internal string mPurpose = "";
        public IfcActionTypeEnum ActionType { get { return mActionType; } set { mActionType = value; } }
        public IfcActionSourceTypeEnum ActionSource { get { return mActionSource; } set { mActionSource = value; } }
        public double Coefficient { get { return mCoefficient; } set { mCoefficient = value; } }
        internal IfcStructuralLoadGroup() : base() { }
        /// <summary>A group loading the model (its LoadedBy) and assigned to it.</summary>
        public IfcStructuralLoadGroup(IfcStructuralAnalysisModel sm, string name, IfcLoadGroupTypeEnum type) : base(sm.Database)
        {
            Name = name;
            mPredefinedType = type;
            sm.mLoadedBy.AddUnique(this);
        }
        protected override string BuildStringSTEP(ReleaseVersion release)
        {
            return base.BuildStringSTEP(release) + "," + E(mPredefinedType) + "," + E(mActionType) + "," + E(mActionSource) + "," + D(mCoefficient) + "," + S(mPurpose);
        }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            mPredefinedType = pEnum(str, ref pos, len, IfcLoadGroupTypeEnum.NOTDEFINED);
            mActionType = pEnum(str, ref pos, len, IfcActionTypeEnum.NOTDEFINED);
            mActionSource = pEnum(str, ref pos, len, IfcActionSourceTypeEnum.NOTDEFINED);
            mCoefficient = pDouble(str, ref pos, len);
            mPurpose = pString(str, ref pos, len);
        }
    }
    /// <summary>IfcStructuralLoadCase: SelfWeightCoefficients.</summary>
    [Serializable]
    public class IfcStructuralLoadCase : IfcStructuralLoadGroup
    {
        internal double[] mSelfWeightCoefficients = null;
        /// <summary>The self-weight coefficients (gravity factors in X, Y, Z); unset gives the zero vector.</summary>
        public Vector3d SelfWeightVector
        {
            get { return mSelfWeightCoefficients == null ? Vector3d.Zero : new Vector3d(mSelfWeightCoefficients[0], mSelfWeightCoefficients[1], mSelfWeightCoefficients[2]); }
            set { mSelfWeightCoefficients = new double[] { value.X, value.Y, value.Z }; }
        }
        internal IfcStructuralLoadCase() : base() { }
        public IfcStructuralLoadCase(IfcStructuralAnalysisModel sm, string name) : base(sm, name, IfcLoadGroupTypeEnum.LOAD_CASE) { }
        protected override string BuildStringSTEP(ReleaseVersion release)
        {
            return base.BuildStringSTEP(release) + "," + (mSelfWeightCoefficients == null ? "$" : ParserSTEP.ListDoubleToString(mSelfWeightCoefficients));
        }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            List<double> values = ParserSTEP.StripListDouble(str, ref pos, len);
            if (values.Count == 3)
                mSelfWeightCoefficients = values.ToArray();
        }
        /// <summary>A linear force of this case on each curve member (global unless local); the ids of the new actions are appended to entities.</summary>
        internal void AddCurveActions(string name, List<IfcStructuralCurveMember> members, IfcStructuralLoadLinearForce load, bool local, bool projected, List<int> entities)
        {
            foreach (IfcStructuralCurveMember member in members)
            {
                IfcStructuralCurveAction action = new IfcStructuralCurveAction(this, member, load, !local, projected, IfcStructuralCurveActivityTypeEnum.CONST) { Name = name };
                entities.Add(action.StepId);
            }
        }
        /// <summary>A point action of this case at each connection; the ids of the new actions are appended to entities.</summary>
        internal void AddPointActions(string name, List<IfcStructuralPointConnection> points, IfcStructuralLoadSingleForce load, bool global, List<int> entities)
        {
            foreach (IfcStructuralPointConnection point in points)
            {
                IfcStructuralPointAction action = new IfcStructuralPointAction(this, point, load, global) { Name = name };
                entities.Add(action.StepId);
            }
        }
        /// <summary>A planar action of this case on each surface member; the ids of the new actions are appended to entities.</summary>
        internal void AddPlanarActions(string name, List<IfcStructuralSurfaceMember> members, IfcStructuralLoadPlanarForce load, bool global, bool projected, List<int> entities)
        {
            foreach (IfcStructuralSurfaceMember member in members)
            {
                IfcStructuralPlanarAction action = new IfcStructuralPlanarAction(this, member, load, global, projected) { Name = name };
                entities.Add(action.StepId);
            }
        }
    }

    public partial class IfcProject
    {
        /// <summary>
        /// Adds the project's structural analysis model (found through the root spatial element,
        /// else among the project's declared definitions) to the analysis model s.
        /// </summary>
        internal void extractStructureAnalysis(StructureAnalysisModel s, IfcStructuralAnalysisModel.ConvertFromIfcOptions options)
        {
            IfcSpatialElement root = RootElement();
            IfcStructuralAnalysisModel model = root == null ? null : root.FindStructAnalysisModel(false);
            if (model == null)
                model = mDeclares.SelectMany(x => x.RelatedDefinitions).OfType<IfcStructuralAnalysisModel>().FirstOrDefault();
            if (model == null)
                model = mDatabase.Objects.OfType<IfcStructuralAnalysisModel>().FirstOrDefault();
            if (model != null)
                model.ConvertTo(s, options);
        }
    }

    /// <summary>File dialogs for IFC files.</summary>
    public static class UtilityIFC
    {
        private const string sFilter = "IFC files (*.ifc)|*.ifc|All files (*.*)|*.*";
        /// <summary>Asks for a file to write; "" when cancelled.</summary>
        public static string SeekSavePath()
        {
            using (System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog() { Filter = sFilter, DefaultExt = "ifc" })
                return dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK ? dialog.FileName : "";
        }
        /// <summary>Asks for a file to read; "" when cancelled.</summary>
        public static string SeekOpenPath()
        {
            using (System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog() { Filter = sFilter })
                return dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK ? dialog.FileName : "";
        }
    }
}
