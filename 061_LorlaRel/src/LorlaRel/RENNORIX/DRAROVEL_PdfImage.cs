/*
 * Writes a bitmap into PDF output as two image objects: a compressed RGB image and a compressed
 * grayscale image of its alpha channel. writeContent splits each locked ARGB pixel into three
 * color bytes for one compression stream and one alpha byte for another. It then emits the color
 * object, which names the alpha object as its soft mask, followed by the alpha object itself.
 * inImage and inAlphaImage must both be set before writeContent runs.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Drawing;
using System.Drawing.Imaging;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// PDF image definition.
    /// </summary>
    [Serializable]
    public class DRAROVEL_PdfImage : DRAROVEL_PdfObject
    { // DRAROVEL_PdfObject
        #region Fields
        /// <summary>
        /// Image to be written
        /// </summary>
        internal DRAROVEL_Bitmap inImage;
        /// <summary>
        /// Only its ObjectId is used here, both as the /SMask target and as the id under which this
        /// method writes the alpha object.
        /// </summary>
        internal DRAROVEL_PdfImage inAlphaImage;
        #endregion // Fields
 
        #region DRAROVEL_PdfObject Methods
        
        #region private method fget_ObjectName()
        /// <summary>
        /// Return object name.
        /// </summary>
        /// <returns>
        /// Object name.
        /// </returns>
        protected internal override string fget_ObjectName()
        {
            DRAROVEL_PdfImage obj = this;
            // The id is formatted with %d, so an image with ObjectId 7 is named Img7.
            string res = LorlaRel.RTL.__Global.Format("Img%d", new object[] { obj.ObjectId });
		    return res;
        }
        #endregion // private method fget_ObjectName()

        #region Methods
         protected internal override void writeContent()
        {
           DRAROVEL_PdfImage obj = this;

            int[] pix = null;
            int i;
            int pixVal;
            byte[] arr = null;
            // A one-byte buffer reused for every single-byte write below.
            Array.Resize<byte>(ref arr, 1);
            // tempC collects compressed color bytes and tempA compressed alpha bytes.
            System.IO.MemoryStream tempC = new System.IO.MemoryStream();
            System.IO.MemoryStream tempA = new System.IO.MemoryStream();
            try
            {
                inImage.LockPixels(ref pix, false, DRAROVEL_BitmapFormat.ARGB, DRAROVEL_BitmapLinesOrder.Down);
                try
                {
                    // Both compression streams are disposed at the end of these using blocks,
                    // before tempC and tempA are measured or copied below.
                    using (TZCompressionStream z = new TZCompressionStream(tempC))
                    {
                        using (TZCompressionStream za = new TZCompressionStream(tempA))
                        {
                            // When no pixels come back, nothing is written to either stream, but
                            // both objects are still emitted.
                            if (pix != null)
                            {
                                for (i = 0; i < pix.Length; i++)
                                {
                                    pixVal = pix[i];
                                    // Example: pixVal 0x80FF4020 sends red 0xFF, green 0x40 and
                                    // blue 0x20 to z, and alpha 0x80 to za. The & 0xFF masks
                                    // matter because pixVal is a signed int and >> fills from the
                                    // left with its sign bit.
                                    arr[0] = (byte)((pixVal >> 16) & 0xFF);
                                    z.Write(arr, 0, 1);
                                    arr[0] = (byte)((pixVal >> 8) & 0xFF);
                                    z.Write(arr, 0, 1);
                                    arr[0] = (byte)((pixVal >> 0) & 0xFF);
                                    z.Write(arr, 0, 1);

                                    // The top byte goes to its own stream, so the alpha image
                                    // lines up pixel for pixel with the color image.
                                    arr[0] = (byte)((pixVal >> 24) & 0xFF);
                                    za.Write(arr, 0, 1);
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Placed in finally, so the pixels are unlocked even if compression throws.
                    inImage.UnlockPixels();
                }
                // object def
                obj.Pdf.AddRawPdf(LorlaRel.RTL.__Global.Format("%d 0 obj", new object[] { (object)obj.ObjectId }));
                // it's an object
                obj.Pdf.AddRawPdf("<<");
                // that hopefully is an image
                obj.Pdf.AddRawPdf("/Type /XObject");
                obj.Pdf.AddRawPdf("/Subtype /Image");
                // dimensions
                obj.Pdf.AddRawPdf(LorlaRel.RTL.__Global.Format("/Width %d", new object[] { (object)inImage.Width }));
                obj.Pdf.AddRawPdf(LorlaRel.RTL.__Global.Format("/Height %d", new object[] { (object)inImage.Height }));
                // 8 bit per component RRGGBB (0-empty,255-ff) in HTML
                obj.Pdf.AddRawPdf("/ColorSpace /DeviceRGB");
                obj.Pdf.AddRawPdf("/BitsPerComponent 8");
                // Refers to the alpha object, which is written further down in this same method.
                obj.Pdf.AddRawPdf(LorlaRel.RTL.__Global.Format("/SMask %d 0 R", new object[] { (object)inAlphaImage.ObjectId }));
                // image compression
                obj.Pdf.AddRawPdf("/Filter /FlateDecode");
                // The length is one more than the compressed size, counting the newline that
                // AddRawPdf("") writes right after the copied bytes.
                obj.Pdf.AddRawPdf(LorlaRel.RTL.__Global.Format("/Length %d", new object[] { (object)(tempC.Size() + 1) }));
                // end of PDF object definition
                obj.Pdf.AddRawPdf(">>");
                // object content
                obj.Pdf.AddRawPdf("stream");
                // AddStream copies tempC from position 0, whatever its current position, and then
                // restores that position.
                obj.Pdf.AddStream(tempC);
                obj.Pdf.AddRawPdf(""); // to be sure
                obj.Pdf.AddRawPdf("endstream");
                // end of object
                obj.Pdf.AddRawPdf("endobj");
                // alpha
                 // object def
                obj.Pdf.AddRawPdf(LorlaRel.RTL.__Global.Format("%d 0 obj", new object[] { (object)inAlphaImage.ObjectId }));
                // it's an object
                obj.Pdf.AddRawPdf("<<");
                // that hopefully is an image
                obj.Pdf.AddRawPdf("/Type /XObject");
                obj.Pdf.AddRawPdf("/Subtype /Image");
                // dimensions
                obj.Pdf.AddRawPdf(LorlaRel.RTL.__Global.Format("/Width %d", new object[] { (object)inImage.Width }));
                obj.Pdf.AddRawPdf(LorlaRel.RTL.__Global.Format("/Height %d", new object[] { (object)inImage.Height }));
                // opacity channel
                obj.Pdf.AddRawPdf("/ColorSpace /DeviceGray");
                obj.Pdf.AddRawPdf("/BitsPerComponent 8");
                // image compression
                obj.Pdf.AddRawPdf("/Filter /FlateDecode");
                // The same plus one, for the newline after the alpha data.
                obj.Pdf.AddRawPdf(LorlaRel.RTL.__Global.Format("/Length %d", new object[] { (object)(tempA.Size() + 1) }));
                // end of PDF object definition
                obj.Pdf.AddRawPdf(">>");
                // object content
                obj.Pdf.AddRawPdf("stream");
                obj.Pdf.AddStream(tempA);
                obj.Pdf.AddRawPdf(""); // to be sure
                obj.Pdf.AddRawPdf("endstream");
                // end of object
                obj.Pdf.AddRawPdf("endobj");
            }
            finally
            {
                // Both temporary streams are disposed whether writing succeeds or throws.
                tempA.Dispose();
                tempC.Dispose();
            }
        }
        #endregion // Methods
        #endregion // DRAROVEL_PdfObject Methods

        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_parent">parent object</param>
        public DRAROVEL_PdfImage(
            DRAROVEL_PdfObject _parent
        )
            : base(_parent)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_parent">parent object</param>
        /// <param name="_stream">target stream; if null an internal stream is created</param>
        public DRAROVEL_PdfImage(
            DRAROVEL_PdfObject _parent,
            System.IO.Stream _stream
        )
            : base(_parent, _stream)
        {
        }
        #endregion // Constructors
    } // DRAROVEL_PdfObject
}
// LorlaRel.RENNORIX
