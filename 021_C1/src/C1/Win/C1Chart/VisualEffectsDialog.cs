using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using C1.Util.VisualEffects;
using C1.Win.C1Chart;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// The SmartPainterEditor class provides the standard editor for <see cref="C1.Util.VisualEffects.SmartPainter"/>.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[System.ComponentModel.Browsable(false)]
	public class SmartPainterEditor : UITypeEditor
	{
		private IWindowsFormsEditorService edSvc;

		/// <summary>
		/// Gets the associated C1Chart object.
		/// </summary>
		/// <param name="obj">
		/// The current instance that references the attribute being edited. Based on whether 
		/// the object is a member of a container or the container itself, <paramref name="obj"/> 
		/// can be a component or a particular container property value.
		/// </param>
		/// <returns>
		/// If succeeds, returns the associated <see cref="C1Chart"/> object.
		/// Otherwise, returns null(Nothing in Visual Basic).
		/// </returns>
		protected virtual C1Chart GetChart(object obj)
		{
			// Only a C1Chart instance yields a chart; for other instances the dialog opens without
			// chart colors or positioning.
			if (obj is C1Chart)
			{
				return obj as C1Chart;
			}
			return null;
		}

		/// <summary>
		/// This method displays a modal dialog where the user can interact with a SmartPainter.
		/// </summary>
		/// <param name="context">The context of the editing operation.</param>
		/// <param name="provider">The service that the SmartPainterEditor can use during this editing attempt.</param>
		/// <param name="value">The initial value to edit.</param>
		/// <returns>The new value of the object. If it can be changed, the returned object should be the same object supplied as the value parameter instead of a new object.</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context != null && context.Instance != null && provider != null)
			{
				this.edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				if (this.edSvc != null)
				{
					SmartPainter sp = value as SmartPainter;
					if (sp != null)
					{
						// The dialog edits the painter's Engine in place, so the same value object
						// is returned and OnComponentChanged notifies the designer.
						VisualEffectsDialog form = new VisualEffectsDialog(sp.Engine, context, GetChart(context.Instance));
						this.edSvc.ShowDialog(form);
						((IDisposable)form).Dispose();
						context.OnComponentChanged();
					}
				}	
			}
			return value;
		}

		/// <summary>
		/// This method will return whether this editor supports a UI (a drop-down or a modal dialog box).
		/// </summary>
		/// <param name="context">A type descriptor interface which supports a mechanism to retrieve additional information about the value the property manipulates.</param>
		/// <returns>If this editor returns Modal, EditValue will be called when the user clicks on the ellipsis of the property.</returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
			{
				// The ellipsis button appears only when there is an instance to edit.
				return UITypeEditorEditStyle.Modal;
			}
			return base.GetEditStyle (context);
		}

		/// <summary>
		/// Show SmartPainterEditor dialog.
		/// </summary>
		/// <param name="parent">Parent object passed to the chart's designer host.</param>
		/// <param name="chart">C1Chart object instance.</param>
		public static DialogResult ShowDialog(object parent, C1Chart chart)
		{
			if (chart != null)
			{
				using (VisualEffectsDialog form = new VisualEffectsDialog(chart.VisualEffectsData2, chart))
				{
					// Inside a designer the host shows the dialog so it is parented correctly; at
					// run time it is shown as a normal modal form.
					if (chart.designer != null)
						return chart.designer.ShowDialog(parent, form);
					else
						return form.ShowDialog();
				}
			} 
			else 
			{
				// A null chart is reported as Ignore, and no dialog is shown.
				return DialogResult.Ignore;
			}
		}
	}
}

internal class VisualEffectsDialog : Form, IDisposable
{
	private C1Chart m_chart;
	private ITypeDescriptorContext m_context;
	private SmartPainter2 m_sp;
	private string m_xmlSettings;
	private C1.Util.VisualEffects.SmartPainterEditorCtrl m_ctrl;

