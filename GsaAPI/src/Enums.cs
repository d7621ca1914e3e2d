using System;

namespace GsaAPI
{
    /// <summary>
    /// Define the global axis system
    /// </summary>
    public enum AxisType
    {                   
        /// <summary>
        /// Undefined
        /// </summary>
        UNDEF = 0,

        /// <summary>
        /// Cartesian
        /// </summary>    
        CARTESIAN = 1,

        /// <summary>
        /// Cylindrical
        /// </summary>
        CYLINDRICAL = 2,

        /// <summary>
        /// Spherical
        /// </summary>
        SPHERICAL = 3
    }

    /// <summary>
    /// Axis directions
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// None
        /// </summary>
        NONE = 0,

        /// <summary>
        /// X axis in Cartesian
        /// </summary>
        X = 1,

        /// <summary>
        /// Y axis in Cartesian
        /// </summary>
        Y = 2,

        /// <summary>
        /// Z axis in Cartesian
        /// </summary>
        Z = 3,

        /// <summary>
        /// XX
        /// </summary>
        XX = 4,

        /// <summary>
        /// YY
        /// </summary>
        YY = 5,

        /// <summary>
        /// ZZ
        /// </summary>
        ZZ = 6,

        /// <summary>
        /// XY
        /// </summary>
        XY = 7,

        /// <summary>
        /// YZ
        /// </summary>
        YZ = 8,

        /// <summary>
        /// ZX
        /// </summary>
        ZX = 9,

        /// <summary>
        /// YX
        /// </summary>
        YX = 10,

        /// <summary>
        /// ZY
        /// </summary>
        ZY = 11,

