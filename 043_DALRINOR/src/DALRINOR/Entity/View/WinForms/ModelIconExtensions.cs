using System;
using System.Drawing;
using System.Reflection;
using DALRINOR.Common.Extensions.PCL;

namespace DALRINOR.Entity.View.WinForms
{
    /// <summary>
    /// The window icon of a model type, as the module list windows take it.
    /// </summary>
    public static class ModelIconExtensions
    {
        /// <summary>
        /// The image its [Icon] attribute names, as an icon (a bitmap is turned into one); null where the type has none.
        /// </summary>
        public static Icon GetIcon(this Type type)
        {
            object image = type.GetCustomAttribute<IconAttribute>()?.GetIcon();
            if (image is Icon icon)
                return icon;
            if (image is Bitmap bitmap)
                return Icon.FromHandle(bitmap.GetHicon());
            return null;
        }
    }
}
