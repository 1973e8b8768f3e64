/*
 * Defines shape property objects and the base for render objects that draw shapes. RenderShapeBase
 * obtains its ShapeProps from the abstract CreateProps during InitRenderObject. It writes those
 * props under one native id and later reads stored data into that same instance. LinePropsBase
 * adds an array of points that is serialized as an array of native objects and copied into a new
 * array on AssignFrom.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;

using C1.TalreNex.Serialization;
using C1.TalreNex.NativeSerialization;

namespace C1.TalreNex
{
	#region Base for ShapeProps
	/// <summary>
	/// Writes nothing of its own. NS_Deserialize walks the stored properties, and subclasses handle
	/// their own ids in NS_DeserializeProp.
	/// </summary>
	[NativeSerializable(true)]
	internal abstract class ShapeProps : IC1NativeSerializable
	{
		#region Serialization members

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal const int ShapeTag = 1;

		#endregion

		#region Ctors
		public ShapeProps()
		{
		}
		#endregion

		#region Native serialization
		internal virtual void NS_Serialize(ISerializationWriter serializer)
		{
		}

		/// <summary>
		/// Calls NS_DeserializeProp once for each property while the reader reports that it is on
		/// one.
		/// </summary>
		internal virtual void NS_Deserialize(ISerializationReader deserializer)
		{
			while (deserializer.AtNSProp)
			{
				NS_DeserializeProp(deserializer);
			}
		}

		internal virtual void NS_DeserializeProp(ISerializationReader deserializer)
		{
		}
		#endregion

		#region Support methods for shapes' points
		/// <summary>
		/// Throws unless the unit is an instance of one of the allowed types; derived types also
		/// pass.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected void CheckCoordinateType(LengthBase unit, Type[] allowedTypes)
		{
			foreach (Type t in allowedTypes)
				if (t.IsInstanceOfType(unit))
					return;
			throw new Exception("The coordinate of specified type is not supported.");
		}
		#endregion

		#region Misc methods
		public virtual void AssignFrom(ShapeProps shapeProps)
		{
		}
		#endregion

		#region IC1NativeSerializable Members

		void IC1NativeSerializable.Serialize(ISerializationWriter serializer)
		{
			this.NS_Serialize(serializer);
		}

		void IC1NativeSerializable.Deserialize(ISerializationReader deserializer)
		{
			this.NS_Deserialize(deserializer);
		}

		#endregion
	}
	#endregion

	#region RenderShapeBase
	internal abstract class RenderShapeBase : RenderObject
	{
		[XmlElement("Properties")]
		[TypeSerialization(C1TypeSerializationEnum.Content)]
		private ShapeProps _props;

		#region Serialization members

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal const int ShapesTag = NS_PROPERTIES;

		private const int NS_PROPERTIES = 0x3E9;

		#endregion

		#region Native serialization
		internal override void NS_Serialize(ISerializationWriter serializer)
		{
			base.NS_Serialize(serializer);

			serializer.WriteObject(NS_PROPERTIES, _props, false, false);
		}

		/// <summary>
		/// Reads into the props instance made by CreateProps rather than replacing it, so the
		/// concrete ShapeProps type always comes from the subclass.
		/// </summary>
		internal override void NS_DeserializeProp(ISerializationReader deserializer)
		{
			if (deserializer.CurrentNSId == NS_PROPERTIES)
				deserializer.ReadC1NObject(_props, null, null);
			else
				base.NS_DeserializeProp(deserializer);
		}
		#endregion




		#region Ctors
		public RenderShapeBase() : this((C1PrintDocument)null)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderShapeBase(C1PrintDocument document) : base(document)
		{
		}
		#endregion

		#region Protected
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected abstract ShapeProps CreateProps();

		/// <summary>
		/// Props are created after base initialization, so each shape gets its concrete props from
		/// CreateProps.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void InitRenderObject()
		{
			base.InitRenderObject();
			_props = CreateProps();
		}

		/// <summary>
		/// Size is never serialized for shapes.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override bool ShouldSerializeSize()
		{
			return false;
		}
		#endregion

        /// <summary>
        /// Props are copied only when the source is also a shape. The concrete props' AssignFrom
        /// decides what carries over.
        /// </summary>
        public override void AssignFrom(RenderObject r, bool includingPageTextStuff, bool includingContent, bool includingChildren, bool includingName, bool breakLinks, bool resetPageNumbers)
        {
            base.AssignFrom(r, includingPageTextStuff, includingContent, includingChildren, includingName, breakLinks, resetPageNumbers);
            RenderShapeBase rs = r as RenderShapeBase;
            if (rs != null)
            {
                _props.AssignFrom(rs._props);
            }
        }

        #region Public
		public ShapeProps Props
		{
			get
			{
				return _props;
			}
		}
		#endregion
	}
	#endregion
	#region LinePropsBase
	internal abstract class LinePropsBase : ShapeProps
	{
		[XmlElement("Points")]
		[TypeSerialization(C1TypeSerializationEnum.None)]
		private UnitPoint[] _points;

		#region Serialization members

		private const int NS_POINTS = 0x3E9;

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal const int PointsTag = NS_POINTS;

		#endregion

		#region Native serialization

		internal override void NS_Serialize(ISerializationWriter serializer)
		{
			base.NS_Serialize(serializer);

			serializer.WriteArrayOfC1NObjects(NS_POINTS, _points);
		}

		internal override void NS_DeserializeProp(ISerializationReader deserializer)
		{
			switch (deserializer.CurrentNSId)
			{
				case NS_POINTS:              //UnitPoint[] _points
					_points = deserializer.ReadArrayOfC1NObjects<UnitPoint>();
					break;
				default:
					base.NS_DeserializeProp(deserializer);
					break;
			}
		}
		#endregion


		#region Ctors
		public LinePropsBase()
		{
		}
		#endregion

		#region Internal
		internal UnitPoint[] Points
		{
			get
			{
				return _points;
			}
			set
			{
				_points = value;
			}
		}
		#endregion

		#region Misc methods
		/// <summary>
		/// Makes a shallow copy: a new array holding the same elements, so replacing a slot in one
		/// array does not affect the other. A source that is not line props leaves the points
		/// unchanged. A null source array gives null here.
		/// </summary>
		public override void AssignFrom(ShapeProps shapeProps)
		{
			LinePropsBase pr = shapeProps as LinePropsBase;
			if (pr != null)
			{
				if (pr._points == null)
					_points = null;
				else
					_points = (UnitPoint[])pr._points.Clone();
			}
			base.AssignFrom(shapeProps);
		}
		#endregion

		#region Static Fields
		private static Type[] _allowedUnits =
					new Type[]{typeof(LengthAbs), typeof(LengthRef), typeof(LengthExp)};
		#endregion
	}
	#endregion
}