        /// <summary>
        /// XZ
        /// </summary>
        XZ = 12
    }

    /// <summary>
    /// Element type
    /// </summary>
    public enum ElementType
    {
        /// <summary>
        /// NEW (-1) and UNDEF (0) lie outside the FIRST_TYPE to LAST_TYPE range (1 to 26), so a
        /// range check on that pair excludes both.
        /// </summary>
        NEW = -1,
        UNDEF = 0,
        /// <summary>
        /// FIRST_TYPE and BAR share the value 1, as do LAST_TYPE and PYRAMID5 at 26. Enum.ToString
        /// and Enum.GetName may return either name of such a pair, so compare values, not names.
        /// </summary>
        FIRST_TYPE = 1,
        BAR = FIRST_TYPE,
        BEAM,
        SPRING,
        /// <summary>
        /// Members without an explicit value take the previous value plus one, e.g. BEAM is 2,
        /// QUAD8 is 6 and DAMPER is 24. The numbering has gaps: 4, 11, 13, 15, 17, 18, 22 and 25
        /// have no member. A loop from FIRST_TYPE to LAST_TYPE therefore meets values with no name,
        /// and Enum.IsDefined returns false for them.
        /// </summary>
        QUAD4 = 5,
        QUAD8,
        TRI3,
        TRI6,
        LINK,
        CABLE = 10,
        BRICK8 = 12,
        WEDGE6 = 14,
        TETRA4 = 16,
        SPACER = 19,
        STRUT,
        TIE,
        ROD = 23,
        DAMPER,
        PYRAMID5 = 26,
        /// <summary>
        /// LAST_TYPE must stay the last concrete type and sit directly before ONE_D, because ONE_D
        /// takes LAST_TYPE + 1 = 27. A new type added after PYRAMID5 without moving LAST_TYPE would
        /// share 27 with ONE_D.
        /// </summary>
        LAST_TYPE = PYRAMID5,
        /// <summary>
        /// ONE_D to TWO_D_LOAD run on as 27 to 32. They lie above LAST_TYPE, so a FIRST_TYPE to
        /// LAST_TYPE check rejects them.
        /// </summary>
        ONE_D,
        TWO_D,
        THREE_D,
        ONE_D_SECT,
        TWO_D_FE,
        TWO_D_LOAD
    }

    /// <summary>
    /// Repeats ElementType member for member with the same values. A cast between the two enums
    /// maps by number, not name, so a change to one has to be made to the other to keep names and
    /// numbers paired.
    /// </summary>
    internal enum ElementType_duplicate
    {
        NEW = -1,
        UNDEF = 0,
        FIRST_TYPE = 1,
        BAR = FIRST_TYPE,
        BEAM,
        SPRING,
        QUAD4 = 5,
        QUAD8,
        TRI3,
        TRI6,
        LINK,
        CABLE=10,
        BRICK8 = 12,
        WEDGE6 = 14,
        TETRA4 = 16,
        SPACER = 19,
        STRUT,
        TIE,
        ROD = 23,
        DAMPER,
        PYRAMID5 = 26,
        LAST_TYPE = PYRAMID5,
        ONE_D,
        TWO_D,
        THREE_D,
        ONE_D_SECT,
        TWO_D_FE,
        TWO_D_LOAD
    }

    /// <summary>
    /// Distribution of loads on members
    /// </summary>
    public enum BeamLoadType
    {
        /// <summary>
        /// Not defined
        /// </summary>
        UNDEF = 0,

        /// <summary>
        /// Point load/moment
        /// </summary>
        POINT,

        /// <summary>
        /// Uniformly distributed load/moment
        /// </summary>
        UNIFORM,

        /// <summary>
        /// Linearly distributed load/moment
        /// </summary>
        LINEAR,
    
        /// <summary>
        /// Patch load
        /// </summary>
        PATCH,
        
        /// <summary>
        /// Trilinear load
        /// </summary>
        TRILINEAR
    }

    /// <summary>
    /// Load case type
    /// </summary>
    public enum LoadCaseType
    {
        /// <summary>
        /// Dead load
        /// </summary> 
        Dead = 11,

        /// <summary>
        /// Soil load
        /// </summary>
        Soil = 12,

        /// <summary>
        /// Notional load
        /// </summary>
        Notional = 19,

        /// <summary>
        /// Prestress
        /// </summary>
        Prestress = 21,

        /// <summary>
        /// Live load
        /// </summary>
        Live = 31,

        /// <summary>
        /// Live roof load
        /// </summary>
        LiveRoof = 32,

        /// <summary>
        /// Wind load
        /// </summary>
        Wind = 33,

        /// <summary>
        /// Snow load
        /// </summary>
        Snow = 34,

        /// <summary>
        /// Rain load
        /// </summary>
        Rain = 35,

        /// <summary>
        /// Thermal load
        /// </summary>
        Thermal = 36,

        /// <summary>
        /// Eqivalent static load for linear response
        /// </summary>
        Equivalent = 39,

        /// <summary>
        /// Accidental load
        /// </summary>
        Accidental = 41,

        /// <summary>
        /// Earthquake response spectrum analysis load
        /// </summary>
        EarthquakeRSA = 51,

        /// <summary>
        /// Earthquake accidental torsion load
        /// </summary>
        EarthquakeAccTors = 53,

        ///<summary>
        /// Earthquake static load
        /// </summary>
        EarthquakeStatic = 52
    }

    /// <summary>
    /// Material type
    /// </summary>
    public enum MaterialType
    {
        /// <summary>
        /// Undefined
        /// </summary>
        UNDEF = -2,

        /// <summary>
        /// Undefined material or no material
        /// </summary>
        NONE = -1,

        /// <summary>
        /// Generic material
        /// </summary>
        GENERIC = 0,

        /// <summary>
        /// Steel material
        /// </summary>
        STEEL = 1,

        /// <summary>
        /// First material type
        /// </summary>
        FIRST = STEEL,

        /// <summary>
        /// Concrete material
        /// </summary>
        CONCRETE = 2,

        /// <summary>
        /// Aluminium material
        /// </summary>
        ALUMINIUM = 3,

        /// <summary>
        /// Glass material
        /// </summary>
        GLASS = 4,

        /// <summary>
        /// FRP material
        /// </summary>
        FRP = 5,

        /// <summary>
        /// REBAR
        /// </summary>
        REBAR = 6,

        /// <summary>
        /// Timber
        /// </summary>
        TIMBER = 7,

        /// <summary>
        /// Fabric
        /// </summary>
        FABRIC = 8,

        /// <summary>
        /// Soil
        /// </summary>
        SOIL = 9,

        /// <summary>
        /// Number of materials types
        /// </summary>
        NUM_MT = SOIL + 1,

        /// <summary>
        /// Compound
        /// </summary>
        COMPOUND = 0x100,

        /// <summary>
        /// Bar
        /// </summary>
        BAR = 0x1000,

        /// <summary>
        /// Tendon
        /// </summary>
        TENDON = BAR + COMPOUND,

        /// <summary>
        /// FRP bar
        /// </summary>
        FRPBAR = BAR + 2 * COMPOUND,

        /// <summary>
        /// CFRP bar
        /// </summary>
        CFRP = FRPBAR + COMPOUND,

        /// <summary>
        /// GFRP bar
        /// </summary>
        GFRP = BAR + 4 * COMPOUND,

        /// <summary>
        /// AFRP bar
        /// </summary>
        AFRP = BAR + 5 * COMPOUND,

        /// <summary>
        /// GFRP reinforcing bar 
        /// </summary>
        ARGFRP = BAR + 6 * COMPOUND,

        /// <summary>
        /// Generic bar component mask
        /// </summary>
        BARMAT = 0xff00
    }

    /// <summary>
    /// Repeats MaterialType with the same values. Plain kinds use the low byte (0 to 9) and bar
    /// kinds use the high byte. BAR is 0x1000, and each further bar kind adds a multiple of
    /// COMPOUND (0x100), e.g. TENDON 0x1100, FRPBAR 0x1200, CFRP 0x1300 and ARGFRP 0x1600. Masking
    /// with BARMAT (0xFF00) keeps the bar part: CFRP &amp; BARMAT is 0x1300, while STEEL &amp;
    /// BARMAT is 0.
    /// </summary>
    internal enum MaterialType_duplicate1
    {
        /// <summary>
        /// UNDEF (-2) and NONE (-1) are negative, so in two's complement every bit above the low
        /// byte is set. Masking either with BARMAT gives 0xFF00, not 0, so test for them before
        /// masking.
        /// </summary>
        UNDEF = -2,
        /// <summary>
        /// Undefined material or no material
        /// </summary>
        NONE = -1,

        /// <summary>
        /// Generic material
        /// </summary>
        GENERIC = 0,

        /// <summary>
        /// Steel material
        /// </summary>
        STEEL = 1,
        /// <summary>
        /// FIRST is an alias of STEEL (1), so GENERIC (0) falls below it, while NUM_MT (10) still
        /// counts GENERIC through SOIL. A loop from FIRST up to below NUM_MT covers 1 to 9 only.
        /// ToString on the value 1 may give either STEEL or FIRST.
        /// </summary>
        FIRST = STEEL,

        /// <summary>
        /// Concrete material
        /// </summary>
        CONCRETE = 2,

        /// <summary>
        /// Aluminium material
        /// </summary>
        ALUMINIUM = 3,

        /// <summary>
        /// Glass material
        /// </summary>
        GLASS = 4,

        /// <summary>
        /// FRP material
        /// </summary>
        FRP = 5,

        /// <summary>
        /// REBAR
        /// </summary>
        REBAR = 6,

        /// <summary>
        /// Timber
        /// </summary>
        TIMBER = 7,

        /// <summary>
        /// Fabric
        /// </summary>
        FABRIC = 8,

        /// <summary>
        /// Soil
        /// </summary>
        SOIL = 9,

        /// <summary>
        /// Number of materials types
        /// </summary>
        NUM_MT = SOIL + 1,

        /// <summary>
        /// Compound
        /// </summary>
        COMPOUND = 0x100,

        /// <summary>
        /// Bar
        /// </summary>
        BAR = 0x1000,

        /// <summary>
        /// Tendon
        /// </summary>        
        TENDON = BAR + COMPOUND,

        /// <summary>
        /// FRP bar
        /// </summary>
        FRPBAR = BAR + 2 * COMPOUND,

        /// <summary>
        /// CFRP bar
        /// </summary>
        CFRP = FRPBAR + COMPOUND,

        /// <summary>
        /// GFRP bar
        /// </summary>
        GFRP = BAR + 4 * COMPOUND,

        /// <summary>
        /// AFRP bar
        /// </summary>
        AFRP = BAR + 5 * COMPOUND,

        /// <summary>
        /// GFRP reinforcing bar 
        /// </summary>
        ARGFRP = BAR + 6 * COMPOUND,

        /// <summary>
        /// Generic bar component mask
        /// </summary>
        BARMAT = 0xff00
    }

    /// <summary>
    /// Define the basic offset
    /// </summary>
    public enum BasicOffset
    {
        /// <summary>
        /// Centroid
        /// </summary>
        Centroid = 0,

        /// <summary>
        /// Top
        /// </summary>
        Top = 1,

        /// <summary>
        /// Top Left
        /// </summary>
        TopLeft = 2,

        /// <summary>
        /// Top Right
        /// </summary>
        TopRight = 3,

        /// <summary>
        /// Left
        /// </summary>
        Left = 4,

        /// <summary>
        /// Right
        /// </summary>
        Right = 5,

        /// <summary>
        /// Bottom
        /// </summary>
        Bottom = 6,

        /// <summary>
        /// Bottom Left
        /// </summary>
        BottomLeft = 7,

        /// <summary>
        /// Bottom Right
        /// </summary>
        BottomRight = 8
    }

    /// <summary>
    /// Length unit (meter, centimeter, millimeter, foot and inch)
    /// </summary>
    public enum LengthUnit
    { 
        /// <summary>
        /// Meter
        /// </summary>
        Meter, 

        /// <summary>
        /// Centimeter
        /// </summary>
        Centimeter, 

        /// <summary>
        /// Millimeter
        /// </summary>
        Millimeter, 

        /// <summary>
        /// Foot
        /// </summary>
        Foot,

        /// <summary>
        /// Inch
        /// </summary>
        Inch 
    }
    /// <summary>
    /// Force unit (Newton, KiloNewton, MegaNewton, PoundForce, KiloPoundForce, and TonneForce)
    /// </summary>
    public enum ForceUnit
    {
        /// <summary>
        /// Newton
        /// </summary>
        Newton, 

        /// <summary>
        /// KiloNewton
        /// </summary>
        KiloNewton, 

        /// <summary>
        /// MegaNewton
        /// </summary>
        MegaNewton, 

        /// <summary>
        /// Pound-force
        /// </summary>
        PoundForce, 

        /// <summary>
        /// Kip
        /// </summary>
        KiloPoundForce, 

        /// <summary>
        /// Tonne
        /// </summary>
        TonneForce 
    }

    /// <summary>
    /// Mass unit (Kilogram, Tonne, Kilotonne, Gram, Pound, Ton, Slug)
    /// </summary>
    public enum MassUnit
    { 
        /// <summary>
        /// Kilogram
        /// </summary>
        Kilogram, 

        /// <summary>
        /// Tonne
        /// </summary>
        Tonne, 

        /// <summary>
        /// Kilotonne
        /// </summary>
        Kilotonne, 

        /// <summary>
        /// Gram
        /// </summary>
        Gram, 

        /// <summary>
        /// Pound
        /// </summary>
        Pound, 

        /// <summary>
        /// Ton
        /// </summary>
        Ton, 

        /// <summary>
        /// Slug
        /// </summary>
        Slug,

        /// <summary>
        /// Kips per (inch per second squared)
        /// </summary>
        KilopoundForceSecondSquaredPerInch,

        /// <summary>
        /// Kips per (foot per second squared)
        /// </summary>
        KilopoundForceSecondSquaredPerFoot,

        /// <summary>
        /// Pound-force per (inch per second squared)
        /// </summary>
        PoundForceSecondSquaredPerInch,

        /// <summary>
        /// Pound-force per (foot per second squared)
        /// </summary>
        PoundForceSecondSquaredPerFoot,

        /// <summary>
        /// Kilopound
        /// </summary>
        Kilopound
    }

    /// <summary>
    /// Acceleration unit (Meter per second squared, Centimeter per second squared, Millimeter per second squared, Foot per second squared, Inch per second squared, Gravity, Percent gravity, Milligravity, Gal)
    /// </summary>
    public enum AccelerationUnit
    { 
        /// <summary>
        /// Meter per second squared
        /// </summary>
        MeterPerSecondSquared, 

        /// <summary>
        /// Centimeter per second squared
        /// </summary>
        CentimeterPerSecondSquared, 

        /// <summary>
        /// Millimeter per second squared
        /// </summary>
        MillimeterPerSecondSquared, 

        /// <summary>
        /// feet per second squared
        /// </summary>
        FootPerSecondSquared,

        /// <summary>
        /// Inch per second squared
        /// </summary>
        InchPerSecondSquared,

        /// <summary>
        /// Gravity
        /// </summary>
        Gravity, 

        /// <summary>
        /// Percent gravity
        /// </summary>
        Percentgravity,

        /// <summary>
        /// Milligravity
        /// </summary>
        Milligravity,

        /// <summary>
        /// Gal
        /// </summary>
        Gal 
    }

    /// <summary>
    /// Angle unit (Radian, Degree and Gradian).
    /// </summary>
    public enum AngleUnit
    { 
        /// <summary>
        /// Radian
        /// </summary>
        Radian, 

        /// <summary>
        /// Degree
        /// </summary>
        Degree, 

        /// <summary>
        /// Gradian
        /// </summary>
        Gradian 
    }

    /// <summary>
    /// Energy unit (Joule, Kilojoule, MegaJoule, GigaJoule, KilowattHour, InchPound, FootPound, Calorie and BritishThermalUnit).
    /// </summary>
    public enum EnergyUnit
    { 
        /// <summary>
        /// Joule
        /// </summary>
        Joule, 

        /// <summary>
        /// Kilojoule
        /// </summary>
        Kilojoule, 

        /// <summary>
        /// Megajoule
        /// </summary>
        Megajoule, 

        /// <summary>
        /// Gigajoule
        /// </summary>
        Gigajoule, 

        /// <summary>
        /// Kilowatt-hour
        /// </summary>
        KilowattHour, 

        /// <summary>
        /// Inch-pound
        /// </summary>
        InchPound, 

        /// <summary>
        /// foot-pound
        /// </summary>
        FootPound, 

        /// <summary>
        /// Calorie
        /// </summary>
        Calorie,

        /// <summary>
        /// BritishThermalUnit
        /// </summary>
        BritishThermalUnit
    }

    /// <summary>
    /// Face load type
    /// </summary>
    public enum FaceLoadType
    {

        /// <summary>
        /// Undefined
        /// </summary>
        UNDEF = 0,

        /// <summary>
        /// Constant value over the panel
        /// </summary>
        CONSTANT,

        /// <summary>
        /// General values at corners
        /// </summary>
        GENERAL,

        /// <summary>
        /// Show result as values at element corners.
        /// Load is applied as concentrated load
        /// </summary>
        POINT
    }

    /// <summary>
    /// Grid surface expansion type
    /// </summary>
    public enum GridSurfaceExpansionType
    {
        /// <summary>
        /// undefined
        /// </summary>
        UNDEF = -1,

        /// <summary>
        /// Legacy grid plane
        /// </summary>
        LEGACY,

        /// <summary>
        /// Plane smooth with aspect ratio based meshing
        /// </summary>
        PLANE_ASPECT,

        /// <summary>
        /// Plane smooth
        /// </summary>
        PLANE_SMOOTH,

        /// <summary>
        /// Corner - expands across grid plane and lock local Z positions for all nodes along the edge common to the terrain surface
        /// </summary>
        PLANE_CORNER
    }


    /// <summary>
    /// Enumeration for Analysis order types
    /// </summary>
    public enum AnalysisOrder
    {
        /// <summary>
        /// undefined
        /// </summary>
        UNDEFINED = 0,

        /// <summary>
        /// Linear
        /// </summary>
        LINEAR,

        /// <summary>
        /// Quadratic
        /// </summary>
        QUADRATIC,

        /// <summary>
        /// Rigid diaphragm
        /// </summary>
        RIGID_DIAPHRAGM
    }
    /// <summary>
    /// Type of entity that can be assigned to an EntityList
    /// </summary>
    public enum EntityType
    {
        /// <summary>
        /// Undefined
        /// </summary>
        Undefined,
        /// <summary>
        /// Node
        /// </summary>
        Node,
        /// <summary>
        /// Element
        /// </summary>
        Element,
        /// <summary>
        /// Member
        /// </summary>
        Member,
        /// <summary>
        /// Case
        /// </summary>
        Case
    }

    /// <summary>
    /// Shape of a grid line
    /// </summary>
    public enum GridLineShape
    {
        /// <summary>
        /// Grid line is a straight line
        /// </summary>
        Line,
        /// <summary>
        /// Grid line is an arc
        /// </summary>
        Arc
    }
}
