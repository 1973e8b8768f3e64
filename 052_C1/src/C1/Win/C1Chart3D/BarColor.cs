using System;
using System.Drawing;
using System.Xml.Serialization;
using System.ComponentModel;

namespace C1.Win.C1Chart3D
{
	/// <summary>
	/// Specifies the color of a single bar, row or column
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class BarColor : Notifier, System.ICloneable
	{
		#region ** fields
		/// <summary>
		/// A row or column of -1 acts as a wildcard; GetBarColor treats -1 in both as the colour
		/// for all bars.
		/// </summary>
		private int row;
		private int column;
		private Color color = Color.Empty;
		#endregion

		#region ** ctor
		/// <summary>
		/// Initializes a new instance of the BarColor class
		/// </summary>
		public BarColor()
		{
		}
		#endregion

		#region ** object model
		/// <summary>
		/// Gets or sets the row number
		/// </summary>
		[LocalizedDescription("Row number. If -1 then color applied to all row")]
		[RefreshProperties (RefreshProperties.Repaint)]
		[XmlAttribute]
		[DefaultValue(0)]
		public int Row
		{
			get {return row;}
			set {row = value; NotifyChanges();}
		}

		/// <summary>
		/// Gets or sets the column number
		/// </summary>
		[LocalizedDescription("Column number. If -1 then color applied to all column")]
		[RefreshProperties (RefreshProperties.Repaint)]
		[XmlAttribute]
		[DefaultValue(0)]
		public int Column
		{
			get {return column;}
			set {column = value; NotifyChanges();}
		}

		/// <summary>
		/// Gets or sets the bar color
		/// </summary>
		[LocalizedDescription("Bar color")]
		[RefreshProperties (RefreshProperties.Repaint)]
		[XmlAttribute]
		public Color Color
		{
			get {return color;}
			set {color = value; NotifyChanges();}
		}
		#endregion

		/// <summary>
		/// Creates a copy of the current instance
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public object Clone()
		{
			BarColor bc = new BarColor();
			bc.color = this.color;
			bc.column = this.column;
			bc.row = this.row;
			return bc;
		}
	}
}