	public VisualEffectsDialog(SmartPainter2 painter, ITypeDescriptorContext context) : this(painter, context, null)
	{}

	public VisualEffectsDialog(SmartPainter2 painter, C1Chart chart) : this(painter, null, chart)
	{}

	public VisualEffectsDialog(SmartPainter2 painter, C1Chart chart, ref Rectangle location) : this(painter, null, chart)
	{
		if (!location.IsEmpty)
		{
			this.Location = location.Location;
		}
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint (e);
		// draw a light-line above the buttons.
		GraphicsPath gp = GraphicsUtil.RoundRect(new Rectangle(1, this.ClientSize.Height-36, this.ClientSize.Width-4, 2), 2);
		e.Graphics.DrawPath(SystemPens.ControlDark, gp);
		gp.Dispose();
	}

	public VisualEffectsDialog(SmartPainter2 painter, ITypeDescriptorContext context, C1Chart chart)
	{	
		// change the form font.
		this.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
		m_context = context;
		m_chart = chart;
		m_sp = painter;
		m_ctrl = new C1.Util.VisualEffects.SmartPainterEditorCtrl();
		m_ctrl.ElementSource = painter;
        this.Controls.Add(m_ctrl);
        // set a proper location, size and some other properties.
        this.ClientSize = new Size(m_ctrl.Size.Width, m_ctrl.Height+38);
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.Text = Localizer.GetString("Visual Effects");
		if (m_chart != null)
		{
			Form parentForm = m_chart.FindForm();
			if (parentForm != null)
			{   
				// Opens just to the right of the chart's top edge, then is kept on screen.
				Point p = parentForm.PointToScreen(new Point(m_chart.Right, m_chart.Top));
                // set the location.
                this.DesktopLocation = p;
				this.StartPosition = FormStartPosition.Manual;
                ChartHelpers.KeepFormInScreen(m_chart, this);
			}	
			// Series colors are given to the editor grid in the same order DoTransferColors builds
			// them.
			m_ctrl.GridColors = this.DoTransferColors(m_chart);
		}
		
		C1.Util.VisualEffects.SmartPainter sp = m_ctrl.SelectedPainter;
		if (sp != null)
		{
			// Filtering is attached to the painter selected at construction only.
			sp.PropertyFilter += new GroupOptionsHandler(this.OnPropertyFilter);
		}
		if (m_sp != null)
		{
			m_sp.ValueChanged += new System.EventHandler(this.OnPainterValueChanged);
		}
		// handle some notifications.
		m_ctrl.SelectionChanged += new C1.Util.Styles.StyleEventHandler(this.OnElementSelected);
		m_ctrl.SettingsChanged += new EventHandler(this.OnSettingsChanged);
		// pass keydown messages to this form.
		this.KeyPreview = true;
		// suspend chart change notifications while the dialog is open.
		if (m_chart != null && !(m_chart.m_isWeb))
		{
			// Balanced by the decrement in OnClosed; every open must close, or chart change
			// notifications stay suppressed.
			m_chart.ChangeSuppressCount++;
		}
        // create buttons.
        // OK
        Button okBtn = new Button();
        okBtn.Location = new Point(191, this.ClientSize.Height - 27);
        okBtn.Size = new Size(70, 22);
        okBtn.Text = "OK";
        okBtn.DialogResult = DialogResult.OK;
        this.Controls.Add(okBtn);
        // CANCEL
        Button cancelBtn = new Button();
        cancelBtn.Location = new Point(271, this.ClientSize.Height - 27);
        cancelBtn.Size = new Size(70, 22);
        cancelBtn.Text = Localizer.GetString("Cancel");
        cancelBtn.DialogResult = DialogResult.Cancel;
        this.Controls.Add(cancelBtn);
        // RESET
        Button resetBtn = new Button();
        resetBtn.Location = new Point(351, this.ClientSize.Height - 27);
        resetBtn.Size = new Size(70, 22);
        resetBtn.Text = Localizer.GetString("Reset");
        resetBtn.Click += new System.EventHandler(this.OnResetClick);
        this.Controls.Add(resetBtn);
        // 
        this.AcceptButton = okBtn;
        this.ShowInTaskbar = false;
        // back up the settings.
        m_xmlSettings = m_sp != null ? m_sp.SerializeState() : null;
	}

