using System;
using System.Linq;

namespace Renmevik.Model.Data
{
    /// <summary>
    /// The LengthUnit type defines a set of values that represents length units.
    /// The UnitHelper class provides static methods and constants to help use this type.
    /// </summary>
    public static class UnitHelper
    {
        /// <summary>
        /// Indexed by the integer value of LengthUnit, so the order must follow the enum. Each entry
        /// is the length of one unit in meters; None and Pixel have none and count as meters.
        /// </summary>
        private static double[] g_inMeters = new double[]
        {
            1.0,    // LengthUnit.None = 0
            1.0,    // LengthUnit.Pixel = 1
            1.0,    // LengthUnit.Meter = 2
            0.1,    // LengthUnit.Decimeter = 3
            0.01,   // LengthUnit.Centimeter = 4
            0.001,  // LengthUnit.Millimeter = 5
            0.9144, // LengthUnit.Yard = 6
            0.3048, // LengthUnit.Feet = 7
            0.0254, // LengthUnit.Inch = 8
        };

        /// <summary>
        /// Indexed the same way as g_inMeters. None and Pixel give an empty abbreviation.
        /// </summary>
        private static string[] g_shortNames = new string[]
        {
            "",     // LengthUnit.None = 0
            "",     // LengthUnit.Pixel = 1
            "m",    // LengthUnit.Meter = 2
            "dm",   // LengthUnit.Decimeter = 3
            "cm",   // LengthUnit.Centimeter = 4
            "mm",   // LengthUnit.Millimeter = 5
            "yd",   // LengthUnit.Yard = 6
            "ft",   // LengthUnit.Feet = 7
            "in",   // LengthUnit.Inch = 8
        };

        /// <summary>
        /// Returns the abbreviation of the length unit.
        /// </summary>
        public static string GetShortLengthUnitName(LengthUnit unit)
        {
            int N = (int)LengthUnit.NumUnits;
            int num = (int)unit;
            // Any value outside 0 to NumUnits-1 is treated as Meter, so a bad cast never indexes
            // past the table.
            if (num < 0 || num >= N) num = (int)LengthUnit.Meter;

            return g_shortNames[num];
        }

        /// <summary>
        /// Converts a value from one length unit to another length units.
        /// </summary>
        public static double Convert(double value, LengthUnit inUnit, LengthUnit outUnit)
        {
            int N = (int)LengthUnit.NumUnits;
            int inNum = (int)inUnit;
            int outNum = (int)outUnit;
            // Out-of-range units fall back to Meter here too, so the conversion never throws.
            if (inNum < 0 || inNum >= N) inNum = (int)LengthUnit.Meter;
            if (outNum < 0 || outNum >= N) outNum = (int)LengthUnit.Meter;

            // Goes through meters, for example 3 ft to cm is 3 * 0.3048 / 0.01 = 91.44. None and
            // Pixel count as meters.
            return value * g_inMeters[inNum] / g_inMeters[outNum];
        }
    }
}
