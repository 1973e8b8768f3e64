using System;
using System.Drawing;
using System.ComponentModel;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// The ParametricFunction class may be used to plot a
	/// parametric function of the form X=F(t) (Y=F(t)) where t is parameter.
	/// </summary>
	public class ParametricFunction : FunctionBase, ICloneable
	{
		/// <summary>
		/// This copies the parametric function in the same way as the YFunction clone, compiling
		/// the X and Y expressions separately.
		/// </summary>
		object ICloneable.Clone()
		{
			ParametricFunction pf = new ParametricFunction(_byProxy);
			pf.autoMax = autoMax;
			pf.autoMin = autoMin;
			pf.maxValue = maxValue;
			pf.minValue = minValue;
			pf.m_functionX = m_functionX;
			// The "X: " and "Y: " prefixes are passed to CreateFunction so the two compiled
			// expressions can be told apart.
			pf.compiledCodeX = base.CreateFunction(m_functionX, "t", "X: ");
			pf.m_functionY = m_functionY;
			pf.compiledCode = base.CreateFunction(m_functionY, "t", "Y: ");
			pf.m_codeLang = m_codeLang;
			pf.m_codeType = m_codeType;
			pf.m_legendEntry = m_legendEntry;
			if (m_lstyle != null)
			{
				pf.m_lstyle = (ChartLineStyle)((ICloneable)m_lstyle).Clone();
				pf.m_lstyle.SetNotifier(pf);
				pf.m_lstyle.joinHidden = true;
			}
			pf.m_method = m_method;
			pf.m_npoints = m_npoints;
			pf.m_overData = m_overData;
			pf.m_text = m_text;
			pf.m_visible = m_visible;
			pf._byProxy = _byProxy;
			pf.Recompile();
			return pf;
		}

		#region static var
		private static int MinPointsNum = 2; // min number of points used to plot a function
		private static int MaxPointsNum = 50; // max number of points used to plot a function
		#endregion static var

		#region private var
		private string m_functionX = ""; // text of the expression used to compute X value for the given parameter.
		private string m_functionY = ""; // text of the expression used to compute Y value for the given parameter.
		/// <summary>
		/// Current system function used for calc.X values
		/// </summary>
		internal object compiledCodeX;
		/// <summary>
		/// Current user-defined custom function used
		/// </summary>
		internal ISimpleFunction customXFunction;
		#endregion

		/// <summary>
		/// Creates a new ParametricFunction instance.
		/// </summary>
		public ParametricFunction()
			: base() 
		{
			// The parameter range defaults to 0..1. This matches the DefaultValue attributes on
			// Max and Min.
			minValue = 0;
			maxValue = 1;
		}
		/// <summary>
		/// Creates a user-managed, non-auto-disposable instance of the ParametricFunction class.
		/// </summary>
		/// <param name="Disposable">If set to true the instance will be created WITHOUT 
		/// the auto-dispose mechanizm, which means that the developer MUST dispose the object when it is no longer needed.</param>
		public ParametricFunction(bool Disposable)
			: base(Disposable) 
		{
			minValue = 0;
			maxValue = 1;
		}

		/// <summary>
		/// Gets a logical value that determines whether the function can be constructed and plotted.
		/// </summary>
		public override bool CodeValid
		{
			get
			{
				// Both expressions must compile for the code to count as valid, so one empty or
				// broken expression makes the code path invalid.
				return (compiledCodeX!= null && compiledCode != null);
			}
		}

		#region props
		/// <summary>
		/// Gets or sets the function code for the x value calculation.
		/// </summary>
		[Browsable(false),
		LocalizedDescription("Gets or sets the function code for the x value calculation.")]
		public string CodeTextX
		{
			get{ return m_functionX;}
			set
			{
				if(value!=m_functionX){
					m_functionX = value;
					// Changing the X code recompiles only compiledCodeX. The Y code is kept in the
					// base class's compiledCode field.
					compiledCodeX = base.CreateFunction(m_functionX, "t", "X: "); 
					NotifyChanges();
				}
			}
		}
		/// <summary>
		/// Gets or sets the function code for the y value calculation.
		/// </summary>
		[Browsable(false),
		LocalizedDescription("Gets or sets the function code for the y value calculation.")]
		public string CodeTextY
		{
			get{ return m_functionY;}
			set
			{
				if(value!=m_functionY){
					m_functionY = value;
					// The Y expression is compiled into the inherited field, which lets shared
					// base logic treat Y like YFunction's single expression.
					compiledCode = base.CreateFunction(m_functionY, "t", "Y: "); 
					NotifyChanges();
				}
			}
		}
		/// <summary>
		/// Gets or sets the multi-line presentation of the function code for the x value calculation.
		/// </summary>
		[
		LocalizedCategory("Code"),
		LocalizedDescription("Gets or sets the multi-line presentation of the function code for the x value calculation."),
		TypeConverter(typeof(TypeConverter)),
		RefreshProperties(RefreshProperties.All),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public string[] CodeLinesX
		{
			get{ return TextToLines(CodeTextX); }
			set{ CodeTextX = LinesToText(value); }
		}
		/// <summary>
		/// Gets or sets the multi-line presentation of the function code for the y value calculation.
		/// </summary>
		[ 
		LocalizedCategory("Code"),
		LocalizedDescription("Gets or sets the multi-line presentation of the function code for the y value calculation."),
		TypeConverter(typeof(TypeConverter)),
		RefreshProperties(RefreshProperties.All),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public string[] CodeLinesY
		{
			get{ return TextToLines(CodeTextY); }
			set{ CodeTextY = LinesToText(value); }
		}
		/// <summary>
		/// Gets or sets a custom function object for the x value calculation.
		/// </summary>
		[Browsable(false),
		LocalizedDescription("Gets or sets a custom function object for the x value calculation."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public ISimpleFunction CustomFunctionX
		{
			get{ return customXFunction; }
			set 
			{
				// The assignment always notifies, even when the same object is set again.
				customXFunction = value; 
				NotifyChanges();
			}
		}
		/// <summary>
		/// Gets or sets the maximum parameter value when plotting the function.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        LocalizedCategory("Plot"),
		LocalizedDescription("Gets or sets the maximum parameter value when plotting the function.")]
		public double MaxT
		{
			get{ return Max;}
			set{ Max = value;}
		}
		/// <summary>
		/// Gets or sets the minimum parameter value when plotting the function.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        LocalizedCategory("Plot"),
		LocalizedDescription("Gets or sets the minimum parameter value when plotting the function.")]
		public double MinT
		{
			get{ return Min;}
			set{ Min = value;}
		}
		/// <summary>
		/// These overrides exist only to attach the 0..1 designer defaults. They never follow the
		/// axes the way YFunction does.
		/// </summary>
		[DefaultValue(1d)]
		public override double Max
		{
			get
			{
				return base.Max;
			}
			set
			{
				base.Max = value;
			}
		}
		[DefaultValue(0d)]
		public override double Min
		{
			get
			{
				return base.Min;
			}
			set
			{
				base.Min = value;
			}
		}
		/// <summary>
		/// Gets or sets the custom function object for the y value calculation.
		/// </summary>
		[Browsable(false),
		LocalizedDescription("Gets or sets the custom function object for the y value calculation."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public ISimpleFunction CustomFunctionY
		{
			get{ return simpleFunction; }
			set 
			{
				// The Y custom function is stored in the inherited simpleFunction field.
				simpleFunction = value; 
				NotifyChanges();
			}
		}
		#endregion props

		#region methods
		/// <summary>
		/// Calculates the x value of the function.
		/// </summary>
		/// <param name="t">Parameter.</param>
		/// <returns>Function value.</returns>
		public double GetX(double t)
		{
			// The X value comes from the X-specific sources: customXFunction, compiledCodeX and
			// CalculateX.
			return CalcFunction(t, customXFunction, compiledCodeX, CalculateX);
		}
		/// <summary>
		/// Calculates the x values for the specified set of t-values.
		/// </summary>
		/// <param name="t">Array of parameters.</param>
		/// <returns>Function values.</returns>
		public double[] GetXValues(double[] t)
		{
			return CalcFunction(t, customXFunction, compiledCodeX, CalculateX);
		}
		/// <summary>
		/// Calculates the y value of the function.
		/// </summary>
		/// <param name="t">Parameter.</param>
		/// <returns>Function value.</returns>
		public double GetY(double t)
		{
			return CalcFunction(t, simpleFunction, compiledCode, CalculateY);
		}
		/// <summary>
		/// Calculates the y values for the specified set of t-values.
		/// </summary>
		/// <param name="t">Array of parameters.</param>
		/// <returns>Function values.</returns>
		public double[] GetYValues(double[] t)
		{
			return CalcFunction(t, simpleFunction, compiledCode, CalculateY);
		}
		#endregion methods

		#region events
		/// <summary>
		/// Occurs when the x value of the function needs to be calculated.
		/// </summary>
		public event CalculateFunctionEventHandler CalculateX;
		/// <summary>
		/// Occurs when the y value of the function needs to be calculated.
		/// </summary>
		public event CalculateFunctionEventHandler CalculateY;
		#endregion events

		#region private 
		// returns points array in screen or in data coordinates
		protected override PointF[] GetPoints(bool screen)
		{
			// If either code text is set but the pair does not compile, no points are returned,
			// even when custom functions or events are available.
			if ((!CodeValid) && (m_functionX.Length > 0 || m_functionY.Length > 0)) return null;
			// Without valid code, each coordinate needs its own custom function or event handler.
			if ((!CodeValid) && (simpleFunction == null) && (CalculateY == null)) return null;
			if ((!CodeValid) && (customXFunction == null) && (CalculateX == null)) return null;

			int numPoints = GetNumPoints(MinPointsNum, MaxPointsNum);
			// The range is the fixed parameter range, never the axes. For example, 0..1 with 50
			// points gives a step of 1/49.
			double step = (maxValue - minValue) / (numPoints - 1);
			if (step <= 0) return null;

			PointF[] points = new PointF[numPoints];
			double[] tValues = new double[numPoints];
			tValues[0] = minValue;
			for (int i = 1; i < numPoints; i++)
				tValues[i] = tValues[i - 1] + step;
		
			double[] xValues = GetXValues(tValues);
			double[] yValues = GetYValues(tValues);
			for (int i = 0; i < numPoints; ++i)
			{
				double t = tValues[i];
				double x = xValues[i];
				double y = yValues[i];
				int point_detect = 0;
				// A break in x is checked first, and y is examined only when x shows none, so one
				// gap marker is chosen per segment.
				if (i != 0)
				{
					point_detect = FindAdditionalPoint(tValues[i-1], xValues[i-1], t, x, true);
					if (point_detect == 0)
						point_detect = FindAdditionalPoint(tValues[i-1], yValues[i-1], t, y, false);
				}
				if (point_detect == -1) //close point to zero
				{
					points[i-1].X = float.NaN;
					points[i-1].Y = float.NaN;
				}
				// Holes are tested on x and y only, so a NaN parameter is caught only through the
				// values it produces.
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
		/// This is the data-space counterpart of GetPoints. The screen argument is not used here.
		/// </summary>
		internal override DataPoint[] GetDataPoints(bool screen)
		{
			if ((!CodeValid) && (m_functionX.Length > 0 || m_functionY.Length > 0)) return null;
			if ((!CodeValid) && (simpleFunction == null) && (CalculateY == null)) return null;
			if ((!CodeValid) && (customXFunction == null) && (CalculateX == null)) return null;

			int numPoints = GetNumPoints(MinPointsNum, MaxPointsNum);
			double step = (maxValue - minValue) / (numPoints - 1);
			if (step <= 0) return null;

			DataPoint[] points = new DataPoint[numPoints];
			double[] tValues = new double[numPoints];
			tValues[0] = minValue;
			for (int i = 1; i < numPoints; i++)
				tValues[i] = tValues[i - 1] + step;
		
			double[] xValues = GetXValues(tValues);
			double[] yValues = GetYValues(tValues);
			for (int i = 0; i < numPoints; ++i)
			{
				double t = tValues[i];
				double x = xValues[i];
				double y = yValues[i];
				int point_detect = 0;
				if (i != 0)
				{
					point_detect = FindAdditionalPoint(tValues[i-1], xValues[i-1], t, x, true);
					if (point_detect == 0)
						point_detect = FindAdditionalPoint(tValues[i-1], yValues[i-1], t, y, false);
				}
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

		/// <summary>
		/// This is the same bisection as in YFunction, applied to X(t) when f is true and to Y(t)
		/// otherwise, with the parameter t as the bisected variable.
		/// </summary>
		int FindAdditionalPoint(double a, double fa1, double b, double fb1, bool f)
		{
			if (IsHoleAt(a) || IsHoleAt(fa1))
				return 0;
			//finds a point, that is close to zero
			double fa = fa1, fb = fb1;
			if ((fa>0 && fb<0) || (fa<0 && fb>0))
			{
				double epsilon = Math.Abs(fb-fa);
				double x, fx, x1 = a, x2 = b;
				int count = 0;
				while (true)
				{
					x = 0.5*(x2 + x1);
					fx = f ? GetX(x) : GetY(x);
					if (IsHoleAt(fx) || count>5)
					{
						// A hole or a failure to converge marks the break on the endpoint side
						// whose value lies nearer to fx.
						if (fx-fa < fb-fx)
							return -1;
						else
							return 1;
					}
					double val = 0;
					// If fx is exactly zero, neither branch runs, so val stays 0 and the search
					// ends without a break.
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
		protected internal override void Recompile()
		{
			// Both expressions are recompiled, for instance after the code language changes.
			compiledCodeX = CreateFunction(m_functionX, "t", "X: ");
			compiledCode = CreateFunction(m_functionY, "t", "Y: ");
		}
		#endregion private
	}
}
