/*
 * Holds the point list shared by line-style shape property sets. The points are written under tag
 * 1001 after the base shape fields, and they are read back when the reader stops on that tag. On
 * assignment the array is cloned, so the copy gets its own array object rather than a reference to
 * the source's.
 */
using C1.TalreNex.Serialization;
using System.ComponentModel;
using System.Xml.Serialization;

namespace C1.TalreNex
{
	//----------------------------------------
	// LinePropsBase
	//----------------------------------------
	internal abstract class LinePropsBase 
		: ShapeProps
	{
		[XmlElement("Points")]
		[SerializationType(C1TypeSerializationEnum.None)]
		private UnitPoint[] _points;

		[EditorBrowsable(EditorBrowsableState.Never)] internal const int PointsTagId = 1001;
		private const int _NS_Points = 1001;

		public LinePropsBase()
		{
		}

		#region Native serialization

		internal override void NS_Serialize(NativeWriter stream)
		{
			base.NS_Serialize(stream);
			// The base fields are written first. The point array uses the same tag value that
			// NS_DeserializeProp matches on.
			stream.WriteSerializableArrayField<UnitPoint>(_NS_Points, _points);
		}

		internal override void NS_DeserializeProp(NativeReader stream)
		{
			switch (stream.Position)
			{
				// Any other tag goes to ShapeProps, which has no fields of its own to read.
				case _NS_Points: { _points = stream.ReadSerializableArray<UnitPoint>(); break; }
				default: { base.NS_DeserializeProp(stream); break; }
			}
		}

		#endregion

		#region public interfaces

		internal UnitPoint[] Points
		{
			get { return _points; }
			set { _points = value; }
		}

		public override void AssignFrom(ShapeProps src)
		{
            LinePropsBase other = src as LinePropsBase;
			if (other != null)
			{
				if (other._points == null)
					_points = null;
				else
					_points = (UnitPoint[])other._points.Clone();
			}
			// The base copy runs whether or not src is a LinePropsBase, so a source of another
			// shape type leaves _points unchanged.
			base.AssignFrom(src);
		}
		#endregion
	}
}
