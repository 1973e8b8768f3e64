/*
 * Defines three barcode alignment choices, hidden from IntelliSense member lists.
 */
using System.ComponentModel;

namespace C1.Win.BeldaTor
{
  [EditorBrowsable(EditorBrowsableState.Never)]
    public enum BarcodeAlign
    {
        Near,
        Center,
        Far,
    }
}
