// Stand-in for GSA's native engine: the Module1 helpers that the GsaAPI wrappers call (native
// allocation, texts, entity attributes and the load accessors). Values are kept in the native
// objects of NativeTypes.cs and read back from them; nothing is analysed.
using System;
using System.Runtime.InteropServices;
using ATL;
using Pellenex;
using Pellenex.Data;

internal static unsafe class Module1
{
    /// <summary>The text read from a native string that was never set.</summary>
    internal static readonly char* EmptyText = (char*)@new(sizeof(char));

    /// <summary>Checks an index into one of the native objects' fixed slots.</summary>
    internal static int Slot(int index, int count)
    {
        if (index < 0 || index >= count)
        {
            throw new ArgumentOutOfRangeException("index", index, "The native object has " + count + " slot(s).");
        }
        return index;
    }

    /// <summary>Allocates a zero-filled native block, as a default-constructed native object.</summary>
    internal static void* @new(ulong size)
    {
        byte* block = (byte*)Marshal.AllocHGlobal((IntPtr)(long)size);
        for (ulong i = 0; i < size; i++)
        {
            block[i] = 0;
        }
        return block;
    }

    internal static void delete(void* block, ulong size)
    {
        Marshal.FreeHGlobal((IntPtr)block);
    }

    internal static char* GetStringBuffer(NativeString* text) { return NativeMethods.GetStringBuffer(text); }
    internal static NativeString* GetEntityName(NamedEntity* entity) { return NativeMethods.GetNameString(entity); }

    internal static void SetText(NativeString* text, string value)
    {
        FreeText(text);
        text->m_chars = (char*)Marshal.StringToHGlobalUni(value);
    }

    internal static void FreeText(NativeString* text)
    {
        if (text->m_chars != null)
        {
            Marshal.FreeHGlobal((IntPtr)text->m_chars);
            text->m_chars = null;
        }
    }

    /// <summary>Frees the texts a named entity owns (its sid and name).</summary>
    internal static void DestroyEntity(NamedEntity* entity)
    {
        FreeText(&entity->m_base.m_sid);
        FreeText(&entity->m_name);
    }

    /// <summary>Frees the texts an entity list owns.</summary>
    internal static void DestroyEntList(CEntList* list)
    {
        FreeText(&list->m_base.m_sid);
        FreeText(&list->m_name);
        FreeText(&list->m_definition);
    }

    /// <summary>Frees the texts a load owns (its own and its entity list's).</summary>
    internal static void DestroyLoad(CLoadBase* load)
    {
        DestroyEntity(&load->m_named);
        DestroyEntList(&load->m_entities);
    }

    /// <summary>The sid text of an entity.</summary>
    internal static NativeString* dhg(BaseEntity* entity) { return &entity->m_sid; }

    internal static uint GetEntityAttribute(BaseEntity* entity, int block, uint index) { return entity->m_att[Slot(block * 16 + (int)index, 32)]; }
    internal static void SetEntityAttribute(BaseEntity* entity, int block, uint index, uint value) { entity->m_att[Slot(block * 16 + (int)index, 32)] = value; }

    /// <summary>Maps the five entity kinds one-to-one; any other value throws.</summary>
    internal static SelType ConvertEntityTypeToSelType(GsaAPI.EntityType type)
    {
        switch (type)
        {
            case GsaAPI.EntityType.Undefined: return SelType.Undefined;
            case GsaAPI.EntityType.Node: return SelType.Node;
            case GsaAPI.EntityType.Element: return SelType.Element;
            case GsaAPI.EntityType.Member: return SelType.Member;
            case GsaAPI.EntityType.Case: return SelType.Case;
            default: throw new ArgumentException("Invalid EntityType EntityList");
        }
    }

    /// <summary>The inverse of ConvertEntityTypeToSelType.</summary>
    internal static GsaAPI.EntityType ConvertSelTypeToEntityType(SelType type)
    {
        switch (type)
        {
            case SelType.Undefined: return GsaAPI.EntityType.Undefined;
            case SelType.Node: return GsaAPI.EntityType.Node;
            case SelType.Element: return GsaAPI.EntityType.Element;
            case SelType.Member: return GsaAPI.EntityType.Member;
            case SelType.Case: return GsaAPI.EntityType.Case;
            default: throw new ArgumentException("Invalid EntityType EntityList");
        }
    }

    /// <summary>Reads an entity list: its name, its SelType (attribute 15) and its definition.</summary>
    internal static GsaAPI.EntityList ConvertEntListToEntityList(CEntList* list)
    {
        GsaAPI.EntityList result;
        result.Name = new string(list->m_name.Chars());
        result.Type = ConvertSelTypeToEntityType((SelType)GetEntityAttribute(&list->m_base, 0, 15u));
        result.Definition = new string(list->m_definition.Chars());
        return result;
    }

    internal static NativeString* GetEntListDefinition(CEntList* list) { return &list->m_definition; }

    internal static CEntList* GetLoadEntities(CLoadBase* load) { return &load->m_entities; }
    internal static int GetLoadCase(CLoadBase* load) { return NativeMethods.LoadGetCase(load); }
    internal static void SetLoadCase(CLoadBase* load, int value) { NativeMethods.LoadSetCase(load, value); }

