/*
 * Builds the designer smart-tag panel for a FlexChartBase. Property getters read the chart, its
 * Legend, Header and Footer directly. Setters do not assign; they hand the target object and a
 * property name to the designer through SetDesignerValue. The command methods edit titles, docking
 * and the designer's selected element and ActiveHandler, then call RefreshDesigner so the panel is
 * rebuilt. AddGroupItems reads ActiveHandler to decide which virtual item builder runs; the
 * builders are empty here and are meant to be overridden. The nested converters let double-valued
 * properties be edited as text, with a list of suggested angles.
 */
using C1.Chart;
using C1.Win.Chart.Design;
using C1.Win.Chart.Localization;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

abstract class ChartActionList : DesignerActionList
{
	private ChartBaseDesigner designer;
	/// <summary>
	/// Taken from the designer at construction; Chart casts it with "as", so Chart is null when the
	/// component is not a FlexChartBase.
	/// </summary>
	private IComponent _component;

	public ChartActionList(ChartBaseDesigner designer)
		: base(designer.Component)
	{
		this.designer = designer;
		this._component = designer.Component;
	}

	private C1.Win.Chart.FlexChartBase Chart { get { return _component as C1.Win.Chart.FlexChartBase; } }

	/// <summary>
	/// Does nothing when there is no designer. The property name is a string, so it must match a
	/// real property on the component passed in.
	/// </summary>
	protected void SetDesignerValue(object component, string propertyName, object value)
	{
		if (designer != null)
			designer.SetValue(component, propertyName, value);
	}

	/// <summary>
	/// Refreshes the action panel for this component. When hideUI is true, the chart's panel is
	/// hidden before the refresh and shown again after it. Nothing happens if the designer or its
	/// UIService is null.
	/// </summary>
	protected void RefreshDesigner(bool hideUI = false)
	{
		var service = designer?.UIService;
		if (service != null)
		{
			if (hideUI)
				service.HideUI(Chart);
			service.Refresh(Component);
			if (hideUI)
				service.ShowUI(Chart);
		}
	}

	/// <summary>
	/// The string names passed to SetDesignerValue in this and the following setters must match the
	/// property names on Chart, Legend, Header or Footer, or the value will not be applied.
	/// </summary>
	public Palette Palette
	{
		get { return Chart.Palette; }
		set { SetDesignerValue(Chart, "Palette", value); }
	}

	public string LegendTitle
	{
		get { return Chart.Legend.Title; }
		set { SetDesignerValue(Chart.Legend, "Title", value); }
	}

	public Position LegendPosition
	{
		get { return Chart.Legend.Position; }
		set { SetDesignerValue(Chart.Legend, "Position", value); }
	}

	public C1.Chart.Orientation LegendOrientation
	{
		get { return Chart.Legend.Orientation; }
		set { SetDesignerValue(Chart.Legend, "Orientation", value); }
	}

	public string Header
	{
		get { return Chart.Header.Content; }
		set { SetDesignerValue(Chart.Header, "Content", value); }
	}

	public System.Windows.Forms.HorizontalAlignment HeaderAlignment
	{
		get { return Chart.Header.HorizontalAlignment; }
		set { SetDesignerValue(Chart.Header, "HorizontalAlignment", value); }
	}

	public string Footer
	{
		get { return Chart.Footer.Content; }
		set { SetDesignerValue(Chart.Footer, "Content", value); }
	}

	public System.Windows.Forms.HorizontalAlignment FooterAlignment
	{
		get { return Chart.Footer.HorizontalAlignment; }
		set { SetDesignerValue(Chart.Footer, "HorizontalAlignment", value); }
	}

	/// <summary>
	/// Puts in placeholder text and selects the header element before refreshing, so the rebuilt
	/// panel shows the new title.
	/// </summary>
	public void AddHeader()
	{
		Header = "Header";
		designer.SelectedElement = ChartElement.Header;
		RefreshDesigner();
	}

	/// <summary>
	/// An empty string counts as "no header", so AddLegendAndTitleItems will offer AddHeader again.
	/// </summary>
	public void RemoveHeader()
	{
		Header = "";
		RefreshDesigner();
	}

	public void AddFooter()
	{
		Footer = "Footer";
		designer.SelectedElement = ChartElement.Footer;
		RefreshDesigner();
	}

	public void RemoveFooter()
	{
		Footer = "";
		RefreshDesigner();
	}

	public void ToLegend()
	{
		designer.SelectedElement = ChartElement.Legend;
	}

	public void Dock()
	{
		Chart.Dock = DockStyle.Fill;
		RefreshDesigner();
	}

	public void Undock()
	{
		Chart.Dock = DockStyle.None;
		RefreshDesigner();
	}

	/// <summary>
	/// Clears the selection and switches the handler; AddGroupItems reads ActiveHandler on the next
	/// rebuild to choose the item set.
	/// </summary>
	public virtual void ToChartGroup()
	{
		designer.SelectedElement = ChartElement.None;
		designer.ActiveHandler = ChartState.ChartGroup;
	}

	public virtual void ToElementsGroup()
	{
		designer.SelectedElement = ChartElement.None;
		designer.ActiveHandler = ChartState.ElementsGroup;
	}

