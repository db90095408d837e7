using System.Xml.Serialization;

namespace iCurrency_Desktop.LimitedSecurityWebServices
{
    // The service's data types, as a web reference generates them. The service stand-in in
    // stubs/ compiles this same file, so both ends share one contract. Every field is a string.

    /// <summary>
    /// Currency data: code, name, the most hours a subscription may span, and the rate as units of
    /// this currency per one unit of the service's base currency.
    /// </summary>
    [XmlType(Namespace = "http://tempuri.org/")]
    public class CDS
    {
        public string code;
        public string name;
        public string hours;
        public string rate;
    }

    /// <summary>
    /// An extended subscription: the pair, the percent target within hours, the limits and the
    /// pair's rate now (date), the rate hours ago (hrate, hdate), and the top and low of that span
    /// with their dates. An error is answered through from beginning with "Error".
    /// </summary>
    [XmlType(Namespace = "http://tempuri.org/")]
    public class ES
    {
        public string from;
        public string to;
        public string hours;
        public string target;
        public string push;
        public string isPercentagePushable;
        public string isValuePushable;
        public string vMin;
        public string vMax;
        public string specialBit;
        public string rate;
        public string date;
        public string hrate;
        public string hdate;
        public string top;
        public string tdate;
        public string low;
        public string ldate;
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class IS : ES
    {
        public string ID;
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class ESwID : ES
    {
        public string ID;
    }

    /// <summary>
    /// An alert: its id, the address of its image and the link it opens.
    /// </summary>
    [XmlType(Namespace = "http://tempuri.org/")]
    public class AS
    {
        public string id;
        public string image;
        public string link;
    }
}
