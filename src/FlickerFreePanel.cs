using System.ComponentModel;
using System.Windows.Forms;

namespace iCurrency_Desktop
{
    /// <summary>
    /// A double-buffered panel, so redrawing its background image does not flicker.
    /// </summary>
    public class FlickerFreePanel : Panel
    {
        public FlickerFreePanel(IContainer container)
        {
            container.Add(this);
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }
    }
}
