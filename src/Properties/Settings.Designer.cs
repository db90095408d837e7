using System.Configuration;

namespace iCurrency_Desktop.Properties
{
    /// <summary>
    /// The application settings that the web reference reads, as the settings designer writes
    /// them; app.config holds their values.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [ApplicationScopedSetting]
        [SpecialSetting(SpecialSetting.WebServiceUrl)]
        [DefaultSettingValue("http://localhost:8731/GarreZaServices.asmx")]
        public string iCurrency_Desktop_DalviRelWebServices_GarreZaServices
        {
            get { return (string)this["iCurrency_Desktop_DalviRelWebServices_GarreZaServices"]; }
        }
    }
}
