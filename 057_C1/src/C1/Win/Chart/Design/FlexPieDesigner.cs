/*
 * Provides design-time support for pie and sunburst charts: an About verb, a glyph adorner on the
 * design surface, and a smart-tag action list. On initialization, the About verb names Sunburst or
 * FlexPie according to the control's type. A FlexPie with no data source is then given four sample
 * slices. The action list reads layout, binding and data-label values from the control and writes
 * them back by name through SetDesignerValue. Which items appear depends on the chart element
 * selected in the designer. Data labels are switched on and off by changing their position.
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
    /// Designer class for the <see cref="FlexPie"/> and <see cref="Sunburst"/> controls.
    /// </summary>
    public class FlexPieDesigner : ChartBaseDesigner
    {
        #region ** ActionList
        /// <summary>
        /// For internal use only.
        /// </summary>
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // A new list is built on every get. The selected element that shapes it is kept on
                // the designer.
                return new DesignerActionListCollection
                {
                    new FlexPieActionList(this)
                };
            }
        }

        private class FlexPieActionList : ChartActionList
        {
            private readonly FlexPieDesigner _designer;
            /// <summary>
            /// Resolved from the designer's Control on every access. It is null if the control is
            /// not a FlexPie, and every property below reads through it.
            /// </summary>
            private FlexPie _chart
            {
                get { return _designer.Control as FlexPie; }
            }

            public FlexPieActionList(FlexPieDesigner designer) : base(designer)
            {
                _designer = designer;
            }

            #region Properties

            #region fields

            /// <summary>
            /// The dropdown values come from InnerRadiusConverter. A chosen value is written by
            /// name through SetDesignerValue.
            /// </summary>
            [TypeConverter(typeof(InnerRadiusConverter))]
            public double InnerRadius
            {
                get { return _chart.InnerRadius; }
                set { SetDesignerValue(_chart, "InnerRadius", value); }
            }

            /// <summary>
            /// The dropdown values 0, 0.2 and 0.4 come from OffsetConverter.
            /// </summary>
            [TypeConverter(typeof(OffsetConverter))]
            public double Offset
            {
                get { return _chart.Offset; }
                set { SetDesignerValue(_chart, "Offset", value); }
            }

            [TypeConverter(typeof(AngleConverter))]
            public double StartAngle
            {
                get { return _chart.StartAngle; }
                set { SetDesignerValue(_chart, "StartAngle", value); }
            }

            public bool Reversed
            {
                get { return _chart.Reversed; }
                set{ SetDesignerValue(_chart, "Reversed", value); }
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

            public PieLabelPosition LabelPosition
            {
                get { return _chart.DataLabel.Position; }
                set { SetDesignerValue(_chart.DataLabel, "Position", value); }
            }

            #endregion //Data Labels and Data Tip

            #endregion //Properties

            #region Methods

            public void AddDataLabels()
            {
                // Labels are shown by moving their position from None to Outside. Existing content
                // is kept, and only empty content gets the "{value}" template.
                LabelPosition = PieLabelPosition.Outside;
                if (String.IsNullOrEmpty(LabelContent))
                {
                    LabelContent = "{value}";
                }
                RefreshDesigner(true);
            }

            public void RemoveDataLabels()
            {
                // Hiding only sets the position to None. Content is kept, so a later AddDataLabels
                // shows the same text again.
                LabelPosition = PieLabelPosition.None;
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
                items.Add(new DesignerActionPropertyItem("InnerRadius", DesignStrings.InnerRadius));
                items.Add(new DesignerActionPropertyItem("Offset", DesignStrings.Offset));
                items.Add(new DesignerActionPropertyItem("StartAngle", DesignStrings.StartAngle));
                items.Add(new DesignerActionPropertyItem("Reversed", DesignStrings.Reversed));
                items.Add(new DesignerActionPropertyItem("Palette", DesignStrings.Palette));
                items.Add(new DesignerActionHeaderItem(DesignStrings.DataBinding, "Data Binding"));
                items.Add(new DesignerActionPropertyItem("DataSource", DesignStrings.DataSource, "Data Binding"));
                items.Add(new DesignerActionPropertyItem("Binding", DesignStrings.BindingValue, "Data Binding"));
                items.Add(new DesignerActionPropertyItem("BindingName", DesignStrings.BindingName, "Data Binding"));
                // The empty string is passed as the label for the dock and group items.
                AddDockAndGroupItems(items, "");
            }

            protected override void AddDataLabelItems(DesignerActionItemCollection items)
            {
                items.Add(new DesignerActionHeaderItem(DesignStrings.DataLabels, "Data Labels"));
                // With labels shown, the panel offers content, position and Remove. With position
                // None, it offers only Add. The legend, title and group toggle items follow in
                // both cases.
                if (LabelPosition != PieLabelPosition.None)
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

            #region inner classes
            /// <summary>
            /// Supplies the inner-radius dropdown values: 0, 0.2, 0.4, 0.6 and 0.8.
            /// </summary>
            private class InnerRadiusConverter : StandardValuesConverterBase
            {
                public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
                {
                    return new StandardValuesCollection(new double[] { 0, 0.2, 0.4, 0.6, 0.8 });
                }
            }
            /// <summary>
            /// Supplies the offset dropdown values: 0, 0.2 and 0.4.
            /// </summary>
            private class OffsetConverter : StandardValuesConverterBase
            {
                public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
                {
                    return new StandardValuesCollection(new double[] { 0, 0.2, 0.4 });
                }
            }
            #endregion //inner classes
        }
        #endregion ** ActionList

        #region Overrides
        /// <summary>
        /// For internal use only.
        /// </summary>
        public override void Initialize(IComponent component)
        {
            // Base initialization runs first. The Control and Verbs used below are read after it.
            base.Initialize(component);
            // Only a Sunburst is named as such. Every other control is labelled FlexPie in the
            // verb text.
            string nameControl = Control is Sunburst ? "C1.Win.Chart.Sunburst" : "C1.Win.Chart.FlexPie";
            Verbs.Add(new DesignerVerb(string.Format(DesignStrings.AboutChartVerb, nameControl), ShowAboutBox));

            FlexPie chart = Control as FlexPie;
            // InitFlexPie reads DataSource from its argument, so the control must be a FlexPie at
            // this point.
            InitFlexPie(chart);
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
            _adorner.Glyphs.Add(glyph = new FlexPieGlyph(_behaviorService, _designerActionUIService, _selectionService, Component as FlexPie));
            // Registering the adorner with the behavior service is what puts the glyph on the
            // design surface.
            _behaviorService.Adorners.Add(_adorner);
        }
        #endregion //Overrides

        #region Methods

        private void InitFlexPie(FlexPie flexPieChart)
        {
            // Only a chart with no source is seeded. A chart with an existing source, even an
            // empty one, is left unchanged.
            if (flexPieChart.DataSource == null)
            {
                flexPieChart.BeginUpdate();
                // Four sample slices, named Slice1 to Slice4 and built with the numbers 1 to 4.
                // They are assigned inside the BeginUpdate/EndUpdate pair.
                flexPieChart.DataSource = new FlexPieSliceCollection
                {
                    new FlexPieSlice(1, "Slice1"),
                    new FlexPieSlice(2, "Slice2"),
                    new FlexPieSlice(3, "Slice3"),
                    new FlexPieSlice(4, "Slice4")
                };
                flexPieChart.EndUpdate();
            }
        }

        #endregion //Methods
    }
}
