using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;

using System.Management;
using iCurrency_Desktop.DalviRelWebServices;
using iCurrency_Desktop.Subscriptions;
using iCurrency_Desktop.Properties;

namespace iCurrency_Desktop.Settings
{
    class SettingsManager
    {
        const string regKeyName = @"Software\GarreZa\iCurrency Desktop 1.0";

        const string applicationDirectoryName = "iCurrency Desktop";

        const string appID = "YOUR_APP_ID";

        const string infoURL = @"http://currency-vendor.example/contactus.aspx?PushID={0}";

        const string helpURL = @"http://currency-vendor.example/icurrencyplus.html";
        
        const int defaultVersionNumber = 64;

        const int maxPushIdLength = 64;

        const bool defaultShowLowHigh = true;

        const bool defaultShowPercent = true;
        
        const int defaultWindowHeight = 350;

        const float defaultZoomFactor = 0.75f;


        const string keyNameMyPushId = "MyPushID";

        const string keyNameMyVersionNumber = "MyVersionNumber";

        const string keyNameShowLowHigh = "ShowLowHigh";

        const string keyNameShowPercent = "ShowPercent";

        const string keyNameWindowHeight = "WindowHeight";

        const string keyNameZoomFactor = "ZoomFactor";

        const string keyNameInternalId = "InternalId";

		const string keyNameShowStatsPercent = "ShowStatsPercent";

		public int InternalId = 0;

		public int TrialDaysRemaining = 0;

		public bool ShowStatsPercent = false;

        public string MyPushID { get; private set; }

        public int MyVersionNumber { get; private set; }

        public bool ShowLowHigh { get; set; }

        public bool ShowPercent { get; set; }

        public int WindowHeight { get; set; }        

        public float ZoomFactor { get; private set; }

        public void LoadSettings()
        {
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(regKeyName);

            // If there is no registry entry for the application
            if (regKey == null)
            {
                CreateSettings();
            }
            else
            {
                try
                {
                    MyPushID = regKey.GetValue(keyNameMyPushId).ToString();
                    MyVersionNumber = Int32.Parse(regKey.GetValue(keyNameMyVersionNumber).ToString(), CultureInfo.InvariantCulture);
                    ShowLowHigh = Boolean.Parse(regKey.GetValue(keyNameShowLowHigh).ToString());
                    ShowPercent = Boolean.Parse(regKey.GetValue(keyNameShowPercent).ToString());
                    WindowHeight = Int32.Parse(regKey.GetValue(keyNameWindowHeight).ToString(), CultureInfo.InvariantCulture);
                    ZoomFactor = Single.Parse(regKey.GetValue(keyNameZoomFactor).ToString(), CultureInfo.InvariantCulture);
					InternalId = Int32.Parse(regKey.GetValue(keyNameInternalId).ToString(), CultureInfo.InvariantCulture);
					ShowStatsPercent = Boolean.Parse(regKey.GetValue(keyNameShowStatsPercent).ToString());
                }
                catch (NullReferenceException)
                {
                    // If for some reason there is a corrupt registry entry

                    CreateSettings();
                }
            }
        }

        private string GetProcessorID()
        {
            string cpuID=""; 
            var mbs = new ManagementObjectSearcher("SELECT ProcessorId FROM Win32_Processor");
            ManagementObjectCollection mbsList = mbs.Get();
            foreach (ManagementObject mo in mbsList)
            {
                cpuID = (string)mo["ProcessorId"];
            }
            return cpuID;
        }




        private string GetMACAddress()
        {
            NetworkInterface[] networkCards = NetworkInterface.GetAllNetworkInterfaces();


            string ethernetMac = null;
            string wirelessMac = null;

            foreach (NetworkInterface nc in networkCards)
            {
                if ((nc.NetworkInterfaceType == NetworkInterfaceType.Ethernet) && (ethernetMac == null))
                {
                    ethernetMac = nc.GetPhysicalAddress().ToString();
                }
                else
                    if ((nc.NetworkInterfaceType == NetworkInterfaceType.Wireless80211) && (wirelessMac == null))
                    {
                        wirelessMac = nc.GetPhysicalAddress().ToString();                            
                    }
            }

            return (ethernetMac != null ? ethernetMac : wirelessMac)+"3";
        }