    internal static CFaceLoadBase.Load2D GetFaceLoadType(CFaceLoadBase* load) { return load->m_type; }
    internal static void SetFaceLoadType(CFaceLoadBase* load, CFaceLoadBase.Load2D value) { load->m_type = value; }
    internal static int GetFaceLoadAxis(CFaceLoadBase* load) { return load->m_axis; }
    internal static void SetFaceLoadAxis(CFaceLoadBase* load, int value) { load->m_axis = value; }
    internal static bool GetFaceLoadProjected(CFaceLoadBase* load) { return load->m_projected; }
    internal static void SetFaceLoadProjected(CFaceLoadBase* load, bool value) { load->m_projected = value; }
    internal static Direction GetFaceLoadDirection(CFaceLoadBase* load) { return load->m_direction; }
    internal static void SetFaceLoadDirection(CFaceLoadBase* load, Direction value) { load->m_direction = value; }
    internal static double* GetFaceLoadPosition(CFaceLoadBase* load) { return load->m_position; }

    internal static void SetThermalType(CFaceThermalLoad* load, CFaceThermalLoad.ThermalType value) { load->m_thermalType = value; }
    internal static double GetThermalTemperature(CFaceThermalLoad* load, int index) { return load->m_temperature[Slot(index, 1)]; }
    internal static void SetThermalTemperature(CFaceThermalLoad* load, int index, double value) { load->m_temperature[Slot(index, 1)] = value; }

    internal static CEntList* GetGravityLoadEntities(CGravityLoad* load) { return &load->m_load.m_entities; }
    internal static int GetGravityLoadCase(CGravityLoad* load) { return load->m_load.m_case; }
    internal static void SetGravityLoadCase(CGravityLoad* load, int value) { load->m_load.m_case = value; }
    internal static OpaqueBlock32B* GetGravityFactor(CGravityLoad* load) { return &load->m_factor; }

    internal static int GetGridLoadCase(CGridLoadBase* load) { return load->m_load.m_case; }
    internal static void SetGridLoadCase(CGridLoadBase* load, int value) { load->m_load.m_case = value; }
    internal static int GetGridLoadAxis(CGridLoadBase* load) { return load->m_axis; }
    internal static void SetGridLoadAxis(CGridLoadBase* load, int value) { load->m_axis = value; }
    internal static int GetGridLoadSurface(CGridLoadBase* load) { return load->m_surface; }
    internal static void SetGridLoadSurface(CGridLoadBase* load, int value) { load->m_surface = value; }
    internal static bool GetGridLoadProjected(CGridLoadBase* load) { return load->m_projected; }
    internal static void SetGridLoadProjected(CGridLoadBase* load, bool value) { load->m_projected = value; }
    internal static Direction GetGridLoadDirection(CGridLoadBase* load) { return load->m_direction; }
    internal static void SetGridLoadDirection(CGridLoadBase* load, Direction value) { load->m_direction = value; }
    internal static double GetGridAreaPressure(CGridAreaLoad* load) { return load->m_pressure; }
    internal static void SetGridAreaPressure(CGridAreaLoad* load, double value) { load->m_pressure = value; }
    internal static int GetGridAreaPolyline(CGridAreaLoad* load) { return load->m_polyline; }
    internal static void SetGridAreaPolyline(CGridAreaLoad* load, int value) { load->m_polyline = value; }
    internal static CGridAreaLoad.Shape GetGridAreaShape(CGridAreaLoad* load) { return load->m_shape; }
    internal static void SetGridAreaShape(CGridAreaLoad* load, CGridAreaLoad.Shape value) { load->m_shape = value; }

    /// <summary>An annotation owns nothing beyond its own block.</summary>
    internal static void DestroyAnnotation(Annotation* annotation) { }

    /// <summary>Frees the lines of a draw result, then the result itself.</summary>
    internal static void DeleteGraphicDrawResult(GraphicDrawResult* result, uint flags)
    {
        if (result->m_lines.m_items != null)
        {
            delete(result->m_lines.m_items, (ulong)(result->m_lines.m_count * sizeof(Line)));
        }
        delete(result, (ulong)sizeof(GraphicDrawResult));
    }

    /// <summary>A tensor component, by native index (XX, YY, ZZ, XY, YZ, ZX).</summary>
    internal static double* cgl(std.OpaqueBlock128* tensor, int index) { return &tensor->m_values[Slot(index, 6)]; }

    /// <summary>Sets the six flags in X, Y, Z, XX, YY, ZZ order.</summary>
    internal static void cmj(Vbool6* flags, bool x, bool y, bool z, bool xx, bool yy, bool zz)
    {
        flags->m_x = x; flags->m_y = y; flags->m_z = z;
        flags->m_xx = xx; flags->m_yy = yy; flags->m_zz = zz;
    }

    internal static bool cmk(Vbool6* flags) { return flags->m_x; }
    internal static bool cml(Vbool6* flags) { return flags->m_y; }
    internal static bool cmm(Vbool6* flags) { return flags->m_z; }
    internal static bool cmn(Vbool6* flags) { return flags->m_xx; }
    internal static bool cmo(Vbool6* flags) { return flags->m_yy; }
    internal static bool cmp(Vbool6* flags) { return flags->m_zz; }
}
