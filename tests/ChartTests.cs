using System;
using System.Collections.Generic;
using System.Linq;
using iCurrency_Desktop.LimitedSecurityWebServices;
using Xunit;

namespace iCurrency_Desktop.Tests
{
    public class ChartTests
    {
        /// <summary>
        /// 200 hours of a wave around 1 with the given amplitude per cycle of 40 hours, ending
        /// halfway between a trough and a peak at 1.
        /// </summary>
        static List<float> Wave(params double[] amplitudes)
        {
            return Enumerable.Range(0, 40 * amplitudes.Length + 1)
                .Select(i => (float)(1 + amplitudes[Math.Min(i / 40, amplitudes.Length - 1)] * Math.Sin(2 * Math.PI * i / 40)))
                .ToList();
        }

        [Fact]
        public void EqualPeaksAndTroughsMergeIntoOneLevelEach()
        {
            Dictionary<string, double> stats = FilterPeaksTrough.getProbabilities(Wave(0.1, 0.1, 0.1, 0.1, 0.1), 1);
            Assert.InRange(stats["H1"], 1.05, 1.1);
            Assert.InRange(stats["L1"], 0.9, 0.95);
            Assert.False(stats.ContainsKey("H2") || stats.ContainsKey("L2"));
            Assert.Equal(100, stats["PL1%"] + stats["PH1%"], 6);
            Assert.Equal(stats["H1"] - 1, stats["DH1"], 6);
        }

        [Fact]
        public void DistinctLevelsStopAtThreeNearestFirst()
        {
            Dictionary<string, double> stats = FilterPeaksTrough.getProbabilities(Wave(0.02, 0.04, 0.06, 0.08, 0.1), 0.1);
            Assert.True(stats["H1"] < stats["H2"] && stats["H2"] < stats["H3"]);
            Assert.True(stats["L1"] > stats["L2"] && stats["L2"] > stats["L3"]);
            Assert.False(stats.ContainsKey("H4") || stats.ContainsKey("L4"));
        }

        [Fact]
        public void LevelsNearerThanTheClearanceAreDropped()
        {
            Dictionary<string, double> stats = FilterPeaksTrough.getProbabilities(Wave(0.1, 0.1, 0.1), 20);
            Assert.False(stats.ContainsKey("H1") || stats.ContainsKey("L1"));
            Assert.Equal(1.1, stats["max"], 6);
        }

        [Fact]
        public void FlatSeriesHasNoLevels()
        {
            Dictionary<string, double> stats = FilterPeaksTrough.getProbabilities(Enumerable.Repeat(1.25f, 50).ToList(), 0.1);
            Assert.Equal(new[] { "max", "min" }, stats.Keys.OrderBy(k => k));
            Assert.Equal(1.25, stats["max"], 6);
        }

        [Fact]
        public void DefaultScaleTakesInTheLimitsAndAutoscaleDoesNot()
        {
            var data = new List<float> { 1.0f, 1.1f, 1.05f };
            var subscription = new ESwID { vMin = "1.3", vMax = "0.8" };
            double low, high;
            SubscriptionChart.GetScale(data, subscription, ChartSettings.ChartDisplayOptions.Default, out low, out high);
            Assert.True(low < 0.8 && high > 1.3);

            foreach (var option in new[] { ChartSettings.ChartDisplayOptions.AutoscaleWarningBands, ChartSettings.ChartDisplayOptions.AutoscaleNoWarningBands })
            {
                SubscriptionChart.GetScale(data, subscription, option, out low, out high);
                Assert.InRange(low, 0.99, 1.0);
                Assert.InRange(high, 1.1, 1.11);
            }
        }
    }
}
