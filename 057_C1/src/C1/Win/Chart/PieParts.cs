using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using C1.Chart;

namespace C1.Win.Chart
{
    /// <summary>
    /// Represents the data labels of a <see cref="FlexPie"/>.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PieDataLabel : IPieDataLabel, IStyleProvider
    {
        readonly FlexPieBaseHolder _owner;
        PieLabelPosition _position;
        string _content;
        bool _border, _connectingLine;
        int _offset;
        PieLabelOverlapping _overlapping;
        readonly ChartStyle _style = new ChartStyle();
        readonly ChartStyle _borderStyle = new ChartStyle(new String[] { "Font" });

        internal PieDataLabel(FlexChartBase owner)
        {
            _owner = new FlexPieBaseHolder(owner);
            _style.PropertyChanged += (s, e) => _owner.Redraw();
            _borderStyle.PropertyChanged += (s, e) => _owner.Redraw();
        }

        void Set<T>(ref T field, T value)
        {
            if (!Equals(field, value))
            {
                field = value;
                _owner.Redraw();
            }
        }

        /// <summary>Gets or sets where the labels sit.</summary>
        [DefaultValue(PieLabelPosition.None)]
        public PieLabelPosition Position { get { return _position; } set { Set(ref _position, value); } }

        /// <summary>Gets or sets the label template, e.g. "{name}: {p:0}%".</summary>
        [DefaultValue(null)]
        public string Content { get { return _content; } set { Set(ref _content, value); } }

        /// <summary>Gets or sets whether a border is drawn around the labels.</summary>
        [DefaultValue(false)]
        public bool Border { get { return _border; } set { Set(ref _border, value); } }

        /// <summary>Gets or sets the distance in pixels between a slice and its label.</summary>
        [DefaultValue(0)]
        public int Offset { get { return _offset; } set { Set(ref _offset, value); } }

        /// <summary>Gets or sets whether a line joins each label to its slice.</summary>
        [DefaultValue(false)]
        public bool ConnectingLine { get { return _connectingLine; } set { Set(ref _connectingLine, value); } }

        /// <summary>Gets or sets what happens to labels that don't fit their slices.</summary>
        [DefaultValue(PieLabelOverlapping.Default)]
        public PieLabelOverlapping Overlapping { get { return _overlapping; } set { Set(ref _overlapping, value); } }

        /// <summary>Gets the label style.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ChartStyle Style { get { return _style; } }

        /// <summary>Gets the border style.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ChartStyle BorderStyle { get { return _borderStyle; } }

        _Style IStyleProvider.GetStyle(string name)
        {
            var chartStyle = ((IStyleProvider)_owner.Chart).GetStyle(null);
            if (name == "Border")
            {
                var b = _borderStyle.ToStyle();
                if (b.Stroke == null && chartStyle != null) b.Stroke = chartStyle.Stroke;
                return b;
            }
            return _style.ToStyle().Combine(chartStyle);
        }

        void IStyleProvider.SetStyle(_Style style, string name)
        {
            if (name == "Border")
                _borderStyle.FromStyle(style);
            else
                _style.FromStyle(style);
        }

        public override string ToString()
        {
            return string.Empty;
        }

        /// <summary>The owner chart, redrawn when a label setting changes.</summary>
        class FlexPieBaseHolder
        {
            public FlexPieBaseHolder(FlexChartBase chart) { Chart = chart; }
            public FlexChartBase Chart { get; private set; }
            public void Redraw() { Chart?.Redraw(); }
        }
    }

    /// <summary>
    /// A slice of a <see cref="FlexPie"/> given directly (a list of slices can be the DataSource).
    /// </summary>
    public class FlexPieSlice
    {
        public FlexPieSlice()
        {
        }

        public FlexPieSlice(double value, string name)
        {
            Value = value;
            Name = name;
        }

        /// <summary>Gets or sets the value of the slice.</summary>
        public double Value { get; set; }

        /// <summary>Gets or sets the name of the slice.</summary>
        public string Name { get; set; }
    }

    /// <summary>
    /// A list of pie slices.
    /// </summary>
    public class FlexPieSliceCollection : ObservableCollection<FlexPieSlice>
    {
    }

    /// <summary>
    /// Animates a pie: on load the slices grow from nothing, on update they move from the values drawn
    /// last to the new ones. Progress runs from 0 to 1 in steps of the options' speed.
    /// </summary>
    internal class PieAnimator
    {
        readonly FlexPie _owner;
        double[] _from;
        bool _loaded;

        public PieAnimator(FlexPie owner)
        {
            _owner = owner;
            Progress = 1;
            AnimationLoad = new PieAnimationOptions();
            AnimationUpdate = new AnimationOptions();
        }

        public PieAnimationOptions AnimationLoad { get; private set; }
        public AnimationOptions AnimationUpdate { get; private set; }
        public AnimationSettings AnimationSettings { get; set; }
        public double Progress { get; private set; }

        AnimationOptions Current
        {
            get { return _loaded ? AnimationUpdate : (AnimationOptions)AnimationLoad; }
        }

        public bool AnimationEnabled
        {
            get
            {
                return _loaded ? (AnimationSettings & AnimationSettings.Update) != 0 : (AnimationSettings & AnimationSettings.Load) != 0;
            }
        }

        /// <summary>
        /// Keeps the values drawn by a finished frame: the next animation starts from them.
        /// </summary>
        public void StartAnimation(RenderContext context)
        {
            if (Progress == 1.0 && context != null && context.Values != null)
            {
                _from = (double[])context.Values.Clone();
                _loaded = true;
            }
        }

        public void StartTimer()
        {
            Progress = 0;
        }

        public bool HasNextStep()
        {
            Progress = Math.Min(1, Progress + Math.Max(0.01, Current.Speed));
            return Progress < 1;
        }

        public void EndAnimation()
        {
            Progress = 1;
        }

        /// <summary>
        /// The values of the current step: between the kept values (zero on load) and the new ones.
        /// </summary>
        public double[] GetValues(double[] values)
        {
            if (values == null || Progress >= 1)
            {
                return values;
            }
            double t = EasingFunctions.Evaluate(Progress, Current.Easing);
            var r = new double[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                double from = _from != null && i < _from.Length && DataUtils.IsValid(_from[i]) ? _from[i] : 0;
                double to = DataUtils.IsValid(values[i]) ? values[i] : 0;
                r[i] = from + (to - from) * t;
            }
            return r;
        }
    }
}
