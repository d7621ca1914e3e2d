// Stand-in for GSA's native engine: the native objects and enums that the GsaAPI wrappers point at.
// Each object keeps the values its wrapper sets so that they read back; nothing is analysed.
// Objects start with their base object, as the native classes do, so the wrappers' pointer casts
// (to NamedEntity, BaseEntity, CLoadBase...) see the same fields. Enums that the wrappers only cast
// by number have no members: their values are those of the matching GsaAPI enum.
using System;
using System.Collections.Generic;

namespace ATL
{
    /// <summary>A native text: a UTF-16 copy in unmanaged memory, or null for empty text.</summary>
    internal unsafe struct NativeString
    {
        internal char* m_chars;

        internal char* Chars()
        {
            return m_chars != null ? m_chars : Module1.EmptyText;
        }
    }
}

namespace std
{
    /// <summary>A view of native ints (node ids, case ids).</summary>
    internal unsafe struct IntSpan
    {
        internal int* m_items;
        internal int m_count;
    }

    /// <summary>The native container of drawn lines.</summary>
    internal unsafe struct NativeBlock24Slot25
    {
        internal Pellenex.Line* m_items;
        internal long m_count;
    }

    /// <summary>A native tensor of six doubles: XX, YY, ZZ, XY, YZ, ZX.</summary>
    internal unsafe struct OpaqueBlock128
    {
        internal fixed double m_values[6];
    }
}

/// <summary>A native 3-vector (X, Y, Z) in a 32-byte block.</summary>
internal unsafe struct OpaqueBlock32B
{
    internal double m_x, m_y, m_z, m_w;
}

/// <summary>The handle of a loaded module.</summary>
internal struct HINSTANCE__
{
}

namespace Pellenex.GwDat
{
    /// <summary>The data side of the engine, started once for the module that uses it.</summary>
    internal unsafe struct CStartupController
    {
        internal HINSTANCE__* m_module;
    }
}

namespace Pellenex.GsaAnalysisManager
{
    /// <summary>The analysis side of the engine, started once for the module that uses it.</summary>
    internal unsafe struct CStartupController
    {
        internal HINSTANCE__* m_module;
    }
}

namespace Pellenex
{
    internal enum SelType { Undefined, Node, Element, Member, Case }
    internal enum RefPt { _Centroid, _Top, _TopLeft, _TopRight, _Left, _Right, _Bottom, _BottomLeft, _BottomRight }
    internal enum Direction { }
    internal enum ElementType { }
    internal enum MatType { }
    internal enum AnalSoln { }

    internal unsafe struct BaseEntity
    {
        internal ATL.NativeString m_sid;
        internal fixed uint m_att[32];
    }

    internal unsafe struct NamedEntity
    {
        internal BaseEntity m_base;
        internal uint m_colour;
        internal ATL.NativeString m_name;

        internal char* Name()
        {
            return m_name.Chars();
        }
    }

    /// <summary>Six native flags in X, Y, Z, XX, YY, ZZ order.</summary>
    internal struct Vbool6
    {
        internal bool m_x, m_y, m_z, m_xx, m_yy, m_zz;
    }

    internal struct Line
    {
        internal uint m_colour;
    }

    internal struct Triangle
    {
        internal uint m_colour;
    }

    internal struct Annotation
    {
        internal uint m_colour;
    }

    internal struct GraphicDrawResult
    {
        internal std.NativeBlock24Slot25 m_lines;
    }

    internal struct GraphicSpecification
    {
        internal Pellenex.Data.CEntList m_entities;
    }

    internal struct DiagramSpecification
    {
        internal ATL.NativeString m_listDefinition;
    }

    /// <summary>The engine's results store; nothing is analysed, so it holds none.</summary>
    internal struct DataApi
    {
    }
}

namespace Pellenex.GH.Helpers
{
    internal static class ConstCharHelper
    {
        internal static unsafe char* rstr(char* text)
        {
            return text;
        }
    }
}

namespace Pellenex.Gsa
{
    internal unsafe struct CAnalysisTask
    {
        internal Pellenex.NamedEntity m_named;
        internal Pellenex.AnalSoln m_type;
        internal std.IntSpan m_cases;

        internal char* Name() { return m_named.Name(); }
        internal Pellenex.AnalSoln GetType_() { return m_type; }
        internal void SetType(Pellenex.AnalSoln type) { m_type = type; }
        internal std.IntSpan Cases() { return m_cases; }
    }
}

namespace Pellenex.Data
{
    /// <summary>A named, typed entity list; attribute 15 of its base holds the SelType.</summary>
    internal struct CEntList
    {
        internal Pellenex.BaseEntity m_base;
        internal ATL.NativeString m_name;
        internal ATL.NativeString m_definition;
    }

    internal struct CLoadBase
    {
        internal Pellenex.NamedEntity m_named;
        internal int m_case;
        internal CEntList m_entities;
    }

    internal struct CNode
    {
        internal Pellenex.NamedEntity m_named;
        internal OpaqueBlock32B m_position;
        internal Pellenex.Vbool6 m_restraint;
        internal int m_axis, m_spring, m_mass, m_damper;
    }

