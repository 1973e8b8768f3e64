namespace C1.Win.C1Chart3D
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Globalization;
    using C1.Win.C1Chart3DBase;
    using System.Security.Permissions;
    using System.Security;

    /// <summary>
    /// Provides properties to work with a text label displayed on a chart.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Chart3DLabels
    {
        /// <summary>
        /// Chart that owns these labels; null until one of the constructors or AttachChart supplies
        /// it, and NotifyChanges dereferences it.
        /// </summary>
        private C1Chart3D _owner;
        private baseChartStyle _defaultStyle;

        /// <summary>
        /// Re-parents the default label style onto a new style node. The handler is removed before
        /// being added again so that repeated calls never leave it subscribed twice.
        /// </summary>
        internal void AttachStyle(Style2 parent)
        {
            if (_defaultStyle != null)
            {
                _defaultStyle.ChartStyleChanged -= new StyleChangedHandler(LabelsDefaultStyleChanged);
                _defaultStyle.SetStyleNode(parent);
            }
            else
            {
                _defaultStyle = new baseChartStyle(parent);
            }
            _defaultStyle.ChartStyleChanged += new StyleChangedHandler(LabelsDefaultStyleChanged);
        }

        internal Chart3DLabelsCollection labelItems = new Chart3DLabelsCollection();

        /// <summary>
        /// Parameterless form leaves the owner and default style unset; AttachChart and AttachStyle
        /// fill them in later.
        /// </summary>
        internal Chart3DLabels()
        {
            labelItems.owner = this;
        }

        internal Chart3DLabels(C1Chart3D owner)
        {
            labelItems = new Chart3DLabelsCollection();
            _owner = owner;
            // The default label style hangs off the chart's base style, so labels inherit from it
            // unless they override it.
            _defaultStyle = new baseChartStyle(_owner.CreateStyleEntry("LabelStyleDefault", _owner.ChartStyleBase));
            // Labels get a transparent background by default, so the chart shows through behind
            // the text.
            _defaultStyle.BackColor = Color.Transparent;
            _defaultStyle.ChartStyleChanged += new StyleChangedHandler(LabelsDefaultStyleChanged);
            labelItems.owner = this;
        }

        /// <summary>
        /// Adds new label.
        /// </summary>
        /// <returns>Newly added label.</returns>
        public Chart3DLabel AddNewLabel()
        {
            return LabelsCollection.AddNewLabel();
        }

        /// <summary>
        /// Removes the specified label from the collection.
        /// </summary>
        /// <param name="label">The label to remove.</param>
        public void Remove(Chart3DLabel label)
        {
            LabelsCollection.Remove(label);
        }

        /// <summary>
        /// Rebinds the collection and every existing label to this chart, as when labels were built
        /// before an owner existed.
        /// </summary>
        internal void AttachChart(C1Chart3D owner)
        {
            _owner = owner;
            LabelsCollection.owner = this;

            foreach (Chart3DLabel label in LabelsCollection)
            {
                LabelsCollection.InitializeLabel(label);
            }
        }

        internal C1Chart3D Chart
        {
            get { return _owner; }
        }

        internal int LabelCount
        {
            get { return labelItems.Count; }
        }

        /// <summary>
        /// Returns whether there is a label at the specified coordinates.
        /// </summary>
        /// <param name="x">Horizontal coordinate.</param>
        /// <param name="y">Vertical coordinate.</param>
        /// <param name="labelIndex">Index for the retrieved label.</param>
        /// <returns>Whether there is a label at the specified coordinates.</returns>
        public bool LabelFromCoord(int x, int y, ref int labelIndex)
        {
            int t;
            labelIndex = HitTestLabel(x, y, out t);
            return labelIndex >= 0;
        }

        /// <summary>
        /// Walks from the last label to the first, so the label drawn on top (drawn last by
        /// DrawLabels) wins the hit. Returns the list index, or -1 when nothing is hit; zIndex gets
        /// the nonzero value from the label's own HitTest, or 0 on a miss.
        /// </summary>
        internal int HitTestLabel(int x, int y, out int zIndex)
        {
            int i;
            int count = LabelCount;
            if (count > 0)
            {
                for (i = count - 1; i >= 0; i--)
                {
                    Chart3DLabel lab = this[i];
                    if (lab.Visible)
                    {
                        int ind = lab.HitTest(x, y);
                        if (ind != 0)
                        {
                            zIndex = ind;
                            return i;
                        }
                    }
                }
            }
            zIndex = 0;
            return -1;
        }

        /// <summary>
        /// Returns the label's own hit value rather than its list index; 0 means no hit.
        /// </summary>
        internal int LabelIndexAt(int x, int y)
        {
            int zIndex;
            HitTestLabel(x, y, out zIndex);
            return zIndex;
        }

        /// <summary>
        /// Draws in list order, so later labels paint over earlier ones, the reverse of the
        /// HitTestLabel search.
        /// </summary>
        internal void DrawLabels(System.Drawing.Graphics g, Rectangle clipRect)
        {
            int count = labelItems.Count;
            if (count > 0)
            {
                for (int ind = 0; ind < count; ind++)
                {
                    Chart3DLabel lab = this[ind];
                    if (lab != null && lab.Visible)
                    {
                        lab.Draw(g, clipRect);
                    }
                }
            }
        }
    
        /// <summary>
        /// Notifies about changes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void NotifyChanges()
        {
            _owner.Invalidate();
        }

        private void LabelsDefaultStyleChanged(object sender, StyleChangedEventArgs e)
        {
            NotifyChanges();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Browsable(false)]
        internal baseChartStyle LabelStyleBase
        {
            get { return _defaultStyle; }
        }

        /// <summary>
        /// Gets the default label style.
        /// </summary>
        [LocalizedDescription("Gets the default label style")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Style DefaultStyle
        {
            get
            {
                return _owner.DefaultLabelStyle;
            }
        }

        /// <summary>
        /// Gets label collection.
        /// </summary>
        [LocalizedDescription("Gets label collection")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Chart3DLabelsCollection LabelsCollection
        {
            get
            {
                return labelItems;
            }
        }

        /// <summary>
        /// Provides item access to the Chart3DLabels label collection.
        /// </summary>
        /// <param name="index">Label index. Index must be between 0 and one 
        /// less than the count of labels in the collection.</param>
        /// <returns>The label at the specified index.</returns>
        public Chart3DLabel this[int index]
        {
            get
            {
                return LabelsCollection[index];
            }
            set
            {
                LabelsCollection[index] = value;
            }
        }

        /// <summary>
        /// Provides item access to the Chart3DLabels label collection.
        /// </summary>
        /// <param name="name">Label identifier.</param>
        /// <returns>The label at the specified index.</returns>
        public Chart3DLabel this[string name]
        {
            get
            {
                return LabelsCollection[name];
            }
        }

        /// <summary>
        /// Gets a string that represents the current object.
        /// </summary>
        /// <returns>The string that represents the current object.</returns>
        public override string ToString()
        {
            // Current culture for the number only; the " label(s)" suffix is fixed text.
            return LabelsCollection.Count.ToString(CultureInfo.CurrentCulture) + " label(s)";
        }
    }
}
