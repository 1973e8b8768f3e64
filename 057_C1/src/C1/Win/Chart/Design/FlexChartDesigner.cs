using C1.Win.Chart.Design;
using C1.Win.Chart.Localization;
using C1.Win.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using C1Chart = C1.Chart;

namespace C1.Win.Chart.Design
{
    /// <summary>
    /// Provides the functionality to implement a rich design-time support for FlexChart.
    /// </summary>
    public class FlexChartDesigner : ChartBaseDesigner, ITypeDescriptorContext, IServiceProvider, System.Windows.Forms.Design.IWindowsFormsEditorService
    {
        #region Fields

        FlexChartGlyph _chartAdorner;
        PropertyDescriptor _propertyDescriptor;

        private string _assemblyFullNameV1 = "C1.Win.FlexChart.Toolbar";
        private string _assemblyFullNameV2 = "C1.Win.FinancialChart.Toolbar";
        private string _assemblyFullNameRibbon = "C1.Win.Ribbon";

        Assembly _flexChartAssembly = null;
        Assembly _finChartAssembly = null;
        Assembly _ribbonAssembly = null;

        string _typeFullNameToolStripFlex = "C1.Win.Chart.Toolbar.FlexChartToolbar";
        string _typeFullNameToolStripFin = "C1.Win.Chart.Finance.Toolbar.FinancialChartToolbar";
        string _typeFullNameRibbon = "C1.Win.Ribbon.MellaRa";

        DesignerVerb addToolbarVerb = null;
        DesignerVerb removeToolbarVerb = null;

        DesignerVerb addRibbonVerb = null;
        DesignerVerb removeRibbonVerb = null;

        private bool isFinancialChart;

        #endregion

        /// <summary>
        /// Initializes a new instance of the C1.Win.Chart.Design.FlexChartDesigner class.
        /// </summary>
        public FlexChartDesigner()
        {
        }

