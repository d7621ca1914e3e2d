using ZenviNia.Structure;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Axis option; Z by default, the direction a face pressure or a mass load acts in when none
    /// is picked.
    /// </summary>
    public class GH_CartAxis : GH_SSIEnum<CARTAXIS>
    {
        public GH_CartAxis() : base(CARTAXIS.Z) { }
        public GH_CartAxis(CARTAXIS v) : base(v) { }
    }

    /// <summary>
    /// Load direction option; it casts to its integer, so it can be the persistent data of an
    /// integer direction parameter.
    /// </summary>
    public class GH_Direction : GH_SSIEnum<DIRECTION>
    {
        public GH_Direction() : base(DIRECTION.Z) { }
        public GH_Direction(DIRECTION v) : base(v) { }
    }

    public class GH_AxisReference : GH_SSIEnum<AxisReference>
    {
        public GH_AxisReference() { }
        public GH_AxisReference(AxisReference v) : base(v) { }
    }

    /// <summary>
    /// Beam temperature load type; by default the first type, the constant temperature the
    /// parameter's picker starts from.
    /// </summary>
    public class GH_LoadTempBeamType : GH_SSIEnum<StructLoadBeamTemp.TYPE>
    {
        public GH_LoadTempBeamType() { }
        public GH_LoadTempBeamType(StructLoadBeamTemp.TYPE v) : base(v) { }
    }

    /// <summary>
    /// Standard material type; STEEL by default, matching the steel defaults of the material
    /// components.
    /// </summary>
    public class GH_StructMaterialType : GH_SSIEnum<StructMaterial.MaterialTypes>
    {
        public GH_StructMaterialType() : base(StructMaterial.MaterialTypes.STEEL) { }
        public GH_StructMaterialType(StructMaterial.MaterialTypes v) : base(v) { }
    }

    /// <summary>
    /// Region type; by default the type a new set of region attributes has.
    /// </summary>
    public class GH_RegionType : GH_SSIEnum<REGIONTYPE>
    {
        public GH_RegionType() : base(new RegionAttributes().mType) { }
        public GH_RegionType(REGIONTYPE v) : base(v) { }
    }

    public class GH_RegionOption : GH_SSIEnum<MESHINGOPTION>
    {
        public GH_RegionOption() : base(new RegionAttributes().mOption) { }
        public GH_RegionOption(MESHINGOPTION v) : base(v) { }
    }

    public class GH_RegionElem : GH_SSIEnum<MESHGenElem>
    {
        public GH_RegionElem() : base(new RegionAttributes().mElem) { }
        public GH_RegionElem(MESHGenElem v) : base(v) { }
    }

    /// <summary>
    /// Mesh step; by default the step a new set of quad-build mesh tools has (likewise density and
    /// speed below).
    /// </summary>
    public class GH_RegionStep : GH_SSIEnum<MESHGENSTEP>
    {
        public GH_RegionStep() : base(new QUADBUILD().mStep) { }
        public GH_RegionStep(MESHGENSTEP v) : base(v) { }
    }

    public class GH_RegionDensity : GH_SSIEnum<MESHGENDENSITY>
    {
        public GH_RegionDensity() : base(new QUADBUILD().mDensity) { }
        public GH_RegionDensity(MESHGENDENSITY v) : base(v) { }
    }

    public class GH_RegionSpeed : GH_SSIEnum<MESHGENSPEED>
    {
        public GH_RegionSpeed() : base(new QUADBUILD().mSpeed) { }
        public GH_RegionSpeed(MESHGENSPEED v) : base(v) { }
    }
}
