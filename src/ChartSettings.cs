/*
 * Holds chart display switches, a display mode and a proximity value as a serializable object that
 * can be built empty, from explicit values, or as a copy of another instance.
 */
using System;

namespace iCurrency_Desktop
{
    [Serializable]
    public class ChartSettings
    {
        /// <summary>
        /// Leaves the defaults in place: all four flags false, displayOptions Default and proximity
        /// 0.1.
        /// </summary>
        public ChartSettings() { }

        /// <summary>
        /// Copies all six fields, which are value types, so later changes to either object do not
        /// affect the other; a null argument throws.
        /// </summary>
        public ChartSettings(ChartSettings copyFrom)
        {
            showMinMaxLines = copyFrom.showMinMaxLines;
            showSupportResistanceLines = copyFrom.showSupportResistanceLines;
            showSupportResistancePoints = copyFrom.showSupportResistancePoints;
            showApproximationCurve = copyFrom.showApproximationCurve;
            displayOptions = copyFrom.displayOptions;
            proximity = copyFrom.proximity;
        }

        public ChartSettings(bool showMinMaxLines, bool showSupportResistanceLines, bool showSupportResistancePoints, bool showApproximationCurve, ChartDisplayOptions displayOptions, double proximity)
        {
            this.showMinMaxLines = showMinMaxLines;
            this.showSupportResistanceLines = showSupportResistanceLines;
            this.showSupportResistancePoints = showSupportResistancePoints;
            this.showApproximationCurve = showApproximationCurve;
            this.displayOptions = displayOptions;
            this.proximity = proximity;
        }

        public enum ChartDisplayOptions
        {
            Default,
            AutoscaleWarningBands,
            AutoscaleNoWarningBands
        }

        public bool showMinMaxLines;
        public bool showApproximationCurve;
        public bool showSupportResistanceLines;
        public bool showSupportResistancePoints;

        public ChartDisplayOptions displayOptions;
        /// <summary>
        /// The other two constructors overwrite this initial value.
        /// </summary>
        public double proximity = 0.1;
    }
}
