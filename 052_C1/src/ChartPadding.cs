using System.ComponentModel;
using System.Xml.Serialization;

using C1.Win.C1Chart3DBase;

/// <summary>
/// Describes a padding area around a <see cref="baseChartRect"/>.
/// </summary>
[TypeConverter(typeof(c1ChartTypeConverter))]
internal class ChartPadding
{
	private baseChartRect m_owner;
	/// <summary>
	/// -1 on any side means not set; IsEmpty and Merge treat every negative value this way.
	/// </summary>
	private int m_top = -1;
	private int m_left = -1;
	private int m_bottom = -1;
	private int m_right = -1;

	/// <summary>
	/// Initializes a new instance of the <see cref="ChartPadding"/> class with empty rectangular around the <see cref="baseChartRect"/>.
	/// </summary>
	public ChartPadding()
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="ChartPadding"/> class that will be used with specified owner object.
	/// </summary>
	/// <param name="owner">The object notified of changes.</param>
	internal ChartPadding(baseChartRect owner)
	{
		// The owner receives NotifyChanges whenever a side is set through a property.
		m_owner = owner;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="ChartPadding"/> class with a rectangular around the <see cref="baseChartRect"/> of the same width.
	/// </summary>
	/// <param name="width">The width of the rectangular.</param>		
	public ChartPadding(int width)
	{
		m_top = width;
		m_left = width;
		m_bottom = width;
		m_right = width;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="ChartPadding"/> class with a rectangular around the <see cref="baseChartRect"/> given the width values specified in <paramref name="top"/>, <paramref name="left"/>, <paramref name="bottom"/>, and <paramref name="right"/> parameters.
	/// </summary>
	/// <param name="top">The top width of the padding.</param>
	/// <param name="left">The left width of the padding.</param>
	/// <param name="bottom">The bottom width of the padding.</param>
	/// <param name="right">The right width of the padding.</param>
	public ChartPadding(int top, int left, int bottom, int right)
	{
		m_top = top;
		m_left = left;
		m_bottom = bottom;
		m_right = right;
	}

	internal void SetOwner(baseChartRect owner)
	{
		m_owner = owner;
	}

	/// <summary>
	/// Gets or sets the top padding size.
	/// </summary>
	[XmlAttribute]
	[DefaultValue(-1)]
	public int Top
	{
		get { return m_top; }
		set { m_top = value; NotifyOwner(); }
	}

	/// <summary>
	/// Gets or sets the left padding size.
	/// </summary>
	[XmlAttribute]
	[DefaultValue(-1)]
	public int Left
	{
		get { return m_left; }
		set { m_left = value; NotifyOwner(); }
	}

	/// <summary>
	/// Gets or sets the bottom padding size.
	/// </summary>
	[XmlAttribute]
	[DefaultValue(-1)]
	public int Bottom
	{
		get { return m_bottom; }
		set { m_bottom = value; NotifyOwner(); }
	}

	/// <summary>
	/// Gets or sets the right padding size.
	/// </summary>
	[XmlAttribute]
	[DefaultValue(-1)]
	public int Right
	{
		get	{ return m_right; }
		set { m_right = value; NotifyOwner(); }
	}

	/// <summary>
	/// Gets a value indicating whether the padding is empty.
	/// </summary>
	public bool IsEmpty
	{
		get{ return m_top < 0 && m_bottom < 0 && m_left < 0 && m_right < 0;}
	}

	/// <summary>
	/// Copies only the sides that are set in source, so unset sides keep their current values; no
	/// owner is notified.
	/// </summary>
	public void Merge(ChartPadding source)
	{
		if (source.m_top >=0 ) this.m_top = source.m_top;
		if (source.m_bottom >=0 ) this.m_bottom = source.m_bottom;
		if (source.m_left >=0 ) this.m_left = source.m_left;
		if (source.m_right >=0 ) this.m_right = source.m_right;
	}
	/// <summary>
	/// Copies all four sides, unset ones included, without notifying the owner.
	/// </summary>
	public void CopyFrom(ChartPadding source)
	{
		this.m_top = source.m_top;
		this.m_left = source.m_left;
		this.m_bottom = source.m_bottom;
		this.m_right = source.m_right;
	}

	public void NotifyOwner()
	{
		// Padding with no owner changes silently.
		if (m_owner != null)
			m_owner.NotifyChanges();
	}
}
