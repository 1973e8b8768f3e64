using System;
using System.ComponentModel;
using System.Drawing;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// The YFunction class may be used to plot a simple function of the form Y=F(x).
	/// </summary>
	public class YFunction : FunctionBase, ICloneable
	{
		/// <summary>
		/// Builds a copy of this function, rebuilding the compiled code from the expression text
		/// instead of sharing the source's compiled object.
		/// </summary>
		object ICloneable.Clone()
		{
			YFunction yf = new YFunction(_byProxy);
			yf.autoMax = autoMax;
			yf.autoMin = autoMin;
			yf.maxValue = maxValue;
			yf.minValue = minValue;
			yf.m_function = this.m_function;
			yf.compiledCode = base.CreateFunction(m_function, "x", "");
			yf.m_codeLang = this.m_codeLang;
			yf.m_codeType = this.m_codeType;
			yf.m_legendEntry = m_legendEntry;
			// The line style is cloned and re-pointed at the copy, so changes to the copy's style
			// notify the copy and not the original.
			if (m_lstyle != null)
			{
				yf.m_lstyle = (ChartLineStyle)((ICloneable)m_lstyle).Clone();
				yf.m_lstyle.SetNotifier(yf);
				// Function curves keep hidden points unjoined, so a hole leaves a gap in the line.
				yf.m_lstyle.joinHidden = true;
			}
			yf.m_method = m_method;
			yf.m_npoints = m_npoints;
			yf.m_overData = m_overData;
			yf.m_text = m_text;
			yf.m_visible = m_visible;
			yf._byProxy = _byProxy;
			// Recompile runs after every field is copied, so the copy's compiled code matches its
			// own language and code-type settings.
			yf.Recompile();
			return yf;
		}

		#region var
		private string m_function = ""; // text of the expression used to compute Y value for the given X.
		private static int MinPointsNum = 3; // minimum number of points used to plot a function.
		private static int MaxPointsNum = 20; //max number of points used to plot a function.
		#endregion var
	
		/// <summary>
		/// Creates a new YFunction instance.
		/// </summary>
		public YFunction()
			: base() {}
		/// <summary>
		/// Creates a user-managed, non-auto-disposable instance of the YFunction class.
		/// </summary>
		/// <param name="Disposable">If set to true the instance will be created WITHOUT 
		/// the auto-dispose mechanizm, which means that the developer MUST dispose the object when it is no longer needed.</param>
		public YFunction(bool Disposable)
			: base(Disposable) {}

		#region props
		/// <summary>
		/// Gets or sets whether the maximum X value is calculated automatically.
		/// </summary>
		[
		LocalizedDescription("Gets or sets whether the maximum X value is calculated automatically."),
		DefaultValue(true),
        LocalizedCategory("Plot"),
		RefreshProperties(RefreshProperties.All)
		]
		public bool AutoMax
		{
			get{ return autoMax; }
			set 
			{ 
				if(value!=autoMax){
                    // When automatic ranging is switched off, the current automatic value (the
                    // axis maximum) is frozen as the fixed maximum, so the curve stays where it
                    // was.
                    if (!value) maxValue = Max;
					autoMax=value;
					NotifyChanges();
				}
			}
		}
		/// <summary>
		/// Gets or sets whether the minimum X value is calculated automatically.
		/// </summary>
		[
		LocalizedDescription("Gets or sets whether the minimum X value is calculated automatically."),
		DefaultValue(true),
        LocalizedCategory("Plot"),
		RefreshProperties(RefreshProperties.All)
		]
		public bool AutoMin
		{
			get{ return autoMin; }
			set 
			{ 
				if(value!=autoMin){
					// The current automatic minimum is frozen here for the same reason.
					if (!value) minValue = Min;
					autoMin=value;
					NotifyChanges();
				}
			}
		}
		/// <summary>
		/// Gets or sets the function code.
		/// </summary>
		[Browsable(false),
		LocalizedDescription("Gets or sets the function code.")]
		public string CodeText
		{
			get{ return m_function;}
			set
			{
				if(value!=m_function){
					m_function = value;
					// The code is compiled only when the text actually changes; assigning the same
					// text again triggers no recompile and no notification.
					compiledCode = base.CreateFunction(m_function, "x", ""); 
					NotifyChanges();
				}
			}
		}
		/// <summary>
		/// Gets or sets the multi-line presentation of the function code.
		/// </summary>
		[
		LocalizedCategory("Code"),
		LocalizedDescription("Gets or sets the multi-line presentation of the function code."),
		TypeConverter(typeof(TypeConverter)),
		RefreshProperties(RefreshProperties.All),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public string[] CodeLines
		{
			get{ return TextToLines(CodeText); }
			set{ CodeText = LinesToText(value); }
		}
		/// <summary>
		/// Gets or sets a user-defined custom function object.
		/// </summary>
		[Browsable(false),
		LocalizedDescription("Gets or sets a user-defined custom function object."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public ISimpleFunction CustomFunction
		{
			get{ return simpleFunction; }
			set 
			{
				// The assignment always notifies, even when the same object is set again.
				simpleFunction = value; 
				NotifyChanges();
			}
		}
		/// <summary>
		/// Gets or sets the maximum X value of the plotted function.
		/// </summary>
		[
		RefreshProperties(RefreshProperties.All),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        LocalizedCategory("Plot"),
		LocalizedDescription("Gets or sets the maximum X value of the plotted function.")]
		public double MaxX
		{
			get{ return Max;}
			set{ Max = value;}
		}
		/// <summary>
		/// Gets or sets the minimum X value of the plotted function.
		/// </summary>
		[
		RefreshProperties(RefreshProperties.All),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        LocalizedCategory("Plot"),
		LocalizedDescription("Gets or sets the minimum X value of the plotted function.")]
		public double MinX
		{
			get{ return Min;}
			set{ Min = value;}
		}

		[Browsable(false),EditorBrowsable(EditorBrowsableState.Never)]
		public override double Max
		{
			get
			{
				// With automatic ranging the maximum follows the chart's x data bounds, and the
				// stored value is used only when no owner chart is attached.
				if(autoMax && this.OwnerChart!=null)
					return OwnerChart.ChartGroups[0].ChartData.MaxX;
				return base.Max;
			}
			set
			{
				// Setting a value while automatic ranging is on always takes effect, even if it
				// equals the stored value, because the assignment turns automatic ranging off.
				if(value!=maxValue ||autoMax){
					double range = 0;
					// If the new maximum falls below the minimum, the whole range is shifted down
					// instead of inverted. For example, with Min 2 and Max 5, setting Max to 1
					// gives Min -2 and Max 1.
					if (value < Min)
						range = Max - Min;
					maxValue = value;
					autoMax=false;
					// A zero or negative range leaves the minimum alone.
					if(range>0)
					{
						minValue = maxValue - range;
						autoMin = false;
					}
					NotifyChanges();
				}
			}
		}

		// just for the designer
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeMax()
		{ return !autoMax; }

		[Browsable(false),EditorBrowsable(EditorBrowsableState.Never)]
		public override double Min
		{
			get
			{
				if(autoMin && this.OwnerChart!=null)
					return OwnerChart.ChartGroups[0].ChartData.MinX;
				return base.Min;
			}
			set
			{
				// This mirrors the Max setter in the other direction. For example, with Min 2 and
				// Max 5, setting Min to 7 gives Min 7 and Max 10.
				if(value!=minValue || autoMin){
					double range = 0;
					if (value > Max)
						range = Max - Min;
					minValue = value;
					autoMin=false;
					if(range>0)
					{
						maxValue = minValue + range;
						autoMax = false;
					}
					NotifyChanges();
				}
			}
		}

		// just for the designer
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeMin()
		{ return !autoMin; }
		#endregion props

		#region methods
		/// <summary>
		/// Calculates the y-value of the function.
		/// </summary>
		/// <param name="x">Variable</param>
		/// <returns>Function value</returns>
		public double GetY(double x)
		{
			// Evaluates from the custom function object, the compiled code, or the CalculateY
			// event, whichever CalcFunction selects.
			return CalcFunction(x, simpleFunction, compiledCode, CalculateY);
		}
		/// <summary>
		/// Calculates the y-values for the specified set of x-values.
		/// </summary>
		/// <param name="x">Array of values which are substituted for the x variable.</param>
		/// <returns>Function values.</returns>
		public double[] GetYValues(double[] x)
		{
			return CalcFunction(x, simpleFunction, compiledCode, CalculateY);
		}
		#endregion methods

		#region events
		/// <summary>
		/// Occurs when the y value of the function needs to be calculated.
		/// </summary>
		public event CalculateFunctionEventHandler CalculateY;
		#endregion

		#region private 
		// returns points array in screen or in data coordinates
		protected override PointF[] GetPoints(bool screen)
		{
			// Code text that does not compile yields no points, even when a custom function or an
			// event is also available.
			if ((!CodeValid) && (CodeText.Length > 0)) return null;
			// Without valid code, a custom function or a CalculateY handler is required; otherwise
			// there is nothing to evaluate.
			if ((!CodeValid) && (simpleFunction == null) && (CalculateY == null)) return null;

			// Automatic bounds come from the X axis here, which is not the data bounds used by the
			// Max getter. This assumes an owner chart exists.
			double xMax = autoMax ? this.OwnerChart.ChartArea.AxisX.Max : maxValue;
			double xMin = autoMin ? this.OwnerChart.ChartArea.AxisX.Min : minValue;
			// An inverted range is repaired by returning each fixed bound to automatic, and the
			// switch is persistent because it changes the fields.
			if (xMin > xMax)
			{
				if (!autoMax)
				{
					autoMax = true;
					xMax = this.OwnerChart.ChartArea.AxisX.Max;
				}

				if (!autoMin)
				{
					autoMin = true;
					xMin = this.OwnerChart.ChartArea.AxisX.Min;
				}
			}

			int numPoints = GetNumPoints(MinPointsNum, MaxPointsNum);
			// The points span the range evenly. For example, xMin 0, xMax 10 and 11 points give a
			// step of 1. A zero-width range or a single point gives no curve.
			double step = (xMax - xMin) / (numPoints - 1);
			if (step <= 0) return null;

			PointF[] points = new PointF[numPoints];
			double[] xValues = new double[numPoints];
			xValues[0] = xMin;
			// Each x is built by adding the step to the previous one, so rounding can leave the
			// last x slightly off xMax.
			for (int i = 1; i < numPoints; i++)
				xValues[i] = xValues[i - 1] + step;

			double[] yValues = GetYValues(xValues);
			for (int i = 0; i < numPoints; ++i)
			{
				double x = xValues[i];
				double y = yValues[i];
				int point_detect = 0;
				if (i != 0) 
					point_detect = FindAdditionalPoint(xValues[i-1], yValues[i-1], x, y);
				// When a sign change is resolved nearer the previous sample, the previous point
				// becomes a gap.
				if (point_detect == -1) //close point to zero
				{
					points[i-1].X = float.NaN;
					points[i-1].Y = float.NaN;
				}
				// NaN points break the drawn line. This is how discontinuities such as poles are
				// left unjoined.
				if (IsHoleAt(x) || IsHoleAt(y) || point_detect == 1)
				{
					points[i].X = float.NaN;
					points[i].Y = float.NaN;
				}
				else
					if (screen)
						points[i] = ConvertPoint(x, y);
					else
					{
						points[i].X = (float)x;
						points[i].Y = (float)y;
					}
			}

			return points;
		}
		/// <summary>
		/// This does the same sampling as GetPoints but returns data-space doubles. The screen
		/// argument is not used here.
		/// </summary>
		internal override DataPoint[] GetDataPoints(bool screen)
		{
			if ((!CodeValid) && (CodeText.Length > 0)) return null;
			if ((!CodeValid) && (simpleFunction == null) && (CalculateY == null)) return null;

			double xMax = autoMax ? this.OwnerChart.ChartArea.AxisX.Max : maxValue;
			double xMin = autoMin ? this.OwnerChart.ChartArea.AxisX.Min : minValue;
			if (xMin > xMax)
			{
				if (!autoMax)
				{
					autoMax = true;
					xMax = this.OwnerChart.ChartArea.AxisX.Max;
				}

				if (!autoMin)
				{
					autoMin = true;
					xMin = this.OwnerChart.ChartArea.AxisX.Min;
				}
			}

			int numPoints = GetNumPoints(MinPointsNum, MaxPointsNum);
			double step = (xMax - xMin) / (numPoints - 1);
			if (step <= 0) return null;

			DataPoint[] points = new DataPoint[numPoints];
			double[] xValues = new double[numPoints];
			xValues[0] = xMin;
			for (int i = 1; i < numPoints; i++)
				xValues[i] = xValues[i - 1] + step;

			double[] yValues = GetYValues(xValues);
			for (int i = 0; i < numPoints; ++i)
			{
				double x = xValues[i];
				double y = yValues[i];
				int point_detect = 0;
				if (i != 0) 
					point_detect = FindAdditionalPoint(xValues[i-1], yValues[i-1], x, y);
				if (point_detect == -1) //close point to zero
				{
					points[i-1].X = double.NaN;
					points[i-1].Y = double.NaN;
				}
				if (IsHoleAt(x) || IsHoleAt(y) || point_detect == 1)
				{
					points[i].X = double.NaN;
					points[i].Y = double.NaN;
				}
				else
				{
					points[i].X = x;
					points[i].Y = y;
				}
			}

			return points;
		}
		
		protected internal override void Recompile()
		{
			compiledCode = base.CreateFunction(m_function, "x", "");
		}

		/// <summary>
		/// Looks for a sign change of f between samples a and b and bisects it for up to about
		/// seven evaluations. It returns -1 to break at a, 1 to break at b, and 0 when no break is
		/// needed.
		/// </summary>
		int FindAdditionalPoint(double a, double fa, double b, double fb)
		{
			if (IsHoleAt(a) || IsHoleAt(fa))
				return 0;
			//finds a point, that is close to zero
			if ((fa>0 && fb<0) || (fa<0 && fb>0))
			{
				// The loop stops once the bisection shrinks the value gap below the original gap;
				// a continuous crossing therefore ends quickly with 0.
				double epsilon = Math.Abs(fb-fa);
				double x, fx, x1 = a, x2 = b;
				int count = 0;
				while (true)
				{
					x = 0.5*(x2 + x1);
					fx = GetY(x);
					// An evaluation that hits a hole, or a loop that does not converge, is treated
					// as a discontinuity, and the gap goes on the side whose value lies nearer to
					// fx.
					if (IsHoleAt(fx) || count>5)
					{
						if (fx-fa < fb-fx)
							return -1;
						else
							return 1;
					}
					double val = 0;
					// The bracket keeps the half where the sign still changes. If fx is exactly
					// zero, neither branch runs, so val stays 0 and the loop breaks.
					if (Math.Sign(fx) == Math.Sign(fa))
					{
						val = Math.Abs(fb-fx);
						x1 = x;
					}
					if (Math.Sign(fx) == Math.Sign(fb))
					{
						val = Math.Abs(fx-fa);
						x2 = x;
					}
					if (val < epsilon)
						break;
					count++;
				}
			}
			return 0;
		}
		#endregion private
	}
}
