using C1.Win.C1Chart;
using C1.Win.BeldaTor;
using C1.Win.BeldaTor.FlexChart;
using C1.Win.BeldaTor.Serialization;

using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace C1.Win.FlexReport.FlexChart
{
	/// <summary>
	/// Represents a Trend line in FlexChart control.
	/// </summary>
	public class TrendLine : Series
	{
		/// <summary>
		/// All fit settings live in this calculator; the properties below only pass through to it,
		/// so copying or serializing them reads the calculator's state.
		/// </summary>
		private C1.Chart.TrendLineCalculator _calc;

		/// <summary>
		/// Creates new instance of TrendLine.
		/// </summary>
		public TrendLine() : base()
		{
			// Created once per series; CopyTo hands this same instance to the target series.
			_calc = new C1.Chart.TrendLineCalculator();
		}

		/// <summary>
		/// Gets or sets the fit type of trend line.
		/// </summary>
		[C1Description("TrendLine.FitType", "Gets or sets the fit type of trend line.")]
		[C1Category("TrendLine")]
		public C1.Chart.FitType FitType
		{
			get
			{
				return _calc.FitType;
			}
			set
			{
				_calc.FitType = value;
			}
		}

		/// <summary>
		/// Gets or sets the order of trend line.
		/// The order defines number of terms in polynom equation.
		/// </summary>
		[C1Description("TrendLine.Order", "Gets or sets the order of trend line. The order defines number of terms in polynom equation.")]
		[C1Category("TrendLine")]
		public int Order
		{
			get
			{
				return _calc.Order;
			}
			set
			{
				_calc.Order = value;
			}
		}

		/// <summary>
		/// Gets or sets the sample count for function calculation.
		/// </summary>
		[C1Description("TrendLine.SampleCount", "Gets or sets the sample count for function calculation.")]
		[C1Category("TrendLine")]
		public int SampleCount
		{
			get
			{
				return _calc.SampleCount;
			}
			set
			{
				_calc.SampleCount = value;
			}
		}

		/// <summary>
		/// Gets or sets the minimal x-value.
		/// </summary>
		[C1Description("TrendLine.MinX", "Gets or sets the minimal x-value.")]
		[C1Category("TrendLine")]
		[DefaultValue(Double.NaN)]
		[TypeConverter(typeof(DoubleAutoConverter))]
		public double MinX
		{
			get
			{
				return _calc.MinX;
			}
			set
			{
				_calc.MinX = value;
			}
		}

		/// <summary>
		/// Gets or sets the maximal x-value.
		/// </summary>
		[C1Description("TrendLine.MaxX", "Gets or sets the maximal x-value.")]
		[C1Category("TrendLine")]
		[TypeConverter(typeof(DoubleAutoConverter))]
		public double MaxX
		{
			get
			{
				return _calc.MaxX;
			}
			set
			{
				_calc.MaxX = value;
			}
		}

        /// <summary>
        /// Gets the coefficients of equation.
        /// </summary>
        [C1Description("TrendLine.Coefficients", "Gets the coefficients of equation.")]
        [Browsable(false)]
        public double[] Coefficients
        {
            // Returns the calculator's array directly, so callers see whatever the last
            // calculation produced.
            get { return _calc.Coeffs; }
        }			 


        /// <summary>
        /// Copies series properties.
        /// </summary>
        /// <param name="dst">Target object to copy to.</param>
        public override void CopyTo(C1.Win.BeldaTor.FlexChart.Series dst)
        {
            // The target shares the calculator with this series rather than getting a copy, so
            // later fit changes on either side affect both.
            base.CopyTo(dst);
            dst.TrendLineCalculator = Calculator;
        }

		///<summary>
		/// Creates cloned instance of this object.
		///</summary>
		///<returns>New instance.</returns>
		public override object CreateSame()
		{
			return new TrendLine();
		}

		/// <summary>
		/// Assign values from another object.
		/// </summary>
		/// <param name="source">Source object.</param>
		public override void AssignFrom(object source)
		{
			// Base properties are always copied; the trend settings below are copied only when the
			// source is also a TrendLine.
			base.AssignFrom(source);
			TrendLine src = source as TrendLine;
			if (src == null) return;

            FitType = src.FitType;
            Order = src.Order;
            SampleCount = src.SampleCount;
            // MaxX is assigned before MinX; keep this order unless the calculator is known not to
            // check one limit against the other.
            MaxX = src.MaxX;
            MinX = src.MinX;
		}

		#region Serialization

		/// <summary>
		/// One property table is shared by all TrendLine instances, because the registered lambdas
		/// take the target object as an argument.
		/// </summary>
		private static readonly PropTable _serializer = new PropTable();
		internal class PropTable : Series.asw<TrendLine>
		{
			const string keyFitType = "FitType";
			const string keyOrder = "Order";
			const string keySampleCount = "SampleCount";
			const string keyMinX = "MinX";
			const string keyMaxX = "MaxX";

			public PropTable() 
				: base() {

					// Each writer is given a default (Linear, 2, 200, NaN); these must stay equal
					// to the ShouldSerialize checks below so the designer and the file agree on
					// what counts as unchanged.
					this.RegisterProp(keyFitType, 
						(w, o) => w.WriteEnum(keyFitType, o.FitType, C1.Chart.FitType.Linear),
						(r, o) => o.FitType = r.ReadEnum<C1.Chart.FitType>());
					this.RegisterProp(keyOrder, 
						(w, o) => w.WriteInt(keyOrder, o.Order, 2),
						(r, o) => o.Order = r.ReadInt());
					this.RegisterProp(keySampleCount, 
						(w, o) => w.WriteInt(keySampleCount, o.SampleCount, 200),
						(r, o) => o.SampleCount = r.ReadInt());
					// NaN is the default for both x limits, so automatic ranges are left out when
					// saving and come back as NaN only if the calculator starts at NaN.
					this.RegisterProp(keyMinX, 
						(w, o) => w.WriteDouble(keyMinX, o.MinX, Double.NaN),
						(r, o) => o.MinX = r.ReadDouble());
					this.RegisterProp(keyMaxX, 
						(w, o) => w.WriteDouble(keyMaxX, o.MaxX, Double.NaN),
						(r, o) => o.MaxX = r.ReadDouble());
			}
		}

		internal C1.Chart.TrendLineCalculator Calculator { get { return _calc; } }

		internal override IC1PropsTable GetPropsTable()
		{
			return _serializer;
		}

		/// <summary>
		/// The designer finds these private methods by name, so renaming a property means renaming
		/// its method too.
		/// </summary>
		private bool ShouldSerializeFitType()
		{
			return FitType != C1.Chart.FitType.Linear;
		}

		private bool ShouldSerializeOrder()
		{
			return Order != 2;
		}

		private bool ShouldSerializeSampleCount()
		{
			return SampleCount != 200;
		}

		private bool ShouldSerializeMinX()
		{
			return !Double.IsNaN(MinX);
		}

		private bool ShouldSerializeMaxX()
		{
			return !Double.IsNaN(MaxX);
		}

		#endregion
	}
}
