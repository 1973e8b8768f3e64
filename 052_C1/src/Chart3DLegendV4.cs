/*
 * Extends the part snapshot with legend-only settings (type, orientation, format string and
 * separator) so a Chart3DLegend can be saved as XML attributes and restored. ReadFrom and WriteTo
 * first run the base copy of text, visibility, compass, location and size, and then handle the
 * legend fields.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using C1.Win.C1Chart3D;

internal class Chart3DLegendV4 : Chart3DPartData
{
	// ---
	#region fields
	private LegendOrientationEnum _orientation;

	private LegendSeparatorEnum _separator;

	/// <summary>
	/// Starts at Continuous to match its DefaultValue attribute, so XmlSerializer omits Type for a
	/// fresh snapshot.
	/// </summary>
	private LegendTypeEnum _type = LegendTypeEnum.Continuous;

	/// <summary>
	/// Empty rather than null, which matches the empty DefaultValue.
	/// </summary>
	private string _formatString = string.Empty;
	#endregion

	public void ReadFrom(Chart3DLegend v3Legend)
	{
		// The legend is passed to the baseChartRect overload, so the five common values are copied
		// before the legend-specific ones.
		base.ReadFrom(v3Legend);
		this.Type = v3Legend.Type;
		this.Orientation = v3Legend.Orientation;
		this.isVisible = v3Legend.Visible;
		this.FormatString = v3Legend.FormatString;
		this.Separator = v3Legend.Separator;
	}

	public void WriteTo(Chart3DLegend v3Legend)
	{
		base.WriteTo(v3Legend);
		v3Legend.Type = this.Type;
		v3Legend.Orientation = this.Orientation;
		v3Legend.Visible = this.isVisible;
		v3Legend.FormatString = this.FormatString;
		v3Legend.Separator = this.Separator;
	}

	#region Type
	[System.Xml.Serialization.XmlAttribute]
	[System.ComponentModel.DefaultValue(LegendTypeEnum.Continuous)]
	public LegendTypeEnum Type
	{
		get
		{
			return this._type;
		}
		set
		{
			this._type = value;
		}
	}
	#endregion

	#region Orientation
	[System.Xml.Serialization.XmlAttribute]
	[System.ComponentModel.DefaultValue(LegendOrientationEnum.Auto)]
	public LegendOrientationEnum Orientation
	{
		get
		{
			return this._orientation;
		}
		set
		{
			this._orientation = value;
		}
	}
	#endregion

	#region FormatString
	[System.Xml.Serialization.XmlAttribute]
	[System.ComponentModel.DefaultValue("")]
	public string FormatString
	{
		get
		{
			return this._formatString;
		}
		set
		{
			this._formatString = value;
		}
	}
	#endregion
	#region Separator
	[System.Xml.Serialization.XmlAttribute]
	[System.ComponentModel.DefaultValue(LegendSeparatorEnum.Ellipsis)]
	public LegendSeparatorEnum Separator
	{
		get { return _separator; }
		set { _separator = value; }
	}
	#endregion
}
