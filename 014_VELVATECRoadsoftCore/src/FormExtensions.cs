/*
 * Extension helpers for WinForms code that run a delegate on a control's UI thread, turn stored
 * image items into GDI+ images and convert an image to an icon. GetImage asks the provider for an
 * item, falls back to the provider's default item, and hands the result to ToImage. ToImage
 * prefers an already attached image over decoding the raw bytes.
 */
#region

using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;

#endregion

namespace VELVATEC.Roadsoft.Core
{
    public static class FormExtensions
    {
        public static readonly Size ButtonSize = new Size(65, 60);

        public static readonly Size SaveCancelSize = new Size(75, 60);

        public static void StyleSaveButton(this Button saveButton)
        {
        }

        /// <summary>
        /// On a non-UI thread the action is queued with BeginInvoke and this method returns before
        /// it runs, so its exceptions cannot reach the caller and are shown to the user instead; on
        /// the UI thread it runs at once and exceptions propagate normally.
        /// </summary>
        public static void InvokeIfNecessary(this Control control, Action action)
        {
            if (control.InvokeRequired)
            {
                control.BeginInvoke(new ThreadStart(() =>
                {
                    try
                    {
                        action.Invoke();
                    }
                    catch (Exception e)
                    {
                        CommonUtils.DisplayException(e);
                    }
                }));
            }
            else
            {
                action.Invoke();
            }
        }


        public static Image GetImage(this ImageProvider imageProv, ImageTagStack imageTagStack)
        {
            var bagItem = imageProv.GetImageItem(imageTagStack);
            if (bagItem == null)
                bagItem = imageProv.DefaultImage;

            return ToImage(bagItem);
        }

        public static Image ToImage(this ImageItem bagItem)
        {
            Image image;

            if (bagItem.Image == null)
            {
                // Bytes are decoded only when no ready image is attached, and the stream is
                // disposed as soon as decoding returns.
                using (var s = new MemoryStream(bagItem.ImageBytes()))
                {
                    image = Image.FromStream(s);
                }
            }
            else
            {
                return (Image)bagItem.Image;
            }
            return image;
        }

        public static Icon AsIcon(this Image image)
        {
            return Icon.FromHandle(new Bitmap(image, image.Size).GetHicon());
        }

    }
}
