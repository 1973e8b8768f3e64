/*
 * Design-time support for the C1Chart control. ChartDesigner registers designer verbs for the
 * wizard, property pages, load/save, reset, sample data, data binding, visual effects and About,
 * and ChartDesignerActionList exposes some of them as smart-tag items that call the designer's
 * internal handlers. Handlers call CanChangeComponent, change the chart, then call
 * TryRaiseComponentChanged; eventsEnabled mutes the chart's own ChartChanged reports during bulk
 * changes. Mouse, cursor and hit-test overrides offer input to a DesignerUI first when EnableUI is
 * on. Static RunWizard2/RunPropPages2 overloads choose between the older ChartWizard and
 * ChartWizard2Form.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Data;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Reflection;
using System.Collections;
using Microsoft.Win32;
using System.Security.Permissions;
using C1.Win.C1ChartBase;
using C1.Win.C1Chart.Designer;

namespace C1.Win.C1Chart
{
	#region Action list
	/// <summary>
	/// Just to remove this class from EditorBrowsable component help
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable( false )]
	public class ChartDesignerActionList : DesignerActionList
	{
		/// <summary>
		/// Every action item forwards to this designer's internal handlers and its EnableUI
		/// property.
		/// </summary>
		private ChartDesigner designer;
		private DesignerActionUIService actionUISvc;

		internal ChartDesignerActionList(ChartDesigner designer)
			: base(designer.Component)
		{
			this.designer = designer;
			// Null when the host offers no DesignerActionUIService; each action method checks it
			// before refreshing the smart-tag panel.
			this.actionUISvc = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
		}

		public override DesignerActionItemCollection GetSortedActionItems()
		{
			DesignerActionItemCollection coll = new DesignerActionItemCollection();
			// Property items bind by name to the ChartType and EnableUI properties below, and
			// method items bind by name to the public methods of this class. These strings must
			// match those member names.
			coll.Add(new DesignerActionPropertyItem("ChartType", Localizer.GetString("ChartType"), "ChartType"));
			coll.Add(new DesignerActionMethodItem(this, "SampleData", Localizer.GetString("Add ChartType Sample Data"), "Designer"));
			coll.Add(new DesignerActionMethodItem(this, "DesignerWizard", Localizer.GetString("Wizard..."), "Designer"));
			coll.Add(new DesignerActionMethodItem(this, "DesignerProperties", Localizer.GetString("Properties..."), "Designer"));
			coll.Add(new DesignerActionPropertyItem("EnableUI", Localizer.GetString("Enable Smart Designer"), "Designer"));
			coll.Add(new DesignerActionMethodItem(this, "SmartPainter", Localizer.GetString("Visual Effects") + "...", "Designer"));
			// Reads the product name from the AssemblyProductAttribute of the assembly holding
			// ProviderInfo and strips a fixed word from it for the About caption.
			// ChartDesigner.Initialize uses the same lookup.
			string ProdName = ((AssemblyProductAttribute)Attribute.GetCustomAttribute(Assembly.GetAssembly(typeof(C1.Util.Licensing.ProviderInfo)), typeof(AssemblyProductAttribute))).Product;
			ProdName = ProdName.Replace("VelteNor", "").Trim();
			coll.Add(new DesignerActionMethodItem(this, "About", string.Format(Localizer.GetString("About {0}..."), ProdName), "About"));

			return coll;
		}

		/// <summary>
		/// Creates a set of sample data
		/// </summary>
		public void SampleData()
		{
			// The panel is refreshed after the handler runs so the smart tag shows the chart's new
			// state.
			designer.OnSampleDataClick(this, EventArgs.Empty);
			if (actionUISvc != null)
				actionUISvc.Refresh(this.Component);
		}
		public void DesignerWizard()
		{
			designer.OnWizardClick(this, EventArgs.Empty);
			if (actionUISvc != null)
				actionUISvc.Refresh(this.Component);
		}
		public void DesignerProperties()
		{
			designer.OnPropertiesClick(this, EventArgs.Empty);
			if (actionUISvc != null)
				actionUISvc.Refresh(this.Component);
		}
		public void About()
		{
			// Shows the About box for the component, with no change to the chart and so no
			// refresh.
			C1.Util.Licensing.ProviderInfo.ShowAboutBox(this.Component);
		}
		public void SmartPainter()
		{
			designer.OnVisualEffectsClick(this, EventArgs.Empty);
			if (actionUISvc != null)
				actionUISvc.Refresh(this.Component);
		}

		/// <summary>
		/// Works on the first chart group only. The setter does nothing unless the chart has a web
		/// counterpart (m_webChart) or CanChangeComponent returns true.
		/// </summary>
		public Chart2DTypeEnum ChartType
		{
			get
			{
				return ((C1Chart)designer.Control).ChartGroups[0].ChartType;
			}
			set
			{
				C1Chart chart = (C1Chart)designer.Control;
				if (chart.m_webChart != null || designer.CanChangeComponent())
				{
					chart.ChartGroups[0].ChartType = value;
				}
			}
		}
		/// <summary>
		/// Uses the same guard as ChartType; the value itself is stored on the designer, not the
		/// chart.
		/// </summary>
		public bool EnableUI
		{
			get { return designer.EnableUI; }
			set
			{
				C1Chart chart = (C1Chart)designer.Control;
				if (chart.m_webChart != null || designer.CanChangeComponent())
				{
					designer.EnableUI = value;
				}
			}
		}
	}
	#endregion

	/// <summary>
	/// Each designer instance is attached to one C1Chart. Initialize registers the verbs, links the
	/// chart back to the designer and hooks ChartChanged; Dispose unhooks it and disposes the
	/// DesignerUI.
	/// </summary>
	public class ChartDesigner : baseChartDesigner, IServiceProvider, IChartDesigner
	{
		#region designer routine

		/// <summary>
		/// Collects the data sources the designer can see and runs the wizard with design set to
		/// true. A component change is reported only when the dialog returns OK.
		/// </summary>
		internal void OnWizardClick(object sender, EventArgs e)
		{
			CanChangeComponent();
			C1Chart chart = null;
			if (this.Control is C1Chart)
			{
				chart = (C1Chart)this.Control;
			}
			else
			{
				return;
			}
			// The DesignerContext wraps this designer, so the data-source lookup goes through its
			// IChartDesigner members such as GetServiceInternal.
			object[] datasources = ChartHelpers.GetDataSourceValues(chart, new DesignerContext((IChartDesigner)this));
			DialogResult res = RunWizard2(chart, datasources, true);
			if (res == DialogResult.OK)
				TryRaiseComponentChanged();
		}

		/// <summary>
		/// Same flow as OnWizardClick, but it opens the property pages through RunPropPages2.
		/// </summary>
		internal void OnPropertiesClick(object sender, EventArgs e)
		{
			CanChangeComponent();
			C1Chart chart = null;
			if (this.Control is C1Chart)
			{
				chart = (C1Chart)this.Control;
			}
			else
			{
				return;
			}
			object[] datasources = ChartHelpers.GetDataSourceValues(chart, new DesignerContext((IChartDesigner)this));
			DialogResult res = RunPropPages2(chart, datasources, true);
			if (res == DialogResult.OK)
				TryRaiseComponentChanged();
		}

		/// <summary>
		/// While false, OnChartChanged drops the chart's change notifications. Bulk operations
		/// clear it so that their many internal changes end in the single TryRaiseComponentChanged
		/// they call themselves.
		/// </summary>
		private bool eventsEnabled = true;

		/// <summary>
		/// One handler serves three verbs and tells them apart by the sender verb's caption. The
		/// captions tested here must match those registered in Initialize.
		/// </summary>
		private void OnLoadChart(object sender, EventArgs e)
		{
			CanChangeComponent();

			C1Chart chart = null;
			if (this.Control is C1Chart)
			{
				chart = (C1Chart)this.Control;
			}
			else
			{
				return;
			}
			System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
			dlg.Filter = Localizer.GetString("Chart xml files(*.chart2dxml)|*.chart2dxml|All files (*.*)|*.*");
			dlg.FilterIndex = 1;
			dlg.RestoreDirectory = true;
			dlg.Title = Localizer.GetString("Load chart description from file");
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				eventsEnabled = false;
				string LoadChartCap = Localizer.GetString("Load Chart and Images... ");
				// The longer captions are tested first. The plain "Load Chart... " verb matches
				// neither and falls through to LoadChartFromFile.
				if (((DesignerVerb)sender).Text.Contains(LoadChartCap))
				{
					chart.LoadChartAndImagesFromFile(dlg.FileName);
				}
				else
				{
					LoadChartCap = Localizer.GetString("Load Chart Template... ");
					if (((DesignerVerb)sender).Text.Contains(LoadChartCap))
						chart.LoadChartTemplateFromFile(dlg.FileName);
					else
						chart.LoadChartFromFile(dlg.FileName);
				}
				// One change is reported for the whole load, then the chart's own notifications
				// resume.
				TryRaiseComponentChanged();
				eventsEnabled = true;
			}
		}

		/// <summary>
		/// Uses the same caption dispatch as OnLoadChart. No component change is raised here,
		/// because the calls only save the chart to the chosen file.
		/// </summary>
		private void OnSaveChart(object sender, EventArgs e)
		{
			CanChangeComponent();
			C1Chart chart = null;
			if (this.Control is C1Chart)
			{
				chart = (C1Chart)this.Control;
			}
			else
			{
				return;
			}
			System.Windows.Forms.SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog();
			dlg.Filter = Localizer.GetString("Chart xml files(*.chart2dxml)|*.chart2dxml|All files (*.*)|*.*");
			dlg.FilterIndex = 1;
			dlg.RestoreDirectory = true;
			dlg.Title = Localizer.GetString("Save chart description to file");
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				string SaveChartCap = Localizer.GetString("Save Chart and Images... ");
				if (((DesignerVerb)sender).Text.Contains(SaveChartCap))
				{
					chart.SaveChartAndImagesToFile(dlg.FileName);
				}
				else
				{
					SaveChartCap = Localizer.GetString("Save Chart Template... ");
					if (((DesignerVerb)sender).Text.Contains(SaveChartCap))
						chart.SaveChartTemplateToFile(dlg.FileName);
					else
						chart.SaveChartToFile(dlg.FileName);
				}
			}
		}

		/// <summary>
		///  Asks whether current data in designer will be lost
		/// </summary>
		internal bool ConfirmDataLoss()
		{
			// True only when the user answers Yes; every reset and sample-data path returns early
			// otherwise.
			return
				MessageBox.Show(Localizer.GetString("Current data will be lost. Continue?"),
				 Localizer.GetString("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes;
		}

		/// <summary>
		/// resetToDefaults separates "Reset Chart..." (false) from "Reset To Default Chart..."
		/// (true), which also refreshes the first group's data after Reset. Nothing happens if the
		/// control is not a C1Chart or the user declines.
		/// </summary>
		private void OnResetChart_impl(object sender, EventArgs e, bool resetToDefaults)
		{
			CanChangeComponent();
			C1Chart chart = this.Control as C1Chart;
			if (chart == null)
				return;

			if (!ConfirmDataLoss())
				return;

			this.eventsEnabled = false;
			chart.Reset();
			if (resetToDefaults)
				chart.ChartGroups.Group0.RefreshData();
			this.TryRaiseComponentChanged();
			this.eventsEnabled = true;
			
			// Visible and Enabled are set back to true on the designer's shadow values after the
			// reset, not on the control.
			ShadowProperties["Visible"] = true;
			ShadowProperties["Enabled"] = true;
		}

		private void OnResetChart(object sender, EventArgs e)
		{
			OnResetChart_impl(sender, e, false);
		}
		private void OnDefChart(object sender, EventArgs e)
		{
			OnResetChart_impl(sender, e, true);
		}


		/// <summary>
		/// Asks for confirmation before calling CanChangeComponent, the reverse of the order used
		/// by the reset path.
		/// </summary>
		internal void OnSampleDataClick(object sender, EventArgs e)
		{
			if (!ConfirmDataLoss())
				return;

			CanChangeComponent();
			C1Chart chart = this.Control as C1Chart;
			if (chart == null)
				return;

			this.eventsEnabled = false;
			// The first call clears the data and the second fills in the sample data; events are
			// off around them so only one change is reported.
			chart.DecrementUpdateAndInvalidate();
			chart.ChartGroups.Group0.ChartData.LoadSampleData();
			this.TryRaiseComponentChanged();
			this.eventsEnabled = true;
		}

		private void OnAbout(object sender, EventArgs e)
		{
			// About does not change the chart, so it skips CanChangeComponent and raises no
			// change.
			C1.Util.Licensing.ProviderInfo.ShowAboutBox(this.Control);
		}

		internal void OnDataBindingClick(object sender, EventArgs e)
		{
			CanChangeComponent();

			C1Chart chart = null;
			if (this.Control is C1Chart)
			{
				chart = (C1Chart)this.Control;
			}
			else
			{
				return;
			}
			object[] datasources = ChartHelpers.GetDataSourceValues(chart, new DesignerContext((IChartDesigner)this));
			// The chart shows its own binding form with the collected data sources. A change is
			// reported only on OK.
			DialogResult res = chart.ShowDataBindingForm(datasources);
			if (res == DialogResult.OK)
				TryRaiseComponentChanged();
		}
		
		/// <summary>
		/// Provides a procedural interface to run the C1Chart Wizard.
		/// </summary>
		/// <remarks>
		/// This method may be called from a command-line build script or custom Visual Studio add-in
		/// to present the C1Chart Wizard to the developer without forcing them to add a C1Chart to
		/// a project first.
		/// </remarks>
		/// <param name="chart">
		/// A reference to the C1Chart object that should be configured by the C1Chart Wizard.
		/// </param>
		/// <example>
		/// <para>The following console application displays the C1Chart Wizard.</para>
		/// <code lang="cs">
		/// using System;
		/// using System.Collections.Generic;
		/// using System.Text;
		/// using C1.Win.C1Chart.Designer;
		/// using C1.Win.C1Chart;
		///
		/// namespace C1ChartWizardTest
		/// {
		///   class Program
		///   {
		///     static void Main(string[] args)
		///     {
		///       C1Chart chart = new C1Chart();
		///       ChartDesigner.RunWizard(chart);
		///     }
		///   }
		///}
		/// </code>
		/// <code lang="cs">
		/// using Microsoft.VisualStudio.TextTemplating;
		/// using C1.Win.C1Chart;
		/// using C1.Win.C1Chart.Designer;
		///
		/// namespace TestVsTemplateAutomation
		/// {
		///   public class MyVSClass
		///   {
		///     public MyVSClass()
		///     {
		///     }
		///
		///     public void Method()
		///     {
		///       C1Chart chart = new C1Chart();
		///       ChartDesigner.RunWizard(chart);
		///     }
		///   }
		/// }
		/// </code>
		/// </example>
		public static DialogResult RunWizard(C1Chart chart)
		{
			// A new ChartWizard is created on each call. RunWizard2 also falls back to this older
			// wizard in design mode when the registry selects dialog version 1.
			ChartWizard myWizard = new ChartWizard();
			return myWizard.RunWizard(chart);

		}
		

		/// <summary>
		/// Property-page counterpart of RunWizard, using ChartWizard.RunDialog; RunPropPages2 falls
		/// back to it under the same registry condition.
		/// </summary>
		public static DialogResult RunPropPages(C1Chart chart)
		{
			ChartWizard myWizard = new ChartWizard();
			return myWizard.RunDialog(chart);
		}
		#endregion

		/// <summary>
		/// Initializes a new designer instance. The designer instance is the core of
		/// the extensibility system and contains the logic by which verbs, action lists,
		/// and properties are exposed to a host.
		/// </summary>
		/// <remarks>
		/// Do not call directly. This is being called by framework itself.
		/// </remarks>
		/// <param name="component">
		/// The root component of a document being designed.
		/// </param>
		/// <returns>
		/// none
		/// </returns>
		public override void Initialize(IComponent component)
		{
			base.Initialize(component);
			string ProdName =((AssemblyProductAttribute)Attribute.GetCustomAttribute(Assembly.GetAssembly(typeof(C1.Util.Licensing.ProviderInfo)), typeof(AssemblyProductAttribute))).Product;
			ProdName = ProdName.Replace("VelteNor", "").Trim();
			// These caption strings are compared again in OnLoadChart and OnSaveChart. Changing a
			// load or save caption here but not there sends that verb to the plain load or save.
			Verbs.Add(new DesignerVerb(String.Format(Localizer.GetString("About {0}..."), ProdName), new EventHandler(OnAbout)));
			base.Verbs.Add(new DesignerVerb(Localizer.GetString("Chart Wizard... "),
				new EventHandler(OnWizardClick)));
			
			base.Verbs.Add(new DesignerVerb(Localizer.GetString("Load Chart... "),
				new EventHandler(OnLoadChart)));
			base.Verbs.Add(new DesignerVerb(Localizer.GetString("Load Chart and Images... "),
				new EventHandler(OnLoadChart)));
			base.Verbs.Add(new DesignerVerb(Localizer.GetString("Load Chart Template... "),
				new EventHandler(OnLoadChart)));
			base.Verbs.Add(new DesignerVerb(Localizer.GetString("Save Chart... "),
				new EventHandler(OnSaveChart)));
			base.Verbs.Add(new DesignerVerb(Localizer.GetString("Save Chart and Images... "),
				new EventHandler(OnSaveChart)));
			base.Verbs.Add(new DesignerVerb(Localizer.GetString("Save Chart Template... "),
				new EventHandler(OnSaveChart)));
			base.Verbs.Add(new DesignerVerb(Localizer.GetString("Chart Properties... "),
				new EventHandler(OnPropertiesClick)));
			base.Verbs.Add(new DesignerVerb(Localizer.GetString("Reset Chart..."),
				new EventHandler(OnResetChart)));
			base.Verbs.Add(new DesignerVerb(Localizer.GetString("Reset To Default Chart..."),
				new EventHandler(OnDefChart)));
			base.Verbs.Add(new DesignerVerb(Localizer.GetString("Edit Data Binding..."),
				new EventHandler(OnDataBindingClick)));
			base.Verbs.Add(new DesignerVerb(Localizer.GetString("Visual Effects")+"... ",
				new EventHandler(OnVisualEffectsClick)));

			base.Verbs.Add(new DesignerVerb(Localizer.GetString("Add ChartType Sample Data") + "... ",
				new EventHandler(OnSampleDataClick)));
						
			C1Chart chart = component as C1Chart;
			if (chart != null)
			{
				// Gives the chart a back-reference to this designer.
				chart.designer = this;
				// ChartChanged is hooked only when the runtime major version is 2 or higher.
				// Dispose uses the same test when unhooking, so subscribe and unsubscribe stay
				// paired.
				if (Environment.Version.Major >= 2)
					chart.ChartChanged += new EventHandler(OnChartChanged);
			}
			// Created after the chart is wired up. The input overrides and UpdateDesignerUI all
			// check designerUI for null before using it.
			this.designerUI = new DesignerUI(this);
		}

		internal DesignerUI DesignerUserInterface
		{
			get { return designerUI; }
		}

		/// <summary>
		/// Releases the resources used by the ChartDesigner
		/// </summary>
		/// <param name="disposing">
		/// Use to indicate whether or not to release managed resources
		/// </param>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (disposing)
			{
				if (Environment.Version.Major >= 2)
				{
					C1Chart comp = this.Component as C1Chart;
					if (comp != null)
					{
						// A new delegate over the same target and method compares equal to the one
						// added in Initialize, so this removes that subscription.
						comp.ChartChanged -= new EventHandler(OnChartChanged);
					}
				}
				if (designerUI != null)
				{
					designerUI.Dispose();
				}
			}
		}

		/// <summary>
		/// Changed event handler.
		/// </summary>
		/// <param name="sender">
		/// Event sender object.
		/// </param>
		/// <param name="e">
		/// Empty Event Args.
		/// </param>
		protected void OnChartChanged(object sender, EventArgs e)
		{
			// Reports chart changes to the host only while no bulk operation has turned
			// eventsEnabled off.
			if (eventsEnabled)
				TryRaiseComponentChanged();
		}

		#region IChartDesigner Members

		object IChartDesigner.DesignerUIObject { get { return this.designerUI; } }


		object IChartDesigner.GetSelectedDataSource(IComponent parent, string uniqueName)
		{
			// Delegates to the ASP.NET design-time helper DesignTimeData to find the data source
			// selected by unique name.
			return System.Web.UI.Design.DesignTimeData.GetSelectedDataSource(parent, uniqueName);
		}


		object IChartDesigner.GetServiceInternal(Type serviceType)
		{
			return GetService(serviceType);
		}

		DialogResult IChartDesigner.ShowDialog(object parent, Form dialog)
		{
			return ShowDesignerDialog(parent, dialog);
		}

		/// <summary>
		/// A negative highlight index leaves the selection as it is; otherwise the state and index
		/// are passed to DesignerUI.SetSelectedSeries.
		/// </summary>
		void IChartDesigner.UpdateDesignerUI(int state, int hightlight)
		{
			if (this.designerUI != null && hightlight >= 0)
				designerUI.SetSelectedSeries(state, hightlight);
		}
		#endregion

		#region IServiceProvider
		object IServiceProvider.GetService(Type serviceType)
		{
			return GetService(serviceType);
		}
		#endregion
        #region WinForms(DialogBased)

        /// <summary>
        /// pops wizard for c1chart.
        /// </summary>
        /// <param name="chart">
        /// Chart to work with
        /// </param>
        public static DialogResult RunPropPages2(C1Chart chart, PropertyPageFlags pageFlags)
        {
            // Runs outside design mode with no data sources and passes on the given page flags.
            return RunPropPages2(chart, null, false, pageFlags);
        }
        /// <summary>
        /// pops wizard for c1chart.
        /// </summary>
        /// <param name="chart">
        /// Chart to work with
        /// </param>
        public static DialogResult RunPropPages2(C1Chart chart, object[] datasources)
        {
            // Shows all pages, outside design mode unless the chart has a web counterpart.
            return RunPropPages2(chart, datasources, false, PropertyPageFlags.All);
        }
        /// <summary>
        /// pops wizard for c1chart.
        /// </summary>
        /// <param name="chart">
        /// Chart to work with
        /// </param>
        public static DialogResult RunPropPages2(C1Chart chart, object[] datasources, bool design)
        {
            return RunPropPages2(chart, datasources, design, PropertyPageFlags.All);
        }
        /// <summary>
        /// pops wizard for c1chart.
        /// </summary>
        /// <param name="chart">
        /// Chart to work with
        /// </param>
        public static DialogResult RunPropPages2(C1Chart chart, object[] datasources, bool design, PropertyPageFlags pageFlags)
        {
            // A chart with a web counterpart is always treated as design mode. For example, with
            // design false, m_webChart set and a registry value of 1, this returns
            // RunPropPages(chart) and pageFlags goes unused. Otherwise ChartWizard2Form opens with
            // its flag false, where RunWizard2 passes true.
            design = design || chart.m_webChart != null;
            if (design && GetDesignerDialogVersion() == 1)
            {
                return RunPropPages(chart);
            }
            C1.Win.C1Chart.Designer.ChartWizard2Form dlg = new C1.Win.C1Chart.Designer.ChartWizard2Form(chart, datasources, false);
            dlg.PageFlags = pageFlags;
            return dlg.ShowDialog();
        }

        /// <summary>
        /// This overload skips the design-mode and registry test. It passes parent to both the form
        /// and ShowDesignerDialog.
        /// </summary>
        public static DialogResult RunPropPages2(C1Chart chart, object[] datasources, object parent)
        {
            C1.Win.C1Chart.Designer.ChartWizard2Form dlg = new C1.Win.C1Chart.Designer.ChartWizard2Form(chart, datasources, false, parent);
            return ShowDesignerDialog(parent, dlg);
        }

        /// <summary>
        /// pops wizard for c1chart.
        /// </summary>
        /// <param name="chart">
        /// Chart to work with
        /// </param>
        public static DialogResult RunWizard2(C1Chart chart, object[] datasources)
        {
            return RunWizard2(chart, datasources, false);
        }

        /// <summary>
        /// pops wizard for c1chart.
        /// </summary>
        /// <param name="chart">
        /// Chart to work with
        /// </param>
        public static DialogResult RunWizard2(C1Chart chart, object[] datasources, bool design)
        {
            // Same selection as RunPropPages2: a web chart or design=true with registry value 1
            // opens the older wizard; otherwise ChartWizard2Form opens in wizard mode (flag true).
            design = design || chart.m_webChart != null;
            if (design && GetDesignerDialogVersion() == 1)
            {
                return RunWizard(chart);
            }
            C1.Win.C1Chart.Designer.ChartWizard2Form chartWiz = new C1.Win.C1Chart.Designer.ChartWizard2Form(chart, datasources, true);
            DialogResult dialogRez = chartWiz.ShowDialog();
            return dialogRez;
        }

        /// <summary>
        /// Parented wizard overload; like its property-page twin, it always uses ChartWizard2Form
        /// and ShowDesignerDialog.
        /// </summary>
        public static DialogResult RunWizard2(C1Chart chart, object[] datasources, object parent)
        {
            C1.Win.C1Chart.Designer.ChartWizard2Form dlg = new C1.Win.C1Chart.Designer.ChartWizard2Form(chart, datasources, true, parent);
            return ShowDesignerDialog(parent, dlg);
       }

        /// <summary>
        /// Reads DesignerDialogVersion from the current user's registry hive. A missing key, a
        /// missing value or a value that does not come back as an int all give 0, so only an
        /// explicit 1 selects the older dialogs.
        /// </summary>
        private static int GetDesignerDialogVersion()
        {
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(@"Software\VelteNor\C1Chart");
            if (regKey != null)
            {
                object val = regKey.GetValue(@"DesignerDialogVersion");
                if (val is int)
                    return (int)val;
            }
            return 0;
        }
        #endregion WinForms(DialogBased)

        protected override System.ComponentModel.Design.DesignerActionList CreateActionList()
        {
            return new ChartDesignerActionList(this);
        }


        #region service interaction

        /// <summary>
        /// Returning true lets the control itself take the mouse at that point on the design
        /// surface. DesignerUI is asked first when EnableUI is on, then the base designer decides.
        /// </summary>
        protected override bool GetHitTest(Point point)
        {
            if (this.EnableUI && designerUI != null && designerUI.GetHitTest(point))
            {
                return true;
            }
            return base.GetHitTest(point);
        }

        protected override void OnPaintAdornments(PaintEventArgs pe)
        {
            base.OnPaintAdornments(pe);
        }

        /// <summary>
        /// With the smart designer active, the control's own cursor is kept instead of the base
        /// designer's cursor.
        /// </summary>
        protected override void OnSetCursor()
        {
            if (this.EnableUI && designerUI != null)
            {
                Cursor.Current = Control.Cursor;
                return;
            }
            // return cursor to parent control
            base.OnSetCursor();
        }

        protected override void OnMouseEnter()
        {
            base.OnMouseEnter();
            // Enter and leave are always passed to the base first and then also to DesignerUI,
            // unlike hover and drag, where DesignerUI can replace the base handling.
            if (this.EnableUI && designerUI != null)
            {
                designerUI.MouseEnter(this, EventArgs.Empty);
            }
        }

        protected override void OnMouseHover()
        {
            // A true result from DesignerUI means it handled the hover, so the base handler is
            // skipped.
            if (this.EnableUI && designerUI != null && designerUI.MouseHover(this, EventArgs.Empty))
            {
                return;
            }
            base.OnMouseHover();
        }

        protected override void OnMouseLeave()
        {
            base.OnMouseLeave();
            if (this.EnableUI && designerUI != null)
            {
                designerUI.MouseLeave(this, EventArgs.Empty);
            }
        }

        protected override void OnMouseDragBegin(int x, int y)
        {
            Point mouse_position = Control.MousePosition;

            mouse_position = Control.PointToClient(mouse_position);
            // A drag that starts outside the client rectangle is ignored completely: neither
            // DesignerUI nor the base designer sees it, so later move and end calls reach them
            // without a begin.
            if (!Control.ClientRectangle.Contains(mouse_position))
                return;

            if (this.EnableUI && designerUI != null && designerUI.DragBegin(x, y))
            {
                return;
            }
            base.OnMouseDragBegin(x, y);
        }

        protected override void OnMouseDragMove(int x, int y)
        {
            // As with DragBegin, a true result means DesignerUI consumed the move and the base
            // designer never sees it.
            if (this.EnableUI && designerUI != null && designerUI.DragMove(x, y))
            {
                return;
            }
            base.OnMouseDragMove(x, y);
        }

        protected override void OnMouseDragEnd(bool cancel)
        {
            // Passes the cancel flag to DesignerUI first; the base designer ends the drag only
            // when DesignerUI does not claim it.
            if (this.EnableUI && designerUI != null && designerUI.DragEnd(cancel))
            {
                return;
            }
            base.OnMouseDragEnd(cancel);
        }
        #endregion



        /// <summary>
        /// Design-only setting that PreFilterProperties exposes as the EnableUI property; true by
        /// default, matching the DefaultValueAttribute below.
        /// </summary>
        bool enableUI = true;

        internal bool EnableUI
        {
            get { return enableUI; }
            set
            {
                // Only a real change is reported, through OnChartChanged, so this report is also
                // muted while eventsEnabled is false.
                if (enableUI != value)
                {
                    enableUI = value;
                    OnChartChanged(this, EventArgs.Empty);
                }
            }

        }


        DesignerUI designerUI;

        #region TypeDescriptor implementation
        protected override void PreFilterProperties(System.Collections.IDictionary properties)
        {
            base.PreFilterProperties(properties);
            // The descriptor's component type is ChartDesigner, so the property grid reads and
            // writes EnableUI on this designer rather than on the chart.
            properties["EnableUI"] = TypeDescriptor.CreateProperty(
                typeof(ChartDesigner),
                "EnableUI",
                typeof(bool),
                new Attribute[] {
					CategoryAttribute.Design,
					DesignOnlyAttribute.Yes,
					new DefaultValueAttribute(true),
					new DescriptionAttribute(Localizer.GetString("Enables Smart Designer"))
				});
        }
        #endregion





        internal void NotifyChanges()
        {
            TryRaiseComponentChanged();
        }

        /// <summary>
        /// Reports a change once the dialog closes, whatever the result, unlike the wizard and
        /// property handlers, which report only on OK.
        /// </summary>
        internal void OnVisualEffectsClick(object sender, EventArgs e)
        {
            this.CanChangeComponent();

            C1Chart ch = this.Control as C1Chart;

            VisualEffectsDialog f = new VisualEffectsDialog(ch.VisualEffectsData2, ch);
            f.ShowDialog();
            NotifyChanges();
        }
    }
}