        /// <summary>
        /// Includes a collection of designer actions, which is used to create the smart tag list.
        /// </summary>
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                DesignerActionListCollection actionLists = new DesignerActionListCollection();
                actionLists.Add(new ChartDesignerActionList(this));
                return actionLists;
            }
        }

        /// <summary>
        /// Gets / sets the series to be reflected in the smart tag.
        /// </summary>
        internal Series SelectedSeries
        {
            get { return _chartAdorner.SelectedSeries; }
            set { _chartAdorner.SelectedSeries = value; }
        }


        /// <summary>
        /// Retrieves a service from the site.
        /// </summary>
        /// <param name="serviceType">A service to retrieve.</param>
        /// <returns>An instance of the service if it could be resolved, or null otherwise.</returns>
        object IServiceProvider.GetService(Type serviceType)
        {
            // The designer itself acts as the editor service so that UI type editors invoked from
            // the smart tag can show their modal dialogs; all other services come from the
            // component's site, or null when it is unsited.
            if (serviceType == typeof(System.Windows.Forms.Design.IWindowsFormsEditorService))
            {
                return this;
            }
            ISite site = Component.Site;
            if (site != null)
            {
                return site.GetService(serviceType);
            }
            return null;
        }


        /// <summary>
        /// Closes any previously opened drop down control area. This method has no functionality.
        /// </summary>
        void IWindowsFormsEditorService.CloseDropDown()
        {
        }

        /// <summary>
        /// Displays the specified control in a drop-down area below a value field that can be selected. 
        /// This method has no functionality.
        /// </summary>
        /// <param name="control">The control to display in a drop-down area.</param>
        void IWindowsFormsEditorService.DropDownControl(Control control)
        {
        }

        /// <summary>
        /// Displays the specified Form as a modal dialog box.
        /// </summary>
        /// <param name="dialog">Dialog to show.</param>
        /// <returns>A System.Windows.Forms.DialogResult value indicating the result code returned by form.</returns>
        DialogResult IWindowsFormsEditorService.ShowDialog(Form dialog)
        {
            return dialog.ShowDialog();
        }

        /// <summary>
        /// Gets the container representing this ITypeDescriptorContext.
        /// </summary>
        IContainer ITypeDescriptorContext.Container
        {
            get
            {
                ISite site = Component.Site;
                return site == null ? null : site.Container;
            }
        }

        /// <summary>
        /// Gets the object that is connected with this type descriptor request.
        /// </summary>
        object ITypeDescriptorContext.Instance
        {
            get { return Component; }
        }

        /// <summary>
        /// Gets the PropertyDescriptor that describes the given property.
        /// </summary>
        PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor
        {
            get { return _propertyDescriptor; }
        }

        /// <summary>
        /// Raises this class's ComponentChanging event.
        /// </summary>
        /// <returns>true if this ComponentChanging event may proceed; otherwise, false.</returns>
        bool ITypeDescriptorContext.OnComponentChanging()
        {
            IComponentChangeService svc = (IComponentChangeService)GetService(typeof(IComponentChangeService));
            bool retVal = false;
            if (svc != null)
            {
                try
                {
                    // Returns false when there is no change service or when the change is vetoed
                    // with InvalidOperationException, so callers must not modify the component in
                    // that case.
                    svc.OnComponentChanging(Component, _propertyDescriptor);
                    retVal = true;
                }
                catch (InvalidOperationException e)
                {
                    DisplayError(e);
                }

            }
            return retVal;
        }

        /// <summary>
        /// Raises this class's ComponentChanged event.
        /// </summary>
        void ITypeDescriptorContext.OnComponentChanged()
        {
            IComponentChangeService svc = (IComponentChangeService)GetService(typeof(IComponentChangeService));
            if (svc != null)
            {
                svc.OnComponentChanged(Component, _propertyDescriptor, null, null);
            }
        }


        /// <summary>
        /// Invokes the UI type editor for the specified component.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <param name="property">The name of the property.</param>
        private void EditorSeries(Component component, string property)
        {
            // Sets the descriptor reported through ITypeDescriptorContext before the editor runs,
            // since the editor calls back into OnComponentChanging and OnComponentChanged with it.
            // An unknown property name leaves it null and nothing is edited.
            _propertyDescriptor = TypeDescriptor.GetProperties(component)[property];
            UITypeEditor editor = (UITypeEditor)(_propertyDescriptor?.GetEditor(typeof(UITypeEditor)));
            editor?.EditValue(this, this, _propertyDescriptor.GetValue(Component));
        }


        /// <summary>
        /// Initializes a newly created component with the specified default values.
        ///  The inheriting classes can provide their implementations.
        /// </summary>
        /// <param name="defaultValues">A name/value dictionary of initial property values.</param>
        public override void InitializeNewComponent(IDictionary defaultValues)
        {
            base.InitializeNewComponent(defaultValues);
            var chart = (FlexChart)Control;
            this.AddDesignTimeData(chart);
        }

        /// <summary>
        /// Initializes an existing component with design-time data and updates the verbs.
        /// </summary>
        /// <param name="defaultValues">A name/value dictionary of default property values.</param>
        public override void InitializeExistingComponent(IDictionary defaultValues)
        {
            var chart = (FlexChart)Control;
            this.AddDesignTimeData(chart);
            // Existing components loaded from code may already contain a toolbar or ribbon, so
            // verb visibility is recomputed here after Initialize.
            if (addToolbarVerb != null)
            {
                if (GetUsedToolbar() != null)
                {
                    addToolbarVerb.Visible = false;
                }
                else
                {
                    removeToolbarVerb.Visible = false;
                }
            }
            if (addRibbonVerb != null)
            {
                if (GetUsedRibbon() != null)
                {
                    addRibbonVerb.Visible = false;
                }
                else
                {
                    removeRibbonVerb.Visible = false;
                }
            }
        }

        private void AddVersionToAssemblyFullName()
        {
            // The add-on assemblies are loaded by a simple name that ends with the target
            // framework of this assembly, so this must run once, before any loadAssemblyByFullName
            // call in Initialize; running it twice would append the suffix twice.
            string frameworkName = AssemblyHelper.GetTargetDotNetVersion(Assembly.GetExecutingAssembly());
            var frameworkSuffix = "." + frameworkName;

            _assemblyFullNameV1 += frameworkSuffix;
            _assemblyFullNameV2 += frameworkSuffix;
            _assemblyFullNameRibbon += frameworkSuffix;
        }

        #region designer control support

        /// <summary>
        /// Initializes the designer with the specified component.
        /// </summary>
        /// <param name="component"></param>
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);

            // Types are matched by simple name rather than by type reference, so a subclass with
            // another name is treated as a plain chart.
            isFinancialChart = component.GetType().Name == "FinancialChart";

            var isRadar = component.GetType().Name == "FlexRadar";

            this.AddVersionToAssemblyFullName();
            this.Verbs.Add(new DesignerVerb(string.Format(DesignStrings.AboutChartVerb, nameof(FlexChart)), ShowAboutBox));
            if (isFinancialChart)
            {
                // For a financial chart the generic about verb added just above is replaced,
                // leaving a single about verb with the financial chart name.
                this.Verbs.Clear();
                this.Verbs.Add(new DesignerVerb(string.Format(DesignStrings.AboutChartVerb, "FinancialChart"), ShowAboutBox));
            }

            _flexChartAssembly = loadAssemblyByFullName(_assemblyFullNameV1);
            _ribbonAssembly = loadAssemblyByFullName(_assemblyFullNameRibbon);
            if (isFinancialChart)
            {
                _finChartAssembly = loadAssemblyByFullName(_assemblyFullNameV2);
            }

            // Toolbar and ribbon verbs exist only when the toolbar assembly loaded and the chart
            // is not a radar chart; the ribbon verbs additionally need the ribbon assembly. When
            // they are absent the verb fields stay null, which every later visibility update
            // checks.
            if (_flexChartAssembly != null && !isRadar)
            {
                addToolbarVerb = new DesignerVerb(DesignStrings.AddToolbarVerb, AddToolbar);
                removeToolbarVerb = new DesignerVerb(DesignStrings.RemoveToolbarVerb, RemoveToolbar);
                // Exactly one of each add/remove pair is visible: remove when the chart already
                // holds a matching child control, add otherwise.
                if (GetUsedToolbar() != null)
                {
                    addToolbarVerb.Visible = false;
                }
                else
                {
                    removeToolbarVerb.Visible = false;
                }
                this.Verbs.Add(addToolbarVerb);
                this.Verbs.Add(removeToolbarVerb);
            }
            if (_flexChartAssembly != null && _ribbonAssembly != null && !isRadar)
            {
                addRibbonVerb = new DesignerVerb(DesignStrings.AddRibbonVerb, AddRibbon);
                removeRibbonVerb = new DesignerVerb(DesignStrings.RemoveRibbonVerb, RemoveRibbon);
                if (GetUsedRibbon() != null)
                {
                    addRibbonVerb.Visible = false;
                }
                else
                {
                    removeRibbonVerb.Visible = false;
                }
                this.Verbs.Add(addRibbonVerb);
                this.Verbs.Add(removeRibbonVerb);
            }

            (Control as Control).ControlAdded += new ControlEventHandler(Control_ControlAddedRemoved);
            (Control as Control).ControlRemoved += new ControlEventHandler(Control_ControlAddedRemoved);
        }

        private void Control_ControlAddedRemoved(object sender, ControlEventArgs e)
        {
            // Keeps the add/remove verbs in step with the chart's child controls, so removing a
            // toolbar or ribbon by hand in the designer re-enables the matching add verb. The
            // ribbon check is skipped whenever the toolbar verbs do not exist, since the ribbon
            // verbs are only created together with them.
            if (_flexChartAssembly == null || addToolbarVerb == null) return;
            if (GetUsedToolbar() != null)
            {
                addToolbarVerb.Visible = false;
                removeToolbarVerb.Visible = true;
            }
            else
            {
                removeToolbarVerb.Visible = false;
                addToolbarVerb.Visible = true;
            }

            if (_ribbonAssembly == null || addRibbonVerb == null) return;
            if (GetUsedRibbon() != null)
            {
                addRibbonVerb.Visible = false;
                removeRibbonVerb.Visible = true;
            }
            else
            {
                removeRibbonVerb.Visible = false;
                addRibbonVerb.Visible = true;
            }
        }

        private void ToggleToolbar(object sender, EventArgs e)
        {
            if (GetUsedToolbar() != null)
            {
                RemoveToolbar(sender, e);

            }
            else
            {
                AddToolbar(sender, e);
            }
        }



        private void AddToolbar(object sender, EventArgs e)
        {
            if (_flexChartAssembly == null) return;
            ImportAssemblyReference(_flexChartAssembly);
            if (isFinancialChart)
            {
                ImportAssemblyReference(_finChartAssembly);
            }
            FlexChart c1Chart = Control as FlexChart;

            try
            {

                ToolStrip ts;

                if (isFinancialChart)
                    ts = _finChartAssembly.CreateInstance(_typeFullNameToolStripFin) as ToolStrip;
                else
                    ts = _flexChartAssembly.CreateInstance(_typeFullNameToolStripFlex) as ToolStrip;

                // The component is created through the designer host from the type of a throwaway
                // instance, so it gets a site and is serialized; the instance from CreateInstance
                // is only used to learn the type. Any failure here, including a missing type
                // leaving ts null, is swallowed and no toolbar is added.
                var ribbon = _host.CreateComponent(ts.GetType());
                var ribbonCtrl = ribbon as ToolStrip;
                this.InitToolBar(ribbonCtrl);
                c1Chart.Controls.Add(ribbonCtrl);
            }
            catch { }
        }

        private void InitToolBar(ToolStrip toolbar)
        {
            string[] toolbarMenuItems = {
                                            isFinancialChart ?
                                            "C1.Win.Chart.Finance.Toolbar.FinancialChartTypeMenuItem" :
                                             "C1.Win.Chart.Toolbar.ChartTypeMenuItem",
                                            "C1.Win.Chart.Toolbar.PaletteMenuItem",
                                            "", // Separator
                                            "C1.Win.Chart.Toolbar.LegendMenuItem",
                                            "C1.Win.Chart.Toolbar.DataLabelMenuItem",
                                            "", // Separator
                                            "C1.Win.Chart.Toolbar.ExportMenuItem",
                                            "C1.Win.Chart.Toolbar.PrintMenuItem"
                                        };
            foreach (var itemTypeName in toolbarMenuItems)
            {
                // An empty name stands for a separator. Names not found in the toolbar assembly
                // are looked up in the financial chart assembly, which is loaded only for a
                // financial chart, so any unknown name on a plain chart reaches a null assembly.
                var type = string.IsNullOrEmpty(itemTypeName) ? typeof(ToolStripSeparator) : _flexChartAssembly.GetType(itemTypeName);
                if (type == null)
                {
                    type = _finChartAssembly.GetType(itemTypeName);
                }
                ToolStripItem item = _host.CreateComponent(type) as ToolStripItem;
                toolbar.Items.Add(item);
            }

            if (isFinancialChart)
            {
                // Inserted after the base items are added: with the eight entries above, index 6
                // lands just before the Export item, and the separator at 7 keeps Export and Print
                // in their own group. Changing the list above shifts where these land.
                toolbar.Items.Insert(6, CreateOverlaysMenu());
                toolbar.Items.Insert(7, _host.CreateComponent(typeof(ToolStripSeparator)) as ToolStripItem);
            }

            toolbar.GripStyle = ToolStripGripStyle.Hidden;

            var member = TypeDescriptor.GetProperties(toolbar)["Items"];
            // Raising changing and changed on Items after the items are added makes the designer
            // serialize the new toolbar contents; the toolbar must already be sited by the host
            // for Site to be non-null.
            IComponentChangeService changeService = (IComponentChangeService)toolbar.Site.GetService(typeof(IComponentChangeService));
            changeService.OnComponentChanging(toolbar, member);
            changeService.OnComponentChanged(toolbar, member, null, null);
        }

        private ToolStripMenuItem CreateOverlaysMenu()
        {
            string namespaceName = "C1.Win.Chart.Finance.Toolbar.";
            var overlaysTypes = new string[] { "MovingAverageMenuItem", "BollingerBandsMenuItem", "EnvelopesMenuItem", "AlligatorMenuItem", "ZigZagMenuItem" };

            var overlaysMenuType = _finChartAssembly.GetType(namespaceName + "OverlaysMenu");
            ToolStripMenuItem menu = _host.CreateComponent(overlaysMenuType) as ToolStripMenuItem;
            menu.Text = "Overlays";

            foreach (var overlaysMenuItemName in overlaysTypes)
            {
                var menuItemType = _finChartAssembly.GetType(namespaceName + overlaysMenuItemName);
                ToolStripItem menuItem = _host.CreateComponent(menuItemType) as ToolStripItem;
                menu.DropDownItems.Add(menuItem);
            }

            return menu;
        }

        private ToolStrip GetUsedToolbar()
        {
            ToolStrip ts = null;
            foreach (var ctrl in (Control as FlexChart).Controls)
            {
                string fullname = ctrl.GetType().FullName;
                // A toolbar is recognized only by its exact full type name, flexible or financial,
                // so subclasses of these toolbars are not found and cannot be removed by the verb.
                if (fullname == _typeFullNameToolStripFlex || fullname == _typeFullNameToolStripFin)
                {
                    ts = ctrl as ToolStrip;
                    break;
                }
            }
            return ts;
        }

        private void RemoveToolbar(object sender, EventArgs e)
        {
            if (_flexChartAssembly == null) return;
            ToolStrip ctCtrl = GetUsedToolbar();
            if (ctCtrl != null)
            {
                (Control as FlexChart).Controls.Remove(ctCtrl);
                _host.DestroyComponent(ctCtrl);
            }
        }

        private void ToggleRibbon(object sender, EventArgs e)
        {
            if (GetUsedRibbon() != null)
            {
                RemoveRibbon(sender, e);
            }
            else
            {
                AddRibbon(sender, e);
            }
        }

        private void AddRibbon(object sender, EventArgs e)
        {
            if (_flexChartAssembly == null) return;
            ImportAssemblyReference(_flexChartAssembly);
            ImportAssemblyReference(_ribbonAssembly);
            if (isFinancialChart)
            {
                ImportAssemblyReference(_finChartAssembly);
            }
            FlexChart c1Chart = Control as FlexChart;

            try
            {
                var ribbonType = _ribbonAssembly.CreateInstance(_typeFullNameRibbon);
                // As with the toolbar, the ribbon is created through the host from the type of a
                // temporary instance. It is added to the chart before InitRibbon runs, since the
                // ribbon helpers receive the chart and the host alongside the ribbon.
                var ribbonCtrl = _host.CreateComponent(ribbonType.GetType()) as Control;
                c1Chart.Controls.Add(ribbonCtrl);
                this.InitRibbon(ribbonCtrl);
            }
            catch { }
        }

        private Control GetUsedRibbon()
        {
            Control r = null;
            foreach (var ctrl in (Control as FlexChart).Controls)
            {
                if ((ctrl as Control).GetType().FullName == _typeFullNameRibbon)
                {
                    r = ctrl as Control;
                    break;
                }
            }
            return r;
        }

        private void RemoveRibbon(object sender, EventArgs e)
        {
            if (_flexChartAssembly == null) return;
            Control rbnCtrl = GetUsedRibbon();
            if (rbnCtrl != null)
            {
                (Control as FlexChart).Controls.Remove(rbnCtrl);
                _host.DestroyComponent(rbnCtrl);
            }
        }

        private void InitRibbon(Control ribbon)
        {
            try
            {
                IComponentChangeService changeService = (IComponentChangeService)(ribbon.Site.GetService(typeof(IComponentChangeService)));
                // The ribbon contents are filled by a static InitRibbon method found by reflection
                // in the chart add-on assembly; the changing/changed pair around it lets the
                // designer record the result. Any failure is swallowed, leaving an empty ribbon on
                // the chart.
                changeService.OnComponentChanging(ribbon, null);
                if (isFinancialChart)
                {
                    var rbt = _finChartAssembly.GetType("C1.Win.Chart.Finance.Ribbon.RibbonTools");
                    rbt.GetMethod("InitRibbon").Invoke(null, new object[] { ribbon, this.Control, this._host });
                }
                else
                {
                    var rbt = _flexChartAssembly.GetType("C1.Win.Chart.Ribbon.RibbonTools");
                    rbt.GetMethod("InitRibbon").Invoke(null, new object[] { ribbon, this.Control, this._host });
                }
                changeService.OnComponentChanged(ribbon, null, null, null);
            }
            catch { }
        }

        private Assembly loadAssemblyByFullName(string afn)
        {
            Assembly a = null;
            try
            {
                // Returns null when the assembly cannot be loaded, which is how an absent optional
                // add-on is detected; callers test for null rather than catching.
                a = Assembly.Load(afn);
            }
            catch { }

            return a;
        }

        private ProjectResolver _helper = new ProjectResolver();

        /// <summary>
        /// Adds a reference to the specified assembly to the containing project.
        /// </summary>
        /// <param name="assembly"></param>
        private void ImportAssemblyReference(Assembly assembly)
        {
            try
            {
                // Adds a project reference by late-bound calls on the project object returned by
                // the resolver (its Object, References and Add members). Failures are ignored so
                // that adding a toolbar still proceeds without the reference.
                string location = new Uri(assembly.CodeBase).LocalPath;
                object comp = _helper.GetContainingProject(Control);
                if (comp != null)
                {
                    object o = comp.GetType().InvokeMember("Object", BindingFlags.GetProperty, null, comp, new object[] { });
                    object o1 = o.GetType().InvokeMember("References", BindingFlags.GetProperty, null, o, new object[] { });
                    o1.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, o1, new[] { location });
                }
            }
            catch { }
        }
        #endregion // designer control support

        /// <summary>
        /// Adds the design-time data to the flex chart.
        /// </summary>
        /// <param name="chart">The flex chart.</param>
        protected virtual void AddDesignTimeData(FlexChart chart)
        {
            // Sample data is added only to an empty chart, so reopening a designed form never adds
            // a second default series.
            if (chart.Series.Count == 0)
            {
                var series = this.CreateSeries("Series 1");
                if (series != null)
                {
                    chart.Series.Add(series);
                }
            }
        }
        /// <summary>
        /// Creates a new series with a specified name.
        /// The inheriting classes can override this method to modify created series.
        /// </summary>
        /// <param name="name">The series name.</param>
        protected virtual Series CreateSeries(string name)
        {
            // Returns a series with only a name; overrides may return null, in which case no
            // series is added.
            return new Series { Name = name };
        }

        /// <summary>
        /// Creates an adorner object used to draw the selection of the control.
        /// </summary>
        protected override void CreateAdorner()
        {
            _adorner = new Adorner();
            GlyphCollection gc = _adorner.Glyphs;
            // The glyph both draws the selection and holds the selected series, so it must exist
            // before SelectedSeries is read or written.
            _chartAdorner = new FlexChartGlyph(_behaviorService,
                _designerActionUIService, _selectionService, this.Component as FlexChart);
            glyph = _chartAdorner;

            gc.Add(_chartAdorner);
            _behaviorService.Adorners.Add(_adorner);
        }

        #region DesignerActionList class

        /// <summary>
        /// Provides a list of designer actions that gets displayed in the smart tag panel of FlexChart control.
        /// </summary>
        internal class ChartDesignerActionList : ChartActionList
        {
            #region Fields

            private readonly FlexChartDesigner _designer;

            private C1Chart.ChartType[] _seriesUsingFillColor = new[]
            {
                C1Chart.ChartType.Area,
                C1Chart.ChartType.Bar,
                C1Chart.ChartType.Column,
                C1Chart.ChartType.LineSymbols,
                C1Chart.ChartType.Scatter,
                C1Chart.ChartType.SplineArea,
                C1Chart.ChartType.SplineSymbols,
                C1Chart.ChartType.StepArea,
                C1Chart.ChartType.StepSymbols,
            };

            private C1Chart.ChartType[] _seriesUsingSymbols = new[]
                 {
                    C1Chart.ChartType.LineSymbols,
                    C1Chart.ChartType.Scatter,
                    C1Chart.ChartType.SplineSymbols,
                    C1Chart.ChartType.StepSymbols,
                };
            #endregion

            /// <summary>
            /// Initializes a new instance of the
            /// ChartDesignerActionList class.
            /// </summary>
            /// <param name="designer">The FlexChartDesigner object.</param>
            public ChartDesignerActionList(FlexChartDesigner designer)
                : base(designer)
            {
                this._designer = designer;
            }

            /// <summary>
            /// Gets the FlexChart object to which this designer applies.
            /// </summary>
            /// <remarks>
            /// This property merely casts the value of <see cref="Component"/> property.
            ///  It is recommended to use it instead of Component property
            /// because Component gets defined in parent class and therefore requires the constant casting.
            /// </remarks>
            private FlexChart Chart
            {
                get { return Component as FlexChart; }
            }

            /// <summary>
            /// Gets the selected axis of FlexChart.
            /// </summary>
            public Axis SelectedAxis
            {
                get
                {
                    switch (_designer.SelectedElement)
                    {
                        case C1Chart.ChartElement.AxisX: return Chart.AxisX;
                        case C1Chart.ChartElement.AxisY: return Chart.AxisY;
                    }
                    return null;
                }
            }

            #region Public properties displayed on panel

            /// <summary>
            /// Gets or sets the type of the chart.
            /// </summary>
            [TypeConverter(typeof(ChartTypeConverter))]
            public C1Chart.ChartType ChartType
            {
                get { return Chart.ChartType; }
                set { _designer.SetValue(Chart, nameof(ChartType), value); }
            }

            /// <summary>
            /// Gets or sets the stacking style for bars, columns, areas, and in financial charts.
            /// </summary>
            public C1Chart.Stacking Stacking
            {
                get { return Chart.Stacking; }
                set { SetDesignerValue(Chart, nameof(Stacking), value); }
            }

            /// <summary>
            /// Gets or sets a value that determines whether the chart should be drawn
            /// rotated 90 degrees.
            /// </summary>
            public bool Rotated
            {
                get { return Chart.Rotated; }
                set { SetDesignerValue(Chart, nameof(Rotated), value); }
            }

            /// <summary>
            /// Gets or sets the data source for the chart.
            /// </summary>
            [AttributeProvider(typeof(IListSource))]
            [TypeConverter(typeof(DataSourceConverter))]
            public object DataSource
            {
                get { return Chart.DataSource; }
                set
                {
                    // The designer is refreshed only on a real change, since a new data source
                    // changes which binding fields can be offered.
                    if (Chart.DataSource != value)
                    {
                        _designer.SetValue(Chart, nameof(DataSource), value);
                        RefreshDesigner(false);
                    }
                }
            }

            /// <summary>
            /// Gets or sets the chart's data source member.
            /// </summary>
            [Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design.Core", typeof(UITypeEditor))]
            public string DataMember
            {
                get { return Chart.DataMember; }
                set { _designer.SetValue(Chart, nameof(DataMember), value); }
            }

            /// <summary>
            /// Gets or sets the name of the Y-value field or column within the data source.
            /// </summary>
            [TypeConverter(typeof(BindingConverter))]
            public string Binding
            {
                get { return Chart.Binding; }
                set { _designer.SetValue(Chart, nameof(Binding), value); }
            }

            /// <summary>
            /// Gets or sets the name of the X-value field or column within the data source.
            /// </summary>
            [TypeConverter(typeof(BindingConverter))]
            public string BindingX
            {
                get { return Chart.BindingX; }
                set { _designer.SetValue(Chart, nameof(BindingX), value); }
            }

            /// <summary>
            /// Gets or sets a value that determines whether the series are visible when clicking the legend entries.
            /// </summary>
            public bool LegendToggle
            {
                get { return Chart.LegendToggle; }
                set { _designer.SetValue(Chart, nameof(LegendToggle), value); }
            }

            /// <summary>
            /// Gets the currently selected series
            /// </summary>
            protected Series CurrentSeries
            {
                get { return _designer.SelectedSeries; }
            }


            /// <summary>
            /// Gets or sets the automatically generated name for the selected data series. 
            /// </summary>
            public string SeriesName
            {
                get { return CurrentSeries.Name; }
                set
                {
                    _designer.SetValue(CurrentSeries, nameof(Series.Name), value);
                }
            }

            /// <summary>
            /// Gets or sets the name of the Y-value fields or columns within the data source to bind to a chart
            /// series. 
            /// </summary>
            [TypeConverter(typeof(BindingConverter))]
            public string SeriesBinding
            {
                get { return CurrentSeries.Binding; }
                set
                {
                    _designer.SetValue(CurrentSeries, nameof(Series.Binding), value);
                }
            }

            /// <summary>
            /// Gets or sets the name of the X-value fields or columns within the data source to bind to a chart series.
            /// </summary>
            [TypeConverter(typeof(BindingConverter))]
            public string SeriesBindingX
            {
                get { return CurrentSeries.BindingX; }
                set
                {
                    _designer.SetValue(CurrentSeries, nameof(Series.BindingX), value);
                }
            }

            /// <summary>
            /// Gets or sets the Stroke or outline color for the series.
            /// </summary>
            public Color SeriesStrokeColor
            {
                get { return CurrentSeries.Style.StrokeColor; }
                set
                {
                    if (CurrentSeries.Style.StrokeColor != value)
                    {
                        _designer.SetValue(CurrentSeries?.Style, nameof(CurrentSeries.Style.StrokeColor), value);
                        RefreshDesigner(true);
                    }
                }
            }

            /// <summary>
            /// Gets or sets the Stroke or outline thickness, in points.
            /// </summary>
            public float SeriesStrokeWidth
            {
                get { return CurrentSeries.Style.StrokeWidth; }
                set { _designer.SetValue(CurrentSeries?.Style, nameof(CurrentSeries.Style.StrokeWidth), value); }
            }

            /// <summary>
            /// Gets or sets the line pattern for the series. 
            /// </summary>
            public C1Chart.LinePatternEnum SeriesStrokePattern
            {
                get { return CurrentSeries.Style.LinePattern; }
                set { _designer.SetValue(CurrentSeries?.Style, nameof(CurrentSeries.Style.LinePattern), value); }
            }

            /// <summary>
            /// Gets or sets the fill color for the series.
            /// </summary>
            public Color SeriesFillColor
            {
                get { return CurrentSeries.Style.FillColor; }
                set
                {
                    if (CurrentSeries.Style.FillColor != value)
                    {
                        _designer.SetValue(CurrentSeries?.Style, nameof(CurrentSeries.Style.FillColor), value);
                        RefreshDesigner(true);
                    }
                }
            }

            /// <summary>
            /// Gets or sets type of symbol marker for the series.
            /// </summary>
            public C1Chart.SymbolMarker SeriesSymbolMarker
            {
                get { return CurrentSeries.SymbolMarker; }
                set { _designer.SetValue(CurrentSeries, nameof(Series.SymbolMarker), value); }
            }

            /// <summary>
            /// Gets or sets the SeriesSymbolSize symbol size, in pixels, for the series.
            /// </summary>
            public int SeriesSymbolSize
            {
                get { return CurrentSeries.SymbolSize; }
                set { _designer.SetValue(CurrentSeries, nameof(Series.SymbolSize), value); }
            }

            /// <summary>
            /// Gets or sets a custom value that determines the charting type used to render Series.
            /// </summary>
            public C1Chart.ChartType? SeriesChartType
            {
                get { return CurrentSeries.ChartType; }
                set { _designer.SetValue(CurrentSeries, nameof(Series.ChartType), value); }
            }

            /// <summary>
            /// Gets a value indicating whether fill of the selected series can be set.
            /// </summary>
            public virtual bool IsFillVisible
            {
                get
                {
                    // Visibility follows the chart-level type, not the selected series' own chart
                    // type.
                    return _seriesUsingFillColor.Contains(ChartType);
                }
            }

            /// <summary>
            /// Gets a value indicating whether symbols of the selected series can be set.
            /// </summary>
            public virtual bool IsSymbolVisible
            {
                get
                {
                    return _seriesUsingSymbols.Contains(ChartType);
                }
            }

            /// <summary>
            /// Gets or sets the axis title.
            /// </summary>
            public string AxisTitle
            {
                get { return SelectedAxis == null ? "" : SelectedAxis.Title; }
                set { _designer.SetValue(SelectedAxis, nameof(Axis.Title), value); }
            }

            /// <summary>
            /// Gets or sets the format for axis labels. 
            /// </summary>
            public string AxisFormat
            {
                get { return SelectedAxis == null ? "" : SelectedAxis.Format; }
                set { _designer.SetValue(SelectedAxis, nameof(Axis.Format), value); }
            }

            /// <summary>
            /// Gets or sets a value 
            /// that determines whether the axis is drawn normally or reversed.
            /// </summary>
            public bool AxisReversed
            {
                get { return SelectedAxis == null ? false : SelectedAxis.Reversed; }
                set { _designer.SetValue(SelectedAxis, nameof(Axis.Reversed), value); }
            }

            /// <summary>
            /// Gets or sets a value that determines whether to draw a line along the axis.
            /// </summary>
            public bool AxisLine
            {
                get { return SelectedAxis == null ? false : SelectedAxis.AxisLine; }
                set { _designer.SetValue(SelectedAxis, nameof(Axis.AxisLine), value); }
            }

            /// <summary>
            /// Gets or sets the axis position.
            /// </summary>
            [TypeConverter(typeof(AxisPositionConverter))]
            public C1Chart.Position AxisPosition
            {
                get { return SelectedAxis == null ? C1Chart.Position.Auto : SelectedAxis.Position; }
                set { _designer.SetValue(SelectedAxis, nameof(Axis.Position), value); }
            }

            /// <summary>
            /// Gets or sets a value indicating whether the axis major gridlines are visible.
            /// </summary>
            public bool AxisMajorGrid
            {
                get { return SelectedAxis == null ? false : SelectedAxis.MajorGrid; }
                set { _designer.SetValue(SelectedAxis, nameof(Axis.MajorGrid), value); }
            }

            /// <summary>
            /// Gets or sets a value indicating whether the axis minor gridlines are visible.
            /// </summary>
            public bool AxisMinorGrid
            {
                get { return SelectedAxis == null ? false : SelectedAxis.MinorGrid; }
                set { _designer.SetValue(SelectedAxis, nameof(Axis.MinorGrid), value); }
            }

            /// <summary>
            /// Gets or sets a value that determines the text content of the label for each data value. 
            /// </summary>
            public string LabelContent
            {
                get { return Chart.DataLabel.Content; }
                set { SetDesignerValue(Chart.DataLabel, nameof(Chart.DataLabel.Content), value); }
            }

            /// <summary>
            /// Gets or sets a value that determines where to place data labels relative to each
            /// data point. 
            /// </summary>
            public C1Chart.LabelPosition LabelPosition
            {
                get { return Chart.DataLabel.Position; }
                set { SetDesignerValue(Chart.DataLabel, nameof(Chart.DataLabel.Position), value); }
            }

            #endregion // Public properties displayed on panel

            #region ChartDesignerActionList overrides

            /// <summary>
            /// Returns the data source bound to the chart.
            /// </summary>
            public override object GetDataSource()
            {
                return DataSource;
            }

            /// <summary>
            /// Returns a collection of DesignerActionItem objects contained in
            /// the list.
            /// </summary>
            /// <returns>A DesignerActionItem array that contains the items in this list.</returns>
            public override DesignerActionItemCollection GetSortedActionItems()
            {
                var items = new DesignerActionItemCollection();
                C1Chart.ChartElement element = _designer.SelectedElement;
                switch (element)
                {
                    case C1Chart.ChartElement.Header:
                        AddHeaderItems(items);
                        break;
                    case C1Chart.ChartElement.Footer:
                        AddFooterItems(items);
                        break;
                    case C1Chart.ChartElement.Legend:
                        AddLegendItems(items);
                        break;
                    case C1Chart.ChartElement.AxisX:
                    case C1Chart.ChartElement.AxisY:
                        AddAxisItems(items, element);
                        break;
                    default:
                        if (CurrentSeries != null)
                        {
                            AddSeriesItems(items);
                        }
                        else
                        {
                            AddGroupItems(items);
                        }
                        break;
                }
                return items;
            }

            /// <summary>
            /// Populates given collection of items with those custom items used 
            /// to configure the axes.
            /// </summary>
            protected virtual void AddAxisItems(DesignerActionItemCollection items, C1Chart.ChartElement element)
            {
                string propertiesCategory = element == C1Chart.ChartElement.AxisX ? "Axis X" : "Axis Y";
                var headerTitle = element == C1Chart.ChartElement.AxisX ? DesignStrings.AxisX : DesignStrings.AxisY;
                items.Add(new DesignerActionHeaderItem(headerTitle, propertiesCategory));
                items.Add(new DesignerActionPropertyItem(nameof(AxisTitle), DesignStrings.Title, propertiesCategory));
                items.Add(new DesignerActionPropertyItem(nameof(AxisFormat), DesignStrings.Format, propertiesCategory));
                items.Add(new DesignerActionPropertyItem(nameof(AxisPosition), DesignStrings.Position, propertiesCategory));
                items.Add(new DesignerActionPropertyItem(nameof(AxisReversed), DesignStrings.Reversed, propertiesCategory));
                items.Add(new DesignerActionPropertyItem(nameof(AxisLine), DesignStrings.AxisLine));
                items.Add(new DesignerActionPropertyItem(nameof(AxisMajorGrid), DesignStrings.MajorGrid));
                items.Add(new DesignerActionPropertyItem(nameof(AxisMinorGrid), DesignStrings.MinorGrid));
                AddElementsGroupToggleItems(items);
            }

            /// <summary>
            /// Populates given collection of items with custom items used 
            /// when the axes of a chart are selected.
            /// </summary>
            protected virtual void AddAxesItems(DesignerActionItemCollection items)
            {
                items.Add(new DesignerActionHeaderItem(DesignStrings.Axes, "Axes"));
                items.Add(new DesignerActionMethodItem(this, nameof(ToAxisX), DesignStrings.AxisX, "Axes"));
                items.Add(new DesignerActionMethodItem(this, nameof(ToAxisY), DesignStrings.AxisY, "Axes"));
            }

            /// <summary>
            /// Populates given collection of items with custom items used 
            /// to configure the legend.
            /// </summary>
            protected override void AddLegendItems(DesignerActionItemCollection items)
            {
                base.AddLegendItems(items);
                items.Add(new DesignerActionPropertyItem(nameof(LegendToggle), DesignStrings.LegendToggle, "Legend"));
            }

            /// <summary>
            /// Populates given collection of items with those custom items used 
            /// when no items are selected.
            /// </summary>
            protected override void AddChartItems(DesignerActionItemCollection items)
            {
                items.Add(new DesignerActionPropertyItem(nameof(ChartType), DesignStrings.ChartType));
                items.Add(new DesignerActionPropertyItem(nameof(Stacking), DesignStrings.Stacking));
                items.Add(new DesignerActionPropertyItem(nameof(Rotated), DesignStrings.Rotated));
                items.Add(new DesignerActionPropertyItem("Palette", DesignStrings.Palette));
                items.Add(new DesignerActionHeaderItem(DesignStrings.DataBinding, "Data Binding"));
                items.Add(new DesignerActionPropertyItem(nameof(DataSource), DesignStrings.DataSource, "Data Binding"));
                items.Add(new DesignerActionPropertyItem(nameof(Binding), DesignStrings.BindingY, "Data Binding"));
                items.Add(new DesignerActionPropertyItem(nameof(BindingX), DesignStrings.BindingX, "Data Binding"));
                items.Add(new DesignerActionHeaderItem(DesignStrings.Series, nameof(Series)));
                items.Add(new DesignerActionMethodItem(this, nameof(EditSeries), DesignStrings.EditSeries, nameof(Series)));
                items.Add(new DesignerActionMethodItem(this, nameof(AddSeries), DesignStrings.AddSeries, nameof(Series)));

                AddDockAndGroupItems(items, "Axes, data labels, legend, titles");
            }

            /// <summary>
            /// Populates given collection of items with the axes, data labels, legend and title items.
            /// </summary>
            protected override void AddDataLabelItems(DesignerActionItemCollection items)
            {
                AddAxesItems(items);
                items.Add(new DesignerActionHeaderItem(DesignStrings.DataLabels, "Data Labels"));
                // A position of None means labels are hidden, so only an Add action is offered
                // then; content and position are shown only while labels are visible.
                if (LabelPosition != C1Chart.LabelPosition.None)
                {
                    items.Add(new DesignerActionPropertyItem(nameof(LabelContent), DesignStrings.Content, "Data Labels"));
                    items.Add(new DesignerActionPropertyItem(nameof(LabelPosition), DesignStrings.Position, "Data Labels"));
                    items.Add(new DesignerActionMethodItem(this, nameof(RemoveDataLabels), DesignStrings.Remove, "Data Labels"));
                }
                else
                {
                    items.Add(new DesignerActionMethodItem(this, nameof(AddDataLabels), DesignStrings.Add, "Data Labels"));
                }
                AddLegendAndTitleItems(items);
                AddChartGroupToggleItems(items);
            }

            protected virtual void AddSeriesChartTypeItem(DesignerActionItemCollection items)
            {
                items.Add(new DesignerActionPropertyItem(nameof(SeriesChartType), DesignStrings.ChartType, nameof(Series)));
            }

            protected virtual void AddSeriesItems(DesignerActionItemCollection items)
            {
                // Series properties
                items.Add(new DesignerActionHeaderItem(DesignStrings.Series, "Series"));
                items.Add(new DesignerActionPropertyItem(nameof(SeriesName), DesignStrings.Name, nameof(Series)));
                AddSeriesChartTypeItem(items);
                items.Add(new DesignerActionHeaderItem(DesignStrings.DataBinding, "Data Binding"));
                items.Add(new DesignerActionPropertyItem(nameof(SeriesBinding), DesignStrings.BindingY, "Data Binding"));
                items.Add(new DesignerActionPropertyItem(nameof(SeriesBindingX), DesignStrings.BindingX, "Data Binding"));

                // Symbols
                if (IsSymbolVisible)
                {
                    items.Add(new DesignerActionHeaderItem(DesignStrings.Symbol, "Symbol"));
                    items.Add(new DesignerActionPropertyItem(nameof(SeriesSymbolMarker), DesignStrings.Marker, "Symbol"));
                    items.Add(new DesignerActionPropertyItem(nameof(SeriesSymbolSize), DesignStrings.Size, "Symbol"));
                }

                // Fill
                if (IsFillVisible)
                {
                    items.Add(new DesignerActionHeaderItem(DesignStrings.Fill, "Fill"));
                    // The Auto action is shown only when an explicit colour is set; an empty
                    // colour already means the colour is chosen automatically.
                    if (!SeriesFillColor.IsEmpty)
                    {
                        items.Add(new DesignerActionMethodItem(this, nameof(AutoSeriesFill), DesignStrings.Auto, "Fill"));
                    }
                    items.Add(new DesignerActionPropertyItem(nameof(SeriesFillColor), DesignStrings.Color, "Fill"));
                }

                // Stroke (not offered for 'Scatter')
                if (ChartType != C1Chart.ChartType.Scatter)
                {
                    items.Add(new DesignerActionHeaderItem(DesignStrings.Stroke, "Stroke"));
                    if (!SeriesStrokeColor.IsEmpty)
                    {
                        items.Add(new DesignerActionMethodItem(this, nameof(AutoSeriesStroke), DesignStrings.Auto, "Stroke"));
                    }
                    items.Add(new DesignerActionPropertyItem(nameof(SeriesStrokeColor), DesignStrings.Color, "Stroke"));
                    items.Add(new DesignerActionPropertyItem(nameof(SeriesStrokeWidth), DesignStrings.Width, "Stroke"));
                    items.Add(new DesignerActionPropertyItem(nameof(SeriesStrokePattern), DesignStrings.LinePattern, "Stroke"));
                }

                items.Add(new DesignerActionMethodItem(this, nameof(DeleteSeries), DesignStrings.DeleteSeries));

                AddChartGroupToggleItems(items);
            }

            /// <summary>
            /// Creates a new data series, sets default name for it and adds to chart's collection
            /// </summary>
            public virtual void AddSeries()
            {
                // The default name counts existing series, e.g. with two series the new one is
                // "Series 3"; names may repeat after a deletion.
                var series = new Series { Name = string.Format("Series {0}", Chart.Series.Count + 1) };
                Chart.Series.Add(series);
                _designer.SelectedSeries = series;
                _designer.OnComponentChanged();
                RefreshDesigner(false);
            }

            /// <summary>
            /// Shows the collection editor for the series collection.
            /// </summary>
            /// <remarks>
            /// Can't bind this method to an item because collection editor requires UI  Context from the
            /// properties windows.  We actually call the internal object EditValue method passing in the
            /// owning control (control\series) and the property (Series) with the appropriate UITypeEditor.
            /// </remarks>
            public virtual void EditSeries()
            {
                _designer.EditorSeries(Chart, nameof(Series));
            }

            /// <summary>
            /// Deletes selected series.
            /// </summary>
            public void DeleteSeries()
            {
                var series = _designer.SelectedSeries;
                // The selection is cleared before removal so the glyph never keeps a series that
                // is no longer in the chart.
                _designer.SelectedSeries = null;
                Chart.Series.Remove(series);
                _designer.OnComponentChanged();
                RefreshDesigner(false);
            }

            /// <summary>
            /// Resets fill color of selected series to "Empty"
            /// </summary>
            public void AutoSeriesFill()
            {
                _designer.SetValue(CurrentSeries?.Style, nameof(CurrentSeries.Style.FillColor), Color.Empty);
                RefreshDesigner(true);
            }

            /// <summary>
            /// Resets stroke color of selected series to "Empty"
            /// </summary>
            public void AutoSeriesStroke()
            {
                _designer.SetValue(CurrentSeries?.Style, nameof(CurrentSeries.Style.StrokeColor), Color.Empty);
                RefreshDesigner(true);
            }

            // Shows data labels
            public void AddDataLabels()
            {
                LabelPosition = C1Chart.LabelPosition.Top;
                // Existing content is kept when labels are shown again; "{y}" is only a default
                // for empty content.
                if (string.IsNullOrEmpty(LabelContent))
                {
                    LabelContent = "{y}";
                }
                RefreshDesigner(true);
            }

            // Hides data labels
            public void RemoveDataLabels()
            {
                LabelPosition = C1Chart.LabelPosition.None;
                RefreshDesigner(true);
            }

            /// <summary>
            /// Switches the actions panel to display general properties and
            /// methods of FlexChart control.
            /// </summary>
            public override void ToChartGroup()
            {
                _designer.SelectedSeries = null;
                base.ToChartGroup();
                RefreshDesigner(true);
            }

            /// <summary>
            /// Switches the actions panel to display properties and methods
            /// related to the chart elements.
            /// </summary>
            public override void ToElementsGroup()
            {
                _designer.SelectedSeries = null;
                base.ToElementsGroup();
            }

            /// <summary>
            /// Sets X axis to be shown on the panel.
            /// </summary>
            public void ToAxisX()
            {
                _designer.SelectedElement = C1Chart.ChartElement.AxisX;
            }

            /// <summary>
            /// Sets Y axis to be shown on the panel.
            /// </summary>
            public void ToAxisY()
            {
                _designer.SelectedElement = C1Chart.ChartElement.AxisY;
            }
            #endregion // DesignerActionList overrides
        }
        #endregion

        #region Enum converters

        /// <summary>
        /// Provides converter for C1.Chart.Position enum considering the chart axes.
        /// </summary>
        private class AxisPositionConverter : EnumConverter
        {
            public AxisPositionConverter(Type type)
                : base(type)
            {

            }

            /// <summary>
            /// Returns valid Position values for the chart element to which the enum value belongs.
            /// </summary>
            /// <param name="context">An ITypeDescriptorContext object.</param>
            /// <returns>The set of valid Position values.</returns>
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                var designer = context.Instance as FlexChartDesigner.ChartDesignerActionList;
                // The X axis may be placed only at top or bottom and the Y axis only left or
                // right; with no selected axis the full enum is offered.
                if (designer != null && designer.SelectedAxis?.AxisType == C1Chart.AxisType.X)
                {
                    return new TypeConverter.StandardValuesCollection(new[] { C1Chart.Position.Top, C1Chart.Position.Bottom });
                }
                if (designer != null && designer.SelectedAxis?.AxisType == C1Chart.AxisType.Y)
                {
                    return new TypeConverter.StandardValuesCollection(new[] { C1Chart.Position.Left, C1Chart.Position.Right });
                }
                return base.GetStandardValues(context);
            }
        }

        /// <summary>
        /// Provides the converter for ChartType enum
        /// </summary>
        private class ChartTypeConverter : EnumConverter
        {
            public ChartTypeConverter(Type type) : base(type)
            {

            }
            /// <summary>
            /// Returns the set of valid chart type in FlexChart.
            /// </summary>
            /// <param name="context">An ITypeDescriptorContext object.</param>
            /// <returns>The set of valid chart types.</returns>
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return new TypeConverter.StandardValuesCollection(new[] {
                    C1Chart.ChartType.Column,
                    C1Chart.ChartType.Bar,
                    C1Chart.ChartType.Line,
                    C1Chart.ChartType.LineSymbols,
                    C1Chart.ChartType.Scatter,
                    C1Chart.ChartType.Area,
                    C1Chart.ChartType.Spline,
                    C1Chart.ChartType.SplineArea,
                    C1Chart.ChartType.SplineSymbols,
                    C1Chart.ChartType.Step,
                    C1Chart.ChartType.StepSymbols,
                    C1Chart.ChartType.StepArea
                });
            }
        }
        #endregion
    }
}
