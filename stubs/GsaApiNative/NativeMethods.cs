// Stand-in for GSA's native engine: the NativeMethods entry points that the GsaAPI wrappers call.
// Each getter reads, and each setter writes, the field of the native object (NativeTypes.cs) that
// keeps that value; nothing is analysed.
using System;
using ATL;
using Pellenex;
using Pellenex.Data;
using Pellenex.Data.Design;

internal static unsafe class NativeMethods
{
    internal static char* GetStringBuffer(NativeString* text) { return text->Chars(); }
    internal static NativeString* GetNameString(NamedEntity* entity) { return &entity->m_name; }
    internal static void SetColour(NamedEntity* entity, uint colour) { entity->m_colour = colour; }

    internal static int LoadGetCase(CLoadBase* load) { return load->m_case; }
    internal static void LoadSetCase(CLoadBase* load, int value) { load->m_case = value; }

    internal static int NodeGetAxisProperty(CNode* node) { return node->m_axis; }
    internal static void NodeSetAxisProperty(CNode* node, int value) { node->m_axis = value; }
    internal static int NodeGetSpringProperty(CNode* node) { return node->m_spring; }
    internal static void NodeSetSpringProperty(CNode* node, int value) { node->m_spring = value; }
    internal static int NodeGetMassProperty(CNode* node) { return node->m_mass; }
    internal static void NodeSetMassProperty(CNode* node, int value) { node->m_mass = value; }
    internal static int NodeGetDamperProperty(CNode* node) { return node->m_damper; }
    internal static void NodeSetDamperProperty(CNode* node, int value) { node->m_damper = value; }
    internal static OpaqueBlock32B* NodeGetPosition(CNode* node) { return &node->m_position; }
    internal static Vbool6* NodeGetRestraint(CNode* node) { return &node->m_restraint; }

    internal static int NodeLoadGetAxisProperty(CNodeLoad* load) { return load->m_axis; }
    internal static void NodeLoadSetAxisProperty(CNodeLoad* load, int value) { load->m_axis = value; }
    internal static Direction NodeLoadGetDirection(CNodeLoad* load) { return load->m_direction; }
    internal static void NodeLoadSetDirection(CNodeLoad* load, Direction value) { load->m_direction = value; }
    internal static double NodeLoadGetValue(CNodeLoad* load) { return load->m_value; }
    internal static void NodeLoadSetValue(CNodeLoad* load, double value) { load->m_value = value; }

    internal static CSecComponent* SectionGetComponent(CSection* section, int index)
    {
        Module1.Slot(index, 1);
        return &section->m_component;
    }

    internal static MatType SectionGetMaterialType(CSection* section, int index) { return SectionGetComponent(section, index)->m_materialType; }
    internal static void SectionSetMaterialType(CSection* section, MatType value, int index) { SectionGetComponent(section, index)->m_materialType = value; }
    internal static int SectionGetMaterialGrade(CSection* section, int index) { return SectionGetComponent(section, index)->m_materialGrade; }
    internal static int SectionGetMaterialAnalysis(CSection* section, int index) { return SectionGetComponent(section, index)->m_materialAnalysis; }
    internal static void ComponentSetMaterialGrade(CSecComponent* component, int value) { component->m_materialGrade = value; }
    internal static void ComponentSetMaterialAnalysis(CSecComponent* component, int value) { component->m_materialAnalysis = value; }
    internal static int SectionGetPool(CSection* section) { return section->m_pool; }
    internal static void SectionSetPool(CSection* section, int value) { section->m_pool = value; }
    internal static CSecRefPoint* SectionGetOffset(CSection* section) { return &section->m_offset; }
    internal static RefPt GetReferencePoint(CSecRefPoint* offset) { return offset->m_refPt; }
    internal static double GetOffsetY(CSecRefPoint* offset) { return offset->m_y; }
    internal static double GetOffsetZ(CSecRefPoint* offset) { return offset->m_z; }

    /// <summary>Component geometry holds one set of properties; only index 0 exists.</summary>
    internal static double GetGeometryProperty(CSecGeom* geometry, int index, CSecGeom.Prop property)
    {
        Module1.Slot(index, 1);
        return geometry->m_props[Module1.Slot((int)property, 21)];
    }

