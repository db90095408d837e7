using System.Xml.Serialization;

namespace iCurrency_Desktop.DalviRelWebServices
{
    /// <summary>
    /// An update file: its address without the scheme, and the version it brings.
    /// </summary>
    [XmlType(Namespace = "http://tempuri.org/")]
    public class US
    {
        public string path;
        public string ver;
    }
}
