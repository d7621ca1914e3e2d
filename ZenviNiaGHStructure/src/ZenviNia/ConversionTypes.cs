/*
 * Wraps the structural model's objects in Grasshopper goo types so they can travel along
 * Grasshopper wires and show up in panels and tooltips. Most wrappers follow one pattern: they
 * hold a Value, report fixed type names, duplicate by building a new wrapper from the existing
 * Value, refuse every cast, and report Read as failed and Write as done without writing data. Load
 * cases and combinations can also cast to their integer ID. The GH_SSIEnum subclasses only fix
 * each enum's default member. GH_LoadIntensity wraps a mesh that Grasshopper can preview and bake.
 */
using System;

namespace ZenviNia
{
  namespace GH
  {
    namespace Structure
    {
      using Structure = global::ZenviNia.Structure;

      /// <summary>
      /// Goo for a single load case. Through IGH_ComboCandidate it can be given to the same inputs
      /// as a load case combination.
      /// </summary>
      public class GH_LoadCase : Grasshopper.Kernel.Types.GH_Goo<Structure.StructLoads.StructLoadCase>, IGH_ComboCandidate
      {
        /// <summary>
        /// Starts with a new StructLoadCase, so Value is never null here and ToString and ID work
        /// on an empty wrapper.
        /// </summary>
        public GH_LoadCase() : base(new Structure.StructLoads.StructLoadCase()) { }
        public GH_LoadCase(Structure.StructLoads.StructLoadCase lc) : base(lc) { }
        public GH_LoadCase(GH_LoadCase a) : base(a.Value) { }
        /// <summary>
        /// Casts a load case to its ID. The Grasshopper integer goo is tested before plain Int32,
        /// so the order decides the result for broad targets: with T as object or IGH_Goo the first
        /// test passes, and a case with ID 5 becomes a GH_Integer holding 5 rather than a boxed 5.
        /// </summary>
        public override bool CastTo<T>(ref T target)
        {
          if (typeof(T).IsAssignableFrom(Grasshopper.Kernel.GH_TypeLib.t_gh_int))
          {
            object temp = new Grasshopper.Kernel.Types.GH_Integer(Value.ID);
            target = (T)temp;
            return true;
          }
          if(typeof(T).IsAssignableFrom(Grasshopper.Kernel.GH_TypeLib.t_int32))
          {
            object temp = Value.ID;
            target = (T)temp;
            return true;
          }
          // Every other target, for example GH_Number or a string, is refused and gets its default
          // value.
          target = default;
          return false; }
        public override string ToString() { return Value.ToString(); }

        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_LoadCase(this); }

        public override bool IsValid => true;
        public override string TypeDescription { get { return "Structural Load Case"; } }
        public override string TypeName { get { return "StrLoadCase"; } }
        /// <summary>
        /// Read reports failure and Write reports success without writing anything, so no case data
        /// goes into a saved document.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return false; }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }

