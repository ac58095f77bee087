using Renmevik.Common;

namespace Renmevik.Model.Data
{
    /// <summary>
    /// Defines the units of length, <see cref="UnitHelper"/> class.
    /// </summary>
    public enum LengthUnit
    {
        None = 0,
        /// <summary>
        /// Screen length; it has no length in meters, so UnitHelper's tables hold a neutral entry
        /// for it.
        /// </summary>
        Pixel = 1,
        Meter = 2,
        Decimeter = 3,
        Centimeter = 4,
        Millimeter = 5,
        Yard = 6,
        Feet = 7,
        Inch = 8,
        /// <summary>
        /// One past the highest unit, used as the table bound in UnitHelper. It must stay last.
        /// </summary>
        NumUnits
    }

    /// <summary>
    /// First is an alias for X, so loops can run from First up to but not including LastPlusOne.
    /// New members must go before LastPlusOne.
    /// </summary>
    public enum Vector3DimIndex
    {
        First = X,
        X = 0,
        Y,
        Z,
        /// <summary>
        /// The Length members are magnitudes over the named axes.
        /// </summary>
        LengthXY,
        LengthXZ,
        LengthYZ,
        LengthXYZ,
        /// <summary>
        /// The WithSign members give the XY length with the sign of the named axis.
        /// </summary>
        LengthXYWithSignX,
        LengthXYWithSignY,
        LastPlusOne
    }

    /// <summary>
    /// Picks how a value is produced for a time that falls between samples.
    /// </summary>
    public enum InterpolationMode
    {
        /// <summary>
        /// get the closest video frame that is not farther away than the next
        /// map to a time that has data (setting new time)
        /// </summary>
        PIECEWISE_NEAREST,

        /// <summary>
        /// taken (end time) of the one closest to, but NOT AFTER
        /// 
        /// This map to the time range (STARTTIME, ENDTIME=NEXTTIME) (half open interval)
        /// </summary>
        PIECEWISE_PREVIOUS,

        /// <summary>
        /// taken start time of the next one that has data
        /// 
        /// This maps to the time range (ENDTIME=PREVIOUSTIME,STARTTIME) (half open interval)
        /// </summary>
        PIECEWISE_NEXT,

        /// <summary>
        /// the average weighted with the relative time difference
        /// </summary>
        PIECEWISE_LINEAR,

        /// <summary>
        /// get the absolute time
        /// </summary>
        RUNNINGTIME,

        /// <summary>
        /// get the time left to end of this clock.
        /// But only for one occurrence at start of the clock
        /// </summary>
        COUNTDOWN,

        /// <summary>
        /// get exactly the time at which a data point was taken
        /// </summary>
        RAW
    }
}
