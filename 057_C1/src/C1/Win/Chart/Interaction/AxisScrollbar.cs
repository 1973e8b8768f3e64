using System.Runtime.CompilerServices;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using C1.Chart;
using C1.Win.C1Themes.Shared;
using C1.Win.Chart.Localization;
using System.Windows.Forms;
using Orientation = System.Windows.Forms.Orientation;

namespace C1.Win.Chart.Interaction
{
	/// <summary>
	/// Represents an axis scrollbar for FlexChart control with additional visual styles.
	/// </summary>
	[C1Description("Interaction.AxisScrollbar", "Represents an axis scrollbar for FlexChart control with additional visual styles.")]
	[DefaultEvent("ValueChanged")]
	[ToolboxItem(false)]
	public partial class AxisScrollbar : UserControl, IC1ThemeControl
	{
		#region Fields

		private Axis _axis;
		private FlexChart _chartView;
		private Orientation _orientation = Orientation.Horizontal;
		private bool _scrollButtonsVisible = true;
		private Font _font1;
		private Font _font2;
		private Font _font3;
		private bool _chartInitialized;
		private bool _upperForceChange;
		private bool _lowerForceChange;
		private RectangleF _checkLastPlotRect = RectangleF.Empty;
		#endregion

		#region Constructors

		/// <summary>
		/// Creates new instance of <see cref="AxisScrollbar"/> class.
		/// </summary>
		/// <param name="axis">The axis object to be displayed inside of <see cref="AxisScrollbar"/>.</param>
		public AxisScrollbar(Axis axis)
		{
			if (axis == null)
			{
				throw new ArgumentNullException();
			}

			if (!(axis.Chart is FlexChart))
			{
				throw new ArgumentNullException();
			}

			this.InitializeComponent();
			this.Margin = new Padding(4);
			this._axis = axis;
			this._chartView = (FlexChart)axis.Chart;
			// Registering on the axis lets the interaction behaviors find this scrollbar and push
			// zoom or pan results into it without raising ValueChanged.
			axis._scroller = this;

			this.Size = new Size(30, 30);

			// The slider range is seeded only when the axis already has a non-empty extent;
			// otherwise the designer defaults of 0..100 stay until the first render supplies real
			// bounds.
			if (this._axis.ActualMin < this._axis.ActualMax)
			{
				this.UpperValue = this.Maximum = this._axis.ActualMax;
				this.LowerValue = this.Minimum = this._axis.ActualMin;
			}

			this.SetEnabled();
			this._chartView.Rendered += new EventHandler<RenderEventArgs>(this._chartView_Rendered);
			this.rangeSlider.ValueChanged += new EventHandler(this.RangeSlider_ValueChanged);

			if (axis.AxisType == AxisType.X)
			{
				this.Orientation = Orientation.Horizontal;
			}
			else if (axis.AxisType == AxisType.Y)
			{
				this.Orientation = Orientation.Vertical;
			}
			
			this.SetPosition();
			this.rangeSlider.SmallChange = 5;
			this._chartView.Controls.Add(this);
			// Set last, so that Minimum and Maximum assignments made during construction never
			// raise the force-change flags.
			this._chartInitialized = true;
		}

		#endregion

		#region Public

		/// <summary>
		/// Gets or sets the current lower magnitude of the range control.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[MergableProperty(true)]
		[DefaultValue(0)]
		[C1Description("Interaction.AxisScrollbar.LowerValue", "Gets or sets the current lower magnitude of the range control.")]
		public double LowerValue
		{
			get
			{
				return this.rangeSlider.LowerValue;
			}
			set
			{
				this.rangeSlider.LowerValue = value;
			}
		}

		/// <summary>
		/// Gets or sets the current upper magnitude of the range control.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[MergableProperty(true)]
		[DefaultValue(100)]
		[C1Description("Interaction.AxisScrollbar.UpperValue", "Gets or sets the current upper magnitude of the range control.")]
		public double UpperValue
		{
			get
			{
				return this.rangeSlider.UpperValue;
			}
			set
			{
				this.rangeSlider.UpperValue = value;
			}
		}

