using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml.Serialization;
using iCurrency_Desktop.LimitedSecurityWebServices;

namespace iCurrency_Desktop.Subscriptions
{
    /// <summary>
    /// Keeps the subscriptions of this push ID and all the service's currencies, loaded from the
    /// service and cached as XML files in the application directory.
    /// </summary>
    class SubscriptionManager
    {
        const string subscriptionsFileName = "Subscriptions.xml";

        const string currenciesFileName = "Currencies.xml";

        /// <summary>
        /// The default limits lie this share of the pair's rate below and above it.
        /// </summary>
        const double defaultLimitMargin = 0.05;

        public readonly object CurrenciesLock = new object();

        public List<CDS> AllCurrencies { get; private set; }

        public List<ESwID> MySubscriptions { get; private set; }

        /// <summary>
        /// Raised, on the thread that loaded them, when the subscriptions have been reloaded.
        /// </summary>
        public event EventHandler SubscriptionsLoaded;

        public event EventHandler<AlertImageReceivedEventArgs> AlertImageReceived;

        /// <summary>
        /// The last alert raised, for a window that starts listening after it.
        /// </summary>
        public AlertImageReceivedEventArgs LatestAlert { get; private set; }

        public SubscriptionManager()
        {
            AllCurrencies = new List<CDS>();
            MySubscriptions = new List<ESwID>();
        }

        public void LoadSubscriptionsFromFile()
        {
            MySubscriptions = ReadCache<ESwID>(subscriptionsFileName);
        }

        public void LoadAllCurrenciesFromFile()
        {
            List<CDS> currencies = ReadCache<CDS>(currenciesFileName);
            lock (CurrenciesLock)
            {
                AllCurrencies = currencies;
            }
        }

        public void LoadSubscriptions()
        {
            ESwID[] subscriptions = Call(() => Program.Services.GetExtendedSubscriptions(Program.Settings.AppID, Program.Settings.MyPushID));
            if (subscriptions == null)
                return;

            MySubscriptions = subscriptions.ToList();
            WriteCache(subscriptionsFileName, MySubscriptions);
            if (SubscriptionsLoaded != null)
                SubscriptionsLoaded(this, EventArgs.Empty);
        }

        public void LoadSubscriptionsAsync()
        {
            new Thread(LoadSubscriptions).Start();
        }

        public void LoadAllCurrencies()
        {
            CDS[] currencies = Call(() => Program.Services.GetAllCurrencies(Program.Settings.AppID));
            if (currencies == null)
                return;

            lock (CurrenciesLock)
            {
                AllCurrencies = currencies.ToList();
                WriteCache(currenciesFileName, AllCurrencies);
            }
        }

        /// <summary>
        /// Fetches the alerts of this push ID and raises AlertImageReceived with each one's image.
        /// </summary>
        public void GetAlerts()
        {
            AS[] alerts = Call(() => Program.Services.GetAlerts(Program.Settings.AppID, Program.Settings.MyPushID));
            if (alerts == null)
                return;

            foreach (AS alert in alerts)
            {
                Image image = Call(() =>
                {
                    using (WebClient webClient = new WebClient())
                        return Image.FromStream(new MemoryStream(webClient.DownloadData(alert.image)));
                });
                if (image == null)
                    continue;
                LatestAlert = new AlertImageReceivedEventArgs(image, alert.link, alert.id);
                if (AlertImageReceived != null)
                    AlertImageReceived(this, LatestAlert);
            }
        }

        public CDS CurrencyDataForCode(string code)
        {
            lock (CurrenciesLock)
            {
                return AllCurrencies.FirstOrDefault(c => c.code == code);
            }
        }

        /// <summary>
        /// The pair's current rate, second's rate over first's, less and plus the default margin.
        /// </summary>
        public void getDefaultMinMaxValues(CDS first, CDS second, out double min, out double max)
        {
            double rate = double.Parse(second.rate, CultureInfo.InvariantCulture) / double.Parse(first.rate, CultureInfo.InvariantCulture);
            min = rate * (1 - defaultLimitMargin);
            max = rate * (1 + defaultLimitMargin);
        }

        /// <summary>
        /// The subscription's stored limits; the pair's defaults where those don't parse, or when
        /// reset is true.
        /// </summary>
        public void getDefaultMinMaxValues(ESwID subscription, out double min, out double max, bool reset)
        {
            if (reset
                || !double.TryParse(subscription.vMin, NumberStyles.Float, CultureInfo.InvariantCulture, out min)
                || !double.TryParse(subscription.vMax, NumberStyles.Float, CultureInfo.InvariantCulture, out max))
            {
                getDefaultMinMaxValues(CurrencyDataForCode(subscription.from), CurrencyDataForCode(subscription.to), out min, out max);
            }
        }

        /// <summary>
        /// Runs one service call framed by the communications manager. A failure is reported
        /// there and answers null, so what was loaded before stays.
        /// </summary>
        internal static T Call<T>(Func<T> call) where T : class
        {
            Program.Communications.AddConnection();
            try
            {
                T result = call();
                Program.Communications.FreeConnection();
                return result;
            }
            catch (Exception)
            {
                Program.Communications.FailConnection();
                return null;
            }
        }

        private static List<T> ReadCache<T>(string fileName)
        {
            try
            {
                using (FileStream fileStream = new FileStream(Path.Combine(Program.Settings.ApplicationDirectory, fileName), FileMode.Open, FileAccess.Read))
                {
                    return (List<T>)new XmlSerializer(typeof(List<T>)).Deserialize(fileStream);
                }
            }
            catch (Exception)
            {
                // No cache yet, or an unreadable one: start empty until the service answers
                return new List<T>();
            }
        }

        private static void WriteCache<T>(string fileName, List<T> items)
        {
            try
            {
                Directory.CreateDirectory(Program.Settings.ApplicationDirectory);
                using (FileStream fileStream = new FileStream(Path.Combine(Program.Settings.ApplicationDirectory, fileName), FileMode.Create, FileAccess.Write))
                {
                    new XmlSerializer(typeof(List<T>)).Serialize(fileStream, items);
                }
            }
            catch (Exception)
            {
                // The cache only speeds up the next start
            }
        }
    }
}
