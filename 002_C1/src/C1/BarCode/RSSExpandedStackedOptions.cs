using System;
using System.ComponentModel;
using C1.Win.BarCode.Localization;

namespace C1.BarCode
{
	/// <summary>
	/// Provides access to the options for RSS Expanded Stacked barcode symbology.
	/// </summary>
	[TypeConverter(typeof(RssExpandedStackedOptionsConverter))]
	public class RssExpandedStackedOptions : BarCodeOptionsBase
	{
		private int _rowCount;
		/// <summary>
		/// The default row count is 2. ToString and ShouldSerialize both treat 2 as the value to
		/// leave out.
		/// </summary>
		private const int DEFAULT_ROW_COUNT = 2;

		/// <summary>
		/// Initializes a new instance of the <see cref="RssExpandedStackedOptions"/> class.
		/// </summary>
		public RssExpandedStackedOptions()
			: base()
		{
			this._rowCount = DEFAULT_ROW_COUNT;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RssExpandedStackedOptions"/> class that provides settings from specified string.
		/// </summary>
		/// <param name="opts">The options.</param>
		public RssExpandedStackedOptions(string opts)
			: this()
		{
			if (string.IsNullOrEmpty(opts))
				return;

			string[] arrOpts = opts.Split(new char[] { ',' });
			foreach (string opt in arrOpts)
			{
				// The value goes through the RowCount setter, so a count outside 1 to 11 throws
				// during construction. A value that is not a number also throws, from int.Parse.
				if (opt.Length > 9 && opt.Substring(0, 9).ToLower() == @"rowcount=")
					this.RowCount = int.Parse(opt.Substring(9));
			}
		}
		
		/// <summary>
		/// True if this property value should be reserved.
		/// </summary>
		public bool ShouldSerialize()
		{
			// Designer persistence writes this object only when the row count differs from its
			// default.
			return (_rowCount != DEFAULT_ROW_COUNT);
		}

		/// <summary>
		/// Resets this property value.
		/// </summary>
		public void Reset() 
		{
			// Reset restores the default row count without raising a change notification.
			this._rowCount = DEFAULT_ROW_COUNT;
		}


		/// <summary>
		/// Returns a <see cref="String"/> that represents the current <see cref="RssExpandedStackedOptions"/>.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents the current <see cref="RssExpandedStackedOptions"/>.</returns>
		public override string ToString()
		{
			// The literal 2 must stay equal to DEFAULT_ROW_COUNT, or the string and the designer
			// default will disagree.
			if (RowCount != 2)
				return "RowCount=" + RowCount.ToString();
			return "";
		}

		/// <summary>
		/// Gets or sets the number of stacked rows.
		/// </summary>
		[DefaultValue(DEFAULT_ROW_COUNT)]
		[C1Description("Desc_RssExpandedStackedOptions_RowCount", "Gets or sets the number of stacked rows.")]
		[NotifyParentProperty(true)]
		public int RowCount
		{
			get { return this._rowCount; }
			set
			{
				if (this._rowCount == value)
					return;

				// The valid range is 1 to 11 inclusive. An invalid value throws and leaves the old
				// count in place.
				if (value < 1 || value > 11)
					throw new BarCodeException(BarCodeException.EnumErrorCode.RSSExpandedStackedCount);

				this._rowCount = value;
				NotifyChangeValue();
			}
		}

		/// <summary>
		/// Creates a deep copy of this instance.
		/// </summary>
		/// <returns>A deep copy of this instance.</returns>
		public override object Clone()
		{
			// The copy is made through AssignFrom, which copies the field directly, so the range
			// check is not run again.
			RssExpandedStackedOptions wr = new RssExpandedStackedOptions();
			wr.AssignFrom(this);
			return wr;
		}

		/// <summary>
		/// Assigns the settings from other instance.
		/// </summary>
		/// <param name="source">The source instance.</param>
		public override void AssignFrom(BarCodeOptionsBase source)
		{
			RssExpandedStackedOptions o = source as RssExpandedStackedOptions;
			if (o == null)
				return;

			// The field is copied without the range check, and one notification is raised even
			// when nothing changed.
			this._rowCount = o._rowCount;

			NotifyChangeValue();
		}

		internal override void ApplyToEngine(BarEngine engine)
		{
			if (engine == null)
				return;

			engine.RSSRowCount = this.RowCount;
		}
	}
}
