/*
 * Gives a C1Chart3D control its design-time support: designer verbs that load or save chart
 * descriptions and templates, open the wizard and properties dialogs, reset the chart and show an
 * about box, plus a smart-tag action list. Handlers that change the chart first call
 * CanRaiseComponentChanging, change the chart, then call TryRaiseComponentChanged so the host
 * records the edit. Initialize subscribes to the chart's ChartChanged event and Dispose
 * unsubscribes from it; OnChartChanged forwards those events to the host. A DesignerUI overlay
 * gets hit tests, mouse enter/leave and cursor handling while EnableUI is true.
 * ChartDesignerActionList routes its smart-tag items back into this designer's handlers and
 * properties.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Reflection;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Resources;
using System.Windows.Forms.Design.Behavior;

using C1.Win.C1Chart3D;

internal class Chart3DDesigner : C1.Win.C1ChartBase.baseChartDesigner {
	/// <summary>
	/// Created at the end of Initialize and disposed in Dispose; it is null before Initialize,
	/// which is why every mouse hook checks it.
	/// </summary>
	private C1.Win.C1Chart3D.Designer.DesignerUI designerUI;
	/// <summary>
	/// Gates OnChartChanged: when false, chart changes are not forwarded to the host. It starts as
	/// true.
	/// </summary>
	private bool raiseOnChartChanged = true;
	/// <summary>
	/// Backing field for EnableUI; when false, the overlay gets no hit tests, mouse enter/leave
	/// calls or cursor handling.
	/// </summary>
	private bool enableUI = true;

	public Chart3DDesigner() {
	}

	/// <summary>
	/// Shared by two verbs. It tells them apart by whether the clicked verb's text contains the
	/// localized "Load Chart Template... " label, so that label and the one registered in
	/// Initialize must stay identical. The sender must be a DesignerVerb.
	/// </summary>
	private void OnLoadClick(object sender, EventArgs e) {
		CanRaiseComponentChanging();
		C1Chart3D chart = Control as C1Chart3D;
		if (chart == null)
			return;

		OpenFileDialog dialog = new OpenFileDialog();
		dialog.Filter = Localizer.GetString("Chart3D xml files(*.chart3dxml)|*.chart3dxml|All files (*.*)|*.*");
		dialog.FilterIndex = 1;
		dialog.RestoreDirectory = true;
		dialog.Title = Localizer.GetString(Localizer.GetString("Load chart description from file"));
		if (dialog.ShowDialog() == DialogResult.OK) {
			string templateVerb = Localizer.GetString("Load Chart Template... ");
			if (((DesignerVerb)sender).Text.Contains(templateVerb))
				chart.LoadChartTemplateFromFile(dialog.FileName);
			else
				chart.LoadChartFromFile(dialog.FileName);
			// Raised only after a file was chosen and loaded; a cancelled dialog leaves the host
			// without a change notice.
			TryRaiseComponentChanged();
		}
	}

	/// <summary>
	/// Works like OnLoadClick, choosing the template save by the verb text. No change is raised
	/// afterwards, because saving does not alter the chart.
	/// </summary>
	private void OnSaveClick(object sender, EventArgs e) {
		CanRaiseComponentChanging();
		C1Chart3D chart = Control as C1Chart3D;
		if (chart == null)
			return;

		SaveFileDialog dialog = new SaveFileDialog();
		dialog.Filter = Localizer.GetString("Chart3D xml files(*.chart3dxml)|*.chart3dxml|All files (*.*)|*.*");
		dialog.FilterIndex = 1;
		dialog.RestoreDirectory = true;
		dialog.Title = Localizer.GetString(Localizer.GetString("Save chart description to file"));
		if (dialog.ShowDialog() == DialogResult.OK) {
			string templateVerb = Localizer.GetString("Save Chart Template... ");
			if (((DesignerVerb)sender).Text.Contains(templateVerb))
				chart.SaveChartTemplateToFile(dialog.FileName);
			else
				chart.SaveChartToFile(dialog.FileName);
		}
	}

	public static DialogResult ShowWizard(C1Chart3D chart) {
		// A null designer means the wizard is shown without a host IUIService.
		return RunWizard(chart, null);
	}

	/// <summary>
	/// The IUIService is looked up only when the designer, its component and its site are all
	/// non-null. The using block disposes the wizard once the dialog returns its result.
	/// </summary>
	public static DialogResult RunWizard(C1Chart3D chart, IDesigner designer) {
		using (Chart3DWizard wizard = new Chart3DWizard()) {
			wizard.State = new ChartState(chart);
			IUIService uiService = null;
			if (designer != null && designer.Component != null && designer.Component.Site != null)
				uiService = (IUIService)designer.Component.Site.GetService(typeof(IUIService));
			return wizard.ShowAsWizard(uiService);
		}
	}

	public static DialogResult ShowPropertiesDialog(C1Chart3D chart) {
		return RunPropertiesDialog(chart, null);
	}

	/// <summary>
	/// The same setup as RunWizard, but the wizard opens in its properties mode.
	/// </summary>
	public static DialogResult RunPropertiesDialog(C1Chart3D chart, IDesigner designer) {
		using (Chart3DWizard wizard = new Chart3DWizard()) {
			wizard.State = new ChartState(chart);
			IUIService uiService = null;
			if (designer != null && designer.Component != null && designer.Component.Site != null)
				uiService = (IUIService)designer.Component.Site.GetService(typeof(IUIService));
			return wizard.ShowAsProperties(uiService);
		}
	}

	/// <summary>
	/// The returned wizard is not disposed here, so the caller owns it. Chart3DViewEditor shows it
	/// with startPage 2.
	/// </summary>
	public static Chart3DWizard CreateWizard(C1Chart3D chart, int startPage) {
		return new Chart3DWizard() { State = new ChartState(chart), StartPage = startPage };
	}

	/// <summary>
	/// Returns true only when the user answers Yes; any other answer aborts the reset.
	/// </summary>
	private bool ConfirmDataLoss() {
		return MessageBox.Show(Localizer.GetString("Current data will be lost. Continue?"), Localizer.GetString("Warning"),
			MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes;
	}

	/// <summary>
	/// With toDefault false the chart is only reset. With true it is reset, its group data is
	/// refreshed, and then SetDefaultChart(false) is applied. Nothing changes unless
	/// ConfirmDataLoss returns true.
	/// </summary>
	private void ResetChart(object sender, EventArgs e, bool toDefault) {
		CanRaiseComponentChanging();
		C1Chart3D chart = Control as C1Chart3D;
		if (chart == null)
			return;

		if (ConfirmDataLoss()) {
			chart.Reset();
			if (toDefault) {
				chart.ChartGroups.RefreshChartData();
				chart.SetDefaultChart(false);
			}
			TryRaiseComponentChanged();
			// Sets the designer's shadowed Visible and Enabled values to true after the reset, so
			// the control stays shown and enabled on the design surface.
			ShadowProperties["Visible"] = true;
			ShadowProperties["Enabled"] = true;
		}
	}

	private void OnResetClick(object sender, EventArgs e) {
		ResetChart(sender, e, false);
	}

	private void OnResetToDefaultClick(object sender, EventArgs e) {
		ResetChart(sender, e, true);
	}

	private void OnAboutClick(object sender, EventArgs e) {
		C1.Util.Licensing.ProviderInfo.ShowAboutBox(Control);
	}

	/// <summary>
	/// Internal so the action list can call it; the host is told of a change only when the wizard
	/// closes with OK.
	/// </summary>
	internal void OnWizardClick(object sender, EventArgs e) {
		CanRaiseComponentChanging();
		C1Chart3D chart = Control as C1Chart3D;
		if (chart == null)
			return;

		if (ShowWizard(chart) == DialogResult.OK)
			TryRaiseComponentChanged();
	}

	internal void OnPropertiesClick(object sender, EventArgs e) {
		CanRaiseComponentChanging();
		C1Chart3D chart = Control as C1Chart3D;
		if (chart == null)
			return;

		if (ShowPropertiesDialog(chart) == DialogResult.OK)
			TryRaiseComponentChanged();
	}

	public override void Initialize(IComponent component) {
		base.Initialize(component);

		string name = ((AssemblyProductAttribute)System.Attribute.
			GetCustomAttribute(Assembly.GetAssembly(
			typeof(C1.Util.Licensing.ProviderInfo)),
			typeof(AssemblyProductAttribute))).
			Product;

		// Strips a fixed substring from the product name and trims it, giving the name shown in
		// the About verb.
		name = name.Replace("VelteNor", "").Trim();

		Verbs.Add(new DesignerVerb(String.Format(Localizer.GetString("About {0}..."), name), new EventHandler(OnAboutClick)));
		Verbs.Add(new DesignerVerb(Localizer.GetString("Chart3D Wizard... "), new EventHandler(OnWizardClick)));
		Verbs.Add(new DesignerVerb(Localizer.GetString("Load Chart... "), new EventHandler(OnLoadClick)));
		// Both Load verbs share OnLoadClick, and both Save verbs share OnSaveClick; each handler
		// picks its mode from the verb text.
		Verbs.Add(new DesignerVerb(Localizer.GetString("Load Chart Template... "), new EventHandler(OnLoadClick)));
		Verbs.Add(new DesignerVerb(Localizer.GetString("Save Chart... "), new EventHandler(OnSaveClick)));
		Verbs.Add(new DesignerVerb(Localizer.GetString("Save Chart Template... "), new EventHandler(OnSaveClick)));
		Verbs.Add(new DesignerVerb(Localizer.GetString("Chart Properties... "), new EventHandler(OnPropertiesClick)));
		Verbs.Add(new DesignerVerb(Localizer.GetString("Reset Chart..."), new EventHandler(OnResetClick)));
		Verbs.Add(new DesignerVerb(Localizer.GetString("Reset To Default Chart..."), new EventHandler(OnResetToDefaultClick)));

		// Dispose checks the same runtime-version condition, so subscribing and unsubscribing stay
		// paired.
		if (Environment.Version.Major >= 2) {
			C1Chart3D chart = Component as C1Chart3D;
			if (chart != null)
				chart.ChartChanged += new EventHandler(OnChartChanged);
		}

		designerUI = new C1.Win.C1Chart3D.Designer.DesignerUI(this);
	}

	/// <summary>
	/// Also called by the EnableUI setter, so toggling the overlay is reported to the host like a
	/// chart edit.
	/// </summary>
	protected void OnChartChanged(object sender, EventArgs e) {
		if (raiseOnChartChanged)
			TryRaiseComponentChanged();
	}

	protected override void Dispose(bool disposing) {
		base.Dispose(disposing);
		if (disposing) {
			if (Environment.Version.Major >= 2) {
				C1Chart3D chart = Component as C1Chart3D;
				if (chart != null)
					chart.ChartChanged -= new EventHandler(OnChartChanged);
			}
			if (designerUI != null)
				designerUI.Dispose();
		}
	}

	protected override DesignerActionList CreateActionList() {
		return new ChartDesignerActionList(this);
	}

	internal C1.Win.C1Chart3D.Designer.DesignerUI UIDesigner {
		get { return designerUI; }
	}

	/// <summary>
	/// Asks the overlay first; returning true sends the mouse at that point to the control instead
	/// of the designer's default handling.
	/// </summary>
	protected override bool GetHitTest(Point point) {
		if (enableUI && designerUI != null && designerUI.GetHitTest(point))
			return true;
		return base.GetHitTest(point);
	}

	protected override void OnMouseEnter() {
		base.OnMouseEnter();
		if (enableUI && designerUI != null)
			designerUI.Mouse_Enter(this, EventArgs.Empty);
	}

	protected override void OnMouseHover() {
		base.OnMouseHover();
	}

	protected override void OnMouseLeave() {
		base.OnMouseLeave();
		if (enableUI && designerUI != null)
			designerUI.Mouse_Leave(this, EventArgs.Empty);
	}

	protected override void OnSetCursor() {
		if (enableUI && designerUI != null) {
			// While the overlay is active, the control's own cursor is used instead of the
			// designer's default cursor.
			Cursor.Current = Control.Cursor;
			return;
		}
		base.OnSetCursor();
	}

	internal bool EnableUI {
		get { return enableUI; }
		set {
			// Acts only on a real change. For example, setting true while it is already true
			// raises no change notice.
			if (enableUI != value) {
				enableUI = value;
				OnChartChanged(this, EventArgs.Empty);
			}
		}
	}

	protected override void PreFilterProperties(IDictionary properties) {
		base.PreFilterProperties(properties);
		// Adds a design-only EnableUI property, backed by this designer, to the property grid
		// under the Design category, with a default of true.
		properties["EnableUI"] = TypeDescriptor.CreateProperty(typeof(Chart3DDesigner), "EnableUI", typeof(bool),
			new System.Attribute[] {
				CategoryAttribute.Design,
				DesignOnlyAttribute.Yes,
				new DefaultValueAttribute(true),
				new DescriptionAttribute(Localizer.GetString("Enables Smart Designer"))
			});
	}

	/// <summary>
	/// Exposes the protected TryRaiseComponentChanged to other types in the assembly.
	/// </summary>
	internal void RaiseChanged() {
		TryRaiseComponentChanged();
	}

	/// <summary>
	/// Exposes the protected GetService to other types in the assembly.
	/// </summary>
	internal object GetDesignService(Type serviceType) {
		return GetService(serviceType);
	}
}

namespace C1.Win.C1Chart3D {
	/// <summary>
	/// Represents the <see cref="ChartDesignerActionList"/>.
	/// </summary>
    [System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
    public class ChartDesignerActionList : System.ComponentModel.Design.DesignerActionList {
		private Chart3DDesigner owner;
		/// <summary>
		/// May be null if the host offers no such service; the refresh calls are then skipped.
		/// </summary>
		private System.ComponentModel.Design.DesignerActionUIService designerActionUISvc = null;

		internal ChartDesignerActionList(Chart3DDesigner owner)
			: base(owner.Component) {
			this.owner = owner;
			// Cache a reference to DesignerActionUIService so that the
			// DesignerActionList can be refreshed.
			this.designerActionUISvc = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
		}

		/// <summary>
		/// Returns the collection of <see cref="DesignerActionItem"/> objects contained in the list.
		/// </summary>
		/// <returns>A <see cref="DesignerActionItemCollection"/> containing the <see cref="DesignerActionItem"/> objects in the list.</returns>
		public override DesignerActionItemCollection GetSortedActionItems() {
            // The method items name methods of this class by string, so renaming DesignerWizard,
            // DesignerProperties or About breaks them. EnableUI and ChartType bind to this class's
            // properties of the same names.
            DesignerActionItemCollection items = new DesignerActionItemCollection ();
            {
                items.Add(new DesignerActionPropertyItem("ChartType", Localizer.GetString("ChartType"), "ChartType"));
                items.Add(new DesignerActionMethodItem(this, "DesignerWizard", Localizer.GetString("Wizard..."), "Designer"));
                items.Add(new DesignerActionMethodItem(this, "DesignerProperties", Localizer.GetString("Properties..."), "Designer"));
                items.Add(new DesignerActionPropertyItem("EnableUI", Localizer.GetString("Enable Smart Designer"), "Designer"));

				string name = ((AssemblyProductAttribute)System.Attribute.
					GetCustomAttribute(Assembly.GetAssembly(
					typeof(C1.Util.Licensing.ProviderInfo)),
					typeof(AssemblyProductAttribute))).
					Product;

				name = name.Replace("VelteNor", "").Trim();

				items.Add(new DesignerActionMethodItem(this, "About", String.Format(Localizer.GetString("About {0}..."), name), "About"));
            }
			return items;
		}

		#region DesignerActionPropertyItem proxies
		/// <summary>
		/// External access to the chart wizard of the designer.
		/// </summary>
		public void DesignerWizard()
		{
			// Refreshing afterwards makes the smart-tag panel show values the wizard may have
			// changed, such as ChartType.
			owner.OnWizardClick(this, EventArgs.Empty);
			if (designerActionUISvc != null)
				designerActionUISvc.Refresh(Component);

		}
		/// <summary>
		/// External access to the chart properties dialog of the designer.
		/// </summary>
		public void DesignerProperties()
		{
			owner.OnPropertiesClick(this, EventArgs.Empty);
			if (designerActionUISvc != null)
				designerActionUISvc.Refresh(Component);
		}

		/// <summary>
		/// Shows a dialog with the information about the product.
		/// </summary>
		public void About()
		{
			C1.Util.Licensing.ProviderInfo.ShowAboutBox((System.Windows.Forms.Control)Component);
		}

        /// <summary>
        /// External access to the ChartType property.
        /// </summary>
        public C1.Win.C1Chart3D.Chart3DTypeEnum ChartType
        {
            get
            {
                // Reads and writes only the first chart group's type, so ChartGroups must hold at
                // least one group.
                return ((C1.Win.C1Chart3D.C1Chart3D)owner.Control).ChartGroups[0].ChartType;
            }
            set
            {
                C1.Win.C1Chart3D.C1Chart3D chart = (C1.Win.C1Chart3D.C1Chart3D)owner.Control;
                // On the web variant the type is set without asking the host; otherwise it is set
                // only when CanRaiseComponentChanging returns true.
                if (chart.m_isWeb || owner.CanRaiseComponentChanging())
                    chart.ChartGroups[0].ChartType = value;
            }
        }

        /// <summary>
        /// External access to the EnableUI property.
        /// </summary>
        public bool EnableUI
        {
            get
            {
                return owner.EnableUI;
            }
            set
            {
                C1.Win.C1Chart3D.C1Chart3D chart = (C1.Win.C1Chart3D.C1Chart3D)owner.Control;
                // Uses the same gate as ChartType; the designer's setter then raises the change
                // through OnChartChanged.
                if (chart.m_isWeb || owner.CanRaiseComponentChanging())
                    owner.EnableUI = value;
            }
        }
		#endregion
	}
}