    internal struct CNodeLoad
    {
        internal CLoadBase m_load;
        internal int m_axis;
        internal Pellenex.Direction m_direction;
        internal double m_value;
    }

    internal struct COffset
    {
        internal double m_x1, m_x2, m_y, m_z;

        internal double Getx1() { return m_x1; }
        internal double Getx2() { return m_x2; }
        internal unsafe double* Gety() { fixed (double* y = &m_y) { return y; } }
        internal unsafe double* Getz() { fixed (double* z = &m_z) { return z; } }
        internal void Setx1(double value) { m_x1 = value; }
        internal void Setx2(double value) { m_x2 = value; }
        internal void Sety(double value) { m_y = value; }
        internal void Setz(double value) { m_z = value; }
    }

    internal unsafe struct CElement
    {
        /// <summary>The largest element types (QUAD8, BRICK8) have eight nodes.</summary>
        internal const int MaxNodes = 8;

        internal Pellenex.NamedEntity m_named;
        internal int m_prop1D, m_group, m_orient1D, m_parentSid, m_parentRid, m_topoCount;
        internal Pellenex.ElementType m_type;
        internal fixed int m_topo[MaxNodes];
        internal double m_orientAngle;
        internal COffset m_offset;
        internal bool m_dummy;

        internal Pellenex.NamedEntity GetNamed() { return m_named; }
        internal void SetCol(uint colour) { m_named.m_colour = colour; }
        internal int GetProp1D() { return m_prop1D; }
        internal void SetProp1D(int value) { m_prop1D = value; }
        internal int GetGroup() { return m_group; }
        internal void SetGroup(int value) { m_group = value; }
        internal Pellenex.ElementType GetType_() { return m_type; }
        internal void SetType(Pellenex.ElementType value) { m_type = value; }
        internal int GetOrient1D() { return m_orient1D; }
        internal void SetOrient1D(int value) { m_orient1D = value; }
        internal double GetOrientAngle() { return m_orientAngle; }
        internal void SetOrientAngle(double value) { m_orientAngle = value; }
        internal bool IsDummy() { return m_dummy; }
        internal void SetDummy(bool value) { m_dummy = value; }
        internal void SetParentSidAndRid(int sid, int rid) { m_parentSid = sid; m_parentRid = rid; }
        internal COffset* GetOffset() { fixed (COffset* offset = &m_offset) { return offset; } }

        internal std.IntSpan GetTopo()
        {
            fixed (int* topo = m_topo)
            {
                return new std.IntSpan { m_items = topo, m_count = m_topoCount };
            }
        }

        internal void SetTopo(IList<int> nodes)
        {
            if (nodes.Count > MaxNodes)
            {
                throw new ArgumentException("An element has at most " + MaxNodes + " nodes.");
            }
            for (int i = 0; i < nodes.Count; i++)
            {
                m_topo[i] = nodes[i];
            }
            m_topoCount = nodes.Count;
        }
    }

    internal struct CBeamLoad
    {
        internal CLoadBase m_load;
        internal int m_type, m_axis;
        internal bool m_projected;
        internal Pellenex.Direction m_direction;
        internal unsafe fixed int m_att[4];
        internal unsafe fixed double m_position[2];
        internal unsafe fixed double m_value[2];

        internal Pellenex.NamedEntity GetNamed() { return m_load.m_named; }
        internal unsafe int GetAtt(int index) { return m_att[Module1.Slot(index, 4)]; }
        internal unsafe void SetAtt(int index, int value) { m_att[Module1.Slot(index, 4)] = value; }
        internal int GetCase() { return m_load.m_case; }
        internal void SetCase(int value) { m_load.m_case = value; }
        internal int GetType_() { return m_type; }
        internal void SetType(int value) { m_type = value; }
        internal int GetAxis() { return m_axis; }
        internal void SetAxis(int value) { m_axis = value; }
        internal bool GetProjected() { return m_projected; }
        internal void SetProjected(bool value) { m_projected = value; }
        internal Pellenex.Direction GetDirection() { return m_direction; }
        internal void SetDirection(Pellenex.Direction value) { m_direction = value; }
        internal unsafe double GetPosition(int index) { return m_position[Module1.Slot(index, 2)]; }
        internal unsafe void SetPosition(int index, double value) { m_position[Module1.Slot(index, 2)] = value; }
        internal unsafe double GetValue(int index) { return m_value[Module1.Slot(index, 2)]; }
        internal unsafe void SetValue(int index, double value) { m_value[Module1.Slot(index, 2)] = value; }
    }

    internal struct CBeamThermalLoad
    {
        internal enum ThermalType { UNIFORM }

        internal CLoadBase m_load;
        internal ThermalType m_thermalType;
        internal unsafe fixed int m_att[4];
        internal unsafe fixed double m_uniform[1];

