using System;
using System.Windows.Forms;
using iCurrency_Desktop.Communications;
using iCurrency_Desktop.DalviRelWebServices;
using iCurrency_Desktop.Settings;
using iCurrency_Desktop.Subscriptions;
using System.Net;
using System.Threading;

namespace iCurrency_Desktop
{
    static class Program
    {
        public static CommunicationsManager Communications { get; private set; }

        public static GarreZaServices Services { get; private set; }

        public static SettingsManager Settings { get; private set; }

        public static SubscriptionManager Subscriptions { get; private set; }


        [STAThread]
        static void Main(string[] args)
        {
            ServicePointManager.Expect100Continue = false;
            if (WebRequest.DefaultWebProxy != null)
            {
                WebRequest.DefaultWebProxy.Credentials = CredentialCache.DefaultCredentials;
            }

			Services = new GarreZaServices();

            Communications = new CommunicationsManager();
            Settings = new SettingsManager();
            Subscriptions = new SubscriptionManager();

            try
            {
                Settings.LoadSettings();
            }
            catch (Exception)
            {
                // If we cannot load the settings or start the app there is no reason to go on
                return;
            }

            // Check if we ran with /uninstall command switch
            if (args.Length > 0)
            {
                bool flag = false;
                foreach (string o in args)
                {
                    if (o.ToUpper() == "/UNINSTALL")
                        flag = true;
                }
                if (flag)
                {
                    // Whatever happens after uninstalling, nothing matters anymore
                    Settings.UninstallApplication();
                    return;
                }
            }
            Settings.TrialDaysRemaining = 0;

            Subscriptions.LoadSubscriptionsFromFile();
            Subscriptions.LoadAllCurrenciesFromFile();
            ConfigureChartForm.loadChartSettingsFromFile();

            // No need to call join on this thread
            new Thread(Initialize).Start();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }

        private static void Initialize()
        {
            Subscriptions.LoadSubscriptions();
            // I needed to make this method load the all currencies list because it was being called by ConvertionsUserControl before they were loaded
            // this caused a strange FromCurrency value. I did not like the idea of having 3 threads running at the same time just to load the settings
            // so I did it one after the other
            Subscriptions.LoadAllCurrencies();


            Settings.CheckForUpdates();
            Settings.SetExtendedInformation();
            Subscriptions.GetAlerts();
        }
    }
}
