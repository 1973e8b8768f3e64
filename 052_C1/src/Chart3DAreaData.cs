/*
 * Snapshot of the chart area's text, visibility and default location and size, copied to and from
 * a Chart3DArea and written as XML attributes. Unlike its base, it starts out visible. IsDefault
 * lets the persister tell whether anything differs from that fresh state.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using C1.Win.C1Chart3DBase;

internal class Chart3DAreaData : Chart3DPartData
{
	/// <summary>
	/// The base leaves isVisible false, so without this an untouched area would be saved as hidden
	/// and would fail IsDefault.
	/// </summary>
	public Chart3DAreaData() : base()
	{
		// Overwrite default Visible=false
		this.isVisible = true;
	}

	#region Visible
	[System.Xml.Serialization.XmlAttribute]
	[System.ComponentModel.DefaultValue(true)]
	public new bool Visible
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
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public CompassEnum CompassSetting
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
	/// <summary>
	/// Only four values are copied. The compass is not read here, so CompassSetting keeps whatever
	/// it already held.
	/// </summary>
	public void ReadFrom(C1.Win.C1Chart3D.Chart3DArea v3Area)
	{
		this.textValue = v3Area.Text;
		this.isVisible = v3Area.Visible;
		this.locationDefaultValue = v3Area.LocationDefault;
		this.sizeDefaultValue = v3Area.SizeDefault;
	}

	public void WriteTo(C1.Win.C1Chart3D.Chart3DArea v3Area)
	{
		v3Area.Text = this.textValue;
		v3Area.Visible = this.isVisible;
		v3Area.LocationDefault = this.locationDefaultValue;
		v3Area.SizeDefault = this.sizeDefaultValue;
	}
	internal bool IsDefault()
	{
		return this.isVisible
			&& this.textValue.Length == 0
			&& this.locationDefaultValue.X == -1
			&& this.locationDefaultValue.Y == -1
			&& this.sizeDefaultValue.Width == -1
			&& this.sizeDefaultValue.Height == -1;
	}
}
