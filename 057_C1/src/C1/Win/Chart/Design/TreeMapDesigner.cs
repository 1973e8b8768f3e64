/*
 * Provides design-time support for the TreeMap control: an About verb, a glyph adorner on the
 * design surface, and a smart-tag action list. The action list edits the treemap type, palette,
 * data source, value and name bindings, and data labels. It reads each value from the control and
 * writes it back by property name. Which items appear depends on the chart element selected in the
 * designer. The data-label group offers either Add or the full label settings, depending on
 * whether the label position is None.
 */
using C1.Chart;
using C1.Win.Chart.Localization;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design.Behavior;


namespace C1.Win.Chart.Design
{
    /// <summary>
    /// Like the pie designer, it offers value and name bindings rather than X/Y bindings and series
    /// actions.
    /// </summary>
    public class TreeMapDesigner : ChartBaseDesigner
    {
        #region ** ActionList
        /// <summary>
        /// For internal use only.
        /// </summary>
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // A new list is built on every get. Selection state lives on the designer.
                return new DesignerActionListCollection
                {
                    new TreeMapActionList(this)
                };
            }
        }

        private class TreeMapActionList : ChartActionList
        {
            private TreeMapDesigner _designer;
            private TreeMap _chart
            {
                // Resolved from the designer's Control on every access. It is null if the control
                // is not a TreeMap.
                get { return _designer.Control as TreeMap; }
            }

            public TreeMapActionList(TreeMapDesigner designer) : base(designer)
            {
                _designer = designer;
            }

            #region Properties

            #region fields

            public C1.Chart.TreeMapType ChartType
            {
                get { return _chart.ChartType; }
                set {
                    // The value goes through the designer's SetValue, while the other properties
                    // here use the list's SetDesignerValue.
                    _designer.SetValue(_chart, "ChartType", value);
                }
            }

            #endregion fields

            #region data bindings

            [AttributeProvider(typeof(IListSource))]
            [TypeConverter(typeof(DataSourceConverter))]
            public object DataSource
            {
                get { return _chart.DataSource; }
                set
                {
                    // The comparison is by reference, so assigning the same object again neither
                    // writes nor refreshes the panel. Any real change refreshes it.
                    if (_chart.DataSource != value)
                    {
                        SetDesignerValue(_chart, "DataSource", value);
                        RefreshDesigner(false);
                    }
                }
            }

            [TypeConverter(typeof(BindingConverter))]
            public string Binding
            {
                get { return _chart.Binding; }
                set { SetDesignerValue(_chart, "Binding", value); }
            }

            [TypeConverter(typeof(BindingConverter))]
            public string BindingName
            {
                get { return _chart.BindingName; }
                set { SetDesignerValue(_chart, "BindingName", value); }
            }
            #endregion //data bindings

            #region Data Labels and Data Tip

            public String LabelContent
            {
                get { return _chart.DataLabel.Content; }
                // Content and Position belong to the chart's DataLabel object, so writes target
                // that object rather than the chart.
                set { SetDesignerValue(_chart.DataLabel, "Content", value); }
            }

            public LabelPosition LabelPosition
            {
                get { return _chart.DataLabel.Position; }
                set { SetDesignerValue(_chart.DataLabel, "Position", value); }
            }

            #endregion //Data Labels and Data Tip

            #endregion //Properties

            #region Methods

            public void AddDataLabels()
            {
                // Labels are shown by moving their position from None to Center. Only empty
                // content gets the "{value}" template, so custom content survives a Remove
                // followed by an Add.
                LabelPosition = LabelPosition.Center;
                if (String.IsNullOrEmpty(LabelContent))
                {
                    LabelContent = "{value}";
                }
                RefreshDesigner(true);
            }

            public void RemoveDataLabels()
            {
                // Hiding only sets the position to None and leaves Content unchanged.
                LabelPosition = LabelPosition.None;
                RefreshDesigner(true);
            }

            #region overrides

            public override object GetDataSource()
            {
                // Gives the base list this chart's data source.
                return DataSource;
            }

            public override DesignerActionItemCollection GetSortedActionItems()
            {
                DesignerActionItemCollection list = new DesignerActionItemCollection();

                // Header, Footer and Legend each show only their own items. Any other selected
                // element gets the grouped items.
                switch (_designer.SelectedElement)
                {
                    case ChartElement.Header:
                        AddHeaderItems(list);
                        break;
                    case ChartElement.Footer:
                        AddFooterItems(list);
                        break;
                    case ChartElement.Legend:
                        AddLegendItems(list);
                        break;
                    default:
                        AddGroupItems(list);
                        break;
                }
                return list;
            }
            protected override void AddChartItems(DesignerActionItemCollection items)
            {
                // The names here must match public properties of this list or inherited ones,
                // because the panel resolves each item by name.
                items.Add(new DesignerActionPropertyItem("ChartType", DesignStrings.TreeMapType));
                items.Add(new DesignerActionPropertyItem("Palette", DesignStrings.Palette));
                items.Add(new DesignerActionHeaderItem(DesignStrings.DataBinding, "Data Binding"));
                items.Add(new DesignerActionPropertyItem("DataSource", DesignStrings.DataSource, "Data Binding"));
                items.Add(new DesignerActionPropertyItem("Binding", DesignStrings.BindingValue, "Data Binding"));
                items.Add(new DesignerActionPropertyItem("BindingName", DesignStrings.BindingName, "Data Binding"));
                AddDockAndGroupItems(items, "");
            }

            protected override void AddDataLabelItems(DesignerActionItemCollection items)
            {
                items.Add(new DesignerActionHeaderItem(DesignStrings.DataLabels, "Data Labels"));
                // With labels shown, the panel offers content, position and Remove. With position
                // None, it offers only Add. The legend, title and group toggle items follow in
                // both cases.
                if (LabelPosition != LabelPosition.None)
                {
                    items.Add(new DesignerActionPropertyItem("LabelContent", DesignStrings.Content, "Data Labels"));
                    items.Add(new DesignerActionPropertyItem("LabelPosition", DesignStrings.Position, "Data Labels"));
                    items.Add(new DesignerActionMethodItem(this, "RemoveDataLabels", DesignStrings.Remove, "Data Labels"));
                }
                else
                {
                    items.Add(new DesignerActionMethodItem(this, "AddDataLabels", DesignStrings.Add, "Data Labels"));
                }
                AddLegendAndTitleItems(items);
                AddChartGroupToggleItems(items);
            }

            #endregion //overrides

            #endregion //Methods
        }
        #endregion ** ActionList

        #region Overrides
        /// <summary>
        /// For internal use only.
        /// </summary>
        public override void Initialize(IComponent component)
        {
            // Base initialization runs first, and the About verb is then added after any verbs the
            // base added.
            base.Initialize(component);
            Verbs.Add(new DesignerVerb(string.Format(DesignStrings.AboutChartVerb, "C1.Win.Chart.TreeMap"), ShowAboutBox));
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        protected override void CreateAdorner()
        {
            // A new adorner holds one glyph bound to the behavior, action-UI and selection
            // services and to the component. The glyph is also stored in the inherited glyph
            // field.
            _adorner = new Adorner();
            _adorner.Glyphs.Add(glyph = new TreeMapGlyph(_behaviorService, _designerActionUIService, _selectionService, Component as TreeMap));
            // Registering the adorner with the behavior service is what puts the glyph on the
            // design surface.
            _behaviorService.Adorners.Add(_adorner);
        }
        #endregion //Overrides
    }
}
