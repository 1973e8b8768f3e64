/*
 * Design-time editor for a ChartDataSeriesCollection that can undo an edit and removes data-label
 * styles that no series uses once the dialog closes. EditValue saves every series as XML in
 * _origValue and its label style name in _oldStyleNames, suspends painting on non-web charts and
 * runs the base dialog. CreateInstance adds the style name of each series created in the dialog to
 * the same list. After the dialog returns, each name still used by a current series is struck off
 * the list and every remaining name is removed from the chart's style sheet.
 */
namespace C1.Win.C1Chart
{
    using System;
    using System.Drawing.Design;
    using System.ComponentModel;
    using System.Windows.Forms;
    using C1.Win.C1ChartBase;
    
    /// <exclude/>
    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    public class ChartDataSeriesCollectionEditor : c1CollectionEditor
    {
        private ChartDataSeriesCollection _currentCollection;
        /// <summary>
        /// XML snapshot of each series taken before editing, replayed on cancel; empty when the
        /// collection started empty.
        /// </summary>
        private string[] _origValue = null;
        /// <summary>
        /// Label style names of the starting series plus any created in the dialog; null outside
        /// EditValue, so CreateInstance records names only while an edit is open.
        /// </summary>
        private System.Collections.Generic.List<string> _oldStyleNames = null;

        public ChartDataSeriesCollectionEditor(Type type) : base(type)
        { }

        protected override void OnEditObjectChanged(object value)
        {
            if (value != null && value is ChartDataSeriesCollection)
            {
                ((ChartDataSeriesCollection)value).NotifyChanges();
            }
        }

        protected override object CreateInstance(Type type)
        {
            if (type.Equals(typeof(ChartDataSeries)) && m_value != null)
            {
                // The series is created through the collection, so it is already a member when the
                // dialog receives it.
                ChartDataSeries ser = ((ChartDataSeriesCollection)m_value).AddNewSeries();
                if (_oldStyleNames != null)
                    _oldStyleNames.Add(ser.DataLabelStore.StyleName);
                if (Environment.Version.Major >= 2)
                {
                    ser.Label = "";
                }
                return ser;
            }
            return base.CreateInstance(type);
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            // Reset first, so that a cancel after editing a value that is not a series collection
            // replays nothing.
            _origValue = null;
            if (value is ChartDataSeriesCollection)
            {
                _oldStyleNames = new System.Collections.Generic.List<string>();
                _currentCollection = (ChartDataSeriesCollection)value;
                StyleManager ds = _currentCollection.ParentData.ParentChart.m_ctrlStyle.GetStyleNode().GetSheet();
                if (_currentCollection.Count > 0)
                {
                    _origValue = new string[_currentCollection.Count];
                    for (int i = 0; i < _currentCollection.Count; i++)
                    {
                        _origValue[i] = _currentCollection[i].SerializeXml();
                        _oldStyleNames.Add(_currentCollection[i].DataLabelStore.StyleName);
                    }
                }
                else
                    _origValue = new string[0];
                baseChart c = _currentCollection.ParentData.ParentChart;
                // Painting is suspended only for non-web charts, and the counter is lowered under
                // the same test after the dialog.
                if (!c.m_isWeb) c.ChangeSuppressCount++; // Suspend painting;
                _currentCollection.SuppressStyleReset = true;
                object result = base.EditValue(context, provider, value);
                _currentCollection.SuppressStyleReset = false;
                if (!c.m_isWeb) c.ChangeSuppressCount--; // Resume painting;

                // Example: series with styles A and B, plus a series with style C that was added
                // and then deleted in the dialog, leave tmp as [C], so only C is removed from the
                // sheet.
                if (_oldStyleNames != null)
                {
                    System.Collections.Generic.List<string> tmp = _oldStyleNames;
                    _oldStyleNames = null;
                    for (int i = 0; i < _currentCollection.Count; i++)
                    {
                        string sn = _currentCollection[i].DataLabelStore.StyleName;
                        if (tmp.Contains(sn))
                            tmp.Remove(sn);
                    }
                    foreach (string s in tmp)
                    {
                        ds.RemoveStyle(s);
                    }
                }
                return result;
            }
            return base.EditValue(context, provider, value);
        }

        protected override void OnCancelButtonClick(object sender, EventArgs e)
        {
            if (m_value is ChartDataSeriesCollection)
            {
                ChartDataSeriesCollection pgc = (ChartDataSeriesCollection)m_value;
                // An empty snapshot (empty at start) restores an empty collection; with no
                // snapshot nothing is restored.
                if (_origValue != null)
                {
                    // The series are rebuilt as new ChartDataSeries objects from XML, so the
                    // instances that the dialog edited are not the ones put back.
                    pgc.Clear();
                    for (int i = 0; i < _origValue.Length; i++)
                    {
                        ChartDataSeries pg = new ChartDataSeries();
                        pg.DeserializeXml(_origValue[i]);
                        pgc.Add(pg);
                    }
                    // Cleared so that a second cancel in the same edit replays nothing.
                    _origValue = null;
                }
            }
        }

        protected override bool CanRemoveInstance(object inst)
        {
            // On runtimes with a major version below 2 the series is removed from the collection
            // here; later runtimes leave it in place, and removal is permitted in both cases.
            if (Environment.Version.Major < 2 && _currentCollection != null && inst is ChartDataSeries)
                _currentCollection.Remove((ChartDataSeries)inst);
            return true;
        }

        protected override void DestroyInstance(object inst)
        {
            base.DestroyInstance(inst);
        }
    }
}