		/// <summary>
		/// Gets or sets the minimum possible value of the range element.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[MergableProperty(true)]
		[DefaultValue(0)]
		[C1Description("Interaction.AxisScrollbar.Minimum", "Gets or sets the minimum possible value of the range element.")]
		public double Minimum
		{
			get
			{
				return this.rangeSlider.Minimum;
			}
			set
			{
				// After construction, a changed Minimum makes the next render keep this value
				// instead of the axis window minimum. The flag is never cleared in this class, so
				// the override lasts until the instance is gone.
				if (this.rangeSlider.Minimum != value && this._chartInitialized)
				{
					this._lowerForceChange = true;
				}

				this.rangeSlider.Minimum = value;
			}
		}

		/// <summary>
		/// Gets or sets the maximum possible value of the range element.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[MergableProperty(true)]
		[DefaultValue(100)]
		[C1Description("Interaction.AxisScrollbar.Maximum", "Gets or sets the maximum possible value of the range element.")]
		public double Maximum
		{
			get
			{
				return this.rangeSlider.Maximum;
			}
			set
			{
				// Same rule as Minimum: a changed Maximum after construction wins over the axis
				// window maximum on every later render.
				if (this.rangeSlider.Maximum != value && this._chartInitialized)
				{
					this._upperForceChange = true;
				}

				this.rangeSlider.Maximum = value;
			}
		}

		/// <summary>
		/// Gets or sets the value to be added to or subtracted from the LowerValue or UpperValue properties when the lower value thumb or upper value thumb is moved a small distance.
		/// </summary>
		[DefaultValue(10)]
		[C1Description("Interaction.AxisScrollbar.SmallChange", "Gets or sets the value to be added to or subtracted from the LowerValue or UpperValue properties when the lower value thumb or upper value thumb is moved a small distance.")]
		public double SmallChange
		{
			get
			{
				return this.rangeSlider.SmallChange;
			}
			set
			{
				this.rangeSlider.SmallChange = value;
			}
		}

