using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using iCurrency_Desktop.LimitedSecurityWebServices;

namespace iCurrency_Desktop
{
    /// <summary>
    /// Draws a subscription's rate history with the levels that FilterPeaksTrough finds, as the
    /// chart settings ask.
    /// </summary>
    static class SubscriptionChart
    {
        /// <summary>
        /// The value range of the chart. Default takes in the subscription's limits as well as the
        /// history; the autoscale options take the history alone. A margin of 5 % of the range is
        /// added on each side, 1 % of the value where the range is flat.
        /// </summary>
        public static void GetScale(List<float> data, ESwID subscription, ChartSettings.ChartDisplayOptions options, out double low, out double high)
        {
            low = data.Min();
            high = data.Max();
            double vMin, vMax;
            if (options == ChartSettings.ChartDisplayOptions.Default && TryGetLimits(subscription, out vMin, out vMax))
            {
                low = Math.Min(low, vMin);
                high = Math.Max(high, vMax);
            }
            double margin = high > low ? (high - low) * 0.05 : Math.Abs(high) * 0.01 + 1e-6;
            low -= margin;
            high += margin;
        }

        private static bool TryGetLimits(ESwID subscription, out double vMin, out double vMax)
        {
            vMax = 0;
            if (!double.TryParse(subscription.vMin, NumberStyles.Float, CultureInfo.InvariantCulture, out vMin)
                || !double.TryParse(subscription.vMax, NumberStyles.Float, CultureInfo.InvariantCulture, out vMax))
                return false;
            if (vMax < vMin)
            {
                double swap = vMin;
                vMin = vMax;
                vMax = swap;
            }
            return true;
        }

        public static void Draw(Graphics g, Rectangle area, ESwID subscription, List<float> data, ChartSettings settings, bool statsPercent, float zoom)
        {
            Font font = new Font("Arial", 9f * zoom);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            if (subscription == null || data == null || data.Count < 2)
            {
                g.DrawString(subscription == null ? "Select a subscription" : "No chart data", font, Brushes.White, area.Left, area.Top);
                return;
            }

            double low, high;
            GetScale(data, subscription, settings.displayOptions, out low, out high);
            Func<double, float> y = v => (float)(area.Bottom - (v - low) / (high - low) * area.Height);
            Func<double, float> x = i => (float)(area.Left + i * (area.Width - 1) / (data.Count - 1));
            // filter resamples the history to its own length, so its index i stands at i * data.Count / length
            List<double> filtered = FilterPeaksTrough.filter(data);
            Func<double, float> filteredX = i => x(Math.Min(i * data.Count / filtered.Count, data.Count - 1));

            double vMin, vMax;
            if (settings.displayOptions != ChartSettings.ChartDisplayOptions.AutoscaleNoWarningBands && TryGetLimits(subscription, out vMin, out vMax))
            {
                Brush band = new SolidBrush(Color.FromArgb(70, Color.Red));
                g.SetClip(area);
                g.FillRectangle(band, area.Left, area.Top, area.Width, Math.Max(0, y(vMax) - area.Top));
                g.FillRectangle(band, area.Left, y(vMin), area.Width, Math.Max(0, area.Bottom - y(vMin)));
                g.ResetClip();
            }

            g.DrawLines(new Pen(Color.White, 1.5f), data.Select((v, i) => new PointF(x(i), y(v))).ToArray());

            if (settings.showApproximationCurve)
                g.DrawLines(new Pen(Color.Yellow, 1f), filtered.Select((v, i) => new PointF(filteredX(i), y(v))).ToArray());

            if (settings.showSupportResistancePoints)
            {
                foreach (FilterPeaksTrough.Inflection inflection in FilterPeaksTrough.findInflections(filtered))
                {
                    float r = 3f * zoom;
                    g.FillEllipse(inflection.isPeak ? Brushes.OrangeRed : Brushes.LimeGreen, filteredX(inflection.x) - r, y(inflection.y) - r, 2 * r, 2 * r);
                }
            }

            Dictionary<string, double> stats = FilterPeaksTrough.getProbabilities(data, settings.proximity);
            if (settings.showMinMaxLines)
            {
                DrawLevel(g, area, font, Color.LightGray, y(stats["max"]), "max " + Format(stats["max"]), false);
                DrawLevel(g, area, font, Color.LightGray, y(stats["min"]), "min " + Format(stats["min"]), false);
            }
            if (settings.showSupportResistanceLines)
            {
                for (int n = 1; n <= 3; n++)
                {
                    foreach (string side in new[] { "L", "H" })
                    {
                        double level;
                        if (!stats.TryGetValue(side + n, out level))
                            continue;
                        string label = side + n + " " + Format(level);
                        double value;
                        if (stats.TryGetValue("P" + side + n + "%", out value))
                            label += "  P " + value.ToString("0.0'%'", CultureInfo.InvariantCulture);
                        if (stats.TryGetValue("D" + side + n + (statsPercent ? "%" : ""), out value))
                            label += "  D " + (statsPercent ? value.ToString("0.00'%'", CultureInfo.InvariantCulture) : Format(value));
                        DrawLevel(g, area, font, side == "L" ? Color.LimeGreen : Color.OrangeRed, y(level), label, true);
                    }
                }
            }
        }

        /// <summary>
        /// A dashed line across the chart with its label above it, at the left or the right end.
        /// </summary>
        private static void DrawLevel(Graphics g, Rectangle area, Font font, Color color, float y, string label, bool right)
        {
            g.DrawLine(new Pen(color, 1f) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash }, area.Left, y, area.Right, y);
            float left = right ? area.Right - g.MeasureString(label, font).Width - 2 : area.Left + 2;
            g.DrawString(label, font, new SolidBrush(color), left, y - font.Height);
        }

        private static string Format(double value)
        {
            return value.ToString("0.0###", CultureInfo.InvariantCulture);
        }
    }
}
