/*
 * Describes a model's units and converts them to SI factors. An assignment holds a set of named
 * units, and its indexer returns the first unit of a given type; AddStructuralUnits and
 * LengthScaleSI both look units up through it. Each named unit reports SIFactor in its own way: an
 * SI unit uses its prefix (squared or cubed for square and cubic metres), and a conversion-based
 * unit multiplies its measure by the factor of the unit it refers to. Each class writes its
 * attributes in BuildStringSTEP and reads them back in parse in the same order, and subclasses
 * read the inherited Dimensions and UnitType first.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
    /// <summary>IfcUnitAssignment: Units.</summary>
    [Serializable]
    public class IfcUnitAssignment : BaseClassIfc
    {
        /// <summary>
        /// The constructor maps only Millimetre, Centimetre and Metre to SI units; Inch and Foot go
        /// to its default branch and become conversion-based units.
        /// </summary>
        public enum Length { Millimetre, Centimetre, Metre, Inch, Foot };
        /// <summary>
        /// The indexer returns the first unit whose UnitType matches, so a later unit of the same
        /// type in this set is never found through it.
        /// </summary>
        internal SET<IfcNamedUnit> mUnits = new SET<IfcNamedUnit>();
        public SET<IfcNamedUnit> Units { get { return mUnits; } }
        /// <summary>
        /// Used before parse, so mUnits starts empty and is filled from the record.
        /// </summary>
        internal IfcUnitAssignment() : base() { }
        /// <summary>SI units (radians, kilograms, seconds) with the given length unit and its area and volume units.</summary>
        public IfcUnitAssignment(DatabaseIfc db, Length length) : base(db)
        {
            // Worked: Length.Foot reaches default and becomes a conversion-based "foot" with
            // factor 0.3048 against a plain metre, so its SIFactor is 0.3048 × 1 = 0.3048.
            switch (length)
            {
                case Length.Millimetre: mUnits.Add(new IfcSIUnit(db, IfcUnitEnum.LENGTHUNIT, IfcSIPrefix.MILLI, IfcSIUnitName.METRE)); break;
                case Length.Centimetre: mUnits.Add(new IfcSIUnit(db, IfcUnitEnum.LENGTHUNIT, IfcSIPrefix.CENTI, IfcSIUnitName.METRE)); break;
                case Length.Metre: mUnits.Add(new IfcSIUnit(db, IfcUnitEnum.LENGTHUNIT, IfcSIPrefix.NONE, IfcSIUnitName.METRE)); break;
                default:
                    // This metre is only referenced from the conversion factor and is not added to
                    // mUnits.
                    IfcSIUnit metre = new IfcSIUnit(db, IfcUnitEnum.LENGTHUNIT, IfcSIPrefix.NONE, IfcSIUnitName.METRE);
                    // The ternaries test only for Inch, so every other value that reaches default,
                    // Foot included, gets "foot" and 0.3048.
                    mUnits.Add(new IfcConversionBasedUnit(db, IfcUnitEnum.LENGTHUNIT, length == Length.Inch ? "inch" : "foot", length == Length.Inch ? 0.0254 : 0.3048, metre));
                    break;
            }
            // Area and volume stay square and cubic metres whatever length unit was chosen, so
            // with millimetre lengths areas are still in square metres.
            mUnits.Add(new IfcSIUnit(db, IfcUnitEnum.AREAUNIT, IfcSIPrefix.NONE, IfcSIUnitName.SQUARE_METRE));
            mUnits.Add(new IfcSIUnit(db, IfcUnitEnum.VOLUMEUNIT, IfcSIPrefix.NONE, IfcSIUnitName.CUBIC_METRE));
            mUnits.Add(new IfcSIUnit(db, IfcUnitEnum.PLANEANGLEUNIT, IfcSIPrefix.NONE, IfcSIUnitName.RADIAN));
            // Mass is the kilogram, written as the SI name GRAM with the prefix KILO.
            mUnits.Add(new IfcSIUnit(db, IfcUnitEnum.MASSUNIT, IfcSIPrefix.KILO, IfcSIUnitName.GRAM));
            mUnits.Add(new IfcSIUnit(db, IfcUnitEnum.TIMEUNIT, IfcSIPrefix.NONE, IfcSIUnitName.SECOND));
        }
        /// <summary>The unit of that type, or null.</summary>
        public IfcNamedUnit this[IfcUnitEnum type] { get { return mUnits.FirstOrDefault(x => x.UnitType == type); } }
        /// <summary>Adds the units of structural quantities (force, pressure, temperature) where missing.</summary>
        internal void AddStructuralUnits()
        {
            // Each check goes through the indexer, so a unit of that type that is already present
            // is kept; a second call adds nothing.
            if (this[IfcUnitEnum.FORCEUNIT] == null)
                mUnits.Add(new IfcSIUnit(mDatabase, IfcUnitEnum.FORCEUNIT, IfcSIPrefix.NONE, IfcSIUnitName.NEWTON));
            if (this[IfcUnitEnum.PRESSUREUNIT] == null)
                mUnits.Add(new IfcSIUnit(mDatabase, IfcUnitEnum.PRESSUREUNIT, IfcSIPrefix.NONE, IfcSIUnitName.PASCAL));
            if (this[IfcUnitEnum.THERMODYNAMICTEMPERATUREUNIT] == null)
                mUnits.Add(new IfcSIUnit(mDatabase, IfcUnitEnum.THERMODYNAMICTEMPERATUREUNIT, IfcSIPrefix.NONE, IfcSIUnitName.DEGREE_CELSIUS));
        }
        /// <summary>Metres per model length unit (1 when there is no length unit).</summary>
        internal double LengthScaleSI()
        {
            // Worked: with a millimetre length unit SIFactor is 1e-3, so a model length of 2500 is
            // 2.5 metres.
            IfcNamedUnit unit = this[IfcUnitEnum.LENGTHUNIT];
            return unit == null ? 1 : unit.SIFactor;
        }
        protected override string BuildStringSTEP(ReleaseVersion release) { return LL(mUnits); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            // AddRange appends to mUnits, which is empty when the object was built by the
            // parameterless constructor.
            mUnits.AddRange(pList<IfcNamedUnit>(str, ref pos, len, dictionary));
        }
    }
    /// <summary>IfcDimensionalExponents: the seven SI base exponents.</summary>
    [Serializable]
    public class IfcDimensionalExponents : BaseClassIfc
    {
        /// <summary>
        /// Slots in order: length, mass, time, then four more; the three-argument constructor fills
        /// only the first three.
        /// </summary>
        internal int[] mExponents = new int[7];
        internal IfcDimensionalExponents() : base() { }
        /// <summary>
        /// Replaces the default array; the last four exponents are 0.
        /// </summary>
        public IfcDimensionalExponents(DatabaseIfc db, int length, int mass, int time) : base(db) { mExponents = new int[] { length, mass, time, 0, 0, 0, 0 }; }
        protected override string BuildStringSTEP(ReleaseVersion release) { return string.Join(",", mExponents); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            // Reads exactly seven integers into the array from the field initializer, in the order
            // BuildStringSTEP writes them.
            for (int i = 0; i < 7; i++)
                mExponents[i] = ParserSTEP.StripInt(str, ref pos, len);
        }
    }
    /// <summary>IfcNamedUnit: Dimensions, UnitType.</summary>
    [Serializable]
    public abstract class IfcNamedUnit : BaseClassIfc
    {
        /// <summary>
        /// A null reference is written as "*".
        /// </summary>
        internal IfcDimensionalExponents mDimensions = null;
        internal IfcUnitEnum mUnitType = IfcUnitEnum.USERDEFINED;
        public IfcUnitEnum UnitType { get { return mUnitType; } }
        protected IfcNamedUnit() : base() { }
        protected IfcNamedUnit(DatabaseIfc db, IfcUnitEnum type) : base(db) { mUnitType = type; }
        /// <summary>The factor from this unit to its SI unit.</summary>
        internal abstract double SIFactor { get; }
        /// <summary>
        /// Dimensions comes before UnitType, which is the order parse reads them in;
        /// IfcConversionBasedUnit appends its own fields after this text.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return (mDimensions == null ? "*" : L(mDimensions)) + "," + E(mUnitType); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            mDimensions = pLink<IfcDimensionalExponents>(str, ref pos, len, dictionary);
            // USERDEFINED is passed to pEnum as the fallback value, matching the field default.
            mUnitType = pEnum(str, ref pos, len, IfcUnitEnum.USERDEFINED);
        }
    }
    /// <summary>IfcSIUnit: Prefix, Name (Dimensions derived).</summary>
    [Serializable]
    public class IfcSIUnit : IfcNamedUnit
    {
        internal IfcSIPrefix mPrefix = IfcSIPrefix.NONE;
        internal IfcSIUnitName mName = IfcSIUnitName.METRE;
        internal IfcSIUnit() : base() { }
        public IfcSIUnit(DatabaseIfc db, IfcUnitEnum type, IfcSIPrefix prefix, IfcSIUnitName name) : base(db, type)
        {
            mPrefix = prefix;
            mName = name;
        }
        /// <summary>
        /// Worked: CENTI with METRE gives 0.01; CENTI with SQUARE_METRE gives 0.01 × 0.01 = 1e-4;
        /// KILO with GRAM gives 1e3, relative to the unprefixed unit.
        /// </summary>
        internal override double SIFactor
        {
            get
            {
                double factor = prefixFactor(mPrefix);
                if (mName == IfcSIUnitName.SQUARE_METRE)
                    return factor * factor;
                if (mName == IfcSIUnitName.CUBIC_METRE)
                    return factor * factor * factor;
                return factor;
            }
        }
        /// <summary>
        /// NONE and any prefix not listed fall to default and give 1.
        /// </summary>
        private static double prefixFactor(IfcSIPrefix prefix)
        {
            switch (prefix)
            {
                case IfcSIPrefix.EXA: return 1e18;
                case IfcSIPrefix.PETA: return 1e15;
                case IfcSIPrefix.TERA: return 1e12;
                case IfcSIPrefix.GIGA: return 1e9;
                case IfcSIPrefix.MEGA: return 1e6;
                case IfcSIPrefix.KILO: return 1e3;
                case IfcSIPrefix.HECTO: return 1e2;
                case IfcSIPrefix.DECA: return 1e1;
                case IfcSIPrefix.DECI: return 1e-1;
                case IfcSIPrefix.CENTI: return 1e-2;
                case IfcSIPrefix.MILLI: return 1e-3;
                case IfcSIPrefix.MICRO: return 1e-6;
                case IfcSIPrefix.NANO: return 1e-9;
                case IfcSIPrefix.PICO: return 1e-12;
                case IfcSIPrefix.FEMTO: return 1e-15;
                case IfcSIPrefix.ATTO: return 1e-18;
                default: return 1;
            }
        }
        /// <summary>
        /// Dimensions is always written as "*" here, and the NONE prefix as "$"; parse reads these
        /// back through base.parse and the NONE fallback.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return "*," + E(mUnitType) + "," + (mPrefix == IfcSIPrefix.NONE ? "$" : E(mPrefix)) + "," + E(mName); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            // The base reads Dimensions and UnitType first, because they come before Prefix and
            // Name in the written text.
            base.parse(str, ref pos, release, len, dictionary);
            mPrefix = pEnum(str, ref pos, len, IfcSIPrefix.NONE);
            mName = pEnum(str, ref pos, len, IfcSIUnitName.METRE);
        }
    }
    /// <summary>IfcMeasureWithUnit: ValueComponent, UnitComponent.</summary>
    [Serializable]
    public class IfcMeasureWithUnit : BaseClassIfc
    {
        internal IfcValue mValueComponent = null;
        internal IfcNamedUnit mUnitComponent = null;
        internal IfcMeasureWithUnit() : base() { }
        /// <summary>
        /// The database is taken from the unit, so a null unit throws here.
        /// </summary>
        public IfcMeasureWithUnit(IfcValue value, IfcNamedUnit unit) : base(unit.Database)
        {
            mValueComponent = value;
            mUnitComponent = unit;
        }
        /// <summary>
        /// Worked: a measure of 0.0254 gives 0.0254; a text value or a null value gives 1.
        /// </summary>
        internal double Value { get { IfcMeasureValue m = mValueComponent as IfcMeasureValue; return m == null ? 1 : m.Measure; } }
        protected override string BuildStringSTEP(ReleaseVersion release) { return (mValueComponent == null ? "$" : mValueComponent.ToString()) + "," + L(mUnitComponent); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            // IfcValue.Parse returns null for an empty type keyword, and Value then treats the
            // measure as 1.
            mValueComponent = IfcValue.Parse(ParserSTEP.StripField(str, ref pos, len));
            mUnitComponent = pLink<IfcNamedUnit>(str, ref pos, len, dictionary);
        }
    }
    /// <summary>IfcConversionBasedUnit: Name, ConversionFactor.</summary>
    [Serializable]
    public class IfcConversionBasedUnit : IfcNamedUnit
    {
        internal string mName = "";
        internal IfcMeasureWithUnit mConversionFactor = null;
        public string Name { get { return mName; } }
        internal IfcConversionBasedUnit() : base() { }
        public IfcConversionBasedUnit(DatabaseIfc db, IfcUnitEnum type, string name, double factor, IfcSIUnit unit) : base(db, type)
        {
            mName = name;
            // The exponents are always length 1, mass 0, time 0, whatever type is passed.
            mDimensions = new IfcDimensionalExponents(db, 1, 0, 0);
            // The measure is always tagged IFCLENGTHMEASURE, whatever type is passed.
            mConversionFactor = new IfcMeasureWithUnit(new IfcMeasureValue(factor, "IFCLENGTHMEASURE"), unit);
        }
        internal override double SIFactor
        {
            // Worked: for inch, 0.0254 × the metre's factor of 1 gives 0.0254; a missing factor or
            // a missing unit component counts as 1.
            get { return mConversionFactor == null ? 1 : mConversionFactor.Value * (mConversionFactor.mUnitComponent == null ? 1 : mConversionFactor.mUnitComponent.SIFactor); }
        }
        /// <summary>
        /// The base writes Dimensions and UnitType, then Name and ConversionFactor follow in the
        /// order parse reads them.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + S(mName) + "," + L(mConversionFactor); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            mName = pString(str, ref pos, len);
            mConversionFactor = pLink<IfcMeasureWithUnit>(str, ref pos, len, dictionary);
        }
    }
}