	/// <summary>
	/// chartElement becomes the description of the ToElementsGroup item; an empty or null value
	/// falls back to DesignStrings.DataLabelsLegendTitles. Method items name their targets by
	/// string, so "Dock", "Undock" and "ToElementsGroup" must match public methods of this class.
	/// </summary>
	protected void AddDockAndGroupItems(DesignerActionItemCollection items, string chartElement = "")
	{
		if (string.IsNullOrEmpty(chartElement))
			chartElement = DesignStrings.DataLabelsLegendTitles;

		// Only one of Dock and Undock is shown, chosen by the chart's current Dock value.
		if (Chart.Dock != DockStyle.Fill)
			items.Add(new DesignerActionMethodItem(this, "Dock", DesignStrings.Dock));
		else
			items.Add(new DesignerActionMethodItem(this, "Undock", DesignStrings.Undock));

		items.Add(new DesignerActionHeaderItem(DesignStrings.More, "More"));
		items.Add(new DesignerActionMethodItem(this, "ToElementsGroup", DesignStrings.ToElementsGroup, "Chart Elements", chartElement));
	}

	protected virtual void AddHeaderItems(DesignerActionItemCollection items)
	{
		items.Add(new DesignerActionHeaderItem(DesignStrings.Header, "Header"));
		items.Add(new DesignerActionPropertyItem("Header", DesignStrings.Content, "Header"));
		items.Add(new DesignerActionPropertyItem("HeaderAlignment", DesignStrings.Alignment, "Header"));
		// Each element page ends with a link back to the elements group.
		AddElementsGroupToggleItems(items);
	}

	protected virtual void AddFooterItems(DesignerActionItemCollection items)
	{
		items.Add(new DesignerActionHeaderItem(DesignStrings.Footer, "Footer"));
		items.Add(new DesignerActionPropertyItem("Footer", DesignStrings.Content, "Footer"));
		items.Add(new DesignerActionPropertyItem("FooterAlignment", DesignStrings.Alignment, "Footer"));
		AddElementsGroupToggleItems(items);
	}

	protected virtual void AddLegendItems(DesignerActionItemCollection items)
	{
		items.Add(new DesignerActionHeaderItem(DesignStrings.Legend, "Legend"));
		items.Add(new DesignerActionPropertyItem("LegendTitle", DesignStrings.Title, "Legend"));
		items.Add(new DesignerActionPropertyItem("LegendPosition", DesignStrings.Position, "Legend"));
		items.Add(new DesignerActionPropertyItem("LegendOrientation", DesignStrings.Orientation, "Legend"));
		AddElementsGroupToggleItems(items);
	}

	/// <summary>
	/// Each title gets either an Add or a Remove command, decided by whether its content is null or
	/// empty.
	/// </summary>
	protected virtual void AddLegendAndTitleItems(DesignerActionItemCollection items)
	{
		items.Add(new DesignerActionHeaderItem(DesignStrings.Legend, "Legend"));
		items.Add(new DesignerActionMethodItem(this, "ToLegend", DesignStrings.Legend, "Legend"));
		items.Add(new DesignerActionHeaderItem(DesignStrings.Titles, "Titles"));
		if (string.IsNullOrEmpty(Header))
			items.Add(new DesignerActionMethodItem(this, "AddHeader", DesignStrings.AddHeader, "Titles"));
		else
			items.Add(new DesignerActionMethodItem(this, "RemoveHeader", DesignStrings.RemoveHeader, "Titles"));
		if (string.IsNullOrEmpty(Footer))
			items.Add(new DesignerActionMethodItem(this, "AddFooter", DesignStrings.AddFooter, "Titles"));
		else
			items.Add(new DesignerActionMethodItem(this, "RemoveFooter", DesignStrings.RemoveFooter, "Titles"));
	}

	/// <summary>
	/// Empty hooks that subclasses override to add the items for the chart group and the elements
	/// group.
	/// </summary>
	protected virtual void AddChartItems(DesignerActionItemCollection items)
	{
	}
	protected virtual void AddDataLabelItems(DesignerActionItemCollection items)
	{
	}

	/// <summary>
	/// Returns null by default; subclasses override it to supply a data source.
	/// </summary>
	public virtual object GetDataSource()
	{
		return null;
	}

	protected void AddGroupItems(DesignerActionItemCollection items)
	{
		// Any handler value other than ChartGroup or ElementsGroup adds no group items.
		switch (designer.ActiveHandler)
		{
			case ChartState.ChartGroup:
				AddChartItems(items);
				break;
			case ChartState.ElementsGroup:
				AddDataLabelItems(items);
				break;
		}
	}

	protected void AddChartGroupToggleItems(DesignerActionItemCollection items)
	{
		items.Add(new DesignerActionHeaderItem(DesignStrings.Chart, "Chart"));
		items.Add(new DesignerActionMethodItem(this, "ToChartGroup", DesignStrings.ToChartGroup, "Chart"));
	}

	protected void AddElementsGroupToggleItems(DesignerActionItemCollection items)
	{
		items.Add(new DesignerActionHeaderItem(DesignStrings.Chart, "Chart"));
		items.Add(new DesignerActionMethodItem(this, "ToElementsGroup", DesignStrings.BackToElementsGroup, "Chart"));
	}

	#region Support Types
	protected class StandardValuesConverterBase : TypeConverter
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// String input is parsed with Double.Parse, so text that is not a number throws
		/// FormatException. Other input types fall through to the base converter.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			if (value is string)
			{
				value = Double.Parse((string)value);
				return value;
			}

			return base.ConvertFrom(context, culture, value);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string) || sourceType == typeof(Double))
				return true;

			return base.CanConvertFrom(context, sourceType);
		}
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(string) || destinationType == typeof(Double))
				return true;

			return base.CanConvertTo(context, destinationType);
		}
	}

	/// <summary>
	/// The four angles appear as suggestions. GetStandardValuesExclusive is not overridden, so
	/// other values can still be typed.
	/// </summary>
	protected class AngleConverter : StandardValuesConverterBase
	{
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new StandardValuesCollection(new double[] { 0, 90, 180, 270 });
		}
	}
	#endregion
}