        internal Pellenex.NamedEntity GetNamed() { return m_load.m_named; }
        internal unsafe int GetAtt(int index) { return m_att[Module1.Slot(index, 4)]; }
        internal unsafe void SetAtt(int index, int value) { m_att[Module1.Slot(index, 4)] = value; }
        internal int GetCase() { return m_load.m_case; }
        internal void SetCase(int value) { m_load.m_case = value; }
        internal void SetThermalType(ThermalType value) { m_thermalType = value; }
        internal unsafe double GetUniformValue(int index) { return m_uniform[Module1.Slot(index, 1)]; }
        internal unsafe void SetUniformValue(int index, double value) { m_uniform[Module1.Slot(index, 1)] = value; }
    }

    internal struct CFaceLoadBase
    {
        internal enum Load2D { UNDEF, CONSTANT }

        internal CLoadBase m_load;
        internal Load2D m_type;
        internal int m_axis;
        internal bool m_projected;
        internal Pellenex.Direction m_direction;
        internal unsafe fixed double m_position[2];
    }

    internal struct CFaceLoad
    {
        internal CFaceLoadBase m_face;
    }

    internal struct CFaceThermalLoad
    {
        internal enum ThermalType { UNIFORM }

        internal CLoadBase m_load;
        internal ThermalType m_thermalType;
        internal unsafe fixed double m_temperature[1];
    }

    internal struct CGravityLoad
    {
        internal CLoadBase m_load;
        internal OpaqueBlock32B m_factor;
    }

    internal struct CGridLoadBase
    {
        internal CLoadBase m_load;
        internal int m_axis, m_surface;
        internal bool m_projected;
        internal Pellenex.Direction m_direction;
    }

    internal struct CGridAreaLoad
    {
        internal enum Shape { }

        internal CGridLoadBase m_grid;
        internal double m_pressure;
        internal int m_polyline;
        internal Shape m_shape;
    }

    internal struct CGridLineLoad
    {
        internal CGridLoadBase m_grid;
    }

    internal struct CGridLine
    {
        internal Pellenex.NamedEntity m_named;
    }

    /// <summary>A reference point with its additional offsets.</summary>
    internal struct CSecRefPoint
    {
        internal Pellenex.RefPt m_refPt;
        internal double m_y, m_z;
    }

    internal struct CSecGeom
    {
        internal enum Prop { Angle, Area, Iyy, Izz, Iyz, Iuu, Ivv, J, C, Kyy, Kzz, Kuu, Kvv, Zy, Zpy, Zz, Zpz, Ry, Rz, SurfaceAreaPerLength, VolumePerLength }

        internal unsafe fixed double m_props[21];
    }

    /// <summary>A section component: its geometry first, then its material.</summary>
    internal struct CSecComponent
    {
        internal CSecGeom m_geometry;
        internal Pellenex.MatType m_materialType;
        internal int m_materialGrade, m_materialAnalysis;
    }

    /// <summary>The stand-in keeps the one component (index 0) that the wrappers use.</summary>
    internal struct CSection
    {
        internal Pellenex.NamedEntity m_named;
        internal int m_pool;
        internal CSecRefPoint m_offset;
        internal CSecComponent m_component;
    }

    internal struct CProp2D
    {
        internal enum PropType { }
        internal enum SupType { Undefined, Auto, AllEdges, ThreeEdges, TwoEdges, TwoAdjacentEdges, OneEdge, Cantilever }

        internal Pellenex.NamedEntity m_named;
        internal PropType m_type;
        internal SupType m_support;
        internal int m_referenceEdge, m_axis, m_materialGrade, m_materialAnalysis;
        internal Pellenex.MatType m_materialType;
        internal CSecRefPoint m_offset;
        internal double m_inPlane, m_bending, m_shear, m_volume, m_additionalMass;
    }

    internal struct CProp3D
    {
        internal Pellenex.NamedEntity m_named;
        internal int m_axis, m_materialGrade, m_materialAnalysis;
        internal Pellenex.MatType m_materialType;
    }

    internal struct CMatAnal
    {
        internal Pellenex.NamedEntity m_named;
    }

    /// <summary>A node's results, each in X, Y, Z, XX, YY, ZZ order.</summary>
    internal unsafe struct NodeResult
    {
        internal fixed double m_disp[6];
        internal fixed double m_reaction[6];
        internal fixed double m_constraint[6];
        internal fixed double m_springForce[6];
    }
}

namespace Pellenex.Data.Design
{
    internal struct CMatAlum
    {
        internal Pellenex.NamedEntity m_named;
    }

    internal struct CMatRebar
    {
        internal Pellenex.NamedEntity m_named;
    }

    internal struct CMatConc
    {
        internal Pellenex.NamedEntity m_named;

        internal Pellenex.NamedEntity GetNamed() { return m_named; }
    }

    internal unsafe struct CMatFabric
    {
        internal Pellenex.NamedEntity m_named;

        internal char* Name() { return m_named.Name(); }
    }

    internal struct CMatFrp
    {
        internal Pellenex.NamedEntity m_named;
    }

    internal struct CMatGlass
    {
        internal Pellenex.NamedEntity m_named;
    }
}
