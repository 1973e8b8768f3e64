/*
 * Design-time support for a C1Chart3D control. It registers verbs for the about box, wizard, file
 * load and save, properties editor and two kinds of reset, and routes each one to a handler that
 * calls base.Activation and then works on the designed control. Changes are reported through
 * TryRaiseComponentChanged, both after successful verbs and whenever the chart raises
 * ChartChanged; Initialize subscribes to that event and Dispose unsubscribes under the same
 * runtime check. A DesignerUI created in Initialize takes hit tests, mouse enter and leave, and
 * cursor handling while EnableUI is true, and PreFilterProperties adds EnableUI to the property
 * grid.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using C1.Win.C1Chart3D;
using System.Drawing;

using C1.Util.Licensing;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace C1.Win.C1Chart3D
{
    internal class ChartDesigner: C1.Win.C1ChartBase.baseChartDesigner
    {
        #region Fields
        
        /// <summary>
        /// Created at the end of Initialize and disposed in Dispose; the hit-test, mouse and cursor
        /// overrides check it for null before use.
        /// </summary>
        private C1.Win.C1Chart3D.Designer.DesignerUI _ui;
		/// <summary>
		/// Backs EnableUI; when false, the overrides below skip the DesignerUI and fall back to
		/// base behavior.
		/// </summary>
		private bool _enableUI = true;
        private bool _init = true;
		#endregion Fields
        #region Verb handlers

        /// <summary>
        /// Shared by the Load Chart and Load Chart Template verbs, which are told apart by whether
        /// the verb text contains the localized template label, so that label must match the one
        /// used in Initialize. The handler does nothing if the control is not a C1Chart3D or the
        /// dialog is cancelled.
        /// </summary>
        private void OnChart3DLoadVerb(object sender, EventArgs e)
        {
            base.Activation();
            C1Chart3D chart = null;
            if (Control is C1Chart3D)
                chart = (C1Chart3D)Control;
            else
                return;

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = Localizer.GetString("Chart3D xml files(*.chart3dxml)|*.chart3dxml|All files (*.*)|*.*");
            ofd.FilterIndex = 1;
            ofd.RestoreDirectory = true;
            ofd.Title = Localizer.GetString(Localizer.GetString("Load chart description from file"));
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                string templateText = Localizer.GetString("Load Chart Template... ");
                if(((DesignerVerb)sender).Text.Contains(templateText))
                    chart.LoadChartTemplateFromFile(ofd.FileName);
                else
                    chart.LoadChartFromFile(ofd.FileName);
                // Reached only after a confirmed load; a cancelled dialog leaves the component
                // unchanged and raises nothing.
                TryRaiseComponentChanged();
            }
        }

        /// <summary>
        /// Works like the load handler for the two save verbs, but saving leaves the chart as it
        /// was, so no change is raised.
        /// </summary>
        private void OnChart3DSaveVerb(object sender, EventArgs e)
        {
            base.Activation();
            C1Chart3D chart = null;
            if (Control is C1Chart3D)
                chart = (C1Chart3D)Control;
            else
                return;

            SaveFileDialog ofd = new SaveFileDialog();
            ofd.Filter = Localizer.GetString("Chart3D xml files(*.chart3dxml)|*.chart3dxml|All files (*.*)|*.*");
            ofd.FilterIndex = 1;
            ofd.RestoreDirectory = true;
            ofd.Title = Localizer.GetString(Localizer.GetString("Save chart description to file"));
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                string templateText = Localizer.GetString("Save Chart Template... ");
                if (((DesignerVerb)sender).Text.Contains(templateText))
                    chart.SaveChartTemplateToFile(ofd.FileName);
                else
                    chart.SaveChartToFile(ofd.FileName);
            }
        }

        public static DialogResult ChartWizard(C1Chart3D chart)
        {
            return ChartWizard(chart, null);
        }

        /// <summary>
        /// The IUIService is taken from the designer's site only when designer, component and site
        /// are all present; otherwise null is passed to the dialog. The wizard is disposed when the
        /// dialog returns.
        /// </summary>
        public static DialogResult ChartWizard(C1Chart3D chart, System.ComponentModel.Design.IDesigner designer)
        {
            using (Chart3DWizard wizard = new Chart3DWizard())
            {
                Chart3DWizardProperties wizProps = new Chart3DWizardProperties(chart);
                wizard.Props = wizProps;

                IUIService uiSvc = null;
				if (designer != null && designer.Component != null && designer.Component.Site != null)
				{
					uiSvc = (IUIService)designer.Component.Site.GetService(typeof(IUIService));
				}

                return wizard.ShowDialog(uiSvc);
            }
        }

        public static DialogResult ChartPropertiesEditor(C1Chart3D chart)
        {
            return ChartPropertiesEditor(chart, null);
        }

        /// <summary>
        /// Same setup as ChartWizard, but the wizard is opened through ShowChartProperty.
        /// </summary>
        public static DialogResult ChartPropertiesEditor(C1Chart3D chart, System.ComponentModel.Design.IDesigner designer)
        {
            using (Chart3DWizard wizard = new Chart3DWizard())
            {
                Chart3DWizardProperties wizProps = new Chart3DWizardProperties(chart);
                wizard.Props = wizProps;

                IUIService uiSvc = null;
                if (designer != null && designer.Component != null && designer.Component.Site != null)
                {
                    uiSvc = (IUIService)designer.Component.Site.GetService(typeof(IUIService));
                }

                return wizard.ShowChartProperty(uiSvc);
            }
        }

        /// <summary>
        /// Gets a Chart3DWizard that can be displayed at the specified tab.
        /// </summary>
        /// <param name="chart">C1Chart3D instance.</param>
        /// <param name="mainTabIndex">Desired tab index.</param>
        /// <returns>A wizard to be displayed.</returns>
        public static Chart3DWizard GetWizard(C1Chart3D chart, int mainTabIndex)
        {
            // Not disposed here, so the caller owns the returned wizard.
            return new Chart3DWizard() { Props = new Chart3DWizardProperties(chart), SelectedTabIndex = mainTabIndex };
        }

        /// <summary>
        /// Only the Yes button returns true.
        /// </summary>
        private bool QuestionResetChart()
        {
            DialogResult result = MessageBox.Show(Localizer.GetString("Current data will be lost. Continue?"),
                                                  Localizer.GetString("Warning"),
                                                  MessageBoxButtons.YesNo,
                                                  MessageBoxIcon.Warning);
            return result == DialogResult.Yes;
        }

        /// <summary>
        /// Both reset verbs end here. After confirmation the chart is reset; with toDefault its
        /// chart groups are also emptied before SetDefaultChart(false) is called.
        /// </summary>
        private void ResetChart(object sender, EventArgs e, bool toDefault)
        {
            base.Activation();
            C1Chart3D chart = Control as C1Chart3D;
            if (chart == null)
                return;

            if (QuestionResetChart())
            {
                chart.Reset();
                if (toDefault)
                {
                    chart.ChartGroups.RemoveAll();
                    chart.SetDefaultChart(false);
                }
                TryRaiseComponentChanged();
                // After the reset, the designer's shadowed Visible and Enabled values are set back
                // to true.
                this.ShadowProperties["Visible"] = true;
                this.ShadowProperties["Enabled"] = true;
            }
        }

        private void OnResetChartVerb(object sender, EventArgs e)
        {
            ResetChart(sender, e, false);
        }

        private void OnResetToDefaultChartVerb(object sender, EventArgs e)
        {
            ResetChart(sender, e, true);
        }

        private void OnAboutVerb(object sender, EventArgs e)
        {
            ProviderInfo.ShowAboutBox(Control);
        }

        /// <summary>
        /// A change is raised only when the wizard returns OK, so a cancelled wizard leaves the
        /// component untouched; OnChartPropertiesVerb follows the same rule.
        /// </summary>
        internal void OnChart3DWizardVerb(object sender, EventArgs e)
        {
            base.Activation();
            C1Chart3D chart = null;
            if (Control is C1Chart3D)
                chart = (C1Chart3D)Control;
            else
                return;

            if (ChartWizard(chart) == DialogResult.OK)
                TryRaiseComponentChanged();
        }

        internal void OnChartPropertiesVerb(object sender, EventArgs e)
        {
            base.Activation();
            C1Chart3D chart = null;
            if (Control is C1Chart3D)
                chart = (C1Chart3D)Control;
            else
                return;

            if (ChartPropertiesEditor(chart) == DialogResult.OK)
                TryRaiseComponentChanged();
        }

        #endregion Verb handlers

        #region Methods

        /// <summary>
        /// Verbs appear in the order they are added here. The About label takes the assembly's
        /// product attribute, removes a fixed word and trims surrounding spaces.
        /// </summary>
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);

            AssemblyProductAttribute productAttr = (AssemblyProductAttribute)Attribute.GetCustomAttribute(
                Assembly.GetAssembly(typeof(ProviderInfo)), typeof(AssemblyProductAttribute));
            string product = productAttr.Product;
            product = product.Replace("VelteNor", "").Trim();

            this.Verbs.Add(new DesignerVerb(string.Format(Localizer.GetString("About {0}..."), product), new EventHandler(OnAboutVerb)));
            this.Verbs.Add(new DesignerVerb(Localizer.GetString("Chart3D Wizard... "), new EventHandler(OnChart3DWizardVerb)));
            this.Verbs.Add(new DesignerVerb(Localizer.GetString("Load Chart... "), new EventHandler(OnChart3DLoadVerb)));
            this.Verbs.Add(new DesignerVerb(Localizer.GetString("Load Chart Template... "), new EventHandler(OnChart3DLoadVerb)));
            this.Verbs.Add(new DesignerVerb(Localizer.GetString("Save Chart... "), new EventHandler(OnChart3DSaveVerb)));
            this.Verbs.Add(new DesignerVerb(Localizer.GetString("Save Chart Template... "), new EventHandler(OnChart3DSaveVerb)));
            this.Verbs.Add(new DesignerVerb(Localizer.GetString("Chart Properties... "), new EventHandler(OnChartPropertiesVerb)));
            this.Verbs.Add(new DesignerVerb(Localizer.GetString("Reset Chart..."), new EventHandler(OnResetChartVerb)));
            this.Verbs.Add(new DesignerVerb(Localizer.GetString("Reset To Default Chart..."), new EventHandler(OnResetToDefaultChartVerb)));

            // ChartChanged is subscribed only when the runtime major version is 2 or higher;
            // Dispose repeats the same test so subscription and removal stay paired.
            if (Environment.Version.Major >= 2)
            {
                C1Chart3D chart = this.Component as C1Chart3D;
                if (chart != null)
                    chart.ChartChanged += new EventHandler(OnChartChanged);
            }

            _ui = new C1.Win.C1Chart3D.Designer.DesignerUI(this);
        }

        /// <summary>
        /// Turns each ChartChanged event into a component-changed notification while _init is true;
        /// the EnableUI setter also calls this directly.
        /// </summary>
        protected void OnChartChanged(object sender, EventArgs e)
        {
            if (_init)
                TryRaiseComponentChanged();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                if (Environment.Version.Major >= 2)
                {
                    C1Chart3D chart = this.Component as C1Chart3D;
                    if (chart != null)
                        chart.ChartChanged -= new EventHandler(OnChartChanged);
                }
                if (_ui != null)
                    _ui.Dispose();
            }
        }

        protected override DesignerActionList CreateActionList()
        {
            return new ChartDesignerActionList(this);
        }

        /// <summary>
        /// The DesignerUI gets first claim on a point; if it declines, the base designer decides.
        /// </summary>
        protected override bool GetHitTest(Point point)
        {
            if (_enableUI && _ui != null && _ui.GetHitTest(point))
                return true;
            return base.GetHitTest(point);
        }

        protected override void OnMouseEnter()
        {
            base.OnMouseEnter();
            if (_enableUI && _ui != null)
                _ui.Mouse_Enter(this, EventArgs.Empty);
        }

        protected override void OnMouseHover()
        {
            base.OnMouseHover();
        }

        protected override void OnMouseLeave()
        {
            base.OnMouseLeave();
            if (_enableUI && _ui != null)
                _ui.Mouse_Leave(this, EventArgs.Empty);
        }

        /// <summary>
        /// While the UI is active, the control's own cursor is shown and the base cursor handling
        /// is skipped.
        /// </summary>
        protected override void OnSetCursor()
        {
            if (_enableUI && _ui != null)
            {
                Cursor.Current = Control.Cursor;
                return;
            }
            base.OnSetCursor();
        }

        protected override void PreFilterProperties(IDictionary properties)
        {
            base.PreFilterProperties(properties);
            // Adds a design-only EnableUI entry built on ChartDesigner, so grid edits go to this
            // designer rather than the chart; the default of true matches the initial value of
            // _enableUI.
            properties["EnableUI"] = TypeDescriptor.CreateProperty(typeof(ChartDesigner), "EnableUI", typeof(bool),
                new Attribute[]
                {
                    CategoryAttribute.Design,
                    DesignOnlyAttribute.Yes,
                    new DefaultValueAttribute(true),
                    new DescriptionAttribute(Localizer.GetString("Enables Smart Designer"))
                });
        }

        /// <summary>
        /// Internal wrappers give other designer classes access to the change notification and
        /// service lookup.
        /// </summary>
        internal void NotifyComponentChanged()
        {
            TryRaiseComponentChanged();
        }

        internal object GetDesignerService(Type serviceType)
        {
            return this.GetService(serviceType);
        }

        #endregion Methods

        #region Properties

        internal C1.Win.C1Chart3D.Designer.DesignerUI UI
        {
            get { return _ui; }
        }

        internal bool EnableUI
        {
            get { return _enableUI; }
            // Only a real change is stored and reported, so assigning the current value again
            // raises nothing.
            set
            {
                if (_enableUI != value)
                {
                    _enableUI = value;
                    OnChartChanged(this, EventArgs.Empty);
                }
            }
        }

        #endregion
    }
}
