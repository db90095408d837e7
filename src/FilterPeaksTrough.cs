/*
 * Smooths a price series, finds its turning points, and reduces them to up to three support and
 * resistance levels with derived statistics. getProbabilities drives the pipeline: filter
 * resamples the raw floats to 200 points and runs a forward-backward IIR filter; findInflections
 * scans that smooth curve for direction changes; getMergedInflections keeps troughs below and
 * peaks above the latest raw value and merges nearby ones; getStats turns the nearest levels into
 * a keyed dictionary. The static coefficient arrays are the only shared state and are only read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace iCurrency_Desktop
{
    class FilterPeaksTrough
    {
        /// <summary>
        /// Feedback coefficients; iirFilter never reads a[0] and treats it as 1. Both arrays sum to
        /// about 0.16335, so a constant input passes through at unit gain.
        /// </summary>
        private static double[] a = new double[] { 1, -1.96842778693852, 1.73586070920889, -0.72447082950736, 0.12038959989624 };
        /// <summary>
        /// Feedforward coefficients, used in the same order as a.
        /// </summary>
        private static double[] b = new double[] { 0.0102094807912, 0.04083792316481, 0.06125688474722, 0.04083792316481, 0.0102094807912 };

        /// <summary>
        /// One turning point: x is its index in the filtered series and y its filtered value.
        /// </summary>
        public class Inflection
        {
            public double x { get; private set; }
            public double y { get; private set; }
            public bool isPeak { get; private set; }
            public bool isTrough { get { return !isPeak; } }

            public Inflection(double x, double y, bool isPeak)
            {
                this.x = x;
                this.y = y;
                this.isPeak = isPeak;
            }
        }

        /// <summary>
        /// Direct form II filter: each input is first reduced by the feedback terms, then the
        /// feedforward terms are summed from that intermediate value and its stored history.
        /// </summary>
        private static List<double> iirFilter(double[] b, double[] a, List<double> samples)
        {
            // Each a[i + 1] pairs with b[i + 1] on the same history slot, so the arrays must match
            // in length.
            if (b.Length != a.Length)
                throw new Exception();

            List<double> output = new List<double>();
            List<double> mem = new List<double>();
            // History of length-1 past intermediate values, newest at index 0, all starting at
            // zero.
            for (int i = 0; i < b.Length - 1; i++)
                mem.Add(0);

            foreach (double x in samples)
            {
                double y = x;
                for (int i = 0; i < mem.Count; i++)
                    y -= mem[i] * a[i + 1];

                double fOutput = y * b[0];
                for (int i = 0; i < mem.Count; i++)
                    fOutput += mem[i] * b[i + 1];

                // Pushes the new value to the front and drops the oldest, keeping the history
                // length fixed.
                mem.Insert(0, y);
                mem.RemoveAt(mem.Count - 1);
                output.Add(fOutput);
            }

            return output;
        }

        /// <summary>
        /// Filters forwards and then backwards, so the phase shifts cancel and peaks stay at their
        /// indices. First() throws on an empty list.
        /// </summary>
        private static List<double> compensatedIirFilter(double[] b, double[] a, List<double> samples)
        {
            List<double> list = new List<double>();
            // add first key enough times to prime the filter
            for (int i = 0; i < 50; i++)
                list.Add(samples.First());
            list.AddRange(samples);
            // add last key enough times to settle the filter
            for (int i = 0; i < 50; i++)
                list.Add(samples.Last());
            
            // A constant pad settles at unit gain, so the real samples start from a primed state
            // instead of from zero.
            list = iirFilter(b, a, list);
            list.Reverse();
            list = iirFilter(b, a, list);
            list.Reverse();
            
            // remove the extra group delay
            list.RemoveRange(0, 50);
            // Dropping 50 from each end restores the input length, so output index i matches input
            // index i.
            list.RemoveRange(list.Count - 50, 50);


            return list;
        }

        /// <summary>
        /// Linear interpolation onto newSize evenly spaced positions; an empty input throws on the
        /// first read.
        /// </summary>
        private static List<double> resample(List<double> samples, int newSize)
        {
            List<double> resampled = new List<double>(newSize);
            double multiplier = samples.Count / (double)newSize;

            for (int i = 0; i < newSize; i++)
            {
                double sampleIndex = multiplier * i;
                double fraction = sampleIndex - (int)sampleIndex;
                // For 100 samples to 200, the multiplier is 0.5, so i = 3 gives position 1.5 and
                // 0.5*s[1] + 0.5*s[2]. The Math.Min clamp stops the last position reading past the
                // end.
                double value = (1 - fraction) * samples[(int)sampleIndex] + fraction * samples[Math.Min((int)sampleIndex + 1, samples.Count - 1)];

                resampled.Add(value);
            }

            return resampled;
        }

        public static List<double> filter(List<float> samples)
        {
            List<double> output = new List<double>(samples.Count);
            foreach (float f in samples)
                output.Add(f);

            // Always 200 points, so inflection x values are on a 0..199 scale, not raw sample
            // indices.
            output = resample(output, 200);

            return compensatedIirFilter(b, a, output);
        }

        public static List<Inflection> findInflections(List<double> samples)
        {
            List<Inflection> inflections = new List<Inflection>();

            double min = 1e20;
            double max = 0;

            foreach (double f in samples)
            {
                min = Math.Min(min, f);
                max = Math.Max(max, f);
            }

            // Scales values to 0..1, so the 0.01 step threshold is 1% of the range. A flat series
            // divides 0 by 0, and NaN steps never pass the threshold, so no inflections are found.
            List<double> nonDimensional = new List<double>(samples);
            for (int j = 0; j < nonDimensional.Count; j++)
                nonDimensional[j] = (nonDimensional[j] - min) / (max - min);

            // Throws on an empty series.
            double prevPos = nonDimensional[0];

            double prevSigSlope = 0;
            int prevSigSlopeIt = 0;
            for (int i = 0; i < samples.Count; i++)
            {
                double curPos = nonDimensional[i];
                double slope = curPos - prevPos;

                // A step counts only above 1% of the range; steps at or below that never change
                // direction state.
                if (Math.Abs(slope) > 0.01)
                {
                    // A zero prevSigSlope means no significant step yet, so the first one only
                    // sets direction.
                    if (prevSigSlope != 0 && Math.Sign(slope) != Math.Sign(prevSigSlope))
                    {
                        double min_ = 1e20;
                        double max_ = 0;
                        int min_i = 0;
                        int max_i = 0;
                        // Scans raw filtered values from the last significant step to this one to
                        // place the extreme exactly.
                        for (int j = prevSigSlopeIt; j <= i; j++)
                        {
                            if (min_ > samples[j])
                            {
                                min_ = samples[j];
                                min_i = j;
                            }
                            if (max_ < samples[j])
                            {
                                max_ = samples[j];
                                max_i = j;
                            }
                        }

                        // For scaled values 0, 0.5, 1, 0.6, the fall at i = 3 follows a rise last
                        // seen at i = 2, so j runs 2..3 and a peak is recorded at x = 2.
                        if (slope > 0)
                            inflections.Add(new Inflection(min_i, min_, false));
                        else
                            inflections.Add(new Inflection(max_i, max_, true));
                    }
                    prevSigSlope = slope;
                    prevSigSlopeIt = i;
                }



                // Updated every sample, so slope is the one-step change; a slow drift under 1% per
                // step is never significant.
                prevPos = curPos;
            }

            return inflections;
        }

        /// <summary>
        /// Nearest levels first: peaks ascend above currentRate, troughs descend below it, each at
        /// most maxCount long.
        /// </summary>
        public static void getMergedInflections(List<Inflection> inflections, double currentRate, int maxCount, double mergeDistance, double currentRateClearance, out List<double> foundPeaks, out List<double> foundTroughs)
        {
            List<double> peaksList = new List<double>();
            List<double> troughsList = new List<double>();

            List<double> peaks = new List<double>();
            List<double> troughs = new List<double>();

            foreach (Inflection i in inflections)
            {
                // Values exactly equal to currentRate go into neither list.
                if (i.y < currentRate && i.isTrough)
                    troughs.Add(i.y);
                else if (i.y > currentRate && i.isPeak)
                    peaks.Add(i.y);
            }

            // Walks backwards so RemoveAt does not shift the entries still to be checked.
            for (int i = peaks.Count - 1; i >= 0; i--)
                if (Math.Abs(peaks[i] - currentRate) < currentRateClearance)
                    peaks.RemoveAt(i);

            for (int i = troughs.Count - 1; i >= 0; i--)
                if (Math.Abs(troughs[i] - currentRate) < currentRateClearance)
                    troughs.RemoveAt(i);


            peaks.Sort();
            troughs.Sort();

            List<double> groups = new List<double>();

            // Sorted values chain into a group while each is within mergeDistance of the group's
            // ends. With distance 1, peaks 101, 101.5, 104 give groups {101, 101.5} and {104},
            // emitted as 101.5 and 104.
            for (int i = 0; i < peaks.Count; i++)
            {
                // isClose returns true for an empty group, so the first value never flushes an
                // empty group.
                if (!isClose(peaks[i], groups, mergeDistance))
                {
                    peaksList.Add(getMax(groups));
                    groups.Clear();
                }

                groups.Add(peaks[i]);
            }

            if (groups.Count > 0)
                peaksList.Add(getMax(groups));
            groups.Clear();

            for (int i = 0; i < troughs.Count; i++)
            {
                if (!isClose(troughs[i], groups, mergeDistance))
                {
                    troughsList.Add(getMin(groups));
                    groups.Clear();
                }

                groups.Add(troughs[i]);
            }

            if (groups.Count > 0)
                troughsList.Add(getMin(groups));

            if (peaksList.Count > maxCount)
                peaksList.RemoveRange(maxCount, peaksList.Count - maxCount);

            // Reversal puts the highest trough, the one nearest currentRate, first before
            // truncation.
            troughsList.Reverse();
            if (troughsList.Count > maxCount)
                troughsList.RemoveRange(maxCount, troughsList.Count - maxCount);

            foundPeaks = peaksList;
            foundTroughs = troughsList;
        }

        /// <summary>
        /// Level N is the Nth nearest trough (L) or peak (H). D keys are signed distances from
        /// currentRate; the D% keys divide that distance by currentRate.
        /// </summary>
        public static Dictionary<string, double> getStats(List<double> peaksList, List<double> troughsList, double currentRate, List<float> data)
        {
            List<double> dubs = new List<double>(data.Count);
            foreach (float f in data)
                dubs.Add(f);


            Dictionary<string, double> probabilities = new Dictionary<string, double>();

            // The range is taken over the raw data, not the filtered series.
            probabilities["max"] = getMax(dubs);
            probabilities["min"] = getMin(dubs);
            // L1
            try
            {
                // Each key sits in its own try, so a missing list entry throws, is caught and only
                // that key is left out.
                probabilities["L1"] = troughsList[0];
            }
            catch { }
            try
            {
                // Where currentRate sits between L1 and H1: L1 = 90, H1 = 110, rate 95 gives 25,
                // and PH1% gives 75. Equal levels give infinity or NaN rather than an exception.
                probabilities["PL1%"] = 100.0 * (currentRate - troughsList[0]) / (peaksList[0] - troughsList[0]);
            }
            catch { }
            try
            {
                probabilities["DL1"] = troughsList[0] - currentRate;
            }
            catch { }
            try
            {
                probabilities["DL1%"] = 100.0 * (troughsList[0] - currentRate) / currentRate;
            }
            catch { }
            // H1
            try
            {
                probabilities["H1"] = peaksList[0];
            }
            catch { }
            try
            {
                probabilities["PH1%"] = 100.0 * (peaksList[0] - currentRate) / (peaksList[0] - troughsList[0]);
            }
            catch { }
            try
            {
                probabilities["DH1"] = peaksList[0] - currentRate;
            }
            catch { }
            try
            {
                probabilities["DH1%"] = 100.0 * (peaksList[0] - currentRate) / currentRate;
            }
            catch { }
            // L2
            try
            {
                probabilities["L2"] = troughsList[1];
            }
            catch { }
            try
            {
                // Scales PL1% by how far L1 sits above L2 within the L2..H2 span: L2 = 80, H2 =
                // 120 with PL1% 25 gives 10/40*25 = 6.25. If PL1% is missing, the lookup throws
                // and this key is skipped too.
                probabilities["PL2%"] = (troughsList[0] - troughsList[1]) / (peaksList[1] - troughsList[1]) * probabilities["PL1%"];
            }
            catch { }
            try
            {
                probabilities["DL2"] = troughsList[1] - currentRate;
            }
            catch { }
            try
            {
                probabilities["DL2%"] = 100.0 * (troughsList[1] - currentRate) / currentRate;
            }
            catch { }
            // H2
            try
            {
                probabilities["H2"] = peaksList[1];
            }
            catch { }
            try
            {
                // Chains from PH1% in the same way, so it exists only if PH1% does.
                probabilities["PH2%"] = (peaksList[1] - peaksList[0]) / (peaksList[1] - troughsList[1]) * probabilities["PH1%"];
            }
            catch { }
            try
            {
                probabilities["DH2"] = peaksList[1] - currentRate;
            }
            catch { }
            try
            {
                probabilities["DH2%"] = 100.0 * (peaksList[1] - currentRate) / currentRate;
            }
            catch { }
            // L3
            try
            {
                probabilities["L3"] = troughsList[2];
            }
            catch { }
            try
            {
                probabilities["PL3%"] = (troughsList[1] - troughsList[2]) / (peaksList[2] - troughsList[2]) * probabilities["PL2%"];
            }
            catch { }
            try
            {
                probabilities["DL3"] = troughsList[2] - currentRate;
            }
            catch { }
            try
            {
                probabilities["DL3%"] = 100.0 * (troughsList[2] - currentRate) / currentRate;
            }
            catch { }
            // H3
            try
            {
                probabilities["H3"] = peaksList[2];
            }
            catch { }
            try
            {
                probabilities["PH3%"] = (peaksList[2] - peaksList[1]) / (peaksList[2] - troughsList[2]) * probabilities["PH2%"];
            }
            catch { }
            try
            {
                probabilities["DH3"] = peaksList[2] - currentRate;
            }
            catch { }
            try
            {
                probabilities["DH3%"] = 100.0 * (peaksList[2] - currentRate) / currentRate;
            }
            catch { }

            return probabilities;
        }

        /// <summary>
        /// True when val lies within distance of either end of values, or when values is empty.
        /// </summary>
        private static bool isClose(double val, List<double> values, double distance)
        {
            if (values.Count == 0)
                return true;

            double min = 1e20;
            double max = 0;
            foreach (double f in values)
            {
                min = Math.Min(min, f);
                max = Math.Max(max, f);
            }
            return Math.Abs(min - val) <= distance || (Math.Abs(max - val) <= distance);
        }

        /// <summary>
        /// An empty list gives 0/0, which is NaN.
        /// </summary>
        private static double average(List<double> values)
        {
            double sum = 0;
            foreach (double f in values)
                sum += f;

            return sum / values.Count;
        }

        /// <summary>
        /// An empty list returns the 1e20 seed.
        /// </summary>
        private static double getMin(List<double> values)
        {
            double min = 1e20;
            foreach (double f in values)
                min = Math.Min(min, f);

            return min;
        }

        /// <summary>
        /// An empty list returns the 0 seed.
        /// </summary>
        private static double getMax(List<double> values)
        {
            double max = 0;
            foreach (double f in values)
                max = Math.Max(max, f);

            return max;
        }

        public static Dictionary<string, double> getProbabilities(List<float> data, double proximity)
        {
            List<double> filtered = filter(data);
            List<Inflection> inflections = findInflections(filtered);
            // The latest raw sample, not a filtered value, is the reference rate.
            double currentRate = data[data.Count - 1];

            List<double> peaks, troughs;
            // proximity is a percent of currentRate: 2 with a rate of 50 gives 1.0, used for both
            // merge distance and clearance. The count of 3 matches the three levels getStats
            // reads.
            getMergedInflections(inflections, currentRate, 3, proximity*0.01*currentRate, proximity*0.01*currentRate, out peaks, out troughs);
            return getStats(peaks, troughs, currentRate, data);
        }
    }
}
