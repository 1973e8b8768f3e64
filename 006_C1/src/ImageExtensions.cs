/*
 * Clones images under RibbonUtil.SyncLock, serializing them with other lock holders.
 */
using System.Drawing;
using C1.Win.Ribbon;

internal static class ImageExtensions
{
	internal static Image CloneImage(this Image image)
	{
        lock (RibbonUtil.SyncLock)
            return (image.Clone() as Image);
    }
}