		/// <summary>
		/// Gets or sets a value that indicates whether scroll buttons should be displayed.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("Interaction.AxisScrollbar.ScrollButtonsVisible", "Gets or sets a value that indicates whether scroll buttons should be displayed.")]
		[DefaultValue(true)]
		public bool ScrollButtonsVisible
		{
			get
			{
				return this._scrollButtonsVisible;
			}
			set
			{
				if (this._scrollButtonsVisible == value)
				{
					return;
				}

				this.btnScrollLeft.Visible = value;
				this.btnScrollRight.Visible = value;
				this._scrollButtonsVisible = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the horizontal or vertical orientation of the C1RangeSlider.
		/// </summary>
		[DefaultValue(Orientation.Horizontal)]
		[C1Description("Interaction.AxisScrollbar.Orientation", "Gets or sets a value indicating the horizontal or vertical orientation of the C1RangeSlider.")]
		public Orientation Orientation
		{
			get
			{
				return this._orientation;
			}
			set
			{
				if (this._orientation == value)
				{
					return;
				}

				if (value == Orientation.Horizontal)
				{
					this.btnScrollLeft.Dock = DockStyle.Left;
					this.btnScrollRight.Dock = DockStyle.Right;
					// The digits are Webdings glyph codes for the arrow buttons and are tied to
					// the Webdings fonts set in OnSizeChanged.
					this.btnScrollLeft.Text = '3'.ToString();
					this.btnScrollRight.Text = '4'.ToString();
				}
				else
				{
					// In vertical mode the "left" button is docked at the bottom, so it steps
					// toward lower values, matching a Y axis that grows upward.
					this.btnScrollLeft.Dock = DockStyle.Bottom;
					this.btnScrollRight.Dock = DockStyle.Top;
					this.btnScrollLeft.Text = '6'.ToString();
					this.btnScrollRight.Text = '5'.ToString();
				}

				this.rangeSlider.Orientation = value;
				this._orientation = value;
				this.OnOrientationChanged(EventArgs.Empty);
			}
		}

		#endregion

		#region Private

		private void RangeSlider_ValueChanged(object sender, EventArgs e)
		{
			// Fires when any of the properties: LowerValue or UpperValue changes.
			this.OnValueChanged(e);

			// A large step equals the current window width, so one large change pages exactly one
			// visible span.
			this.rangeSlider.LargeChange = this.UpperValue - this.LowerValue;

			if (this._axis != null)
			{
				// Writing Min and Max back to the axis is what makes the chart follow the slider;
				// SetRangeSilently detaches this handler to stop that feedback.
				this._axis.Min = this.LowerValue;
				this._axis.Max = this.UpperValue;
			}
		}

		private void _chartView_Rendered(object sender, EventArgs e)
		{
			// Bounds come from the axis window unless the user has overridden them through Minimum
			// or Maximum.
			double actualMax = this._upperForceChange ? this.Maximum : this._axis._winMax;
			double actualMin = this._lowerForceChange ? this.Minimum : this._axis._winMin;

			if (this.Minimum != actualMin || this.Maximum != actualMax)
			{
				if (DataUtils.IsValid(actualMin) && DataUtils.IsValid(actualMax))
				{
					bool canEnable = true;
					// A zero-width window would leave the slider nothing to move over. Widening it
					// by 0.5 on each side keeps the range valid and disables the controls.
					// Example: min = max = 3 becomes 2.5..3.5.
					if (actualMax == actualMin)
					{
						actualMax += 0.5;
						actualMin -= 0.5;
						canEnable = false;
					}

					// Maximum is assigned before Minimum, and each Value with its bound, so the
					// new pair is set in one pass.
					this.UpperValue = this.rangeSlider.Maximum = actualMax;
					this.LowerValue = this.rangeSlider.Minimum = actualMin;
					this.rangeSlider.Enabled = canEnable;
					this.btnScrollLeft.Enabled = canEnable;
					this.btnScrollRight.Enabled = canEnable;
				}
				else
				{
					this.rangeSlider.Enabled = false;
					this.btnScrollLeft.Enabled = false;
					this.btnScrollRight.Enabled = false;
				}
			}
			else
			{
				this.btnScrollLeft.Enabled = this.btnScrollRight.Enabled = this.rangeSlider.Enabled = true;
			}

			// The scrollbar only moves when the plot rectangle has changed since the last
			// placement, which avoids relaying it out on every render.
			if (this._chartView.PlotRect != this._checkLastPlotRect)
			{
				this.SetPosition();
				this.SetEnabled();
			}
		}

		private void SetEnabled()
		{
			if (this._axis.ActualMin < this._axis.ActualMax)
			{
				// The range is reloaded from the axis only when all three parts are disabled, so
				// controls that are already active keep the user's current window.
				if (!this.rangeSlider.Enabled && !this.btnScrollLeft.Enabled && !this.btnScrollRight.Enabled)
				{
					this.UpperValue = this.rangeSlider.Maximum = this._axis.ActualMax;
					this.LowerValue = this.rangeSlider.Minimum = this._axis.ActualMin;
					this.rangeSlider.Enabled = true;
					this.btnScrollLeft.Enabled = true;
					this.btnScrollRight.Enabled = true;
				}
			}
			else
			{
				this.rangeSlider.Enabled = false;
				this.btnScrollLeft.Enabled = false;
				this.btnScrollRight.Enabled = false;
			}
		}

		private void SetPosition()
		{
			_Rect axisRect = this._axis._cache.AxisRect;
			Position position = this._axis.Position;
			_Size titleSize = this._axis._cache.TitleSize;
			int dif = this.Margin.All;
			if (this.Orientation == Orientation.Horizontal)
			{
				this.Left = (int)axisRect.Left;
				// The bar sits inside the axis rectangle and is shifted past the title and the
				// margin, toward the plot side for a top axis and away from the bottom edge for a
				// bottom axis.
				this.Top = position == Position.Top ? (int)(axisRect.Top + titleSize.Height + dif) : (int)(axisRect.Bottom - this.Height - titleSize.Height - dif);
				this.Width = (int)axisRect.Width;
			}
			else
			{
				this.Left = position == Position.Right ? (int)(axisRect.Right - this.Width - titleSize.Height - dif) : (int)(axisRect.Left + titleSize.Height + dif);
				this.Top = (int)axisRect.Top;
				this.Height = (int)axisRect.Height;
			}

			// This rectangle is compared against the plot rectangle on each render to decide
			// whether to reposition.
			this._checkLastPlotRect = this._chartView.PlotRect;
		}

		#endregion

		#region Internal

		/// <summary>
		/// Calls this method to disable chart behavior on axis properties change while moving scrollbar.
		/// </summary>
		/// <param name="lowerV">The valid lower value.</param>
		/// <param name="upperV">The valid upper value.</param>
		internal void SetRangeSilently(double lowerV, double upperV)
		{
			// Unhooking the handler stops the axis Min and Max writes and the ValueChanged event
			// while the behaviors set the values.
			this.rangeSlider.ValueChanged -= new EventHandler(this.RangeSlider_ValueChanged);
			this.LowerValue = lowerV;
			this.UpperValue = upperV;
			this.rangeSlider.ValueChanged += new EventHandler(this.RangeSlider_ValueChanged);
		}

		#endregion

		#region Control-Behavior
		
		private void btnScrollLeft_Click(object sender, EventArgs e)
		{
			// Step back by SmallChange, then shift the upper bound by the distance the lower bound
			// really moved. If the slider clamps at Minimum, the window width stays the same.
			double value = this.LowerValue;
			this.LowerValue -= this.rangeSlider.SmallChange;
			this.UpperValue -= value - this.LowerValue;
		}

		private void btnScrollRight_Click(object sender, EventArgs e)
		{
			// Mirror of the left step: the lower bound follows the upper bound's actual movement,
			// so a clamp at Maximum keeps the width.
			double value = this.UpperValue;
			this.UpperValue += this.rangeSlider.SmallChange;
			this.LowerValue += this.UpperValue - value;
		}

		#endregion

		#region Events

		// Fires when any of the properties: LowerValue or UpperValue changes.
		[C1Description("Interaction.AxisScrollbar.ValueChanged", "Fires when any of the properties: LowerValue or UpperValue changes.")]
		public event EventHandler ValueChanged;

		/// <summary>
		/// Raises the ValueChanged event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected virtual void OnValueChanged(EventArgs e)
		{
			if (this.ValueChanged != null)
			{
				this.ValueChanged(this, e);
			}
		}

		/// <summary>
		/// Fires when the property changes.
		/// </summary>
		[C1Description("Interaction.AxisScrollbar.OrientationChanged", "Fires when the property changes.")]
		public event EventHandler OrientationChanged;

		/// <summary>
		/// Raises the OrientationChanged event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected virtual void OnOrientationChanged(EventArgs e)
		{
			if (this.OrientationChanged != null)
			{
				this.OrientationChanged(this, e);
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			// The arrow glyph size follows the thinner side: 4pt below 14px, 8pt below 20px, 12pt
			// otherwise. Each font is created once and reused.
			if (this.Height < 14 || this.Width < 14)
			{
				if (this._font1 == null)
				{
					this._font1 = new Font("Webdings", 4.0F);
				}

				this.btnScrollLeft.Font = this.btnScrollRight.Font = this._font1;
			}
			else if (this.Height < 20 || this.Width < 20)
			{
				if (this._font2 == null)
				{
					this._font2 = new Font("Webdings", 8.0F);
				}

				this.btnScrollLeft.Font = this.btnScrollRight.Font = this._font2;
			}
			else
			{
				if (this._font3 == null)
				{
					this._font3 = new Font("Webdings", 12.0F);
				}

				this.btnScrollLeft.Font = this.btnScrollRight.Font = this._font3;
			}

			base.OnSizeChanged(e);
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (this._chartView != null)
			{
				this._chartView.Invalidate();
			}
		}

		#endregion

		/// <summary>
		/// Removes <see cref="AxisScrollbar"/>.
		/// </summary>
		public virtual void Remove()
		{
			// The limits of the axis this scrollbar is attached to are reset to NaN here.
			this._axis.Min = this._axis.Max = double.NaN;

			this._chartView.Rendered -= new EventHandler<RenderEventArgs>(this._chartView_Rendered);

			if (this.Parent != null)
			{
				this.Parent.Controls.Remove(this);
			}
		}

		internal void SuspendSync()
		{
			// Turning this off stops later Minimum and Maximum changes from setting the
			// force-change flags.
			this._chartInitialized = false;
		}
	}
}
