/*
 * List of Chart3DStyleV4 wrappers that mirrors a StyleContext for XML persistence. When saving,
 * LoadFromStyles rebuilds the list from the owner chart's current theme. When loading, an unowned
 * instance receives the deserialized entries, and BuildStyles turns them back into Style2 objects
 * in its own context.
 */
using System.Collections;
using C1.Util.Styles;

// --------------------------------
// Chart3DStyleCollection

internal class Chart3DStyleCollection : CollectionBase
{
	C1.Win.C1Chart3D.C1Chart3D _ownerChart;
	StyleContext _style;

	/// <summary>
	/// An owned instance reads the chart's live theme. An unowned one uses the private context
	/// created by the parameterless constructor.
	/// </summary>
	StyleContext Style
	{
		get 
		{ 
			if(this._ownerChart == null)
			{
				return this._style;
			}

			return _ownerChart.CurrentTheme;
		}
	}

	public Chart3DStyleCollection()
	{
		this._style = new StyleContext();

		// Set defaults
		Style2 cStyle = this._style.GetBaseStyle();
		cStyle.SetAttribute(StyleAttributesEnum.AlignVert, AlignVertEnum.Center);
		cStyle.SetAttribute(StyleAttributesEnum.AlignHorz, AlignHorzEnum.Center);		
		cStyle.SetAttribute(StyleAttributesEnum.AlignImage, AlignImageEnum.Center);		
	}

	public Chart3DStyleCollection(C1.Win.C1Chart3D.C1Chart3D ownerChart)
	{
		this._ownerChart = ownerChart;
	}

	public void LoadFromStyles()
	{
		// Clearing first means repeated calls do not duplicate entries.
		this.Clear();

		foreach(Style2 ii in this.Style.GetStyles())
		{
			List.Add(new Chart3DStyleV4(ii.GetName(), ii));
		}
	}

	[System.Runtime.CompilerServices.IndexerName("_Default")]
	public Chart3DStyleV4 this[string name] 
	{
		get 
		{
			foreach(Chart3DStyleV4 ii in this.List)
			{
				if(ii.Name == name)
				{
					return ii;
				}
			}

			return null;
		}
	}

	/// <summary>
	/// There are two passes. Every named style is created before any parent link is set, so a style
	/// may name a parent that appears later in the list.
	/// </summary>
	public StyleContext BuildStyles()
	{
		foreach(Chart3DStyleV4 ii in this)
		{
			if((ii != null) 
				&& (ii.Name != null)
				&& (ii.Name.Length > 0)) 
			{
				Style2 cStyle = this.Style.CreateStyle(ii.Name);
				ii.ApplyStyles(cStyle);
			}
		}

		foreach(Chart3DStyleV4 ii in this)
		{
			if((ii != null)
				&& (ii.ParentName != null)
				&& (ii.ParentName.Length>0))
			{
				Style2 style = this.Style.GetStyle(ii.Name);
				Style2 parent = this.Style.GetStyle(ii.ParentName);
				style.SetParentCore(parent, false);
			}				
		}

		return this._style;
	}
}
