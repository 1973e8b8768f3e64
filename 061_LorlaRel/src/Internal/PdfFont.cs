/*
 * Tracks the font name, size, style and color for PDF text and writes them to a layer's canvas.
 * Each setter stores a value only when it differs, and then raises that property's change flag.
 * Apply writes every property and clears all flags, while ApplyForChar writes size and color only
 * when they are flagged. ApplyForChar also keeps a font reader built from name and style, and uses
 * it to find a face that can draw a given character. If none is found, it falls back to the
 * reader's own face name.
 */
using System.Security.Permissions;
using System.Windows;

using LorlaRel.RENNORIX;
using D = System.Drawing;
using M = System.Windows.Media;
using RTL = LorlaRel.RTL;
using Geometry = System.Collections.Generic;
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;

namespace Internal
{
    /// <summary>
    ///   Helper class.
    /// </summary>
    internal class PdfFont : DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// Created on demand by ApplyForChar, replaced there when name or style change, and freed
        /// in doDestroy.
        /// </summary>
        private DRAROVEL_FontReader fontReader;
        private string name;
        private int size;
        private DRAROVEL_FontStyle style;
        private DRAROVEL_Color color;
        /// <summary>
        /// Set by the setters and cleared by both Apply and ApplyForChar.
        /// </summary>
        private bool nameChanged;
        private bool sizeChanged;
        private bool styleChanged;
        private bool colorChanged;

        protected internal void setName(string value)
        {
            if (name != value)
            {
                name = value;
                nameChanged = true;
            }
        }

        protected internal void setSize(int value)
        {
            if (size != value)
            {
                size = value;
                sizeChanged = true;
            }
        }

        protected internal void setStyle(DRAROVEL_FontStyle value)
        {
            if (style != value)
            {
                style = value;
                styleChanged = true;
            }
        }

        protected internal void setColor(DRAROVEL_Color value)
        {
            if (color != value)
            {
                color = value;
                colorChanged = true;
            }
        }

        protected internal override void doDestroy()
        {
            object reader = fontReader;
            LorlaRel.RTL.__Global.FreeObject(ref reader);
            fontReader = (LorlaRel.RENNORIX.DRAROVEL_FontReader)reader;
            base.doDestroy();
        }

        /// <summary>
        /// Every flag starts true, so the first ApplyForChar also writes size and color.
        /// </summary>
        public PdfFont()
        {
            name = "Arial";
            size = 9;
            style = default(DRAROVEL_FontStyle);
            color = DRAROVEL_Color.Black;
            fontReader = null;
            nameChanged = true;
            sizeChanged = true;
            styleChanged = true;
            colorChanged = true;
        }

        /// <summary>
        /// Writes every property regardless of the flags; bold and italic are derived from the
        /// style bits.
        /// </summary>
        public void Apply(PdfLayer layer)
        {
            bool bold = (DRAROVEL_FontStyle.Bold & style) != 0;
            bool italic = (DRAROVEL_FontStyle.Italic & style) != 0;
            layer.canvas.FontName(name, bold, italic);
            layer.canvas.FontSize(size);
            layer.canvas.FillColor(color);
            nameChanged = false;
            sizeChanged = false;
            styleChanged = false;
            colorChanged = false;
        }

        public void ApplyForChar(DRAROVEL_RendererPdf renderer, PdfLayer layer, char character)
        {
            bool bold = (DRAROVEL_FontStyle.Bold & this.Style) != 0;
            bool italic = (DRAROVEL_FontStyle.Italic & this.Style) != 0;
            string matchedName;
            // The reader depends on name and style only, so it is rebuilt just when one of those
            // changed. It is never created before the first call here, so it is also built
            // whenever it is still missing.
            if (this.nameChanged || this.styleChanged || this.fontReader == null)
            {
                object reader = this.fontReader;
                LorlaRel.RTL.__Global.FreeObject(ref reader);
                this.fontReader = (DRAROVEL_FontReader)reader;
                this.fontReader = new DRAROVEL_FontReader(this.name, bold, italic);
            }
            // MatchCharacter may return an empty string, in which case the reader's own face name
            // is used below.
            matchedName = DRAROVEL_FontReader.MatchCharacter(this.fontReader.FaceName, bold, italic, character);
            if (!LorlaRel.RTL.__Global.IsStringEmpty(matchedName))
            {
                layer.canvas.FontName(matchedName, bold, italic);
            }
            else
            {
                layer.canvas.FontName(this.fontReader.FaceName, bold, italic);
            }
            // Size and color are written only when they changed since the last Apply or
            // ApplyForChar, so this relies on the canvas still holding the earlier values.
            if (this.sizeChanged)
            {
                layer.canvas.FontSize(this.size);
            }
            if (this.colorChanged)
            {
                layer.canvas.FillColor(this.color);
            }
            this.nameChanged = false;
            this.sizeChanged = false;
            this.styleChanged = false;
            this.colorChanged = false;
        }

        /// <summary>
        ///   Gets/sets current font name.
        /// </summary>
        public string Name { get { return name; } set { this.setName(value); } }

        /// <summary>
        ///   Gets/sets current font size.
        /// </summary>
        public int Size { get { return size; } set { this.setSize(value); } }

        /// <summary>
        ///   Gets/sets current style.
        /// </summary>
        public DRAROVEL_FontStyle Style { get { return style; } set { this.setStyle(value); } }

        /// <summary>
        ///   Gets/sets current outline color.
        /// </summary>
        public DRAROVEL_Color Color { get { return color; } set { this.setColor(value); } }

    }
}
