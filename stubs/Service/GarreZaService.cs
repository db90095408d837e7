// Part of the stand-in for the currency-alert web service (see Program.cs in this folder).
using System.Globalization;
using iCurrency_Desktop.DalviRelWebServices;
using iCurrency_Desktop.LimitedSecurityWebServices;

namespace GarreZaStandIn
{
    /// <summary>
    /// The service's work: push IDs with their extended data and subscriptions, kept in memory;
    /// rates from RateData; errors answered through from beginning with "Error".
    /// </summary>
    public class GarreZaService : IGarreZaServices
    {
        /// <summary>
        /// The version that the update files in Data/updates bring.
        /// </summary>
        const int updateVersion = 65;

        class Subscription
        {
            public int ID, Hours, Push, VPush, SpecialBit;
            public string From, To, PercentPush;
            public double Target, VMin, VMax;
        }

        class PushRecord
        {
            public int InternalId;
            public string[] ExtendedData;
            public List<Subscription> Subscriptions = new List<Subscription>();
        }

        private readonly Dictionary<string, PushRecord> pushIds = new Dictionary<string, PushRecord>();
        private readonly RateData data;
        private readonly IHttpContextAccessor http;
        private int lastId = 1000;

        public GarreZaService(RateData data, IHttpContextAccessor http)
        {
            this.data = data;
            this.http = http;
        }

        private string Host
        {
            get { return http.HttpContext.Request.Host.Value; }
        }

        public string AddExtendedSubscriptionID(string appID, string pushID)
        {
            lock (pushIds)
            {
                if (pushIds.ContainsKey(pushID))
                    return "Error: PUSH ID ALREADY EXISTS";
                PushRecord record = new PushRecord { InternalId = ++lastId };
                pushIds[pushID] = record;
                return record.InternalId.ToString(CultureInfo.InvariantCulture);
            }
        }

        public string DeleteSubscriptionID(string appID, string pushID)
        {
            lock (pushIds)
            {
                return pushIds.Remove(pushID) ? "OK" : "Error: NO SUCH PUSH ID";
            }
        }

        public US[] GetUpdates(string appID, string pushID, string version)
        {
            int current;
            if (int.TryParse(version, out current) && current >= updateVersion)
                return new US[0];
            return Directory.GetFiles(Path.Combine(data.Folder, "updates")).OrderBy(f => f)
                .Select(f => new US { path = Host + "/updates/" + Path.GetFileName(f), ver = updateVersion.ToString(CultureInfo.InvariantCulture) })
                .ToArray();
        }

        public string SetExtendedData(string appID, string pushID, string deviceToken, string applicationVersion, string dataVersion, string osVersion, string language)
        {
            lock (pushIds)
            {
                PushRecord record;
                if (!pushIds.TryGetValue(pushID, out record))
                    return "Error: NO SUCH PUSH ID";
                record.ExtendedData = new[] { deviceToken, applicationVersion, dataVersion, osVersion, language };
                return "OK";
            }
        }

        public ES NewExtendedSubscription(string appID, string pushID, string from, string to, int hours, double target, int push, double vMin, double vMax, int vPush, int specialBit, int sound, string isPercentagePushable)
        {
            lock (pushIds)
            {
                PushRecord record;
                string error = !pushIds.TryGetValue(pushID, out record) ? "Error: NO SUCH PUSH ID" : Check(from, to, hours);
                if (error != null)
                    return new ES { from = error };
                Subscription s = new Subscription { ID = ++lastId };
                Set(s, from, to, hours, target, push, vMin, vMax, vPush, specialBit, isPercentagePushable);
                record.Subscriptions.Add(s);
                return Fill(new ES(), s);
            }
        }

        public IS[] EditIncreasedSubscription(string appID, string pushID, string oldFrom, string oldTo, int oldHours, double oldTarget, string from, string to, int hours, double target, int push, double vMin, double vMax, int vPush, int specialBit, int sound, string isPercentagePushable, int increase)
        {
            lock (pushIds)
            {
                PushRecord record;
                Subscription s = pushIds.TryGetValue(pushID, out record)
                    ? record.Subscriptions.FirstOrDefault(x => x.From == oldFrom && x.To == oldTo && x.Hours == oldHours && Math.Abs(x.Target - oldTarget) < 1e-9)
                    : null;
                string error = s == null ? "Error: NO SUCH SUBSCRIPTION" : Check(from, to, hours);
                if (error != null)
                    return new[] { new IS { from = error } };
                Set(s, from, to, hours, target, push, vMin, vMax, vPush, specialBit, isPercentagePushable);
                IS answer = Fill(new IS(), s);
                answer.ID = s.ID.ToString(CultureInfo.InvariantCulture);
                return new[] { answer };
            }
        }

