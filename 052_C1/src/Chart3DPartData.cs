/*
 * Plain data holder for one titled chart rectangle (header, footer, and the base of the legend and
 * area snapshots). It keeps the text, visibility, compass position, and default location and size.
 * ReadFrom pulls these five values from a live baseChartRect and WriteTo pushes them back, so a
 * snapshot can be serialized as XML attributes and later applied to a chart.
 */
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using C1.Win.C1Chart3DBase;

internal class Chart3DPartData
{
	#region fields
	/// <summary>
	/// Starts false, matching the DefaultValue(false) on Visible. Chart3DAreaData sets it to true
	/// in its constructor.
	/// </summary>
	internal bool isVisible;

	protected CompassEnum compassValue;

	protected string textValue = "";

	/// <summary>
	/// -1,-1 marks an unset location and size. These values match the DefaultValue strings below
	/// and the checks in Chart3DAreaData.IsDefault.
	/// </summary>
	protected System.Drawing.Point locationDefaultValue = new System.Drawing.Point(-1,-1);

	protected Size sizeDefaultValue = new Size(-1,-1);
	#endregion

	public void ReadFrom(baseChartRect v3Obj)
	{
		this.textValue = v3Obj.Text;
		this.isVisible = v3Obj.Visible;
		this.compassValue = v3Obj.Compass;
		this.locationDefaultValue = v3Obj.LocationDefault;
		this.sizeDefaultValue = v3Obj.SizeDefault;
	}

	public void WriteTo(baseChartRect v3Obj)
	{
		v3Obj.Text = this.textValue;
		v3Obj.Visible = this.isVisible;
		v3Obj.Compass = this.compassValue;
		v3Obj.LocationDefault = this.locationDefaultValue;
		v3Obj.SizeDefault = this.sizeDefaultValue;
	}

	#region Text
	[XmlAttribute]
	[DefaultValue("")]
	public string Text
	{
		get
		{
			return this.textValue;
		}
		set
		{
			this.textValue = value;
		}
	}
	#endregion

	#region Visible
	[System.Xml.Serialization.XmlAttribute]
	[System.ComponentModel.DefaultValue(false)]
	public bool Visible
	{
		get
		{
			return this.isVisible;
		}
		set
		{
			this.isVisible = value;
		}
	}
	#endregion

	#region Compass
	[System.Xml.Serialization.XmlAttribute]
	public CompassEnum Compass
	{
		get
		{
			return this.compassValue;
		}
		set
		{
			this.compassValue = value;
		}
	}
	#endregion

	#region LocationDefault
	[System.Xml.Serialization.XmlAttribute]
	[System.ComponentModel.DefaultValue(typeof(Point),"-1,-1")]
	public Point LocationDefault
	{
		get
		{
			return this.locationDefaultValue;
		}
		set
		{
			this.locationDefaultValue = value;
		}
	}
	#endregion

	#region SizeDefault
	[System.Xml.Serialization.XmlAttribute]
	[System.ComponentModel.DefaultValue(typeof(Size),"-1,-1")]
	public Size SizeDefault
	{
		get
		{
			return this.sizeDefaultValue;
		}

		set
		{
			this.sizeDefaultValue = value;
		}
	}
	#endregion
}