	protected override void OnClosed(EventArgs e)
	{
		base.OnClosed (e);
		// resume chart change notifications.
		if (m_chart != null && !(m_chart.m_isWeb))
		{
			// Restores the suppress count raised in the constructor, whatever the dialog result.
			m_chart.ChangeSuppressCount--;
		}

		// Escape also ends here with Cancel, because Close leaves the DialogResult at Cancel.
		if (this.DialogResult == DialogResult.Cancel)
		{
			if (m_xmlSettings != null)
			{
				m_sp.DeserializeState(m_xmlSettings);
				m_sp.NotifyChanges();
			}
		}
	}

	/// <summary>
	/// Dispose objects before GC does so to unregister events safety.
	/// </summary>
	void IDisposable.Dispose()
	{
		if (m_chart != null)
		{
			C1.Win.C1Chart.VisualEffects m_cSp = m_chart.VisualEffects;
			if (m_cSp != null)
			{
				// A new delegate over the same target and method compares equal, so this removes
				// the handler added in the constructor.
				m_cSp.PropertyFilter -= new GroupOptionsHandler(this.OnPropertyFilter);
			}
		}
		if (m_sp != null)
		{
			m_sp.ValueChanged -= new System.EventHandler(this.OnPainterValueChanged);
		}
		base.Dispose ();
	}

	/// <summary>
	/// Each edit repaints the chart and, in the designer, marks the component changed.
	/// </summary>
	private void OnPainterValueChanged(object sender, System.EventArgs e)
	{
		if (m_chart != null)
		{
			m_chart.Invalidate();
		}

		if (m_context != null)
		{
			m_context.OnComponentChanged();
		}	
	}

	/// <summary>
	/// The names added to the list are the effect groups the editor may show. Element-level
	/// painters get grouping always, and rounding only for text elements or loaded painters.
	/// </summary>
	private void OnPropertyFilter(object e, GroupOptionsEventArgs ej)
	{
		System.Collections.ArrayList ar = new System.Collections.ArrayList();
		C1.Util.VisualEffects.SmartPainter sp = e as C1.Util.VisualEffects.SmartPainter;
		if (sp != null && sp.ElementName != null)
		{
			// group elements.
			ar.Add("GroupElements");

			if (sp.ElementName.EndsWith(".Text") || sp.IsLoaded)
			{
				ar.Add("Rounding");
			}
		}
		else if (m_chart != null)
		{
			// For the chart as a whole, each group is offered only when no chart group of the
			// excluded types is present.
			if (!m_chart.ChartGroups.HasChartType(Chart2DTypeEnum.Pie))
			{
				// group elements.
				ar.Add("GroupElements");
			}

			if (!m_chart.ChartGroups.HasChartType(Chart2DTypeEnum.Bar) && !m_chart.ChartGroups.HasChartType(Chart2DTypeEnum.Gantt))
			{
				// rounding
				ar.Add("Rounding");
			}

			if (!m_chart.ChartGroups.HasChartType(Chart2DTypeEnum.Candle) && !m_chart.ChartGroups.HasChartType(Chart2DTypeEnum.HiLo)
				&& !m_chart.ChartGroups.HasChartType(Chart2DTypeEnum.HiLoOpenClose) && !m_chart.ChartGroups.HasChartType(Chart2DTypeEnum.Polar)
				&& !m_chart.ChartGroups.HasChartType(Chart2DTypeEnum.Radar) && !m_chart.ChartGroups.HasChartType(Chart2DTypeEnum.Step)
				&& !m_chart.ChartGroups.HasChartType(Chart2DTypeEnum.XYPlot))
			{
				// scalable, distance.
				ar.Add("Scalable");
				ar.Add("ScaleEffect");
			}
		}
		// set the groups.
		ej.RemovedProperties = (string[])ar.ToArray(typeof(string));
	}

