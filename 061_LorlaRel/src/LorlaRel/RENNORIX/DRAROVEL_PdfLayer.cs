using System;
using System.IO.Compression;
using System.Drawing;
using System.Drawing.Imaging;


using LorlaRel.RTL;
using LorlaRel.RENNORIX;

using FontStyle = System.Drawing.FontStyle; 

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// PDF layer definition.
    /// </summary>
    [Serializable]
    public class DRAROVEL_PdfLayer : DRAROVEL_PdfObject
    { // DRAROVEL_PdfObject
        #region Fields
        /// <summary>
        /// Type description.
        /// </summary>
        internal string inName;
        /// <summary>
        /// Type description.
        /// </summary>
        internal string inCaption;
        #endregion // Fields

        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_parent">parent object</param>
        /// <param name="_name">layer name</param>
        /// <param name="_caption">layer caption</param>
        public DRAROVEL_PdfLayer(
            DRAROVEL_PdfObject _parent,
            string _name,
            string _caption
        )
            : base(_parent)
        {
            // The name is converted with ToTatukString; the caption is kept exactly as given.
            inName = __Global.ToPdfLayerName(_name);
            inCaption = _caption;
        }
        #endregion // Constructors
        
        #region Current
        /// <summary>
        /// Object accessor.
        /// </summary>
        public string Name { get { return inName; } }

        /// <summary>
        /// Object accessor.
        /// </summary>
        public string Caption { get { return inCaption; } }
        #endregion // Current

        #region Methods
        /// <summary>
        /// Render content for the object.
        /// </summary>
        protected internal override void renderContent()
        {
        }


        /// <summary>
        /// Write PDF content for the object.
        /// </summary>
        protected internal override void writeContent()
        {
            // All output goes through the owning Pdf, not this object's own stream.
            DRAROVEL_PdfLayer obj = this;
            // object def
            obj.Pdf.AddRawPdf(LorlaRel.RTL.__Global.Format("%d 0 obj", new object[] { obj.ObjectId }));
            // it's a layer
            obj.Pdf.AddRawPdf("<< /Type /OCG");
            // The caption, not Name, becomes the /Name that a PDF viewer shows for this optional
            // content group.
            obj.Pdf.AddRawPdf(LorlaRel.RTL.__Global.Format("/Name (%s)", new object[] { escapePdfString(inCaption) }));
            obj.Pdf.AddRawPdf(">>");
            // The layer is a plain dictionary object with no stream part.
            obj.Pdf.AddRawPdf("endobj");
        }

        /// <summary>
        /// Escape text for use inside a PDF literal string.
        /// </summary>
        private static string escapePdfString(string _text)
        {
            if (_text == null)
                return _text;
            return _text.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
        }
        #endregion // Methods
    } // DRAROVEL_PdfLayer
}
// LorlaRel.RENNORIX
