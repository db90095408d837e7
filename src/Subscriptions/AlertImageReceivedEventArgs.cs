/*
 * Event data pairing a received image with its URL and an optional alert identifier; the
 * two-argument constructor leaves AlertNo null.
 */
using System.Drawing;

namespace iCurrency_Desktop.Subscriptions {
    class AlertImageReceivedEventArgs : System.EventArgs {
        public Image Image { get; set; }
        public string URL { get; set; }
        public string AlertNo { get; set; }

        public AlertImageReceivedEventArgs(Image image, string URL) {
            Image = image;
            this.URL = URL;
            AlertNo = null;
        }

        public AlertImageReceivedEventArgs(Image image, string URL, string AlertId) {
            Image = image;
            this.URL = URL;
            AlertNo = AlertId;
        }
    }
}
