using System.Web.Services;
using System.Web.Services.Protocols;
using iCurrency_Desktop.LimitedSecurityWebServices;

namespace iCurrency_Desktop.DalviRelWebServices
{
    /// <summary>
    /// The client of the currency-alert web service, as a web reference generates it. Its URL is
    /// the iCurrency_Desktop_DalviRelWebServices_GarreZaServices setting in app.config.
    /// </summary>
    [WebServiceBinding(Name = "GarreZaServicesSoap", Namespace = ServiceNamespace)]
    public class GarreZaServices : SoapHttpClientProtocol
    {
        const string ServiceNamespace = "http://tempuri.org/";

        public GarreZaServices()
        {
            Url = Properties.Settings.Default.iCurrency_Desktop_DalviRelWebServices_GarreZaServices;
        }

        [SoapDocumentMethod(ServiceNamespace + "AddExtendedSubscriptionID", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace)]
        public string AddExtendedSubscriptionID(string appID, string pushID)
        {
            return (string)Invoke("AddExtendedSubscriptionID", new object[] { appID, pushID })[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "DeleteSubscriptionID", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace)]
        public string DeleteSubscriptionID(string appID, string pushID)
        {
            return (string)Invoke("DeleteSubscriptionID", new object[] { appID, pushID })[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "GetUpdates", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace)]
        public US[] GetUpdates(string appID, string pushID, string version)
        {
            return (US[])Invoke("GetUpdates", new object[] { appID, pushID, version })[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "SetExtendedData", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace)]
        public string SetExtendedData(string appID, string pushID, string deviceToken, string applicationVersion, string dataVersion, string osVersion, string language)
        {
            return (string)Invoke("SetExtendedData", new object[] { appID, pushID, deviceToken, applicationVersion, dataVersion, osVersion, language })[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "NewExtendedSubscription", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace)]
        public ES NewExtendedSubscription(string appID, string pushID, string from, string to, int hours, double target, int push, double vMin, double vMax, int vPush, int specialBit, int sound, string isPercentagePushable)
        {
            return (ES)Invoke("NewExtendedSubscription", new object[] { appID, pushID, from, to, hours, target, push, vMin, vMax, vPush, specialBit, sound, isPercentagePushable })[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "EditIncreasedSubscription", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace)]
        public IS[] EditIncreasedSubscription(string appID, string pushID, string oldFrom, string oldTo, int oldHours, double oldTarget, string from, string to, int hours, double target, int push, double vMin, double vMax, int vPush, int specialBit, int sound, string isPercentagePushable, int increase)
        {
            return (IS[])Invoke("EditIncreasedSubscription", new object[] { appID, pushID, oldFrom, oldTo, oldHours, oldTarget, from, to, hours, target, push, vMin, vMax, vPush, specialBit, sound, isPercentagePushable, increase })[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "GetExtendedSubscriptions", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace)]
        public ESwID[] GetExtendedSubscriptions(string appID, string pushID)
        {
            return (ESwID[])Invoke("GetExtendedSubscriptions", new object[] { appID, pushID })[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "GetAllCurrencies", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace)]
        public CDS[] GetAllCurrencies(string appID)
        {
            return (CDS[])Invoke("GetAllCurrencies", new object[] { appID })[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "GetAlerts", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace)]
        public AS[] GetAlerts(string appID, string pushID)
        {
            return (AS[])Invoke("GetAlerts", new object[] { appID, pushID })[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "GetRateHistory", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace)]
        public float[] GetRateHistory(string appID, string from, string to, int hours)
        {
            return (float[])Invoke("GetRateHistory", new object[] { appID, from, to, hours })[0];
        }
    }
}