        /// <summary>
        /// Lets callers read the case number without going through Value.
        /// </summary>
        public int ID { get { return Value.ID; } }
      }
      /// <summary>
      /// Goo for a load case combination, built on GH_LoadAggregate. It can be offered both where
      /// combinations are accepted and where a P-delta case is chosen.
      /// </summary>
      public class GH_LoadCaseCombo : GH_LoadAggregate, IGH_ComboCandidate, IGH_PDeltaCaseCandidate
      {
        /// <summary>
        /// The parameterless form still supplies a new StructLoadCaseCombination rather than
        /// leaving Value empty.
        /// </summary>
        public GH_LoadCaseCombo() : base(new Structure.StructLoads.StructLoadCaseCombination()) { }
        public GH_LoadCaseCombo(Structure.StructLoads.StructLoadCaseCombination a) : base(a) { }
        public GH_LoadCaseCombo(GH_LoadCaseCombo a) : base(a.Value) { }
        public override string TypeDescription { get { return "Structural Load Case Combination"; } }
        public override string TypeName { get { return "StrLoadCaseCombo"; } }
        public int ID { get { return Value.ID; } }
        /// <summary>
        /// Prefixes the ID with "C"; ID 3 gives "C3". GH_AnalysisCase uses "A", so a combination
        /// and an analysis case with the same ID give different descriptions.
        /// </summary>
        string IGH_PDeltaCaseCandidate.CaseDescription { get { return "C" + Value.ID.ToString(); } }

        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_LoadCaseCombo(this); }
        /// <summary>
        /// Same cast rule as GH_LoadCase. The GH_Integer branch comes first, so an object or
        /// IGH_Goo target receives a GH_Integer, and only an exact Int32 target gets the raw ID.
        /// </summary>
        public override bool CastTo<T>(ref T target)
        {
          if (typeof(T).IsAssignableFrom(Grasshopper.Kernel.GH_TypeLib.t_gh_int))
          {
            object temp = new Grasshopper.Kernel.Types.GH_Integer(Value.ID);
            target = (T)temp;
            return true;
          }
          if(typeof(T).IsAssignableFrom(Grasshopper.Kernel.GH_TypeLib.t_int32))
          {
            object temp = Value.ID;
            target = (T)temp;
            return true;
          }
          target = default;
          return false;
        }
      }
      #region GSA
      /// <summary>
      /// The default layer is MIDDLE.
      /// </summary>
      public class GH_Result2dLayer : GH_SSIEnum<Structure.GSA.Results.Result2dLayer> { public GH_Result2dLayer() : base(Structure.GSA.Results.Result2dLayer.MIDDLE) { }
        /// <summary>
        /// Wraps the given layer instead of the MIDDLE default.
        /// </summary>
        public GH_Result2dLayer(Structure.GSA.Results.Result2dLayer a) : base(a) { } }
      #endregion GSA
      /// <summary>
      /// Goo for an analysis case. It can be picked as a P-delta case but, unlike GH_LoadCaseCombo,
      /// not as a combination candidate.
      /// </summary>
      public class GH_AnalysisCase : GH_LoadAggregate, IGH_PDeltaCaseCandidate
      {
        /// <summary>
        /// Calls the base parameterless constructor without supplying a case, unlike
        /// GH_LoadCaseCombo's default constructor.
        /// </summary>
        public GH_AnalysisCase() { }
        public GH_AnalysisCase(Structure.StructLoads.StructAnalysisCase a) : base(a) { }
        public GH_AnalysisCase(GH_AnalysisCase a) : base(a.Value) { }

        public override string TypeDescription { get { return "Structural AnalysisCase"; } }
        public override string TypeName { get { return "StrAnalysisCase"; } }
        /// <summary>
        /// For ID 3 this gives "A3", which keeps it apart from the "C3" of a combination with the
        /// same number.
        /// </summary>
        string IGH_PDeltaCaseCandidate.CaseDescription { get { return "A" + Value.ID.ToString(); } }
      }
      /// <summary>
      /// Plain goo wrapper for a 2D member topology. It has no casts and no stored data.
      /// </summary>
      public class GH_Topology2dMember : Grasshopper.Kernel.Types.GH_Goo<Structure.Elements.StructMember2d.Topology2dMember>
      {
        /// <summary>
        /// GH_Goo's parameterless constructor leaves Value at the type's default, so nothing is
        /// wrapped until a value is assigned.
        /// </summary>
        public GH_Topology2dMember() { }
        public GH_Topology2dMember(Structure.Elements.StructMember2d.Topology2dMember a) : base(a) { }
        public GH_Topology2dMember(GH_Topology2dMember a) : base(a.Value) { }
        /// <summary>
        /// Refuses every target type, so this goo only connects to inputs that accept it directly.
        /// </summary>
        public override bool CastTo<T>(ref T target) { target = default; return false; }
        public override string ToString() { return Value.ToString(); }

        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_Topology2dMember(this); }

