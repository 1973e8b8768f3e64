using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// The base of the controls that show ribbon items: the ribbon (<see cref="MellaRa"/>) and the status bar.
    /// An item reaches the control it is on through <see cref="IRibbonItem.RibbonControl"/>.
    /// </summary>
    public abstract partial class RibbonControl : XView, IRibbonControl, ISupportDpi
    {
        Control IRibbonControl.PreviousFocus { get; set; }

        /// <summary>Gets or sets the image list of the items' small images (the designer keeps it with the control).</summary>
        [System.ComponentModel.DefaultValue(null)]
        public ImageList SmallImageList { get; set; }

        /// <summary>Gets or sets the image list of the items' large images (the designer keeps it with the control).</summary>
        [System.ComponentModel.DefaultValue(null)]
        public ImageList LargeImageList { get; set; }

        /// <summary>
        /// Items scale to the resolution of the screen.
        /// </summary>
        int ISupportDpi.LogicalToDeviceUnits(int value)
        {
            return DpiScale.ToDevice(value, C1.Win.Util.DpiHelper.SystemDpi);
        }

        void ISupportDpi.ScaleBitmapLogicalToDevice(ref System.Drawing.Bitmap logicalBitmap)
        {
            DpiScale.ScaleBitmap(ref logicalBitmap, C1.Win.Util.DpiHelper.SystemDpi);
        }
    }
}
