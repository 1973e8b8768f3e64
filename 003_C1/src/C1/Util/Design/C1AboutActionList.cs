/*
 * Supplies a designer smart-tag action list with one entry that opens the about box for the
 * product object given at construction, through the licensing provider.
 */
#pragma warning disable 1591 // xml comments
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace C1.Util.Design {
    class C1AboutActionList : DesignerActionList {
		private object _c1product;

		private string _display;
		private string _description;
		private const string c_aboutFmt = "About {0}";
		
		public C1AboutActionList(IComponent component, object c1product) : base(component) {
			_c1product = c1product;
		}
		public C1AboutActionList(IComponent component, object c1product, string display, string description) : this(component, c1product){
			_display = display;
			_description = description;
		}
		/// <summary>
		/// Defaults to true, so the first two constructors also list the entry as a designer verb;
		/// only the five-argument constructor can turn that off.
		/// </summary>
		private readonly bool _includeAsDesignerVerb = true;
		public C1AboutActionList(IComponent component, object c1product, string display, string description, bool includeAsDesignerVerb) : this(component, c1product, display, description) {
			_includeAsDesignerVerb = includeAsDesignerVerb;
		}

		/// <summary>
		/// Returns null when no product object was given, so no entry appears. The caption is the
		/// supplied display text, or, when that is null or empty, the product's runtime type name
		/// in the about format; a product of type Grid gives "About Grid".
		/// </summary>
		public override DesignerActionItemCollection GetSortedActionItems(){
			if (_c1product == null)
				return null;

			DesignerActionItemCollection items = new DesignerActionItemCollection();
			string caption = string.IsNullOrEmpty(_display) ? string.Format(c_aboutFmt, _c1product.GetType().Name) : _display;
			// The item refers to ShowAboutBox by name, so renaming that method breaks the entry.
			items.Add(new DesignerActionMethodItem(this, "ShowAboutBox", caption, "About", _includeAsDesignerVerb));

			return items;
		}

		public void ShowAboutBoxEventHandler(object sender, EventArgs e) {
			this.ShowAboutBox();
		}

		public void ShowAboutBox() {
			C1.Util.Licensing.ProviderInfo.ShowAboutBox(_c1product);
		}
    }
}
#pragma warning restore 1591 // xml comments
