/*
 * Turns a data source into pie slice values and names and draws them through a renderer on a GDI
 * engine. Setting DataSource, DataMember, Binding or BindingName calls DataChanged, which drops
 * the cached arrays and sets _dirty. When the renderer next asks for values or names, Bind runs
 * again. Bind splits a comma-separated Binding into one value array per pie, and _BindSingle reads
 * each one from a CurrencyManager, a FlexPieSlice sequence or a plain enumerable. Change
 * notifications from the source's collection, its items, an IBindingList or the CurrencyManager
 * all lead back to DataChanged. Redraw either starts a timer-driven animation or just invalidates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using C1.Chart;
using C1.Util.Licensing;
using C1.Win.Chart.Localization;
using C1.Win.Chart.Design;

namespace C1.Win.Chart
{
  /// <summary>
  /// Represents a charting control that renders pie chart.
  /// </summary>
  [ToolboxItem(true)]
  [Designer(typeof(FlexPieDesigner))]
  [ToolboxBitmap(typeof(FlexChart), "FlexChart.png")]
  [LicenseProvider]
  [C1AboutName("C1.Win.Chart.FlexPie")]
  [C1Description("FlexPie", "Represents a charting control that renders pie chart.")]
  public class FlexPie : FlexChartBase, IPieChart, IPieAnimationHost, IMultiPieChart
  {
    /// <summary>
    /// Start angle of the first slice, in degrees; changing it only redraws and does not rebind.
    /// </summary>
    double m_start;
    private double m_innerRadius;
    private double m_offset;
    private bool m_reversed;
    /// <summary>
    /// Position of the selected slice; defaults to None.
    /// </summary>
    private Position m_pos = Position.None;
    private double m_selOffset;

    /// <summary>
    /// Current data source; change handlers are attached to it and its items while it is set.
    /// </summary>
    private object _ds;
    private string m_dataMember;
    private string m_binding;
    private string m_bindingName;
    private string[] m_titles;

    /// <summary>
    /// Initializes a new instance of the FlexPie class.
    /// </summary>
    public FlexPie()
    {
      ProviderInfo.Validate(typeof(FlexPie), this);

      _eng = new GdiRenderEngine();
      Renderer = renderer = CreateChartRenderer();
      _dataLabel = new PieDataLabel(this);
      anim = new PieAnimator(this);
    }



    [C1Category("Data")]
    [C1Description("FlexPie.DataSource", "Gets or sets the collection of objects that contains the data for the pie chart.")]
    [TypeConverter("System.Windows.Forms.Design.DataSourceConverter, System.Design")]
    public object DataSource
    {
      get
      {
        return _ds;
      }
      set
      {
        // Reference comparison, so assigning the same object again does nothing and does not
        // rebind.
        if (_ds != value)
        {
          // Item handlers come off the old items before the field changes, because
          // HandleDataSourceListen works on whatever _ds holds.
          HandleDataSourceListen(false);

          var prev = _ds as System.Collections.Specialized.INotifyCollectionChanged;
          if (prev != null)
            prev.CollectionChanged -= _ds_CollectionChanged;
          _ds = value;

          var nw = _ds as System.Collections.Specialized.INotifyCollectionChanged;
          if (nw != null)
            nw.CollectionChanged += _ds_CollectionChanged;

          // The caches are cleared before the new items are hooked, so the first repaint rebinds
          // against the new source.
          DataChanged();
          Redraw();
          HandleDataSourceListen(true);
        }
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public bool ShouldSerializeDataSource()
    {
      // In design mode a FlexPieSliceCollection source is left out of serialization through this
      // property; at run time any non-null source counts.
      if (DesignMode)
        return DataSource != null && !(DataSource is FlexPieSliceCollection);
      else
        return DataSource != null;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public void ResetDataSource()
    {
      DataSource = null;
    }

    /// <summary>
    /// Only an IList whose first item implements INotifyPropertyChanged is handled; every item in
    /// it is then cast to that interface.
    /// </summary>
    private void HandleDataSourceListen(bool b)
    {
      if (_ds is IList)
      {
        var list = _ds as IList;
        if (list.Count > 0 && list[0] is INotifyPropertyChanged)
        {
          if (b)
          {
            foreach (INotifyPropertyChanged val in list)
              val.PropertyChanged += item_PropertyChanged;
          }
          else
          {
            foreach (INotifyPropertyChanged val in list)
              val.PropertyChanged -= item_PropertyChanged;
          }
        }
      }
    }

    /// <summary>
    /// A property change on any single item throws away the whole cached data set and redraws.
    /// </summary>
    void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      DataChanged();
      Redraw();
    }

    [C1Category("Data")]
    [Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
    [DefaultValue(null)]
    [C1Description("FlexPie.DataMember", "Gets or sets the name of the DataMember, if any, for the DataSource.")]
    public string DataMember
    {
      get
      {
        return m_dataMember;
      }
      set
      {
        if (m_dataMember != value)
        {
          m_dataMember = value;
          DataChanged();
          Redraw();
        }
      }
    }

    [C1Category("Data")]
    [DefaultValue(null)]
    [C1Description("FlexPie.Binding", "Gets or sets the name of the property that contains numeric values for the pie slices.")]
    public string Binding
    {
      get
      {
        return m_binding;
      }
      set
      {
        if (m_binding != value)
        {
          m_binding = value;
          DataChanged();
          Redraw();
        }
      }
    }

    [C1Category("Data")]
    [DefaultValue(null)]
    [C1Description("FlexPie.BindingName", "Gets or sets the name of the property that contains label for the pie slices and legend.")]
    public string BindingName
    {
      get
      {
        return m_bindingName;
      }
      set
      {
        if (m_bindingName != value)
        {
          m_bindingName = value;
          DataChanged();
          Redraw();
        }
      }
    }

    [DefaultValue(0d)]
    [C1Description("FlexPie.StartAngle", "Gets or sets the starting angle for the pie slices, in degrees.")]
    public double StartAngle
    {
      get
      {
        return m_start;
      }
      set
      {
        if (m_start != value)
        {
          m_start = value;
          Redraw();
        }
      }
    }

    [DefaultValue(0d)]
    [C1Description("FlexPie.InnerRadius", "Gets or sets the size of the pie's inner radius.")]
    public double InnerRadius
    {
      get
      {
        return m_innerRadius;
      }
      set
      {
        if (m_innerRadius != value)
        {
          m_innerRadius = value;
          Redraw();
        }
      }
    }
    [DefaultValue(0d)]
    [C1Description("FlexPie.Offset", "Gets or sets the offset of the slices from the pie center.")]
    public double Offset
    {
      get
      {
        return m_offset;
      }
      set
      {
        if (m_offset != value)
        {
          m_offset = value;
          Redraw();
        }
      }
    }

    [DefaultValue(false)]
    [C1Description("FlexPie.Reversed", "Gets or sets a value that determines whether angles are reversed (counter-clockwise).")]
    public bool Reversed
    {
      get
      {
        return m_reversed;
      }
      set
      {
        if (m_reversed != value)
        {
          m_reversed = value;
          Redraw();
        }
      }
    }

    [DefaultValue(Position.None)]
    [C1Description("FlexPie.SelectedItemPosition", "Gets or sets the position of the selected slice.")]
    public Position SelectedItemPosition
    {
      get
      {
        return m_pos;
      }
      set
      {
        if (m_pos != value)
        {
          m_pos = value;
          Redraw();
        }
      }
    }

    [DefaultValue(0d)]
    [C1Description("FlexPie.SelectedItemOffset", "Gets or sets the offset of the selected slice from the pie center.")]
    public double SelectedItemOffset
    {
      get
      {
        return m_selOffset;
      }
      set
      {
        if (m_selOffset != value)
        {
          m_selOffset = value;
          Redraw();
        }
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [C1Description("FlexPie.DataLabel", "Gets the chart data label.")]
    public PieDataLabel DataLabel
    {
      get
      {
        return _dataLabel;
      }
    }

    [C1Description("FlexPie.Titles", "Gets or sets the pie titles.")]
    public string[] Titles
    {
      get
      {
        return m_titles;
      }
      set
      {
        if (m_titles != value)
        {
          m_titles = value;
          Redraw();
        }
      }
    }

    public override HitTestInfo HitTest(Point pt)
    {
      // Converts the WinForms point to the renderer's own point type and lets the renderer decide
      // which slice, if any, was hit.
      return renderer.HitTest(new _Point(pt.X, pt.Y));
    }

    double[] IPieChart.GetValues()
    {
      // Values are bound lazily: they are read only when the cache is marked dirty, and this
      // returns the first pie's values.
      if (_dirty)
        Bind();

      return _valsCur;
    }

    string[] IPieChart.GetNames()
    {
      if (_dirty)
        Bind();

      return _namesCur;
    }

    string[] IPieChart.GetLegendLabels()
    {
      // Legend labels are the same array as the slice names.
      if (_dirty)
        Bind();

      return _namesCur;
    }

    IPieDataLabel IPieChart.DataLabel
    {
      get { return _dataLabel; }
    }

    object IPieChart.GetItem(int i)
    {
      // An IList is indexed directly after a bounds check, and any other enumerable is walked
      // while counting. For example, i = 2 returns the third item. An index out of range, a
      // negative index or a non-enumerable source gives null.
      object item = null;
      var ds = DataSource as IList;
      if (ds != null)
      {
        if (i >= 0 && i < ds.Count)
          item = ds[i];
      }
      else
      {
        var eum = DataSource as IEnumerable;
        if (eum != null)
        {
          int idx = 0;
          foreach (object o in eum)
          {
            if (idx == i)
            {
              item = o;
              break;
            }
            idx++;
          }
        }
      }

      return item;
    }


    /// <summary>
    /// Called from the constructor, so an override runs before any derived constructor body has
    /// run.
    /// </summary>
    internal virtual ChartRenderer2 CreateChartRenderer()
    {
      return new ChartRenderer2(this);
    }

    #region painting
    /// <summary>
    /// Overrides <see cref="Control.OnPaint"/>.
    /// </summary>
    /// <param name="pe">A <see cref="PaintEventArgs"/> that contains the event data.</param>
    protected override void OnPaint(PaintEventArgs pe)
    {
      base.OnPaint(pe);

      // The engine draws on this paint's Graphics, so it must be set before renderer.Draw.
      _eng.SetGraphics(pe.Graphics);

      // HighSpeed turns antialiasing off; every other mode uses AntiAlias.
      if (SmoothingMode == ChartSmoothingMode.HighSpeed)
        pe.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
      else
        pe.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
      renderer.Draw(_eng, ClientSize.Width, ClientSize.Height);
    }

    /// <summary>
    /// Overrides <see cref="Control.OnSizeChanged"/>.
    /// </summary>
    /// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
    // ReSharper disable once RedundantOverridenMember
    protected override void OnSizeChanged(EventArgs e)
    {
      base.OnSizeChanged(e);
      // A resize invalidates so that the pie is laid out again for the new client size.
      Invalidate();
    }
    #endregion


    #region mouse handling
    /// <summary>
    /// Overrides <see cref="Control.OnMouseClick"/>.
    /// </summary>
    /// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
    protected override void OnMouseClick(MouseEventArgs e)
    {
      base.OnMouseClick(e);
      // Clicks change the selection only in point selection mode.
      if(SelectionMode == ChartSelectionMode.Point)
        HitTestPoint(e.X, e.Y);
    }

    // process mouse click for point selection
    private void HitTestPoint(int x, int y)
    {
      var hti = HitTest(new Point(x, y));
      // A hit counts only when a slice index was found and the renderer's distance is below 2; a
      // click anywhere else clears the selection.
      if (hti.PointIndex >= 0 && hti.Distance < 2)  
        SelectedIndex = hti.PointIndex;
      else
        SelectedIndex = -1; // reset SelectedIndex
    }
    #endregion

    #region events
    /// <summary>
    /// Fires before rendering slice.
    /// </summary>
    [C1Description("FlexPie.SliceRendering", "Fires before rendering slice.")]
    public event EventHandler<RenderSliceEventArgs> SliceRendering;
    /// <summary>
    /// Fires after rendering slice.
    /// </summary>
    [C1Description("FlexPie.SliceRendered", "Fires after rendering slice.")]
    public event EventHandler<RenderSliceEventArgs> SliceRendered;
    /// <summary>
    /// Fires before rendering slice data label.
    /// </summary>
    [C1Description("FlexPie.LabelRendering", "Fires before rendering label.")]
    public event EventHandler<RenderPieDataLabelEventArgs> LabelRendering;
    /// <summary>
    /// Fires after rendering slice data label.
    /// </summary>
    [C1Description("FlexPie.LabelRendered", "Fires after rendering label.")]
    public event EventHandler<RenderPieDataLabelEventArgs> LabelRendered;

    #region IPieChart Members

    /// <summary>
    /// Returns false when a handler set Cancel, which tells the renderer to skip the slice. With no
    /// handlers it returns true. The double geometry is narrowed to float for the event args.
    /// </summary>
    bool IPieChart.OnSliceRendering(IRenderEngine eng, double centerX, double centerY, int index, double r, double ir, double angle, double sweep)
    {
      if (SliceRendering != null)
      {
        var e = new RenderSliceEventArgs(eng, (float)centerX, (float)centerY, index, (float)r, (float)ir, (float)angle, (float)sweep);
        SliceRendering(this, e);
        return !e.Cancel;
      }
      return true;
    }

    void IPieChart.OnSliceRendered(IRenderEngine engine, double centerX, double centerY, int index, double r, double ir, double angle, double sweep)
    {
      if(SliceRendered != null)
        SliceRendered(this, new RenderSliceEventArgs(engine, (float)centerX, (float)centerY, index, (float)r, (float)ir, (float)angle, (float)sweep));
    }

    /// <summary>
    /// A handler may replace the label text through e.Text, which is written back through the ref
    /// parameter, or cancel the label.
    /// </summary>
    bool IPieChart.OnLabelRendering(IRenderEngine engine, ref string text, double lcx, double lcy, int index, double r, double ir, double angle, double sweep)
    {
      if (LabelRendering != null)
      {
        var e = new RenderPieDataLabelEventArgs(engine, text, (float)lcx, (float)lcy, index, (float)r, (float)ir, (float)angle, (float)sweep);
        LabelRendering(this, e);
        text = e.Text;
        return !e.Cancel;
      }
      else
        return true;
    }
    void IPieChart.OnLabelRendered(IRenderEngine engine, string text, double lcx, double lcy, int index, double r, double ir, double angle, double sweep)
    {
      if (LabelRendered != null)
        LabelRendered(this, new RenderPieDataLabelEventArgs(engine, text, (float)lcx, (float)lcy, index, (float)r, (float)ir, (float)angle, (float)sweep));
    }
    #endregion
    #endregion

    #region data bindings
    /// <summary>
    /// Cached values and names of the first pie; null means they have not been read since the last
    /// DataChanged.
    /// </summary>
    private double[] _valsCur;
    private string[] _namesCur;

    /// <summary>
    /// The IBindingList that Bind subscribed to; DataChanged unsubscribes from it.
    /// </summary>
    private IBindingList _blist;
    /// <summary>
    /// CurrencyManager used by the current binding; its ListChanged event is hooked while it is
    /// held here.
    /// </summary>
    private CurrencyManager _lm_val;
    internal ChartRenderer2 renderer;
    private GdiRenderEngine _eng;

    protected bool _dirty; // true if data binding have to be re-binded

#pragma warning disable 108, 114
    private PieDataLabel _dataLabel;
#pragma warning restore 108, 114

    // clears data-binding state:
    private void DataChanged()
    {
      // Clears the caches and sets _dirty, then drops both the IBindingList subscription and the
      // CurrencyManager. It does not repaint by itself.
      _namesCur = null;
      _valsCur = null;
      _dirty = true;
      if (_blist != null)
      {
        _blist.ListChanged -= _bl_ListChanged;
        _blist = null;
      }

      FreeBindings();
    }

    /// <summary>
    /// Only marks the data dirty; nothing here asks for a repaint.
    /// </summary>
    private void _bl_ListChanged(object sender, ListChangedEventArgs e)
    {
      DataChanged();
    }

    private void HandlePropertyChanged()
    {
      // _lm_val must be assigned before this call, because the handler is hooked on the manager
      // held at that moment.
      if (_lm_val != null)
        _lm_val.ListChanged += HandleListChanged;
    }

    private void RemovePropertyChanged()
    {
      if (_lm_val != null)
        _lm_val.ListChanged -= HandleListChanged;

    }

    /// <summary>
    /// Calls Invalidate directly instead of Redraw, so a change reported by the CurrencyManager
    /// repaints without starting the update animation.
    /// </summary>
    private void HandleListChanged(object sender, ListChangedEventArgs e)
    {
      // The cached data is dropped and marked dirty, so the next read rebinds.
      DataChanged();
      Invalidate();
    }

    private bool CanBind
    {
      get
      {
        // Binding through a CurrencyManager is tried only for a source that Series.IsTabularSource
        // accepts.
        return _ds != null && Series.IsTabularSource(_ds);
      }
    }

    private void FreeBindings()
    {
      // The handler is removed before the reference is dropped, so the old manager no longer calls
      // back.
      if (_lm_val != null)
      {
        RemovePropertyChanged();
        _lm_val = null;
      }

      if (_valsCur != null)
        _valsCur = null;

      if (_namesCur != null)
        _namesCur = null;
    }

    protected virtual void Bind()
    {
      // Binding may hold several value fields separated by commas, one per pie.
      string b = Binding; // value binding
      bool hasData = false;

      // multipie
      valCurNew.Clear();
      // The per-pie lists are rebuilt from scratch on every bind.
      titlesCur.Clear();

      if (b != null && b.IndexOf(',') >= 0)
      {
        // Only non-empty parts count as groups. For example, "A,,B" gives _nGroups = 2 with titles
        // "A" and "B".
        _nGroups = 0;
        var bindings = b.Split(new char[] {','});
        for (int i = 0; i < bindings.Length; i++)
        {
          if (string.IsNullOrEmpty(bindings[i]))
            continue;
          _nGroups++;
          // Only the first group gets BindingName. Later calls pass no label, so in the
          // CurrencyManager and plain enumerable paths they leave the first group's names in
          // place.
          valCurNew.Add(_BindSingle(bindings[i], valCurNew.Count == 0 ? BindingName : null));
          titlesCur.Add(bindings[i]);
        }

        // The data counts as present only when the first group produced values, and that group
        // becomes _valsCur.
        hasData = valCurNew.Count > 0 && valCurNew[0] != null;
        if (hasData)
          _valsCur = valCurNew[0];
      }
      else
      {
        _valsCur = _BindSingle(b, BindingName);
        // multipie
        valCurNew.Add(_valsCur);
        _nGroups = 1;
        hasData = _valsCur != null;
      }

      if (hasData)
      {
        // The IBindingList is subscribed only when some data was found.
        if (_ds is IBindingList)
        {
          _blist = _ds as IBindingList;
          _blist.ListChanged += _bl_ListChanged;
        }
      }

      // The cache is marked clean even when no data was found, so nothing is retried until the
      // next DataChanged.
      _dirty = false;
    }

    private double[] _BindSingle(string b, string label)
    {
      // in case of euqals binding names (b=="V;N") , the binding name still exist
      double[] vals = null;
      // The CurrencyManager path needs a non-blank field, a tabular source and a BindingContext.
      // When it is taken it always returns from inside this block.
      if (!string.IsNullOrWhiteSpace(b) && CanBind && BindingContext != null)
      {
        CurrencyManager val = null;
        string name_val = null, name_label = null;

        try
        {
          // BindingMemberInfo splits the text at the last dot. For example, "A.cb" gives the path
          // "A" and the field "cb", and a plain "cb" gives an empty path.
          var bi = new BindingMemberInfo(b);
          // when the binding has no path, the data member is used to get the list.
          // when m_binding = "A.cb" , BindingContext[m_ds, m_bmemb] will return the childlist.
          var memberBindng = string.IsNullOrEmpty(bi.BindingPath) ? m_dataMember : bi.BindingPath;
          // With no path and no DataMember the source itself is looked up; otherwise the child
          // list named by the member is used.
          object lm = memberBindng == null ? BindingContext[_ds] : BindingContext[_ds, memberBindng];
          if (lm is CurrencyManager)
          {
            val = (CurrencyManager)lm;
            name_val = bi.BindingField;

            if (!string.IsNullOrWhiteSpace(label))
            {
              name_label = label;
              // A dotted label keeps only its last part. For example, "A.Name" becomes "Name".
              if (name_label.Contains('.'))
                name_label = name_label.Substring(name_label.LastIndexOf('.') + 1);
            }
          }
        }
        catch
        {
          // If the binding cannot be resolved, the current manager is released. val stays null, so
          // this call returns null values.
          FreeBindings();
        }

        // Switching managers releases the old one, which also clears the cached values and names,
        // and hooks the new one. Keeping the same manager leaves a single subscription.
        if (_lm_val != val)
        {
          FreeBindings();
          _lm_val = val;
          HandlePropertyChanged();
        }

        if (_lm_val != null)
        {
          if (!string.IsNullOrWhiteSpace(name_val))
          {
            var val2 = Series.ReadNumericColumns(_lm_val, new string[] { name_val });
            // Only the first column of the numeric read is used as the slice values.
            if (val2 != null && val2.GetLength(0) > 0)
              vals = val2[0];
          }

          if (!string.IsNullOrWhiteSpace(name_label))
          {
            var val2 = Series.ReadRawColumns(_lm_val, new string[] { name_label });
            if (val2 != null && val2[0] != null && val2.GetLength(0) > 0)
            {
              _namesCur = new string[val2[0].Length];
              for (int i = 0; i < _namesCur.Length; i++)
              {
                var v = val2[0][i];
                // Null and DBNull give a null name, a string is kept as it is, and anything else
                // goes through Convert.ToString; a failed conversion also gives null.
                if (v == null || v is DBNull)
                  _namesCur[i] = null;
                else if (v is string)
                  _namesCur[i] = v as string;
                else
                {
                  try {
                    _namesCur[i] = Convert.ToString(v);
                  }
                  catch
                  {
                    _namesCur[i] = null;
                  }
                }
              }
            }
          }
        }

        _dirty = false;

        return vals;
      }

      // take data from IEnumerable
      var eumVals = _ds as IEnumerable;
      // A FlexPieSlice sequence ignores both b and label and always replaces the names with the
      // slices' own Name values.
      if(eumVals is IEnumerable<FlexPieSlice>)
      {
        var names = new List<string>();
        var vals1 = new List<double>();

        foreach(FlexPieSlice slice in eumVals)
        {
          vals1.Add(slice.Value);
          names.Add(slice.Name);
        }

        _namesCur = names.ToArray();
        return vals1.ToArray();
      }

      // A source that is not enumerable but is an IListSource is read through the list it returns.
      if (eumVals == null)
      {
        var lit = _ds as IListSource;
        if (lit != null)
          eumVals = lit.GetList();
      }

      if (eumVals != null)
      {
        // A name list is built only when a label is given, and a value list only when a field is
        // given; a blank field therefore returns null values.
        var list1 = string.IsNullOrEmpty(label) ? null : new List<string>();
        var list2 = string.IsNullOrEmpty(b) ? null : new List<double>();
        foreach (var item in eumVals)
        {
          if (item != null)
          {
            if (list1 != null)
            {
              var val = DataUtils.GetValue(item, label);
              string s2 = val == null ? null : val.ToString();
              list1.Add(s2);
            }

            if (list2 != null)
            {
              var val = DataUtils.GetValue(item, b);
              var dval = DataUtils.ToDouble(val);
              list2.Add(dval);
            }
          }
          else
          {
            // A null item still adds a null name and a NaN value, so the positions in both arrays
            // stay aligned with the source items.
            if (list1 != null)
              list1.Add(null);
            if (list2 != null)
              list2.Add(double.NaN);
          }
        }

        if (list1 != null)
          _namesCur = list1.ToArray();
        if (list2 != null)
          vals = list2.ToArray();
      }

      return vals;
    }


    private void _ds_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
      // A collection change rebinds and redraws. Items added later are not hooked for property
      // changes here.
      DataChanged();
      Redraw();
    }

    protected override void Dispose(bool disposing)
    {
      // The handlers come off the data source, so a source that lives on no longer reaches a
      // disposed control.
      if (disposing)
      {
        HandleDataSourceListen(false);
        var prev = _ds as System.Collections.Specialized.INotifyCollectionChanged;
        if (prev != null)
          prev.CollectionChanged -= _ds_CollectionChanged;
        if (_blist != null)
          _blist.ListChanged -= _bl_ListChanged;
        RemovePropertyChanged();
      }
      base.Dispose(disposing);
    }

    double IPieChart.GetSum()
    {
      return renderer.GetSum(null);
    }
    #endregion

    #region Animation
    private Timer _timer;
    private PieAnimator anim;

    /// <summary>
    /// Gets the load animation options.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [C1Description("FlexPie.AnimationLoad", "Gets the load animation options.")]
    public PieAnimationOptions AnimationLoad
    {
      get
      {
        return anim.AnimationLoad;
      }
    }

    /// <summary>
    /// Gets the update animation options.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [C1Description("FlexPie.AnimationUpdate", "Gets the update animation options.")]
    public AnimationOptions AnimationUpdate
    {
      get
      {
        return anim.AnimationUpdate;
      }
    }

    /// <summary>
    /// Gets or sets the animation settings.
    /// </summary>
    [C1Description("FlexPie.AnimationSettings", "Gets or sets the animation settings.")]
    public AnimationSettings AnimationSettings
    {
      get
      {
        return anim.AnimationSettings;
      }
      set
      {
        anim.AnimationSettings = value;
      }
    }

    // animation provider
    bool IPieAnimationHost.IsAnimating
    {
      get
      {
        // Counts as animating whenever the progress is not exactly 1.0.
        return anim.Progress != 1.0;
      }
    }

    double IPieAnimationHost.AnimationProgress
    {
      get
      {
        return anim.Progress;
      }
    }

    object IPieAnimationHost.DataSource { get { return DataSource; } }

    void IPieAnimationHost.Animate(RenderContext a)
    {
      anim.StartAnimation(a);
    }

    double[] IPieAnimationHost.GetAnimatedValues(double[] v)
    {
      return anim.GetValues(v);
    }

    void StartAnimation()
    {
      // The tooltip is hidden because CanShowTooltip is false for as long as the animation runs.
      HideTooltip();
      // The timer is created once and reused for later animations.
      if (_timer == null)
      {
        _timer = new Timer();
        _timer.Tick += new EventHandler(this._timer_Tick);
      }
      // anim.StartTimer is called before the first Invalidate, so the first frame painted already
      // belongs to the new run.
      anim.StartTimer();
      Invalidate();

      _timer.Interval = AnimationOptions.TimerInterval; // msec
      _timer.Start();
    }

    void EndAnimation()
    {
      anim.EndAnimation();
    }

    void _timer_Tick(object sender, EventArgs e)
    {
      // When no step is left the timer stops and the animation ends. The control is still
      // invalidated so that the final frame gets painted.
      if (!anim.HasNextStep())
      {
        _timer.Stop();
        EndAnimation();
      }
      Invalidate();
    }

    public override void Redraw()
    {
      // While updating is non-zero nothing repaints.
      if (updating == 0)
      {
        // An animation starts only when animations are enabled, none is already running and the
        // control is not in design mode; in every other case the control just invalidates.
        if (anim.AnimationEnabled && anim.Progress == 1.0 && !DesignMode)
          StartAnimation();
        else
          Invalidate();
      }
    }

    /// <summary>
    /// Tooltips stay off until the animation has finished.
    /// </summary>
    protected override bool CanShowTooltip { get { return base.CanShowTooltip && anim.Progress == 1.0; } }
    #endregion

    #region multiple pies
    /// <summary>
    /// Number of pies: 1 for a single binding, otherwise the count of non-empty comma-separated
    /// parts.
    /// </summary>
    private int _nGroups;
    /// <summary>
    /// Value array of each pie, in Binding order; an entry can be null when that field produced no
    /// data.
    /// </summary>
    internal List<double[]> valCurNew = new List<double[]>();
    /// <summary>
    /// Field name of each pie, used as its title when Titles is not set.
    /// </summary>
    internal List<string> titlesCur = new List<string>();

    // tooltip template for multiple pies: "tooltip1,tooltip2,tooltip3"
    // when the template has not one part per pie, it uses the original
    protected override string GetContent(HitTestInfo hti, string template)
    {
      // For example, with two pies the template "A,B" shows "B" for group 1, while "A,B,C" stays
      // whole because it does not have one part per pie.
      if (_nGroups > 1 && !string.IsNullOrEmpty(template))
      {
        // check if there is a tooltip for each group
        string[] arrTooltip = template.Split(',');
        if (arrTooltip.Length == _nGroups)
          template = arrTooltip[hti.GroupIndex]; // use the tooltip for the specific group
      }

      return base.GetContent(hti, template);
    }

    // IMultiPie members
    double[] IMultiPieChart.GetValues(int group)
    {
      // A group past the end gives null.
      if (group >= valCurNew.Count)
        return null;
      return valCurNew[group];
    }

    int IMultiPieChart.NGroups { get { return _nGroups; } }

    string IMultiPieChart.GetGroupName(int group)
    {
      // Titles set explicitly take precedence over binding names. A group past the end of Titles
      // gives null, even when titlesCur has an entry for it.
      if (Titles != null)
      {
        if (group >= Titles.Length)
          return null;
        return Titles[group];
      }

      if (group >= titlesCur.Count)
        return null;
      return titlesCur[group];
    }
    #endregion
  }
}