        public void CreateSettings()
        {            
            Registry.CurrentUser.CreateSubKey(regKeyName);
            
            string processorId = GetProcessorID();
            string macAddress = GetMACAddress();

            string userName = Environment.UserName;
            string publicPushID = "D10:" + macAddress + ":" + userName + ":" + processorId;

            if (publicPushID.Length > maxPushIdLength)
            {
                publicPushID = publicPushID.Substring(0, maxPushIdLength);
            }
            MyPushID = publicPushID;
            
            
            
            /////////////////////////////////////////
            /// ASSIGN PUSHID SECION /////////////////
            /////////////////////////////////////////

            // Assigning PushID to database    

            try
            {
                Program.Communications.AddConnection();
                string str = Program.Services.AddExtendedSubscriptionID(AppID, MyPushID);
                Program.Communications.FreeConnection();

                if (str.ToUpper().Contains("ERROR"))
                {
                    if (!str.ToUpper(CultureInfo.InvariantCulture).Contains("PUSH ID ALREADY EXISTS"))
                        throw new IncorrectResponseException(str);
                    else
                    {
                        // Assume it belongs to this user
                    }
                }
                else
                {
                     Int32.TryParse(str, out InternalId);
                }
            }
            catch (IncorrectResponseException e)
            {
                MessageBox.Show("Could not register your application with iCurrency Service. Service response:\n\n" + e.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
                throw;
            }
            catch (Exception e)
            {
                Program.Communications.FailConnection();
                MessageBox.Show("Impossible to connect with iCurrency Service. Please check you internet connection and try again. Reason:\n\n" + (e.InnerException==null ? e.Message : e.InnerException.Message), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
                throw;
            }

            
            /////////////////////////////////////////
            /// ASSIGN PUSHID SECION /////////////////
            /////////////////////////////////////////
            

            MyVersionNumber = defaultVersionNumber;
            ShowLowHigh = defaultShowLowHigh;
            ShowPercent = defaultShowPercent;
            WindowHeight = defaultWindowHeight;
            ZoomFactor = defaultZoomFactor;
            
            SaveSettings();
        }

        public void SaveSettings()
        {
            RegistryKey regKey = Registry.CurrentUser.CreateSubKey(regKeyName);

            regKey.SetValue(keyNameMyPushId, MyPushID);
            regKey.SetValue(keyNameMyVersionNumber, MyVersionNumber.ToString(CultureInfo.InvariantCulture));
            regKey.SetValue(keyNameShowLowHigh, ShowLowHigh.ToString());
            regKey.SetValue(keyNameShowPercent, ShowPercent.ToString());
            regKey.SetValue(keyNameWindowHeight, WindowHeight.ToString(CultureInfo.InvariantCulture));
            regKey.SetValue(keyNameZoomFactor, ZoomFactor.ToString(CultureInfo.InvariantCulture));
            regKey.SetValue(keyNameInternalId, InternalId.ToString(CultureInfo.InvariantCulture));
			regKey.SetValue(keyNameShowStatsPercent, ShowStatsPercent.ToString(CultureInfo.InvariantCulture));
			   

        }

        public Bitmap LoadFlag(string code)
        {
            Bitmap resource = (Bitmap)Resources.ResourceManager.GetObject(code);
            if (resource == null)
            {
                string filename = Path.Combine(ApplicationDirectory, code + ".png");

                if (File.Exists(filename))
                {
                    try
                    {
                        return (Bitmap)Image.FromFile(filename);
                    }
                    catch (Exception)
                    {
                        // Cannot open file
                        // We do not care what the problem was, we'll just use the generic question mark pic
                        return Resources.UN;
                    }
                }
                else
                {
                    return Resources.UN;
                }
            }
            else
                return resource;
        }

        public void CheckForUpdates()
        {                        
            try
            {
                Program.Communications.AddConnection();
                US[] updates = Program.Services.GetUpdates(AppID, MyPushID, MyVersionNumber.ToString(CultureInfo.InvariantCulture));
                Program.Communications.FreeConnection();


                if (updates != null && updates.Length > 0)
                {
                    int newVersion = MyVersionNumber;
                    Directory.CreateDirectory(ApplicationDirectory);

                    Program.Communications.AddConnection();
                    foreach (US u in updates)
                    {
                        // Download new files
                        WebClient webClient = new WebClient();

                        var s = u.path.Trim().Split('/');
                        string filename = Path.GetFileName(s[s.Length - 1]);
                        if (String.IsNullOrEmpty(filename) || filename == "." || filename == "..")
                            throw new InvalidDataException("Invalid update file name: " + u.path);

                        webClient.DownloadFile(@"http://" + u.path.Trim(), Path.Combine(ApplicationDirectory, filename));

                        // Detect new version number
                        int version = Int32.Parse(u.ver);
                        if (version > newVersion)
                            newVersion = version;
                    }
                    Program.Communications.FreeConnection();
                    MyVersionNumber = newVersion;
                    SaveSettings();
                }
            }
            catch
            {
                Program.Communications.FailConnection();
                // Just do not update, I don't care what was the reason
            }
        }   
             
        public string ApplicationDirectory
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), applicationDirectoryName);
            }
        }

        public string AppID
        {
            get
            {
                return appID;
            }
        }

        public string InfoURL
        {
            get
            {
                return String.Format(infoURL, MyPushID);
            }
        }

        public string HelpURL
        {
            get
            {
                return String.Format(helpURL, MyPushID);
            }
        }

        public void SetExtendedInformation()
        {
            try
            {
                string OSVersion = Environment.OSVersion.Version.ToString();
                string ApplicationLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToUpper();
                Program.Communications.AddConnection();
                Program.Services.SetExtendedData(AppID, MyPushID, "(NULL)", Application.ProductVersion, MyVersionNumber.ToString(CultureInfo.InvariantCulture), OSVersion, ApplicationLanguage);
                Program.Communications.FreeConnection();
            }
            catch
            {
                Program.Communications.FailConnection();
                // No problem if we cannot report it to the server
            }
        }

        internal void UninstallApplication()
        {
            // Remove PushID from database
            try
            {
                Program.Services.DeleteSubscriptionID(AppID, MyPushID);
            }
            catch
            {
                // There is nothing we can do
            }

            // Delete all app files
            try
            {
                Directory.Delete(Program.Settings.ApplicationDirectory, true);
            }
            catch
            {
                // There is nothing we can do. If the user deleted the app manually we cannot do anything
            }

            // Delete registry completely
            try
            {
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\GarreZa");
            }
            catch
            {
                // There is nothing we can do
            }
        }
    }

    class IncorrectResponseException : Exception
    {
        public IncorrectResponseException(string message)
            : base(message)
        {
            
        }
    }
}
