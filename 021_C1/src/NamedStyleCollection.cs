/*
 * Holds NamedStyle entries that mirror a chart style set for serialization. A collection bound to
 * a C1Chart works on that chart's ControlStyle, while an unbound one owns a fresh ControlStyleBase
 * whose root style centers text and images. Reload turns the current style set into NamedStyle
 * entries for saving. BuildStyles does the reverse after loading: it creates each style from its
 * StyleData and then links the parents.
 */
using System;
using System.Collections;
using C1.Win.C1Chart;
using System.Runtime.Serialization.Formatters;

/// <summary>
/// Represents a collection of NamedStyle objects (Internal)
/// </summary>
internal class NamedStyleCollection : CollectionBase
{
	#region Constructors

	public NamedStyleCollection()
	{
		this.ownStyles = new ControlStyleBase();
		Style2 root = this.ownStyles.GetRootStyle();
		root.SetAttribute( C1.Util.Styles.StyleAttributesEnum.AlignVert, C1.Util.Styles.AlignVertEnum.Center);
		root.SetAttribute( C1.Util.Styles.StyleAttributesEnum.AlignHorz, C1.Util.Styles.AlignHorzEnum.Center);
		root.SetAttribute( C1.Util.Styles.StyleAttributesEnum.AlignImage, C1.Util.Styles.AlignImageEnum.Center);
	}

	// constructor for collection inside C1Chart.
	public NamedStyleCollection(C1Chart owner)
	{
		this.owner = owner;
	}

	#endregion

	#region Internal method

	/// <summary>
	/// Unlike the parameterless constructor, this leaves the fresh style set without the centered
	/// root alignments.
	/// </summary>
	internal void Reset()
	{
		owner = null;
		ownStyles = new ControlStyleBase();
	}

	// Extracting named styles from IStyle. All top level styles' names start with Style.
	public void Reload()
	{
		this.Clear();

		// A style is listed if it has attributes or if its name does not start with Style, so
		// empty Style-prefixed styles are skipped.
		ControlStyleBase styles = this.Styles;

		// Add all NamedStyles to collection (including parent).
		foreach ( Style2 st in styles.GetStyleValues())
		{
			// Avoid adding Style* but have ChartStyle.
			if ( st.GetAttributeCount() > 0 || !st.GetName().StartsWith("Style"))
				this.List.Add( new NamedStyle(st.GetName(), st ));
		}
	}

	// Extract all information (StyleData and ParentName) and populate C1Style.
	public ControlStyleBase BuildStyles()
	{
		// This works in two passes. All styles are created first, so a parent listed after its
		// child already exists when the second pass links them with SetParent. Entries with an
		// empty name are skipped.
		int count = this.Count;
		int i;
		for ( i = 0; i < count; i++)
		{
			NamedStyle ns = (NamedStyle)List[i];
			if ( ns != null && ns.Name != null && ns.Name.Length > 0 )
			{
				Style2 style = this.Styles.CreateStyle(ns.Name);
				ns.populateStyle(ns.StyleData, style);
			}
		}

		for ( i = 0; i < count; i++)
		{
			NamedStyle ns = (NamedStyle)List[i];
			if ( ns != null && ns.ParentName != null && ns.ParentName.Length > 0 )
			{
				Style2 thisStyle = this.Styles.GetStyle( ns.Name);
				Style2 parentStyle = this.Styles.GetStyle(ns.ParentName);
				thisStyle.SetParent(  parentStyle, false);
			}
		}

		return this.Styles;
	}

	#endregion

	#region Properties

	public ControlStyleBase Styles
	{
		get
		{
			if ( owner != null)
				return this.owner.ControlStyle;
			else
				return ownStyles;
		}
	}

	#endregion

	#region Public properties

	public NamedStyle this[ string name ]
	{
		get
		{
			// Linear search by Name: the first match wins, and null means no entry has that name.
			int count = Count;
			for(int i=0; i < count; i++)
			{
				NamedStyle currStyle = (NamedStyle)List[i];
				if( currStyle.Name == name )
					return currStyle;
			}
			return null;
		}
	}

	#endregion

	//====================================================================================================	
	// Private fields

	private C1.Win.C1Chart.C1Chart owner = null;
	private ControlStyleBase ownStyles = null;
}
