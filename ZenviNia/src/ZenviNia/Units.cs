using System;

namespace ZenviNia
{
    /// <summary>
    /// Unit choices and conversion factors. Model values are in SI base units (m, N, Pa, kg,
    /// degrees C). A unit's factor in the tables is the number of that unit in one base unit, so
    /// a value in the unit divided by its factor gives the base value (1000 mm per m: 2500 mm /
    /// 1000 = 2.5 m). An instance holds the units chosen for a model's GWA unit records; Default
    /// leaves a quantity at the program's own unit.
    /// </summary>
    public class Units
    {
        public enum Length { Default, m, cm, mm, ft, inch }
        public enum Area { Default, m2, cm2, mm2, ft2, in2 }
        public enum Force { Default, N, kN, MN, lb, kip }
        public enum Moment { Default, N_m, kN_m, lb_ft, kip_ft }
        public enum ForcePerLength { Default, N_m, kN_m, MN_m, lb_ft, kip_ft }
        public enum Stress { Default, Pa, kPa, MPa, Nm2, kN_m2, Nmm2, psi, ksi, kipin2 }
        public enum Mass { Default, kg, t, lb, slug }
        public enum Temperature { Default, C, F, K }

        public const double FeetToMetre = 0.3048;
        private const double InchToMetre = 0.0254;
        private const double PoundForceToNewton = 4.4482216152605;
        private const double PoundToKilogram = 0.45359237;
        private const double SlugToKilogram = PoundForceToNewton / FeetToMetre;

        /// <summary>
        /// Force units per newton, indexed by Force.
        /// </summary>
        internal static readonly double[] forceUnitFactors = { 1, 1, 1e-3, 1e-6, 1 / PoundForceToNewton, 1e-3 / PoundForceToNewton };
        /// <summary>
        /// Length units per metre, indexed by Length.
        /// </summary>
        internal static readonly double[] lengthUnitFactors = { 1, 1, 100, 1000, 1 / FeetToMetre, 1 / InchToMetre };
        /// <summary>
        /// Mass units per kilogram, indexed by Mass.
        /// </summary>
        internal static readonly double[] massFactors = { 1, 1, 1e-3, 1 / PoundToKilogram, 1 / SlugToKilogram };
        /// <summary>
        /// Temperature interval units per degree C, indexed by Temperature.
        /// </summary>
        internal static readonly double[] temperatureFactors = { 1, 1, 1.8, 1 };
        /// <summary>
        /// Stress units per pascal, indexed by Stress.
        /// </summary>
        internal static readonly double[] stressFactors = { 1, 1, 1e-3, 1e-6, 1, 1e-3, 1e-6, InchToMetre * InchToMetre / PoundForceToNewton, 1e-3 * InchToMetre * InchToMetre / PoundForceToNewton, 1e-3 * InchToMetre * InchToMetre / PoundForceToNewton };
        /// <summary>
        /// Newtons per metre in one unit, indexed by ForcePerLength, whose members line up with
        /// Force's.
        /// </summary>
        private static readonly double[] forcePerLengthInBase = { 1, 1, 1000, 1e6, PoundForceToNewton / FeetToMetre, 1000 * PoundForceToNewton / FeetToMetre };

        internal Force ForceUnit;
        internal Length LengthUnit;
        internal Length DisplacementUnit;
        internal Length SectionUnit;
        internal Stress StressUnit;
        internal Mass MassUnit;
        internal Temperature TemperatureUnit;

        public Units()
        {
        }

        /// <summary>
        /// force, length, displacement length, section length, stress, mass and temperature.
        /// </summary>
        public Units(Force force, Length length, Length displacement, Length section, Stress stress, Mass mass, Temperature temperature)
        {
            ForceUnit = force;
            LengthUnit = length;
            DisplacementUnit = displacement;
            SectionUnit = section;
            StressUnit = stress;
            MassUnit = mass;
            TemperatureUnit = temperature;
        }

        public override string ToString()
        {
            return "Force: " + ForceUnit + ", Length: " + LengthUnit + ", Displacement: " + DisplacementUnit + ", Section: " + SectionUnit + ", Stress: " + StressUnit + ", Mass: " + MassUnit + ", Temperature: " + TemperatureUnit;
        }

        public static double getLengthUnitFactor(Length unit)
        {
            return lengthUnitFactors[(int)unit];
        }

        public static double getForceUnitFactor(Force unit)
        {
            return forceUnitFactors[(int)unit];
        }

        public static double GetPressureUnitFactor(Stress unit)
        {
            return stressFactors[(int)unit];
        }

        public static double getMassFactor(Mass unit)
        {
            return massFactors[(int)unit];
        }

        /// <summary>
        /// Unlike the other factors, this one is newtons per metre in one unit, so a value in the
        /// unit is multiplied by it: 2 kN/m * 1000 = 2000 N/m.
        /// </summary>
        public static double getForcePerLengthUnitFactor(ForcePerLength unit)
        {
            return forcePerLengthInBase[(int)unit];
        }

        /// <summary>
        /// The length unit written as name ("mm", "in", "ft"...), or failing that the one whose
        /// factor (units per metre) is factor; Default when neither matches.
        /// </summary>
        public static Length convertToUnits(string name, double factor)
        {
            return Match<Length>(name, factor, lengthUnitFactors);
        }

        /// <summary>
        /// The force unit written as name, or failing that the one whose factor (units per newton)
        /// is factor; Default when neither matches.
        /// </summary>
        internal static Force convertToForceUnits(string name, double factor)
        {
            return Match<Force>(name, factor, forceUnitFactors);
        }

        private static T Match<T>(string name, double factor, double[] factors) where T : struct
        {
            string key = (name ?? "").Trim();
            if (string.Compare(key, "in", true) == 0)
                key = "inch";
            T unit;
            if (key.Length > 0 && Enum.TryParse(key, false, out unit) && Enum.IsDefined(typeof(T), unit))
                return unit;
            if (key.Length > 0 && Enum.TryParse(key, true, out unit) && Enum.IsDefined(typeof(T), unit))
                return unit;
            for (int i = 1; i < factors.Length; i++)
            {
                if (Math.Abs(factors[i] - factor) <= 1e-9 * Math.Max(1.0, Math.Abs(factor)))
                    return (T)Enum.ToObject(typeof(T), i);
            }
            return default(T);
        }
    }
}
