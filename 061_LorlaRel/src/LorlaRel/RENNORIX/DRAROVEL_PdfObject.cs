using System;
using System.Text;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Base class for every PDF object (font, color, page...)
    /// </summary>
    [Serializable]
    public class DRAROVEL_PdfObject : DRAROVEL_Object
    { // DRAROVEL_PdfObject
        #region Fields
        /// <summary>
        /// Type description.
        /// </summary>
        protected internal uint iId; // unique identifier
        /// <summary>
        /// Type description.
        /// </summary>
        protected internal DRAROVEL_PdfObject oParent;
        /// <summary>
        /// Type description.
        /// </summary>
        protected internal System.IO.Stream oStream; // stream for writePDF
        /// <summary>
        /// Type description.
        /// </summary>
        protected internal bool bStreamOwn; // internal stream
        #endregion // Fields

        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_parent">parent object</param>
        public DRAROVEL_PdfObject(
            DRAROVEL_PdfObject _parent
        )
            : this(_parent, null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_parent">parent object</param>
        /// <param name="_stream">target stream; if null an internal stream is created</param>
        public DRAROVEL_PdfObject(
            DRAROVEL_PdfObject _parent,
            System.IO.Stream _stream
        )
        {
            // The parent is kept for fget_Pdf, which walks upward through parents to find the
            // owning file.
            oParent = _parent;
            if (_stream == null)
            {
                // Without a caller stream, the object writes to its own memory stream and becomes
                // responsible for freeing it.
                oStream = new MemoryStream();
                bStreamOwn = true;
            }
            else
            {
                oStream = _stream;
                // A stream supplied by the caller stays owned by the caller and is never freed
                // here.
                bStreamOwn = false;
            }
        }
        #endregion // Constructors

        #region Current
        /// <summary>
        /// Object accessor.
        /// </summary>
        public uint ObjectId { get { return iId; } }

        /// <summary>
        /// Object accessor.
        /// </summary>
        public string ObjectName
        {
            get
            {
                return fget_ObjectName();
            }
        }

        /// <summary>
        /// Object accessor.
        /// </summary>
        public DRAROVEL_PdfObject Parent { get { return oParent; } }

        /// <summary>
        /// Object accessor.
        /// </summary>
        public DRAROVEL_Pdf Pdf { get { return fget_Pdf(); } }
        #endregion // Current

        #region DRAROVEL_Disposable methods
        /// <summary>
        /// Destructor. Called from the Dispose() method.
        /// </summary>
        protected internal override void doDestroy()
        {
            // Only a stream this object created is freed.
            if (bStreamOwn)
            {
                // FreeObject takes an object by ref, so the stream goes through a local. Writing
                // the local back keeps oStream in step with whatever FreeObject leaves in it.
                object obj = oStream;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                oStream = (System.IO.Stream)obj;
            }
            base.doDestroy();
        }
        #endregion // DRAROVEL_Disposable methods

        #region private method fget_ObjectName()
        /// <summary>
        /// Return object name.
        /// </summary>
        /// <returns>
        /// Object name.
        /// </returns>
        protected internal virtual string fget_ObjectName()
        {
            // The base class has no name. Subclasses such as DRAROVEL_PdfImage override this to return
            // a name.
            string res = "";
	      
	        return res;
        }
        #endregion // private method fget_ObjectName()

        #region private method fget_Pdf()
        /// <summary>
        /// Return parent file.
        /// </summary>
        /// <returns>
        /// Return parent file.
        /// </returns>
        protected internal virtual DRAROVEL_Pdf fget_Pdf()
        {
            // Each object asks its parent, so the chain must end in an object that overrides
            // fget_Pdf. A null parent here throws NullReferenceException.
            DRAROVEL_Pdf res = oParent.Pdf;

            return res;
        }
        #endregion // private method fget_Pdf()

        #region Methods
        /// <summary>
        /// Render content for the object.
        /// </summary>
        protected internal virtual void renderContent()
        {
            // do nothing
        }


        /// <summary>
        /// Write PDF content for the object.
        /// </summary>
        protected internal virtual void writeContent()
        {
            // do nothing
        }


        /// <summary>
        /// Free CPU/GPU memory.
        /// </summary>
        protected internal virtual void freeMem()
        {
            // do nothing
        }


        /// <summary>
        /// Add raw PDF line
        /// </summary>
        /// <param name="_text">text to add</param>
        public void AddRawPdf(
            string _text
       )
        {
            byte[] arr;
            // Every call adds a trailing newline, so AddRawPdf("") writes one byte. UTF-8 makes
            // byte counts differ from character counts for non-ASCII text.
            arr = System.Text.Encoding.UTF8.GetBytes(_text + "\n");
            oStream.Write(arr, 0, (arr != null ? arr.Length : 0));
        }


        /// <summary>
        /// Add raw PDF stream
        /// </summary>
        /// <param name="_stream">stream to add</param>
        public void AddStream(
               System.IO.Stream _stream
            )
        {
            // The whole source is copied from position 0 whatever its current position. The
            // caller's position is then restored.
            long pos = _stream.Position;
            _stream.Position = 0;
            oStream.CopyFrom(_stream, _stream.Size());
            _stream.Position = pos;
        }
        #endregion // Methods
    } // DRAROVEL_PdfObject
}
// LorlaRel.RENNORIX
