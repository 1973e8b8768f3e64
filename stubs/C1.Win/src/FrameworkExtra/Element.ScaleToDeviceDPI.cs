// Stand-in (C1.Framework element engine): sizes and thicknesses scaled for the host's screen
// resolution, as a length is (elements of the ribbon scale their icon sizes and borders so).
using System.Drawing;
using System.Windows.Forms;

namespace C1.Framework
{
    public partial class Element
    {
        /// <summary>The screen resolution of the host (96 while the element has none).</summary>
        protected int GetDeviceDPI()
        {
            Control host = HostControl;
            return host != null ? host.DeviceDpi : 96;
        }

        /// <summary>A size in device units for the host's screen resolution.</summary>
        protected Size ScaleToDeviceDPI(Size value)
        {
            return new Size(ScaleToDeviceDPI(value.Width), ScaleToDeviceDPI(value.Height));
        }

        /// <summary>A thickness in device units for the host's screen resolution.</summary>
        protected Thickness ScaleToDeviceDPI(Thickness value)
        {
            return new Thickness(ScaleToDeviceDPI(value.Left), ScaleToDeviceDPI(value.Top), ScaleToDeviceDPI(value.Right), ScaleToDeviceDPI(value.Bottom));
        }
    }

    public partial class ElementList
    {
        /// <summary>Adds the elements of an untyped list, in order.</summary>
        public void AddRange(System.Collections.ArrayList items)
        {
            foreach (Element e in items) Add(e);
        }
    }
}
