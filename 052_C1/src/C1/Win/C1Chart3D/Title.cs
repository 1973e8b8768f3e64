namespace C1.Win.C1Chart3D
{
	using System.Drawing;
	using System.ComponentModel;
	using System.ComponentModel.Design.Serialization;

	using C1.Win.C1Chart3DBase;
	/// <summary>
	/// The Title object represents the text of the chart. 
	/// </summary>
	[TypeConverter(typeof(c1ChartTypeConverter))]
	public class Title
	{
		/// <summary>
		/// The Style wrapper is created on first access and then cached for the life of this title.
		/// </summary>
		private baseChartTitle _owner;
		private Style _style;
		internal Title(baseChartTitle owner)
		{
			_owner = owner;
		}

		/// <summary>
		/// Determines the compass position of the title object.
		/// </summary>
		[LocalizedDescription("Gets or sets the general positioning of the object")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public CompassEnum Compass
		{
			get{return (CompassEnum)_owner.Compass;}
			set{_owner.Compass = (C1Chart3DBase.CompassEnum)value;}
		}

		/// <summary>
		/// Determines the user position of the title.
		/// </summary>
		[LocalizedDescription("Gets or sets the location of the object in chart control client coordinates.  Modifying this value will change LocationDefault")]
		[RefreshProperties(RefreshProperties.Repaint)]		
		public Point Location
		{
			get{return _owner.Location;}
			set{_owner.Location = value;}
		}

		/// <summary>
		/// Determines the user size of the title.
		/// </summary>
		[LocalizedDescription("Gets or sets the size of the object in chart control client coordinates.  Modifying this value will change SizeDefault.")]
		[RefreshProperties(RefreshProperties.Repaint)]		
		public Size Size
		{
			get{return _owner.Size;}
			set{_owner.Size = value;}
		}

		/// <summary>
		/// Determines the control user default position of the title.
		/// </summary>
		[LocalizedDescription("Gets or sets the default location of the object.  Negative values will allow autopositioning.")]
		[RefreshProperties(RefreshProperties.Repaint)]		
		public Point LocationDefault
		{
			get{return _owner.LocationDefault;}
			set{_owner.LocationDefault = value;}
		}

		/// <summary>
		/// Indicates if property has non-default values assigned to property.
		/// </summary>
		/// <returns></returns>
		public bool ShouldSerializeLocationDefault()
		{
			return (_owner.LocationDefault.X != -1 || _owner.LocationDefault.Y != -1);
		}

		/// <summary>
		/// Determines the control user default siz of the title.
		/// </summary>
		[LocalizedDescription("Gets or sets the default size of the object.  Negative values will allow autopositioning.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Size SizeDefault
		{
			get{return _owner.SizeDefault;}
			set{_owner.SizeDefault = value;}
		}

		/// <summary>
		/// Indicates if property has non-default values assigned to property.
		/// </summary>
		/// <returns></returns>
		public bool ShouldSerializeSizeDefault()
		{
			return (_owner.SizeDefault.Width != -1 || _owner.SizeDefault.Height != -1);
		}

		/// <summary>
		/// Determines the text of the title.
		/// </summary>
		[LocalizedDescription("Gets or sets the primary text of the object")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public string Text
		{ 
			get{return _owner.Text;}
			set{_owner.Text = value;}
		}
		
		/// <summary>
		/// Controls the visual style attributes of the title.
		/// </summary>
		[LocalizedDescription("Gets the object style.  A object's style usually inherits from its parent object ")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Style Style
		{
			// Because of the cache, later changes to the owner's Style2 object are not seen
			// through this wrapper.
			get{if (_style == null){_style = Style.FromChartStyle(_owner.Style2);} return _style;}
		}

		/// <summary>
		/// Indicates if property has non-default values assigned to property.
		/// </summary>
		/// <returns></returns>
		public bool ShouldSerializeStyle()
		{
			// The style is written only when other styles depend on it.
			return _owner.Style2.HasDependents();
		}

		/// <summary>
		/// Not intended for general use.
		/// </summary>
		public void ResetStyle()
		{
			_owner.Style2.ReleaseStyle();
		}

		/// <summary>
		/// Determines if the item is rendered.  Changing this value can cause a change in chart plot size if using automatic positioning of titles.
		/// </summary>
		[LocalizedDescription("Gets or sets the object visibility")]
		[RefreshProperties(RefreshProperties.Repaint)]		
		public bool Visible
		{
			get{return _owner.Visible;}
			set{_owner.Visible = value;}
		}
		internal baseChartTitle ChartTitle
		{
			get{return _owner;}
		}
	}
}