        public ESwID[] GetExtendedSubscriptions(string appID, string pushID)
        {
            lock (pushIds)
            {
                PushRecord record;
                if (!pushIds.TryGetValue(pushID, out record))
                    return new ESwID[0];
                return record.Subscriptions.Select(s =>
                {
                    ESwID e = Fill(new ESwID(), s);
                    e.ID = s.ID.ToString(CultureInfo.InvariantCulture);
                    return e;
                }).ToArray();
            }
        }

        public CDS[] GetAllCurrencies(string appID)
        {
            return data.Currencies.ToArray();
        }

        /// <summary>
        /// An alert for each subscription whose pair moved by its target percent within its hours,
        /// with percent alerts on, or lies outside its limits, with limit alerts on.
        /// </summary>
        public AS[] GetAlerts(string appID, string pushID)
        {
            lock (pushIds)
            {
                PushRecord record;
                if (!pushIds.TryGetValue(pushID, out record))
                    return new AS[0];
                return record.Subscriptions.Where(Fires).Select(s => new AS
                {
                    id = s.ID.ToString(CultureInfo.InvariantCulture),
                    image = "http://" + Host + "/alerts/alert.png",
                    link = "http://" + Host + "/alerts/" + s.ID.ToString(CultureInfo.InvariantCulture)
                }).ToArray();
            }
        }

        public float[] GetRateHistory(string appID, string from, string to, int hours)
        {
            if (data.Currency(from) == null || data.Currency(to) == null)
                return new float[0];
            return data.PairHistory(from, to, hours).Select(v => (float)v).ToArray();
        }

        /// <summary>
        /// The page that an alert's link opens.
        /// </summary>
        public string DescribeAlert(string id)
        {
            lock (pushIds)
            {
                Subscription s = pushIds.Values.SelectMany(r => r.Subscriptions).FirstOrDefault(x => x.ID.ToString(CultureInfo.InvariantCulture) == id);
                if (s == null)
                    return "No such alert";
                ES e = Fill(new ES(), s);
                return string.Format("{0}/{1} is at {2}; it was {3} {4} hours ago.", e.from, e.to, e.rate, e.hrate, e.hours);
            }
        }

        private bool Fires(Subscription s)
        {
            double rate = data.Rate(s.From, s.To);
            double before = data.PairHistory(s.From, s.To, s.Hours)[0];
            return (s.Push != 0 && Math.Abs(rate - before) / before * 100 >= s.Target)
                || (s.VPush != 0 && (rate < s.VMin || rate > s.VMax));
        }

        private string Check(string from, string to, int hours)
        {
            foreach (string code in new[] { from, to })
            {
                if (data.Currency(code) == null)
                    return "Error: UNKNOWN CURRENCY " + code;
            }
            int limit = Math.Min(int.Parse(data.Currency(from).hours), int.Parse(data.Currency(to).hours));
            return hours > limit ? "Error: HOURS OVER THE LIMIT OF " + limit : null;
        }

        private static void Set(Subscription s, string from, string to, int hours, double target, int push, double vMin, double vMax, int vPush, int specialBit, string percentPush)
        {
            s.From = from;
            s.To = to;
            s.Hours = hours;
            s.Target = target;
            s.Push = push;
            s.VMin = vMin;
            s.VMax = vMax;
            s.VPush = vPush;
            s.SpecialBit = specialBit;
            s.PercentPush = percentPush;
        }

        /// <summary>
        /// The subscription's settings and its pair's rate now, hours ago, and the top and low of
        /// that span, with their dates.
        /// </summary>
        private T Fill<T>(T e, Subscription s) where T : ES
        {
            DateTime now = DateTime.UtcNow;
            Func<double, string> number = v => v.ToString("G6", CultureInfo.InvariantCulture);
            Func<int, string> date = hoursAgo => now.AddHours(-hoursAgo).ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
            double[] history = data.PairHistory(s.From, s.To, s.Hours);
            int top = Array.IndexOf(history, history.Max()), low = Array.IndexOf(history, history.Min()), last = history.Length - 1;

            e.from = s.From;
            e.to = s.To;
            e.hours = s.Hours.ToString(CultureInfo.InvariantCulture);
            e.target = number(s.Target);
            e.push = s.Push.ToString(CultureInfo.InvariantCulture);
            e.isPercentagePushable = s.PercentPush;
            e.isValuePushable = s.VPush != 0 ? "true" : "false";
            e.vMin = number(s.VMin);
            e.vMax = number(s.VMax);
            e.specialBit = s.SpecialBit.ToString(CultureInfo.InvariantCulture);
            e.rate = number(data.Rate(s.From, s.To));
            e.date = date(0);
            e.hrate = number(history[0]);
            e.hdate = date(last);
            e.top = number(history[top]);
            e.tdate = date(last - top);
            e.low = number(history[low]);
            e.ldate = date(last - low);
            return e;
        }
    }
}
