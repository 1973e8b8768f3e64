using System;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using C1.Win.BarCode.Localization;

namespace C1.Win.BarCode.Design
{
	/// <summary>
	/// Designer for the <see cref="C1BarCode"/> control.
	/// </summary>
	public class Designer : ControlDesigner
	{
		private DesignerActionListCollection _actionLists;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Designer"/> class.
		/// </summary>
		public Designer()
			: base()
		{
		}

		/// <summary>
		/// Initializes an existing designer with a component.
		/// </summary>
		/// <param name="component">The component to associate with the designer. This component must always be an instance of, or inherited from, Control.</param>
		public override void Initialize(System.ComponentModel.IComponent component)
		{
			// Base initialization must run first so Component is set before the verb is added.
			base.Initialize(component);
			// Adds the About verb to the designer's context menu with a localized caption.
			this.Verbs.Add(new DesignerVerb(DesignStrings.AboutBarCode, new EventHandler(ShowAboutBox)));
		}

		/// <summary>
		/// Gets the design-time action lists supported by the component associated with the designer.
		/// </summary>
		/// <value>The designer action lists for the designed component.</value> 
		public override DesignerActionListCollection ActionLists
		{
			[System.Security.Permissions.EnvironmentPermission(System.Security.Permissions.SecurityAction.LinkDemand, Unrestricted=true)]
			get
			{
				// Built once per designer and reused, so the smart tag panel keeps the same list
				// instance.
				if (_actionLists == null)
				{
					_actionLists = new DesignerActionListCollection();
					_actionLists.Add(new C1BarCodeActionList(this));
				}
				return _actionLists;
			}
		}

		private void ShowAboutBox(object sender, EventArgs e)
		{
			// Does nothing if the designed component is not a C1BarCode.
			C1BarCode bc = this.Component as C1BarCode;
			if (bc != null)
				bc.ShowAboutBox();
		}

		/// <summary>
		/// Lets the action list reuse the verb caption without reading DesignStrings directly.
		/// </summary>
		internal static string GetAboutBarCodeText()
		{
			return DesignStrings.AboutBarCode;
		}
	}
}
