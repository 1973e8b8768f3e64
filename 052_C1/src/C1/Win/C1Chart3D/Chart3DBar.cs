using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;




namespace C1.Win.C1Chart3D
{
	/// <summary>
	/// Specifies the bar properties for a Chart 3D bar
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Chart3DBar
	{
		#region** fields
		/// <summary>
		/// Widths are percentages of the cell; 80 means the bar fills 80% of its row or column.
		/// </summary>
		private float columnWidth = 80f, rowWidth = 80f;
		private double origin = 0;
		private bool colFixed = true, rowFixed = true;
		private Chart3DGroup group = null;
		private Chart3DData data = null;
		private BarColorCollection colors = new BarColorCollection();
		#endregion
#region ** property
		internal Chart3DGroup Group
		{
			set
			{
				group = value;
			}
		}
		internal Chart3DData Data
		{
			set
			{
				data = value;
			}
		}
#endregion

#region ** ctor
		/// <summary>
		/// The group is still null at this point, so the colour collection gets a null owner and
		/// keeps it even if Group is set later.
		/// </summary>
		internal Chart3DBar()
		{
			colors.Owner = this.group;
		}
		internal Chart3DBar(Chart3DGroup gp, Chart3DData act)
		{
			group = gp;
			data = act;
			colors.Owner = this.group;
		}
		internal Chart3DBar(float rw, float cw, bool rowFixed, bool colFixed)
		{
			rowWidth = rw;
			columnWidth = cw;
			this.colFixed = colFixed;
			this.rowFixed = rowFixed;
			colors.Owner = this.group;
		}
#endregion

#region ** object model
		/// <summary>
		/// Gets or sets the bar column width
		/// </summary>
		[LocalizedDescription("Bar column width(%)")]
		[RefreshProperties (RefreshProperties.Repaint), DefaultValue(80.0f)]
		[XmlAttribute]
		public float ColumnWidth{get {return columnWidth;} set {columnWidth = value;NotifyChanged();}}

		/// <summary>
		/// Gets or sets the bar row width
		/// </summary>
		[LocalizedDescription("Bar row width(%)")]
		[RefreshProperties (RefreshProperties.Repaint), DefaultValue(80.0f)]
		[XmlAttribute]
		public float RowWidth{get {return rowWidth;} set {rowWidth = value;NotifyChanged();}}

		/// <summary>
		/// Gets or sets whether the bar column width should be fixed
		/// </summary>
		[LocalizedDescription("Is column width fixed")]
		[RefreshProperties (RefreshProperties.Repaint), DefaultValue(true)]
		[XmlAttribute]
		internal bool IsColFixed{get {return colFixed;} set {colFixed = value;NotifyChanged();}}

		/// <summary>
		/// Gets or sets whether the bar row width should be fixed
		/// </summary>
		[LocalizedDescription("Is row width fixed")]
		[RefreshProperties (RefreshProperties.Repaint), DefaultValue(true)]
		[XmlAttribute]
		internal bool IsRowFixed{get {return rowFixed;} set {rowFixed = value;NotifyChanged();}}
		
		/// <summary>
		/// Gets or sets row format
		/// </summary>
		[LocalizedDescription("Gets or sets row format")]
		[RefreshProperties (RefreshProperties.Repaint), DefaultValue(BarFormatEnum.Fixed)]
		[XmlAttribute]
		public BarFormatEnum RowFormat
		{
			// Row and column formats are a view over the fixed flags: Fixed maps to true, and
			// every other value maps to Histogram when read back.
			get
			{
				if(IsRowFixed)
					return BarFormatEnum.Fixed; 
				else return BarFormatEnum.Histogram;
			}
			set
			{ 
				if (value == BarFormatEnum.Fixed)
					IsRowFixed = true;
				else IsRowFixed = false;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets column format
		/// </summary>
		[LocalizedDescription("Gets or sets column format")]
		[RefreshProperties (RefreshProperties.Repaint), DefaultValue(BarFormatEnum.Fixed)]
		[XmlAttribute]
		public BarFormatEnum ColumnFormat
		{
			get
			{
				if(IsColFixed)
					return BarFormatEnum.Fixed; 
				else return BarFormatEnum.Histogram;
			}
			set
			{ 
				if (value == BarFormatEnum.Fixed)
					IsColFixed = true;
				else IsColFixed = false;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the z-coordinate of the bar
		/// </summary>
		[LocalizedDescription("Bar origin(z-coordinate)")]
		[RefreshProperties (RefreshProperties.Repaint), DefaultValue(0)]
		[XmlAttribute]
		public double Origin
		{get {return origin;} set {origin = value;if(group!=null)group.RefreshChart();NotifyChanged();}}

#endregion

		/// <summary>
		/// Returns bar color collection.
		/// </summary>
		[LocalizedDescription("Gets bar color collection.")]
		[RefreshProperties (RefreshProperties.Repaint)]
		[TypeReference(typeof(BarColor))]
		public BarColorCollection Colors
		{
			get { return colors;}
		}
		private bool HasBarType()
		{
			if(data == null || !(data.Set is Chart3DDataSetGrid) || !((Chart3DDataSetGrid)data.Set).IsBarChart())
				return false;
			return true;
		}

		/// <summary>
		/// Set the specified color to the specified bar
		/// </summary>
		/// <param name="column">Column number of the bar</param>
		/// <param name="row">Row number of the bar</param>
		/// <param name="color">Color to set</param>
		public void SetBarColor(int column, int row, Color color)
		{
			// An existing entry for the same column and row is updated in place, so the list holds
			// at most one entry per exact pair added through this method.
			bool bAdd = true;
			for(int i=0; i<this.colors.Count; i++)
			{
				if(this.colors[i].Column == column && this.colors[i].Row==row){
					this.colors[i].Color = color;
					bAdd = false;
					break;
				}
			}
			if(bAdd)
			{
				BarColor b = new BarColor();
				b.Row = row;
				b.Column = column;
				b.Color = color;
				colors.Add(b);
			}
			NotifyChanged();
		}

		/// <summary>
		/// Returns the color of the specified bar
		/// </summary>
		/// <param name="column">Column number of the bar</param>
		/// <param name="row">Row number of the bar</param>
		/// <returns>Bar color</returns>
		public Color GetBarColor(int column, int row)
		{ int i;
			Color clr = Color.Empty;

			for(i=0; i<colors.Count; i++)
			{
				if (this.colors[i].Column == column && this.colors[i].Row==row)
				{
					return this.colors[i].Color;
				}
				// Among several all-bars entries, the last one in the list wins.
				if(colors[i].Column == -1 && colors[i].Row ==-1)
				{
					clr = this.colors[i].Color;
				}
			}
			for(i=0; i<colors.Count; i++)
			{
				if (this.colors[i].Column == column && this.colors[i].Row==-1)
				{
					return colors[i].Color;
				}
				if (this.colors[i].Column ==-1 && this.colors[i].Row==row)
				{
					return this.colors[i].Color;
				}
			}
			return clr;
		}
		private void NotifyChanged()
		{
			if(group != null)
				group.NotifyChanges();
		}
		/// <summary>
		/// Matches the field initialisers exactly; keep both in sync when a default changes.
		/// </summary>
		internal bool IsDefault()
		{
			if(colors.Count == 0 && origin == 0 && columnWidth == 80f && rowWidth == 80f && colFixed && rowFixed)
				return true;
			return false;
		}

	}	
}
