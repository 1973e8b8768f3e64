/*
 * Defines the base for shape property sets, with the same flag-driven native read loop as other
 * serializable parts, and the base render object that owns one such set. RenderShapeBase asks the
 * subclass for its props in InitRenderObject. It writes them under tag 1001 and reads them back
 * into that same instance. It copies them field by field through ShapeProps.AssignFrom. Shapes are
 * not clipped by default.
 */
using System;
using System.Xml.Serialization;
using System.Reflection;
using System.ComponentModel;
using C1.TalreNex.Serialization;
using C1.TalreNex.NativeSerialization;

namespace C1.TalreNex
{
    //----------------------------------------
    // ShapeProps
    //----------------------------------------
    [ClassSerialization(true)]
    internal abstract class ShapeProps : IC1NativeSerializable
    {
        [EditorBrowsable(EditorBrowsableState.Never)] internal const int ShapeTagId = 1;

        public ShapeProps()
        {
        }

        #region Native serialization

        internal virtual void NS_Serialize(NativeWriter stream)
        {
        }
        /// <summary>
        /// Each true flag hands one field to NS_DeserializeProp, which a subclass overrides. The
        /// base reads nothing.
        /// </summary>
        internal virtual void NS_Deserialize(NativeReader stream)
        {
            while (stream.ReadFlag())
            {
                NS_DeserializeProp(stream);
            }
        }
        internal virtual void NS_DeserializeProp(NativeReader stream)
        {
        }

        #endregion

        /// <summary>
        /// Passes if length is an instance of any allowed type, subclasses included. Otherwise it
        /// throws. An empty array or a null length always throws, since IsInstanceOfType(null) is
        /// false.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected void CheckCoordinateType(LengthBase length, Type[] allowedTypes)
        {
            foreach (Type t in allowedTypes)
            {
                if (t.IsInstanceOfType(length))
                    return;
            }
            throw new Exception("The coordinate of specified type is not supported.");
        }

        /// <summary>
        /// The base has no fields to copy. Overrides copy their own fields and call it.
        /// </summary>
        public virtual void AssignFrom(ShapeProps src)
        {
        }

        #region IC1NativeSerializable
        void IC1NativeSerializable.Serialize(NativeWriter stream)
        { NS_Serialize(stream); }
        void IC1NativeSerializable.Deserialize(NativeReader stream)
        { NS_Deserialize(stream); }
        #endregion
    }

    //----------------------------------------
    // RenderShapeBase
    //----------------------------------------
    internal abstract class RenderShapeBase
		: RenderObject
    {
        [XmlElement("Properties")]
        [SerializationType(C1TypeSerializationEnum.Content)]
        private ShapeProps _props;

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected abstract ShapeProps CreateProps();

        [EditorBrowsable(EditorBrowsableState.Never)] internal const int PropsTagId = 1001;
        private const int _NS_Properties = 1001;

        public RenderShapeBase() : this((C1PrintDocument)null) { }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public RenderShapeBase(C1PrintDocument document) : base(document) { }

        #region Native serialization

        internal override void NS_Serialize(NativeWriter stream)
        {
            base.NS_Serialize(stream);
            // Tag PropsTagId equals _NS_Properties, the case read back below.
            stream.WriteNestedFieldIfNotNull(PropsTagId, _props, false, false);
        }

        internal override void NS_DeserializeProp(NativeReader stream)
        {
            switch (stream.Position)
            {
                // The return value is not stored, so _props must already hold the instance created
                // in InitRenderObject.
                case _NS_Properties: { stream.ReadObject(_props, null, null); break; }
                default: { base.NS_DeserializeProp(stream); break; }
            }
        }

        #endregion

        #region RenderObject

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void InitRenderObject()
        {
            base.InitRenderObject();
            // Runs after the base initialisation, and the subclass chooses the concrete props
            // type.
            _props = CreateProps();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool DefaultClip()
        {
            return false;
        }
        public override void AssignFrom(RenderObject ro, 
			bool style, bool anchors, bool inner, bool events, bool customLayout, bool links)
        {
            base.AssignFrom(ro, style, anchors, inner, events, customLayout, links);

            RenderShapeBase other = ro as RenderShapeBase;
            if (other != null)
            {
                // Copies into this shape's existing props instead of sharing the other's. Each
                // props override copies only what matches its own type.
                _props.AssignFrom(other._props);
            }
        }
        #endregion

        #region Public interface

        public ShapeProps Props 
        { 
            get { return _props; }
        }

        #endregion
    }
}
