/*
 * Describes how hyperlink text is drawn, through a background colour, a foreground colour and an
 * underline flag, and offers preset styles for the normal, visited and hover states. The abstract
 * base supplies fallback answers, and the text variant overrides them. MixWith layers one set of
 * attributes over another and fills in whatever this set leaves unset. The fields carry XML
 * attribute names and also take part in a binary format keyed by property IDs, which writes only
 * non-default values and reads them back in a flag-driven loop.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using C1.TalreNex.NativeSerialization;

namespace C1.TalreNex
{
    internal abstract class C1HyperlinkAttrs
    {
        public C1HyperlinkAttrs()
        {
        }

        protected virtual bool IsDefault()
        {
            return true;
        }

        /// <summary>
        /// The base returns itself, so mixing with an attribute kind it does not know leaves the
        /// current attributes unchanged.
        /// </summary>
        internal virtual C1HyperlinkAttrs MixWith(C1HyperlinkAttrs other)
        {
            return this;
        }
    }

    [ClassSerialization(true)]
    internal class C1HyperlinkTextAttrs : C1HyperlinkAttrs, IC1NativeSerializable
    {     
        [XmlAttribute("BackColor")]
        Color _backColor = Color.Empty;
        [XmlAttribute("ForeColor")]
        Color _foreColor = Color.Empty;
        [XmlAttribute("Underline"), DefaultValue(false)]
        bool _underline;

        #region Binary serialization
        // don't add new PIDs here! Start your PIDs from 1
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal const int c_pidFirst = 1;
        /// <summary>
        /// These are the property IDs in the binary stream, and they must stay stable because
        /// stored data is matched against them when it is read back.
        /// </summary>
        const int c_pidBackColor = 1;
        const int c_pidForeColor = 2;
        const int c_pidUnderline = 3;

        internal virtual void NS_Serialize(NativeWriter writer)
        {
            // Each field is written with its default as the comparison value, so a field at its
            // default is left out of the stream and keeps its initializer value when read.
            writer.WriteColorFieldIfChanged(c_pidBackColor, _backColor, Color.Empty);
            writer.WriteColorFieldIfChanged(c_pidForeColor, _foreColor, Color.Empty);
            writer.WriteBooleanFieldIfChanged(c_pidUnderline, _underline, false);
        }

        internal virtual void NS_Deserialize(NativeReader reader)
        {
            // Reads one property per iteration until the reader's flag marks the end of the list;
            // any ID that the switch does not match is not handled here.
            while (reader.ReadFlag())
            {
                NS_DeserializeProp(reader);
            }
        }

        internal virtual void NS_DeserializeProp(NativeReader reader)
        {
            switch (reader.Position)
            {
                case c_pidBackColor: _backColor = reader.ReadColor(); break;
                case c_pidForeColor: _foreColor = reader.ReadColor(); break;
                case c_pidUnderline: _underline = reader.ReadBoolean(); break;
            }
        }
        #endregion

        public C1HyperlinkTextAttrs()
        {
        }

        public C1HyperlinkTextAttrs(Color backColor, Color foreColor, bool underline)
        {
            _backColor = backColor;
            _foreColor = foreColor;
            _underline = underline;
        }

        public C1HyperlinkTextAttrs(bool underline)
        {
            _underline = underline;
        }

        protected bool ShouldSerializeBackColor()
        {
            return !ConversionHelpers.IsEmptyColor(_backColor);
        }

        protected bool ShouldSerializeForeColor()
        {
            return !ConversionHelpers.IsEmptyColor(_foreColor);
        }

        protected override bool IsDefault()
        {
            return ConversionHelpers.IsEmptyColor(_backColor) && ConversionHelpers.IsEmptyColor(_foreColor) && _underline == false;
        }

        internal override C1HyperlinkAttrs MixWith(C1HyperlinkAttrs other)
        {
            // If the other attributes are not text attributes, there is nothing to inherit, and
            // this instance is returned unchanged.
            if (!(other is C1HyperlinkTextAttrs))
            {
                return this;
            }

            C1HyperlinkTextAttrs attrs = other as C1HyperlinkTextAttrs;
            // A fully specified set, with both colours filled and underline on, has nothing to
            // inherit and is returned as it is.
            if (!ConversionHelpers.IsEmptyColor(_backColor) && !ConversionHelpers.IsEmptyColor(_foreColor) && _underline)
            {
                return this;
            }

            Color backColor = ConversionHelpers.IsEmptyColor(_backColor) ? attrs._backColor : _backColor;
            Color foreColor = ConversionHelpers.IsEmptyColor(_foreColor) ? attrs._foreColor : _foreColor;
            // Underline is ORed, so a false here can never override a true from the other set. For
            // example, NormalDefault mixed with HoverDefault yields an empty back colour, a blue
            // fore colour and underline on, as a new instance.
            bool underline = this._underline || attrs.Underline;

            return new C1HyperlinkTextAttrs(backColor, foreColor, underline);
        }

        public override bool Equals(object obj)
        {
            var other = obj as C1HyperlinkTextAttrs;
            if (other != null)
            {
                // Colours are compared with Color's == operator, which also compares name and
                // known-colour state, so a named colour does not equal the same ARGB value built
                // by hand.
                return
                    other._backColor == _backColor &&
                    other._foreColor == _foreColor &&
                    other._underline == _underline;
            }

            // For any object that is not text attributes, the comparison falls back to object
            // equality, since the base class does not override Equals.
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // The hash XORs the same three fields that Equals compares, so equal instances always
            // hash alike.
            return
                _backColor.GetHashCode() ^
                _foreColor.GetHashCode() ^
                _underline.GetHashCode();
        }

        public Color BackColor
        {
            get { return _backColor; }
        }
        public Color ForeColor
        {
            get { return _foreColor; }
        }
        public bool Underline
        {
            get { return _underline; }
        }

        #region Define standard attributes
        /// <summary>
        /// These are shared static instances, so every caller of the properties below receives the
        /// same object.
        /// </summary>
        static C1HyperlinkTextAttrs s_VisitedDefault = new C1HyperlinkTextAttrs(Color.Empty, Color.Magenta,   /*Underline*/ false);
        static C1HyperlinkTextAttrs s_NormalDefault  = new C1HyperlinkTextAttrs(Color.Empty, Color.Blue,      /*Underline*/ false);
        static C1HyperlinkTextAttrs s_HoverDefault = new C1HyperlinkTextAttrs(/*Underline*/ true);

        public static C1HyperlinkTextAttrs VisitedDefault
        {
            get { return s_VisitedDefault; }
        }
        public static C1HyperlinkTextAttrs NormalDefault
        {
            get { return s_NormalDefault; }
        }
        public static C1HyperlinkTextAttrs HoverDefault
        {
            get { return s_HoverDefault; }
        }
        #endregion

        void IC1NativeSerializable.Serialize(NativeWriter writer)
        {
            // The interface members forward to the virtual NS_ methods, so a subclass that
            // overrides those methods changes both paths.
            NS_Serialize(writer);
        }

        void IC1NativeSerializable.Deserialize(NativeReader reader)
        {
            NS_Deserialize(reader);
        }
    }
}
