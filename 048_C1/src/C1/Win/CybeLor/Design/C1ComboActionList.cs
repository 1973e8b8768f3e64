/*
 * Design-time smart-tag panel for a C1Combo. GetSortedActionItems lists five properties and two
 * methods of this class by name, and the panel reads and writes them through reflection. Getters
 * read the combo directly, while setters go through the combo's property descriptors so that
 * design-time change handling runs. EditColumns relies on the designer passed to the constructor,
 * and ShowAboutBox relies on the combo.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace C1.Win.CybeLor.Design
{
	internal class C1ComboActionList : System.ComponentModel.Design.DesignerActionList
	{
		/// <summary>
		/// The combo is also passed to the base constructor, so this field refers to the same
		/// object as Component.
		/// </summary>
		protected C1Combo _c1Combo;
		protected internal global::C1ComboDesigner _designer;

		public C1ComboActionList(global::C1ComboDesigner designer, C1Combo combo)
			: base(combo)
		{
			this._designer = designer;
			this._c1Combo = combo;
		}

		#region Component Property

		/// <summary>
		/// Style of the grid.
		/// </summary>
		public C1.Win.CybeLor.VisualStyle VisualStyle
		{
			get
			{
				// Unlike the other properties, both the getter and the setter go through the
				// descriptor on Component; "VisualStyle" must match a property on the combo or the
				// indexer yields null.
				return (C1.Win.CybeLor.VisualStyle)TypeDescriptor.GetProperties(this.Component)["VisualStyle"].GetValue(this.Component);
			}
			set
			{
				TypeDescriptor.GetProperties(this.Component)["VisualStyle"].SetValue(this.Component, value);
			}
		}

		/// <summary>
		/// Enables or disables alternating rows.
		/// </summary>
		public bool AlternatingRows
		{
			get
			{
				return this._c1Combo.AlternatingRows;
			}
			set
			{
				SetProperty("AlternatingRows", value);
			}
		}

		/// <summary>
		/// Gets or sets the data source.
		/// </summary>
		[AttributeProvider(typeof(IListSource))]
		public object DataSource
		{
			get
			{
				return this._c1Combo.DataSource;
			}
			set
			{
				SetProperty("DataSource", value);
			}
		}

		/// <summary>
		/// Gets or sets a string value that is displayed in the header of the grid window when caption area is on.
		/// </summary>
		public string Caption
		{
			get
			{
				return _c1Combo.Caption;
			}
			set
			{
				SetProperty("Caption", value);
			}
		}

		/// <summary>
		/// Gets or sets the grid's style.
		/// </summary>
		public FlatModeEnum FlatStyle
		{
			get
			{
				return _c1Combo.FlatStyle;
			}
			set
			{
				SetProperty("FlatStyle", value);
			}
		}
		#endregion Component Property

		#region Methods

		/// <summary>
		/// Opens Columns Edit dialog.
		/// </summary>
		public void EditColumns()
		{
			// Does nothing when either the designer or the combo is missing; otherwise it only
			// asks the designer to refresh its verbs.
			if (this._designer != null && this._c1Combo != null)
			{
				this._designer.RefreshVerbs();
			}
		}

		/// <summary>
		/// Shows about box.
		/// </summary>
		public void ShowAboutBox()
		{
			C1.Util.Licensing.ProviderInfo.ShowAboutBox(this._c1Combo);
		}

		#endregion Methods

		#region DesignerActionList implementation

		/// <summary>
		/// Each item's name argument must match a public member of this class, since the panel
		/// binds to it by name; the last string is the category the panel groups items under.
		/// </summary>
		public override DesignerActionItemCollection GetSortedActionItems()
		{
			DesignerActionItemCollection actions = new DesignerActionItemCollection();
			actions.Add(new DesignerActionPropertyItem("DataSource", C1.Win.CybeLor.Localization.DesignStrings.ChooseDataSource, "Data"));
			actions.Add(new DesignerActionPropertyItem("Caption", C1.Win.CybeLor.Localization.DesignStrings.Caption, "Presentation"));
			actions.Add(new DesignerActionPropertyItem("FlatStyle", C1.Win.CybeLor.Localization.DesignStrings.Appearance, "Presentation"));
			actions.Add(new DesignerActionPropertyItem("VisualStyle", C1.Win.CybeLor.Localization.DesignStrings.VisualStyle, "Presentation"));
			actions.Add(new DesignerActionPropertyItem("AlternatingRows", C1.Win.CybeLor.Localization.DesignStrings.EnableAlternatingRows, "Enable"));
			actions.Add(new DesignerActionMethodItem(this, "EditColumns", C1.Win.CybeLor.Localization.DesignStrings.Designer, "Designer"));
			// The trailing true also exposes this action as a designer verb, so it appears in the
			// component's context menu as well as in the panel.
			actions.Add(new DesignerActionMethodItem(this, "ShowAboutBox", C1.Win.CybeLor.Localization.DesignStrings.AboutC1Combo, "About", true));

			return actions;
		}

		#endregion DesignerActionList implementation

		#region Helpers

		internal PropertyDescriptor GetProperty(Object obj, string propname)
		{
			return TypeDescriptor.GetProperties(obj)[propname];
		}
		/// <summary>
		/// Virtual so a derived list can redirect writes to another object; this version always
		/// targets the combo.
		/// </summary>
		internal virtual void SetProperty(string propname, object val)
		{
			SetProperty(this._c1Combo, propname, val);
		}
		/// <summary>
		/// The name must be a property of obj, otherwise GetProperty returns null and the SetValue
		/// call throws.
		/// </summary>
		internal void SetProperty(Object obj, string propname, object val)
		{
			GetProperty(obj, propname).SetValue(obj, val);
		}
		#endregion
	}
}