	private Color[] DoTransferColors(C1Chart c)
	{
		// Two passes: one to count all series so the array is sized exactly, one to fill it in
		// group order.
		int count = 0;
		// count the total series.
		foreach (ChartGroup chartGroup in c.ChartGroups.ChartGroupsCollection)
		{
			count += chartGroup.ChartData.SeriesList.Count;
		}
		// create the color array.
		Color[] ar = new Color[count];
		// fill the array.
		int ptr = 0;
		foreach (ChartGroup chartGroup in c.ChartGroups.ChartGroupsCollection)
		{
			// series
			ChartDataSeriesCollection chartSeries = chartGroup.ChartData.SeriesList;
			int chartSeriesCount = chartSeries.Count;
			for (int j = 0; j < chartSeriesCount; j++)
			{
				ChartDataSeries chartSeriesItem = chartSeries[j];
				// gets the series color.
				Chart2DTypeEnum sType = chartGroup.ChartType;
				// Symbol-based chart types report the symbol color; the others report the primary
				// fill color.
				if (sType == Chart2DTypeEnum.XYPlot || sType == Chart2DTypeEnum.Polar || sType == Chart2DTypeEnum.Radar
					|| sType == Chart2DTypeEnum.Bubble || sType == Chart2DTypeEnum.Step)
				{
					ar[ptr++] = chartSeriesItem.SymbolStyle.Color;
				}
				else  // for other chart types.
				{
					ar[ptr++] = chartSeriesItem.FillStyle.Color1;
				}
			}
		}
		return ar;
	}

	protected override void OnKeyDown (KeyEventArgs e)
	{
		base.OnKeyDown (e);
		if (e.KeyCode == Keys.Escape)
		{
			// close.
			this.Close ();
		}
	}

	private void OnSettingsChanged(object sender, System.EventArgs e)
	{
		// The sender carries the element name; a null or empty sender leaves the plain title.
		string v_elementString = sender as string;
		if (v_elementString != null && v_elementString.Length > 0)
		{
			// render element string.
			this.Text = string.Format(Localizer.GetString("Visual Effects") + " - {0}", v_elementString);
		}
		else
		{
			this.Text = Localizer.GetString("Visual Effects");
		}
	}

	private void OnElementSelected(object sender, StyleEventArgs e)
	{
		if (m_chart == null)
		{
			return;
		}
		// Feeds the current header and footer colors and fonts to the editor; other elements are
		// left unchanged.
		switch (e.Text)
		{
			case "Header":
				e.Color = m_chart.Header.Style.BackColor;
				break;
			case "Header.Text":
				e.Color = m_chart.Header.Style.ForeColor;
				e.Font = m_chart.Header.Style.Font;
				break;
			case "Footer":
				e.Color = m_chart.Footer.Style.BackColor;
				break;
			case "Footer.Text":
				e.Color = m_chart.Footer.Style.ForeColor;
				e.Font = m_chart.Footer.Style.Font;
				break;
		}
	}

	private void OnResetClick(object sender, EventArgs e)
	{
		if (MessageBox.Show(this,
			Localizer.GetString("Current settings will be lost. Continue?"), 
			Localizer.GetString("Warning"), 
			MessageBoxButtons.OKCancel, 
			MessageBoxIcon.Exclamation) == DialogResult.OK)
		{
			if (this.m_sp != null)
			{
				// Resets after confirmation, then notifies listeners and reloads the editor so it
				// shows the defaults.
				this.m_sp.ResetAll();
				m_sp.NotifyChanges();
				m_ctrl.ReloadElements();
			}
		}
	}
}
