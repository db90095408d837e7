// Part of the stand-in for the currency-alert web service (see Program.cs in this folder).
using System.ServiceModel;
using iCurrency_Desktop.DalviRelWebServices;
using iCurrency_Desktop.LimitedSecurityWebServices;

namespace GarreZaStandIn
{
    /// <summary>
    /// The service contract, with the parameter names of the program's GarreZaServices client.
    /// </summary>
    [ServiceContract(Namespace = "http://tempuri.org/")]
    public interface IGarreZaServices
    {
        [OperationContract] string AddExtendedSubscriptionID(string appID, string pushID);
        [OperationContract] string DeleteSubscriptionID(string appID, string pushID);
        [OperationContract] US[] GetUpdates(string appID, string pushID, string version);
        [OperationContract] string SetExtendedData(string appID, string pushID, string deviceToken, string applicationVersion, string dataVersion, string osVersion, string language);
        [OperationContract] ES NewExtendedSubscription(string appID, string pushID, string from, string to, int hours, double target, int push, double vMin, double vMax, int vPush, int specialBit, int sound, string isPercentagePushable);
        [OperationContract] IS[] EditIncreasedSubscription(string appID, string pushID, string oldFrom, string oldTo, int oldHours, double oldTarget, string from, string to, int hours, double target, int push, double vMin, double vMax, int vPush, int specialBit, int sound, string isPercentagePushable, int increase);
        [OperationContract] ESwID[] GetExtendedSubscriptions(string appID, string pushID);
        [OperationContract] CDS[] GetAllCurrencies(string appID);
        [OperationContract] AS[] GetAlerts(string appID, string pushID);
        [OperationContract] float[] GetRateHistory(string appID, string from, string to, int hours);
    }
}