    internal static CProp2D.PropType Prop2DGetType(CProp2D* prop) { return prop->m_type; }
    internal static void Prop2DSetType(CProp2D* prop, CProp2D.PropType value) { prop->m_type = value; }
    internal static CProp2D.SupType Prop2DGetSupportType(CProp2D* prop) { return prop->m_support; }
    internal static void Prop2DSetSupportType(CProp2D* prop, CProp2D.SupType value) { prop->m_support = value; }
    internal static int Prop2DGetReferenceEdge(CProp2D* prop) { return prop->m_referenceEdge; }
    internal static void Prop2DSetReferenceEdge(CProp2D* prop, int value) { prop->m_referenceEdge = value; }
    internal static int* Prop2DGetAxisPropertyRef(CProp2D* prop) { return &prop->m_axis; }
    internal static void Prop2DSetAxisProperty(CProp2D* prop, int value) { prop->m_axis = value; }
    internal static MatType Prop2DGetMaterialType(CProp2D* prop) { return prop->m_materialType; }
    internal static void Prop2DSetMaterialType(CProp2D* prop, MatType value) { prop->m_materialType = value; }
    internal static int* Prop2DGetMaterialGradeRef(CProp2D* prop) { return &prop->m_materialGrade; }
    internal static void Prop2DSetMaterialGrade(CProp2D* prop, int value) { prop->m_materialGrade = value; }
    internal static int* Prop2DGetMaterialAnalysisRef(CProp2D* prop) { return &prop->m_materialAnalysis; }
    internal static void Prop2DSetMaterialAnalysis(CProp2D* prop, int value) { prop->m_materialAnalysis = value; }
    internal static CSecRefPoint* Prop2DGetOffset(CProp2D* prop) { return &prop->m_offset; }
    internal static double Prop2DGetInPlaneModifier(CProp2D* prop) { return prop->m_inPlane; }
    internal static void Prop2DSetInPlaneModifier(CProp2D* prop, double value) { prop->m_inPlane = value; }
    internal static double Prop2DGetBendingModifier(CProp2D* prop) { return prop->m_bending; }
    internal static void Prop2DSetBendingModifier(CProp2D* prop, double value) { prop->m_bending = value; }
    internal static double Prop2DGetShearModifier(CProp2D* prop) { return prop->m_shear; }
    internal static void Prop2DSetShearModifier(CProp2D* prop, double value) { prop->m_shear = value; }
    internal static double Prop2DGetVolumeModifier(CProp2D* prop) { return prop->m_volume; }
    internal static void Prop2DSetVolumeModifier(CProp2D* prop, double value) { prop->m_volume = value; }
    internal static double* Prop2DGetAdditionalMassRef(CProp2D* prop) { return &prop->m_additionalMass; }
    internal static void Prop2DSetAdditionalMass(CProp2D* prop, double value) { prop->m_additionalMass = value; }

    /// <summary>Maps the eight slab support kinds one-to-one; unknown values throw.</summary>
    internal static CProp2D.SupType GetNativeSupportType(GsaAPI.SupportType type)
    {
        switch (type)
        {
            case GsaAPI.SupportType.Undefined: return CProp2D.SupType.Undefined;
            case GsaAPI.SupportType.Auto: return CProp2D.SupType.Auto;
            case GsaAPI.SupportType.AllEdges: return CProp2D.SupType.AllEdges;
            case GsaAPI.SupportType.ThreeEdges: return CProp2D.SupType.ThreeEdges;
            case GsaAPI.SupportType.TwoEdges: return CProp2D.SupType.TwoEdges;
            case GsaAPI.SupportType.TwoAdjacentEdges: return CProp2D.SupType.TwoAdjacentEdges;
            case GsaAPI.SupportType.OneEdge: return CProp2D.SupType.OneEdge;
            case GsaAPI.SupportType.Cantilever: return CProp2D.SupType.Cantilever;
            default: throw new ArgumentException("Invalid support type");
        }
    }

    /// <summary>The inverse of GetNativeSupportType, over the same eight kinds.</summary>
    internal static GsaAPI.SupportType GetManagedSupportType(CProp2D.SupType type)
    {
        switch (type)
        {
            case CProp2D.SupType.Undefined: return GsaAPI.SupportType.Undefined;
            case CProp2D.SupType.Auto: return GsaAPI.SupportType.Auto;
            case CProp2D.SupType.AllEdges: return GsaAPI.SupportType.AllEdges;
            case CProp2D.SupType.ThreeEdges: return GsaAPI.SupportType.ThreeEdges;
            case CProp2D.SupType.TwoEdges: return GsaAPI.SupportType.TwoEdges;
            case CProp2D.SupType.TwoAdjacentEdges: return GsaAPI.SupportType.TwoAdjacentEdges;
            case CProp2D.SupType.OneEdge: return GsaAPI.SupportType.OneEdge;
            case CProp2D.SupType.Cantilever: return GsaAPI.SupportType.Cantilever;
            default: throw new ArgumentException("Invalid support type");
        }
    }

    internal static int Prop3DGetAxisProperty(CProp3D* prop) { return prop->m_axis; }
    internal static void Prop3DSetAxisProperty(CProp3D* prop, int value) { prop->m_axis = value; }
    internal static MatType Prop3DGetMaterialType(CProp3D* prop) { return prop->m_materialType; }
    internal static void Prop3DSetMaterialType(CProp3D* prop, MatType value) { prop->m_materialType = value; }
    internal static int* Prop3DGetMaterialGradeRef(CProp3D* prop) { return &prop->m_materialGrade; }
    internal static void Prop3DSetMaterialGrade(CProp3D* prop, int value) { prop->m_materialGrade = value; }
    internal static int Prop3DGetMaterialAnalysis(CProp3D* prop) { return prop->m_materialAnalysis; }
    internal static void Prop3DSetMaterialAnalysis(CProp3D* prop, int value) { prop->m_materialAnalysis = value; }
}