        public override bool IsValid => true;
        public override string TypeDescription { get { return "Topology2dMember"; } }
        public override string TypeName { get { return "Topology2dMember"; } }
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return false; }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }
      }
      /// <summary>
      /// Plain wrapper for a GSA assembly. Its type name and description are the strings "Member".
      /// </summary>
      public class GH_GsaAssembly : Grasshopper.Kernel.Types.GH_Goo<Structure.GSA.GsaAssembly>
      {
        public GH_GsaAssembly() { }
        public GH_GsaAssembly(Structure.GSA.GsaAssembly a) : base(a) { }
        public GH_GsaAssembly(GH_GsaAssembly a) : base(a.Value) { }
        public override bool CastTo<T>(ref T target) { target = default; return false; }
        public override string ToString() { return Value.ToString(); }

        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_GsaAssembly(this); }

        public override bool IsValid => true;
        public override string TypeDescription { get { return "Member"; } }
        public override string TypeName { get { return "Member"; } }
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return false; }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }
      }
      /// <summary>
      /// Plain wrapper for a structural member. It follows the same pattern: no casts, Read reports
      /// failure, and Write writes nothing.
      /// </summary>
      public class GH_Member : Grasshopper.Kernel.Types.GH_Goo<Structure.Elements.StructMember>
      {
        public GH_Member() { }
        public GH_Member(Structure.Elements.StructMember a) : base(a) { }
        public GH_Member(GH_Member a) : base(a.Value) { }
        public override bool CastTo<T>(ref T target) { target = default; return false; }
        public override string ToString() { return Value.ToString(); }

        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_Member(this); }

        public override bool IsValid => true;
        public override string TypeDescription { get { return "Member"; } }
        public override string TypeName { get { return "Member"; } }
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return false; }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }
      }
      /// <summary>
      /// Member-end goo that reuses all of GH_StructObj's behaviour. Both constructors are
      /// internal, so only code in this assembly can create one.
      /// </summary>
      public class GH_MemberEnd : GH_StructObj
      {
        internal GH_MemberEnd(Structure.StructObj o) : base(o) { }
        internal GH_MemberEnd() : base() { }
      }
      /// <summary>
      /// Wrapper for a 1D member's effective length. Its constructors are internal, so only code in
      /// this assembly can create one.
      /// </summary>
      public class GH_MemberEffectiveLength : Grasshopper.Kernel.Types.GH_Goo<Structure.Elements.StructMember1d.MemberEffectiveLength> {
        internal GH_MemberEffectiveLength(ZenviNia.Structure.Elements.StructMember1d.MemberEffectiveLength o) : base(o) { }
        internal GH_MemberEffectiveLength() : base() { }
        public override bool CastTo<T>(ref T target) { target = default; return false; }
        public override string ToString() { return Value.ToString(); }

        /// <summary>
        /// There is no copy constructor, so Duplicate builds the new wrapper directly from the
        /// current Value.
        /// </summary>
        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_MemberEffectiveLength(Value); }

        public override bool IsValid => true;
        public override string TypeDescription { get { return "Effective Length"; } }
        public override string TypeName { get { return "Effective Length"; } }
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return false; }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }
      }
      /// <summary>
      /// Plain wrapper for a steel beam design, with the usual no-cast, no-storage behaviour.
      /// </summary>
      public class GH_SteelDesign : Grasshopper.Kernel.Types.GH_Goo<Structure.Elements.SteelBeamDesign>
      {
        public GH_SteelDesign() { }
        public GH_SteelDesign(Structure.Elements.SteelBeamDesign a) : base(a) { }
        public GH_SteelDesign(GH_SteelDesign a) : base(a.Value) { }
        public override bool CastTo<T>(ref T target) { target = default; return false; }
        public override string ToString() { return Value.ToString(); }

        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_SteelDesign(this); }

        public override bool IsValid => true;
        public override string TypeDescription { get { return "SteelDesign"; } }
        public override string TypeName { get { return "SteelDesign"; } }
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return false; }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }
      }
      /// <summary>
      /// Wraps the nested Restraint type, while GH_SteelRestraintProperty below wraps the enclosing
      /// SteelRestraint.
      /// </summary>
      public class GH_SteelRestraint : Grasshopper.Kernel.Types.GH_Goo<Structure.Elements.SteelRestraint.Restraint>
      {
        public GH_SteelRestraint() { }
        public GH_SteelRestraint(Structure.Elements.SteelRestraint.Restraint a) : base(a) { }
        public GH_SteelRestraint(GH_SteelRestraint a) : base(a.Value) { }
        public override bool CastTo<T>(ref T target) { target = default; return false; }
        public override string ToString() { return Value.ToString(); }

        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_SteelRestraint(this); }

        public override bool IsValid => true;
        public override string TypeDescription { get { return "SteelRestraint"; } }
        public override string TypeName { get { return "SteelRestraint"; } }
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return false; }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }
      }
      /// <summary>
      /// Goo for a whole SteelRestraint object, kept apart from the single Restraint wrapped by
      /// GH_SteelRestraint.
      /// </summary>
      public class GH_SteelRestraintProperty : Grasshopper.Kernel.Types.GH_Goo<Structure.Elements.SteelRestraint>
      {
        public GH_SteelRestraintProperty() { }
        public GH_SteelRestraintProperty(Structure.Elements.SteelRestraint a) : base(a) { }
        public GH_SteelRestraintProperty(GH_SteelRestraintProperty a) : base(a.Value) { }
        public override bool CastTo<T>(ref T target) { target = default; return false; }
        public override string ToString() { return Value.ToString(); }

        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_SteelRestraintProperty(this); }

        public override bool IsValid => true;
        public override string TypeDescription { get { return "SteelRestraintProperty"; } }
        public override string TypeName { get { return "SteelRestraintProperty"; } }
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return false; }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }
      }
      /// <summary>
      /// The default load case type is UNDEF.
      /// </summary>
      public class GH_LoadCaseType : GH_SSIEnum<Structure.StructLoads.StructLoadCase.TYPE> { public GH_LoadCaseType() : base(Structure.StructLoads.StructLoadCase.TYPE.UNDEF) { }
        /// <summary>
        /// Wraps the given load case type instead of the UNDEF default.
        /// </summary>
        public GH_LoadCaseType(Structure.StructLoads.StructLoadCase.TYPE a) : base(a) { } }
      /// <summary>
      /// Base goo for analysis tasks. The modal and buckling subclasses reuse all of its members.
      /// </summary>
      public class GH_AnalysisTask : Grasshopper.Kernel.Types.GH_Goo<Structure.StructLoads.StructTask>
      {
        public GH_AnalysisTask() { }
        public GH_AnalysisTask(Structure.StructLoads.StructTask a) : base(a) { }
        public GH_AnalysisTask(GH_AnalysisTask a) : base(a.Value) { }
        public override bool CastTo<T>(ref T target) { target = default; return false;
        }
        public override string ToString() { return Value.ToString(); }

        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_AnalysisTask(this); }

        public override bool IsValid => true;
        public override string TypeDescription { get { return "Structural AnalysisTask"; } }
        public override string TypeName { get { return "StrAnalysisTask"; } }
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return false; }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }
      }
      /// <summary>
      /// Differs from GH_AnalysisTask only by its type. Its one constructor needs a task, so it
      /// cannot be created empty.
      /// </summary>
      public class GH_AnalysisTaskModal : GH_AnalysisTask { public GH_AnalysisTaskModal(Structure.StructLoads.StructTask a) : base(a) { } }
      /// <summary>
      /// Also differs from GH_AnalysisTask only by its type, and it too needs a task to be
      /// constructed.
      /// </summary>
      public class GH_AnalysisTaskModalBuckling : GH_AnalysisTask { public GH_AnalysisTaskModalBuckling(Structure.StructLoads.StructTask a) : base(a) { } }
      /// <summary>
      /// Goo for solver parameters. Unlike most wrappers here, its default form holds a new
      /// StructTaskGssParam rather than an empty Value.
      /// </summary>
      public class GH_SolveParam : Grasshopper.Kernel.Types.GH_Goo<Structure.StructLoads.StructTaskGss.StructTaskGssParam>
      {
        public GH_SolveParam() : base(new Structure.StructLoads.StructTaskGss.StructTaskGssParam()) { }
        public GH_SolveParam(Structure.StructLoads.StructTaskGss.StructTaskGssParam a) : base(a) { }
        public GH_SolveParam(GH_SolveParam a) : base(a.Value) { }
        public override bool CastTo<T>(ref T target) { target = default; return false; }
        public override string ToString() { return Value.ToString(); }

        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_SolveParam(this); }

        public override bool IsValid => true;
        public override string TypeDescription { get { return "Structural SolverParam"; } }
        public override string TypeName { get { return "StrSolverParam"; } }
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return false; }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }
      }
      /// <summary>
      /// Holds modal analysis options as internal fields that only code in this assembly reads.
      /// Without arguments, the mass option is LOADS, every scale and factor is 1, mMassCase is
      /// empty, mSturm and mNormDisp are true, mIgnore is false and mJacobi is 12. mRstrnt and mDir
      /// keep their enum type's default value.
      /// </summary>
      public class AnalysisModalOptions
      {
        internal Structure.StructLoads.StructTaskGss.StructTaskGssParam.RESTRAINT mRstrnt;
        internal Structure.StructLoads.StructTaskGss.StructTaskInfoBuckling.MASSOP mMass = Structure.StructLoads.StructTaskGss.StructTaskInfoBuckling.MASSOP.LOADS;
        internal double mMassScl = 1, mCaseScl = 1, mSP = 1, mMP=1, mNormScl = 1;
        internal string mMassCase = "";
        internal Structure.CARTAXIS mDir;
        internal bool mSturm = true, mIgnore, mNormDisp = true;

        internal int mJacobi = 12;
        public AnalysisModalOptions() { }
        /// <summary>
        /// Arguments map to fields in call order: mScale to mMassScl, massC to mMassCase, CScale to
        /// mCaseScl, sp to mSP, mp to mMP, ignoreOff to mIgnore and normScl to mNormScl. Every
        /// field is overwritten, so the defaults above apply only to the parameterless form.
        /// </summary>
        public AnalysisModalOptions(Structure.StructLoads.StructTaskGss.StructTaskGssParam.RESTRAINT r, Structure.StructLoads.StructTaskGss.StructTaskInfoBuckling.MASSOP m, double mScale, string massC, Structure.CARTAXIS dir, double CScale, double sp, double mp, bool sturm, bool ignoreOff, bool normDisp, double normScl, int jacobi)
        {
          mRstrnt = r; mMass = m; mMassScl = mScale; mMassCase = massC; mDir = dir; mCaseScl = CScale; mSP = sp; mMP = mp;
          mSturm = sturm; mIgnore = ignoreOff; mNormDisp = normDisp; mNormScl = normScl; mJacobi = jacobi;
        }
      }
      /// <summary>
      /// Carries AnalysisModalOptions along wires. There is no parameterless constructor, so
      /// Grasshopper cannot create an empty instance.
      /// </summary>
      public class GH_AnalysisModalOptions : Grasshopper.Kernel.Types.GH_Goo<AnalysisModalOptions>
      {
        public GH_AnalysisModalOptions(AnalysisModalOptions a) : base(a) { }
        public GH_AnalysisModalOptions(GH_AnalysisModalOptions a) : base(a.Value) { }
        public override bool CastTo<T>(ref T target) { target = default; return false; }
        /// <summary>
        /// AnalysisModalOptions does not override ToString, so this shows the full type name,
        /// ZenviNia.GH.Structure.AnalysisModalOptions, rather than any option values.
        /// </summary>
        public override string ToString() { return Value.ToString(); }

        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_AnalysisModalOptions(this); }

        public override bool IsValid => true;
        public override string TypeDescription { get { return "Structural AnalysisModalOptions"; } }
        public override string TypeName { get { return "StrAnalysisModalOptions"; } }
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return false; }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }
      }
      /// <summary>
      /// Form-finding enum goo whose default is NONE.
      /// </summary>
      public class GH_FormFindingType : GH_SSIEnum<Structure.StructLoads.FORMFINDING>
      {
        public GH_FormFindingType() : base(Structure.StructLoads.FORMFINDING.NONE) { }
        public GH_FormFindingType(Structure.StructLoads.FORMFINDING a) : base(a) { }
      }
      /// <summary>
      /// Solver front option goo whose default is DIRECT.
      /// </summary>
      public class GH_StructSolveFrontOp : GH_SSIEnum<Structure.StructLoads.StructTaskGss.FRONTOP>
      {
        public GH_StructSolveFrontOp() : base(Structure.StructLoads.StructTaskGss.FRONTOP.DIRECT) { }
        public GH_StructSolveFrontOp(Structure.StructLoads.StructTaskGss.FRONTOP a) : base(a) { }
      }
      /// <summary>
      /// Preconditioner goo whose default is PRE_JACOBI.
      /// </summary>
      public class GH_StructSolvePreConditioner : GH_SSIEnum<Structure.StructLoads.StructTaskGss.StructTaskGssParam.PRECONDITIONER>
      {
        public GH_StructSolvePreConditioner() : base(Structure.StructLoads.StructTaskGss.StructTaskGssParam.PRECONDITIONER.PRE_JACOBI) { }
        public GH_StructSolvePreConditioner(Structure.StructLoads.StructTaskGss.StructTaskGssParam.PRECONDITIONER a) : base(a) { }
      }
      /// <summary>
      /// Restraint option goo whose default is ALL_RESTRAINTS.
      /// </summary>
      public class GH_StructSolveRestraint : GH_SSIEnum<Structure.StructLoads.StructTaskGss.StructTaskGssParam.RESTRAINT>
      {
        public GH_StructSolveRestraint() : base(Structure.StructLoads.StructTaskGss.StructTaskGssParam.RESTRAINT.ALL_RESTRAINTS) { }
        public GH_StructSolveRestraint(Structure.StructLoads.StructTaskGss.StructTaskGssParam.RESTRAINT a) : base(a) { }
      }
      /// <summary>
      /// Mass option goo whose default, LOADS, matches the mMass default in AnalysisModalOptions.
      /// </summary>
      public class GH_StructSolveMassOpt : GH_SSIEnum<Structure.StructLoads.StructTaskGss.StructTaskInfoBuckling.MASSOP>
      {
        public GH_StructSolveMassOpt() : base(Structure.StructLoads.StructTaskGss.StructTaskInfoBuckling.MASSOP.LOADS) { }
        public GH_StructSolveMassOpt(Structure.StructLoads.StructTaskGss.StructTaskInfoBuckling.MASSOP m) : base(m) { }
      }
      #region Model-sourcing classes
      public class GH_PropSecType : GH_SSIEnum<Structure.Props.StructPropSec.TYPE> {
        /// <summary>
        /// The default section type is NA.
        /// </summary>
        public GH_PropSecType() : base(Structure.Props.StructPropSec.TYPE.NA) { }
        public GH_PropSecType(Structure.Props.StructPropSec.TYPE a) : base(a) { } }
      /// <summary>
      /// Goo for a load direction. Its default points along Z in the global axis system.
      /// </summary>
      public class GH_LoadDir : Grasshopper.Kernel.Types.GH_Goo<Structure.StructLoads.StructLoadDirection>
      {
        public GH_LoadDir() : base(new Structure.StructLoads.StructLoadDirection(Structure.StructLoads.AxisReference.GLOBAL, Structure.DIRECTION.Z)) { }
        public GH_LoadDir(Structure.StructLoads.StructLoadDirection a) : base(a) { }
        public GH_LoadDir(GH_LoadDir a) : base(a.Value) { }
        public override bool CastTo<T>(ref T target) { target = default; return false; }
        public override string ToString() { return Value.ToString(); }

        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_LoadDir(this); }

        public override bool IsValid => true;
        public override string TypeDescription { get { return "Structural Load Direction"; } }
        public override string TypeName { get { return "StrLoadDir"; } }
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return false; }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }
      }
      /// <summary>
      /// 2D load direction goo whose default is LOCAL.
      /// </summary>
      public class GH_Load2dDir : GH_SSIEnum<Structure.StructLoads.DIRECTION2d> { public GH_Load2dDir() : base(Structure.StructLoads.DIRECTION2d.LOCAL) { }
        public GH_Load2dDir(Structure.StructLoads.DIRECTION2d v) : base(v) { } }
      /// <summary>
      /// Geometric goo around a mesh showing load intensity. Grasshopper can draw it in viewports
      /// and bake it into a Rhino document, and every member treats a null mesh as "nothing to
      /// show".
      /// </summary>
      public class GH_LoadIntensity : Grasshopper.Kernel.Types.GH_GeometricGoo<Rhino.Geometry.Mesh>, Grasshopper.Kernel.IGH_BakeAwareData, Grasshopper.Kernel.IGH_PreviewData
      {
        /// <summary>
        /// Identifier kept beside the mesh. The copy constructor carries it over, so duplicates
        /// keep the same mID.
        /// </summary>
        internal int mID;
        internal GH_LoadIntensity() { }
        internal GH_LoadIntensity(int id, Rhino.Geometry.Mesh m) : base(m) { mID = id; }
        internal GH_LoadIntensity(GH_LoadIntensity li) : this(li.mID, li.Value) { }

        /// <summary>
        /// Transforms a duplicate of the mesh, so the stored mesh is left untouched. Without a mesh
        /// it returns BoundingBox.Empty.
        /// </summary>
        public override Rhino.Geometry.BoundingBox GetBoundingBox(Rhino.Geometry.Transform xform)
        {
          if (Value != null) { Rhino.Geometry.Mesh m = Value.DuplicateMesh(); m.Transform(xform); return m.GetBoundingBox(false); }
          return Rhino.Geometry.BoundingBox.Empty;
        }
        public override Grasshopper.Kernel.Types.IGH_GeometricGoo Morph(Rhino.Geometry.SpaceMorph xMorph) { return this; }
        public override Grasshopper.Kernel.Types.IGH_GeometricGoo DuplicateGeometry() { return new GH_LoadIntensity(this); }
        public Rhino.Geometry.BoundingBox CalculateBoundingBox() { return Boundingbox; }
        public override Grasshopper.Kernel.Types.IGH_GeometricGoo Transform(Rhino.Geometry.Transform xform) { return new GH_LoadIntensity(this); }
        public override bool LoadGeometry() { return false; }
        public override bool LoadGeometry(Rhino.RhinoDoc doc) { return false; }
        /// <summary>
        /// GetBoundingBox(false) asks RhinoCommon for the fast rather than the accurate box. A null
        /// mesh gives Empty.
        /// </summary>
        public override Rhino.Geometry.BoundingBox Boundingbox { get { if (Value != null) return Value.GetBoundingBox(false); return Rhino.Geometry.BoundingBox.Empty; } }
        /// <summary>
        /// Setting Value to null makes IsValid false, Boundingbox Empty, drawing a no-op,
        /// BakeGeometry return false and Write skip its chunk.
        /// </summary>
        public override void ClearCaches() { Value = null; }
        public override bool IsGeometryLoaded => true;
        public override bool IsReferencedGeometry => false;
        /// <summary>
        /// No Rhino object is referenced, so this is always Guid.Empty and assignments are ignored.
        /// </summary>
        public override Guid ReferenceID { get { return Guid.Empty; } set { } }
        /// <summary>
        /// Nothing can be converted into load intensity goo.
        /// </summary>
        public override bool CastFrom(object source) { return false; }
        /// <summary>
        /// Checks GH_Mesh before the raw RhinoCommon Mesh, so an object or IGH_Goo target receives
        /// a GH_Mesh wrapping the same mesh, and only a Mesh target gets the mesh itself.
        /// </summary>
        public override bool CastTo<T>(ref T target)
        {
          if (typeof(T).IsAssignableFrom(Grasshopper.Kernel.GH_TypeLib.t_gh_mesh))
          {
            object temp = new Grasshopper.Kernel.Types.GH_Mesh(Value);
            target = (T)temp;
            return true;
          }
          if (typeof(T).IsAssignableFrom(Grasshopper.Kernel.GH_TypeLib.t_rc_mesh))
          {
            object temp = Value;
            target = (T)temp;
            return true;
          }
          target = default;
          return false;
        }
        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_LoadIntensity(this); }

        /// <summary>
        /// Validity depends only on whether a mesh is present.
        /// </summary>
        public override bool IsValid => Value != null;
        public override string TypeDescription { get { return "Structural Load Intensity"; } }
        public override string TypeName { get { return "StructLoadIntensity"; } }
        public bool Read(GH_IO.Serialization.GH_IReader reader) { return true; }
        /// <summary>
        /// When a mesh is present, writes its ToString text under the key "Beam" in a
        /// "ReferenceData" chunk. It reports success in either case.
        /// </summary>
        public bool Write(GH_IO.Serialization.GH_IWriter writer) { if (IsValid) writer.CreateChunk("ReferenceData").SetString("Beam", Value.ToString()); return true; }

        /// <summary>
        /// Adds the mesh with the given attributes to the document's object table and returns its
        /// new id. Without a mesh it outputs Guid.Empty and returns false.
        /// </summary>
        public bool BakeGeometry(Rhino.RhinoDoc doc, Rhino.DocObjects.ObjectAttributes att, out Guid obj_guid)
        {
          if (IsValid) { obj_guid = doc.Objects.AddMesh(Value, att); return true; }
          obj_guid = Guid.Empty;
          return false;
        }
        /// <summary>
        /// The preview clipping box is the same fast bounding box as Boundingbox.
        /// </summary>
        public Rhino.Geometry.BoundingBox ClippingBox { get { return Boundingbox; } }
        /// <summary>
        /// DrawMeshFalseColors shades the faces from the mesh's vertex colours, so the intensity
        /// shows only if those colours have been set.
        /// </summary>
        void Grasshopper.Kernel.IGH_PreviewData.DrawViewportMeshes(Grasshopper.Kernel.GH_PreviewMeshArgs args)
        {
          if (Value != null) { args.Pipeline.DrawMeshFalseColors(Value); }
        }
        void Grasshopper.Kernel.IGH_PreviewData.DrawViewportWires(Grasshopper.Kernel.GH_PreviewWireArgs args)
        {
          // Draws the mesh edges in the preview colour and thickness Grasshopper supplies, which
          // change with selection state.
          if (Value != null) { args.Pipeline.DrawMeshWires(Value, args.Color, args.Thickness); }
        }
        /// <summary>
        /// Shows a fixed label whatever mesh is held.
        /// </summary>
        public override string ToString() { return "StructuralLoadIntensity"; }
      }
      #endregion
    }
  }
}
