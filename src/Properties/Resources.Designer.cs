using System.Drawing;
using System.Globalization;
using System.Resources;

namespace iCurrency_Desktop.Properties
{
    /// <summary>
    /// Strongly typed access to Properties/Resources.resx, as the resource designer writes it.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("iCurrency_Desktop.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        private static Bitmap Image(string name)
        {
            return (Bitmap)ResourceManager.GetObject(name, Culture);
        }

        internal static Bitmap background { get { return Image("background"); } }
        internal static Bitmap BlankButton { get { return Image("BlankButton"); } }
        internal static Bitmap CancelButton { get { return Image("CancelButton"); } }
        internal static Bitmap SaveButton { get { return Image("SaveButton"); } }
        internal static Bitmap SliderOff { get { return Image("SliderOff"); } }
        internal static Bitmap SliderOn { get { return Image("SliderOn"); } }
        internal static Bitmap Switch { get { return Image("Switch"); } }
        internal static Bitmap top { get { return Image("top"); } }
        internal static Bitmap UN { get { return Image("UN"); } }

        internal static Icon iCurrency_Desktop_Icon
        {
            get { return (Icon)ResourceManager.GetObject("iCurrency_Desktop_Icon", Culture); }
        }
    }
}
