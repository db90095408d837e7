// Part of the stand-in for the currency-alert web service (see Program.cs in this folder).
using System.Globalization;
using iCurrency_Desktop.LimitedSecurityWebServices;

namespace GarreZaStandIn
{
    /// <summary>
    /// The currencies (code, name, hours limit, rate against the base currency) and their hourly
    /// rate history, whose last row is the current hour.
    /// </summary>
    public class RateData
    {
        public List<CDS> Currencies { get; } = new List<CDS>();
        public string Folder { get; }

        private readonly Dictionary<string, double[]> history = new Dictionary<string, double[]>();

        public RateData(string folder)
        {
            Folder = folder;
            foreach (string line in File.ReadAllLines(Path.Combine(folder, "currencies.csv")).Skip(1).Where(l => l.Trim().Length > 0))
            {
                string[] f = line.Split(',');
                Currencies.Add(new CDS { code = f[0], name = f[1], hours = f[2], rate = f[3] });
            }
            string[][] rows = File.ReadAllLines(Path.Combine(folder, "history.csv")).Where(l => l.Trim().Length > 0).Select(l => l.Split(',')).ToArray();
            for (int c = 1; c < rows[0].Length; c++)
                history[rows[0][c]] = rows.Skip(1).Select(r => double.Parse(r[c], CultureInfo.InvariantCulture)).ToArray();
        }

        public CDS Currency(string code)
        {
            return Currencies.FirstOrDefault(c => c.code == code);
        }

        /// <summary>
        /// Units of to for one unit of from, now.
        /// </summary>
        public double Rate(string from, string to)
        {
            return Parse(Currency(to).rate) / Parse(Currency(from).rate);
        }

        /// <summary>
        /// The pair's rate for each of the last hours, and the current hour: hours + 1 values, oldest
        /// first, as far back as the history goes.
        /// </summary>
        public double[] PairHistory(string from, string to, int hours)
        {
            double[] f = history[from], t = history[to];
            int count = Math.Min(Math.Max(hours, 0) + 1, f.Length);
            return Enumerable.Range(f.Length - count, count).Select(i => t[i] / f[i]).ToArray();
        }

        public static double Parse(string value)
        {
            return double.Parse(value, CultureInfo.InvariantCulture);
        }
    }
}
