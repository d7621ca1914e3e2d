/*
 * Wraps element releases, element and member attribute sets, member mesh, fire and time exposure
 * parameters, 2D property parameters, section modifiers, slab calculation options, region mesh
 * tools and finite element generation options as Grasshopper goo, so components can pass them
 * through parameters. Each parameterless constructor builds a default value, so a wrapper made
 * with no argument starts from usable settings rather than null. Duplicate makes a new wrapper
 * around the current Value. Only the release wrapper overrides writing and reading; the rest take
 * that behaviour from GH_GG_Goo.
 */
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.GSA;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Releases of an element end: six flags in the order x, y, z, xx, yy, zz. A new wrapper holds
    /// no releases. The flags are saved, so a release kept as persistent data survives reloading.
    /// </summary>
    public class GH_ElemRelease : GH_Goo<StructElementRelease>
    {
        /// <summary>
        /// Starting from a default-constructed release means Write has a Value to read even for a
        /// wrapper created with no argument.
        /// </summary>
        public GH_ElemRelease() : base(new StructElementRelease()) { }
        public GH_ElemRelease(StructElementRelease r) : base(r) { }
        /// <summary>
        /// Duplicate goes through this constructor, so the copy takes r's current Value.
        /// </summary>
        public GH_ElemRelease(GH_ElemRelease r) : base(r.Value) { }

        public override IGH_Goo Duplicate() { return new GH_ElemRelease(this); }
        /// <summary>
        /// A null release, given through the second constructor or assigned to Value, makes the
        /// wrapper invalid.
        /// </summary>
        public override bool IsValid { get { return Value != null; } }
        public override string TypeDescription { get { return "Element Release"; } }
        public override string TypeName { get { return "ElemRelease"; } }
        /// <summary>
        /// A null Value gives empty text instead of an exception.
        /// </summary>
        public override string ToString() { return Value == null ? "" : Value.ToString(); }

        /// <summary>
        /// All six flags share the key R and are told apart by index 0 to 5, in the same x, y, z,
        /// xx, yy, zz order Read uses. Renumbering only one side would swap releases on reload, and
        /// the chunk name must also stay equal to the one Read looks up.
        /// </summary>
        public override bool Write(GH_IWriter writer)
        {
            GH_IWriter chunk = writer.CreateChunk("Release");
            chunk.SetBoolean("R", 0, Value.ReleaseX);
            chunk.SetBoolean("R", 1, Value.ReleaseY);
            chunk.SetBoolean("R", 2, Value.ReleaseZ);
            chunk.SetBoolean("R", 3, Value.ReleaseXx);
            chunk.SetBoolean("R", 4, Value.ReleaseYy);
            chunk.SetBoolean("R", 5, Value.ReleaseZz);
            return true;
        }
        public override bool Read(GH_IReader reader)
        {
            // A file written without this chunk makes Read report failure and leaves the current
            // Value as it was.
            GH_IReader chunk = reader.FindChunk("Release");
            if (chunk == null)
                return false;
            // Index i feeds the constructor's i-th argument. For example, a saved R index 3 of
            // true becomes the xx release, so the constructor's parameter order must stay aligned
            // with Write.
            Value = new StructElementRelease(chunk.GetBoolean("R", 0), chunk.GetBoolean("R", 1), chunk.GetBoolean("R", 2),
                chunk.GetBoolean("R", 3), chunk.GetBoolean("R", 4), chunk.GetBoolean("R", 5));
            return true;
        }
    }

    /// <summary>
    /// Attributes given to the 1D elements a component creates; a new wrapper holds defaults.
    /// </summary>
    public class GH_BeamAtts : GH_GG_Goo<StructElem.StructCurveElemAtts>
    {
        /// <summary>
        /// A wrapper created with no argument holds a fresh beam attribute set rather than null.
        /// </summary>
        public GH_BeamAtts() : base(new StructElem.StructCurveElemAtts()) { }
        public GH_BeamAtts(StructElem.StructCurveElemAtts a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_BeamAtts(Value); }
        public override string TypeDescription { get { return "Structural Beam Attributes"; } }
        public override string TypeName { get { return "StrBeamAtts"; } }
    }

    /// <summary>
    /// Attributes given to the 2D elements a component creates; a new wrapper holds defaults.
    /// </summary>
    public class GH_FiniteElemAtts : GH_GG_Goo<StructElem.StructFiniteElemAtts>
    {
        /// <summary>
        /// The parameterless form starts from a default-constructed set of finite element
        /// attributes.
        /// </summary>
        public GH_FiniteElemAtts() : base(new StructElem.StructFiniteElemAtts()) { }
        public GH_FiniteElemAtts(StructElem.StructFiniteElemAtts a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_FiniteElemAtts(Value); }
        public override string TypeDescription { get { return "Structural Finite Element Attributes"; } }
        public override string TypeName { get { return "StrFEAtts"; } }
    }

    /// <summary>
    /// Wraps StructMember1d's attribute set; the parameterless form starts from its defaults.
    /// </summary>
    public class GH_Member1DAtts : GH_GG_Goo<StructMember1d.StructMember1dAtts>
    {
        public GH_Member1DAtts() : base(new StructMember1d.StructMember1dAtts()) { }
        public GH_Member1DAtts(StructMember1d.StructMember1dAtts a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_Member1DAtts(Value); }
        public override string TypeDescription { get { return "Member 1D Attributes"; } }
        public override string TypeName { get { return "Member1DAtts"; } }
    }

    /// <summary>
    /// Wraps StructMember2d's attribute set, again starting from a default-constructed one when no
    /// argument is given.
    /// </summary>
    public class GH_Member2DAtts : GH_GG_Goo<StructMember2d.StructMember2dAtts>
    {
        public GH_Member2DAtts() : base(new StructMember2d.StructMember2dAtts()) { }
        public GH_Member2DAtts(StructMember2d.StructMember2dAtts a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_Member2DAtts(Value); }
        public override string TypeDescription { get { return "Member 2D Attributes"; } }
        public override string TypeName { get { return "Member2DAtts"; } }
    }

    /// <summary>
    /// Member mesh parameters; a wrapper made with no argument holds a default-constructed set.
    /// </summary>
    public class GH_MemberMeshParams : GH_GG_Goo<StructMember.MemberMeshParams>
    {
        public GH_MemberMeshParams() : base(new StructMember.MemberMeshParams()) { }
        public GH_MemberMeshParams(StructMember.MemberMeshParams a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_MemberMeshParams(Value); }
        public override string TypeDescription { get { return "Member Mesh Parameters"; } }
        public override string TypeName { get { return "MemberMeshParams"; } }
    }

    /// <summary>
    /// Member fire parameters, with a default-constructed set when no value is supplied.
    /// </summary>
    public class GH_MemberFireParams : GH_GG_Goo<StructMember.MemberFireParams>
    {
        public GH_MemberFireParams() : base(new StructMember.MemberFireParams()) { }
        public GH_MemberFireParams(StructMember.MemberFireParams a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_MemberFireParams(Value); }
        public override string TypeDescription { get { return "Member Fire Parameters"; } }
        public override string TypeName { get { return "MemberFireParams"; } }
    }

    /// <summary>
    /// Member time exposure parameters; as with the other member wrappers, the parameterless form
    /// never holds null.
    /// </summary>
    public class GH_MemberTimeExposureParams : GH_GG_Goo<StructMember.MemberTimeExposureParams>
    {
        public GH_MemberTimeExposureParams() : base(new StructMember.MemberTimeExposureParams()) { }
        public GH_MemberTimeExposureParams(StructMember.MemberTimeExposureParams a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_MemberTimeExposureParams(Value); }
        public override string TypeDescription { get { return "Member Time Exposure Parameters"; } }
        public override string TypeName { get { return "MemberTimeExposureParams"; } }
    }

    /// <summary>
    /// Carries the parameters of a Struct2DProp, not the property itself, which GH_Struct2dProp
    /// carries.
    /// </summary>
    public class GH_Struct2dPropParams : GH_GG_Goo<Struct2DProp.Parameters>
    {
        public GH_Struct2dPropParams() : base(new Struct2DProp.Parameters()) { }
        public GH_Struct2dPropParams(Struct2DProp.Parameters a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_Struct2dPropParams(Value); }
        public override string TypeDescription { get { return "Structural 2D Property Parameters"; } }
        public override string TypeName { get { return "Str2dPropParams"; } }
    }

    /// <summary>
    /// Modifiers of the analysis values of a section.
    /// </summary>
    public class GH_PropSecMod : GH_GG_Goo<StructPropSec.Section_Analysis>
    {
        /// <summary>
        /// A new wrapper starts from default-constructed modifiers.
        /// </summary>
        public GH_PropSecMod() : base(new StructPropSec.Section_Analysis()) { }
        public GH_PropSecMod(StructPropSec.Section_Analysis a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_PropSecMod(Value); }
        public override string TypeDescription { get { return "Section Property Modifiers"; } }
        public override string TypeName { get { return "PropSecMod"; } }
    }

    /// <summary>
    /// Carries only the calculation options; the slab property itself travels in
    /// GH_ConcreteSlabProp.
    /// </summary>
    public class GH_ConcreteSlabPropCalcOpts : GH_GG_Goo<GSAConcreteSlabProp.CalculationOptions>
    {
        public GH_ConcreteSlabPropCalcOpts() : base(new GSAConcreteSlabProp.CalculationOptions()) { }
        public GH_ConcreteSlabPropCalcOpts(GSAConcreteSlabProp.CalculationOptions a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_ConcreteSlabPropCalcOpts(Value); }
        public override string TypeDescription { get { return "Concrete Slab Property Calculation Options"; } }
        public override string TypeName { get { return "ConcSlabCalcOpts"; } }
    }

    /// <summary>
    /// Mesh tools of a region (CM2 or quad-build); a new wrapper holds the CM2 tools a new set of
    /// region attributes has.
    /// </summary>
    public class GH_MESHTOOLS : GH_GG_Goo<MESHTOOLS>
    {
        /// <summary>
        /// Any MESHTOOLS subtype can be wrapped through the second constructor; only the
        /// no-argument form is fixed to CM2.
        /// </summary>
        public GH_MESHTOOLS() : base(new CM2_MESHTOOLS()) { }
        public GH_MESHTOOLS(MESHTOOLS a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_MESHTOOLS(Value); }
        public override string TypeDescription { get { return "Region Mesh Tools"; } }
        public override string TypeName { get { return "MeshTools"; } }
    }

    /// <summary>
    /// Options for generating finite elements from a mesh or a brep: the quad shape check level,
    /// the node tolerance in metres (negative means the document's tolerance), the lowest node and
    /// element IDs and the dummy flag.
    /// </summary>
    public class FiniteElementOptions
    {
        /// <summary>
        /// Shape check acceptance starts at WARNING unless a caller sets another level.
        /// </summary>
        public GSA2dElem.ShapeCheckAcceptance mCorrection = GSA2dElem.ShapeCheckAcceptance.WARNING;
        /// <summary>
        /// The value is in metres whatever the document's units are, so a caller working in model
        /// units converts it first.
        /// </summary>
        public double mToleranceMetre = -1;
        /// <summary>
        /// Numbering of generated nodes and elements starts from 1 unless a caller sets other
        /// values.
        /// </summary>
        public int mLowNode = 1;
        public int mLowElem = 1;
        /// <summary>
        /// False unless set, so generated elements are not dummies by default.
        /// </summary>
        public bool mDummy;

        public FiniteElementOptions() { }
        /// <summary>
        /// The arguments map one to one onto the fields and none is checked, so a low ID of 0 or
        /// any tolerance is kept as given.
        /// </summary>
        public FiniteElementOptions(GSA2dElem.ShapeCheckAcceptance correction, double toleranceMetre, int lowNode, int lowElem, bool dummy)
        {
            mCorrection = correction;
            mToleranceMetre = toleranceMetre;
            mLowNode = lowNode;
            mLowElem = lowElem;
            mDummy = dummy;
        }
    }

    /// <summary>
    /// Passes a FiniteElementOptions between components; a new wrapper holds the field defaults
    /// above: WARNING, the document's tolerance, IDs from 1 and not dummy.
    /// </summary>
    public class GH_FiniteElemOptions : GH_GG_Goo<FiniteElementOptions>
    {
        public GH_FiniteElemOptions() : base(new FiniteElementOptions()) { }
        public GH_FiniteElemOptions(FiniteElementOptions a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_FiniteElemOptions(Value); }
        public override string TypeDescription { get { return "Finite Element Generation Options"; } }
        public override string TypeName { get { return "FEOptions"; } }
    }
}
