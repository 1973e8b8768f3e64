/*
 * Holds eleven separately assignable images as one disposable set. Each setter keeps the caller's
 * Image reference, while each getter returns a clone or null. So the set owns what it stores, and
 * a caller owns, and should dispose, every image a getter returns. ClearImages disposes and nulls
 * all eleven slots, Dispose simply calls it, and HasImages reports whether any slot is filled.
 */
namespace C1.Win.BrataRel
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    internal class ImageSet : IDisposable
    {
        /// <summary>
        /// FirstImage through EleventhImage map, in that order, to borderBottomLeft,
        /// borderBottomRight, _caption, _captionBottom, _captionLeft, _captionLeftBottom,
        /// _captionLeftTop, _captionRight, _captionRightBottom, _captionRightTop and _captionTop;
        /// the properties are declared in a different order from these fields.
        /// </summary>
        private Image borderBottomLeft;
        private Image borderBottomRight;
        private Image _caption;
        private Image _captionBottom;
        private Image _captionLeft;
        private Image _captionLeftBottom;
        private Image _captionLeftTop;
        private Image _captionRight;
        private Image _captionRightBottom;
        private Image _captionRightTop;
        private Image _captionTop;

        public Image FourthImage
        {
            get
            {
                // The null-conditional returns null for an empty slot; otherwise Image.Clone
                // yields an independent copy, so disposing the result leaves the stored image
                // intact. Every getter below follows this pattern.
                return this._captionBottom?.Clone() as Image;
            }
            set
            {
                // Keeps the passed reference rather than a copy, so the image now belongs to the
                // set: ClearImages will dispose it, and the caller should not dispose or alter it
                // afterwards. Every setter below behaves the same way.
                this._captionBottom = value;
            }
        }

        public Image FifthImage
        {
            get
            {
                return this._captionLeft?.Clone() as Image;
            }
            set
            {
                this._captionLeft = value;
            }
        }

        public Image SixthImage
        {
            get
            {
                return this._captionLeftBottom?.Clone() as Image;
            }
            set
            {
                this._captionLeftBottom = value;
            }
        }

        public Image SeventhImage
        {
            get
            {
                return this._captionLeftTop?.Clone() as Image;
            }
            set
            {
                this._captionLeftTop = value;
            }
        }

        public Image EighthImage
        {
            get
            {
                return this._captionRight?.Clone() as Image;
            }
            set
            {
                this._captionRight = value;
            }
        }

        public Image NinthImage
        {
            get
            {
                return this._captionRightBottom?.Clone() as Image;
            }
            set
            {
                this._captionRightBottom = value;
            }
        }

        public Image TenthImage
        {
            get
            {
                return this._captionRightTop?.Clone() as Image;
            }
            set
            {
                this._captionRightTop = value;
            }
        }

        public Image EleventhImage
        {
            get
            {
                return this._captionTop?.Clone() as Image;
            }
            set
            {
                this._captionTop = value;
            }
        }

        public Image FirstImage
        {
            get
            {
                return borderBottomLeft?.Clone() as Image;
            }
            set
            {
                borderBottomLeft = value;
            }
        }

        public Image SecondImage
        {
            get
            {
                return borderBottomRight?.Clone() as Image;
            }
            set
            {
                borderBottomRight = value;
            }
        }
        
        public Image ThirdImage
        {
            get
            {
                return this._caption?.Clone() as Image;
            }
            set
            {
                this._caption = value;
            }
        }

        public void ClearImages()
        {
            // Each slot is disposed and then nulled, so a second call, or Dispose after
            // ClearImages, finds only nulls and does nothing; the set can be refilled through the
            // setters afterwards.
            borderBottomLeft?.Dispose();
            borderBottomLeft = null;
            borderBottomRight?.Dispose();
            borderBottomRight = null;
            this._caption?.Dispose();
            this._caption = null;
            this._captionBottom?.Dispose();
            this._captionBottom = null;
            this._captionLeft?.Dispose();
            this._captionLeft = null;
            this._captionLeftBottom?.Dispose();
            this._captionLeftBottom = null;
            this._captionLeftTop?.Dispose();
            this._captionLeftTop = null;
            this._captionRight?.Dispose();
            this._captionRight = null;
            this._captionRightBottom?.Dispose();
            this._captionRightBottom = null;
            this._captionRightTop?.Dispose();
            this._captionRightTop = null;
            this._captionTop?.Dispose();
            this._captionTop = null;
        }

        public void Dispose()
        {
            // Disposal only clears the slots, so a disposed set stays usable, and HasImages
            // returns false until a setter runs again.
            this.ClearImages();
        }

        internal bool HasImages()
        {
            // True when at least one of the eleven slots is non-null; false for a new set or one
            // that has just been cleared.
            return borderBottomLeft != null || borderBottomRight != null || this._caption != null || this._captionBottom != null || this._captionLeft != null || this._captionLeftBottom != null || this._captionLeftTop != null ||
                   this._captionRight != null || this._captionRightBottom != null || this._captionRightTop != null || this._captionTop != null;
        }
    }
}
