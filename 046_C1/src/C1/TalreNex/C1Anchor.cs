/*
 * Defines named anchors that carry a description and optional user data, plus a text anchor that
 * adds an integer position, and writes and reads them through the native serializer as numbered
 * fields. Deserialization reads flagged fields until none remain. It dispatches each field on the
 * reader's Position through the virtual NS_DeserializeProp, so the text anchor's override sees
 * every field, handles its own number and passes the rest to the base.
 */
using C1.TalreNex.NativeSerialization;
using C1.TalreNex.Serialization;
using System.ComponentModel;
using System.Xml.Serialization;

namespace C1.TalreNex
{
    [ClassSerialization(true)]
    class C1Anchor : IC1NativeSerializable
    {
        [XmlAttribute("Name")]
        string _name;

        [XmlAttribute("Description")]
        string _description;

        [XmlElement("UserData"), SerializationType(C1TypeSerializationEnum.Default), IgnoreMarker, FlagMarker]
        object _userData;

        /// <summary>
        /// The derived class hides this with "new" rather than overriding it, so the value read
        /// depends on the static type used.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal const int AnchorId = 0x01;

        /// <summary>
        /// Field numbers written to the stream. The literal case labels in NS_DeserializeProp must
        /// match them, and derived classes must use numbers outside 1 to 3.
        /// </summary>
        const int LIC_PROP_NAME = 1;
        const int LIC_PROP_DESC = 2;
        const int LIC_PROP_USERDATA = 3;

        public C1Anchor() { }

        public C1Anchor(string name)
        {
            _name = name;
        }

        public C1Anchor(string name, string description)
        {
            _name = name;
            _description = description;
        }

        public C1Anchor(string name, string description, object userData)
        {
            _name = name;
            _description = description;
            _userData = userData;
        }


        internal virtual void NS_Serialize(NativeWriter w)
        {
            w.WriteStringFieldIfNotEmpty(LIC_PROP_NAME, _name);
            w.WriteStringFieldIfNotEmpty(LIC_PROP_DESC, _description);
            w.WriteNestedObjectFieldIfNotNull(LIC_PROP_USERDATA, _userData, false, false);
        }

        internal virtual void NS_Deserialize(NativeReader r)
        {
            // Each true flag announces one more field, and the loop stops at the first false flag.
            // A field number with no case leaves the anchor unchanged.
            while (r.ReadFlag())
            {
                NS_DeserializeProp(r);
            }
        }

        internal virtual void NS_DeserializeProp(NativeReader r)
        {
            switch (r.Position)
            {
                case 1:
                    _name = r.ReadString();
                    break;
                case 2:
                    _description = r.ReadString();
                    break;
                case 3:
                    // User data is read back as a general object, with no type hints passed.
                    _userData = r.ReadObject(null, null, null);
                    break;
            }
        }

        /// <summary>
        /// A null field is returned as an empty string, so callers cannot tell an unset name from
        /// an empty one.
        /// </summary>
        public string Name
        {
            get
            {
                if (_name != null)
                    return _name;
                else
                    return string.Empty;
            }
        }

        public string Description
        {
            get
            {
                if (_description != null)
                    return _description;
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// May be null; no empty substitute is returned.
        /// </summary>
        public object UserData
        {
            get
            {
                return _userData;
            }
        }
        #region NativeSerialization

        /// <summary>
        /// The explicit interface members forward to the virtual methods, so a C1AnchorText reached
        /// through the interface still writes and reads its position.
        /// </summary>
        void IC1NativeSerializable.Serialize(NativeWriter w)
        {
            NS_Serialize(w);
        }

        void IC1NativeSerializable.Deserialize(NativeReader r)
        {
            NS_Deserialize(r);
        }
        #endregion
    }

    class C1AnchorText : C1Anchor
    {
        [XmlAttribute("Position")]
        int _position;

        /// <summary>
        /// Hides the base AnchorId instead of overriding it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal new const int AnchorId = 0x03E9;

        /// <summary>
        /// Kept well above the base numbers 1 to 3 so that fields of the two classes never collide
        /// in one stream.
        /// </summary>
        const int LIC_PROP_POSITION = 1001;

        public C1AnchorText() { }

        public C1AnchorText(string name)
            : base(name)
        {
        }

        public C1AnchorText(string name, string description)
            : base(name, description)
        {
        }

        public C1AnchorText(string name, string description, object userData)
            : base(name, description, userData)
        {
        }

        public C1AnchorText(string name, int position)
            : base(name)
        {
            _position = position;
        }

        public C1AnchorText(string name, string description, int position)
            : base(name, description)
        {
            _position = position;
        }

        public C1AnchorText(string name, string description, object userData, int position)
            : base(name, description, userData)
        {
            _position = position;
        }



        /// <summary>
        /// Base fields are written first, then the position.
        /// </summary>
        internal override void NS_Serialize(NativeWriter w)
        {
            base.NS_Serialize(w);
            // 0 is passed as the value to compare against, which is also the value of an unset
            // position.
            w.WriteInt32FieldIfChanged(LIC_PROP_POSITION, _position, 0);
        }

        internal override void NS_DeserializeProp(NativeReader r)
        {
            // Handles only field 1001 and sends every other field to the base, so fields 1 to 3
            // still load for this class.
            if (r.Position == LIC_PROP_POSITION)
                _position = r.ReadInt32();
            else
                base.NS_DeserializeProp(r);
        }

        public int Position
        {
            get
            {
                return _position;
            }
        }


    }
}
