using System;
using System.ComponentModel;
using C1.Win.BeldaTor.Serialization;

namespace C1.Win.BeldaTor
{
	/// <summary>
	/// Provides data for rounded corners of a rectangle as well as property for converting this data
	/// into and from a string.
	/// </summary>
	[TypeConverter(typeof(CornerRadiusConverter))]
	public struct CornerRadius
	{
		/// <summary>
		/// Default (zero) corner radius value - all corners are sharp (rectangular).
		/// </summary>
		public static readonly CornerRadius Default = new CornerRadius(0, 0, 0, 0, 0, 0, 0, 0);

		/// <summary>
		/// Creates a new instance of the <see cref="CornerRadius"/> class with the specified radius for all corners.
		/// </summary>
		/// <param name="all">Radius of all corners.</param>
		public CornerRadius(double all)
		{
			// Constructors assign fields directly, so the non-negative check in the property
			// setters is bypassed here; a negative argument is stored unchanged.
			this._topLeftX = all;
			this._topLeftY = all;
			this._topRightX = all;
			this._topRightY = all;
			this._bottomLeftX = all;
			this._bottomLeftY = all;
			this._bottomRightX = all;
			this._bottomRightY = all;
		}

		/// <summary>
		/// Creates a new instance of the <see cref="CornerRadius"/> class with specified corner radii.
		/// </summary>
		/// <param name="allX">Horizontal corners radius.</param>
		/// <param name="allY">Vertical corners radius.</param>
		public CornerRadius(double allX, double allY)
		{
			this._topLeftX = allX;
			this._topRightX = allX;
			this._bottomLeftX = allX;
			this._bottomRightX = allX;
			this._topLeftY = allY;
			this._topRightY = allY;
			this._bottomLeftY = allY;
			this._bottomRightY = allY;
		}

		/// <summary>
		/// Creates a new instance of the <see cref="CornerRadius"/> class with specified corners radius.
		/// </summary>
		/// <param name="topLeftX">Horizontal radius of top left corner.</param>
		/// <param name="topLeftY">Vertical radius of top left corner.</param>
		/// <param name="topRightX">Horizontal radius of top right corner.</param>
		/// <param name="topRightY">Vertical radius of top right corner.</param>
		/// <param name="bottomLeftX">Horizontal radius of bottom left corner.</param>
		/// <param name="bottomLeftY">Vertical radius of bottom left corner.</param>
		/// <param name="bottomRightX">Horizontal radius of bottom right corner.</param>
		/// <param name="bottomRightY">Vertical radius of bottom right corner.</param>
		public CornerRadius(double topLeftX, double topLeftY, double topRightX, double topRightY, double bottomLeftX, double bottomLeftY, double bottomRightX, double bottomRightY)
		{
			this._topLeftX = topLeftX;
			this._topLeftY = topLeftY;
			this._topRightX = topRightX;
			this._topRightY = topRightY;
			this._bottomLeftX = bottomLeftX;
			this._bottomLeftY = bottomLeftY;
			this._bottomRightX = bottomRightX;
			this._bottomRightY = bottomRightY;
		}

		/// <summary>
		/// Goes through the property setters, so a negative value throws ArgumentException. Because
		/// the check runs at each setter, it fires on the first corner, before any corner has
		/// changed.
		/// </summary>
		private void _SetAllX(double value)
		{
			TopLeftX = value;
			TopRightX = value;
			BottomLeftX = value;
			BottomRightX = value;
		}

		private void _SetAllY(double value)
		{
			TopLeftY = value;
			TopRightY = value;
			BottomLeftY = value;
			BottomRightY = value;
		}

		/// <summary>
		/// Gets or sets the horizontal radius of the top left corner, in unit determined by the context of the object.
		/// </summary>
		[DefaultValue(0)]
		[RefreshProperties(RefreshProperties.All)]
		[C1Description("CornerRadius.TopLeftX", "Specifies the x-radius of the upper left corner.")]
		public double TopLeftX
		{
			get
			{
				return this._topLeftX;
			}
			set
			{
				// A radius must be zero or greater. NaN passes this test, since comparisons with
				// NaN are false.
				if (value < 0)
					throw new ArgumentException();

				this._topLeftX = value;
			}

		}

		/// <summary>
		/// Gets or sets the vertical radius of the top left corner, in unit determined by the context of the object.
		/// </summary>
		[DefaultValue(0)]
		[RefreshProperties(RefreshProperties.All)]
		[C1Description("CornerRadius.TopLeftY", "Specifies the y-radius of the upper left corner.")]
		public double TopLeftY
		{
			get
			{
				return this._topLeftY;
			}
			set
			{
				if (value < 0)
					throw new ArgumentException();

				this._topLeftY = value;
			}
		}

		/// <summary>
		/// Gets or sets the horizontal radius of the top right corner, in unit determined by the context of the object.
		/// </summary>
		[DefaultValue(0)]
		[RefreshProperties(RefreshProperties.All)]
		[C1Description("CornerRadius.TopRightX", "Specifies the x-radius of the upper right corner.")]
		public double TopRightX
		{
			get
			{
				return this._topRightX;
			}
			set
			{
				if (value < 0)
					throw new ArgumentException();

				this._topRightX = value;
			}

		}

		/// <summary>
		/// Gets or sets the vertical radius of the top right corner, in unit determined by the context of the object.
		/// </summary>
		[DefaultValue(0)]
		[RefreshProperties(RefreshProperties.All)]
		[C1Description("CornerRadius.TopRightY", "Specifies the y-radius of the upper right corner.")]
		public double TopRightY
		{
			get
			{
				return this._topRightY;
			}
			set
			{
				if (value < 0)
					throw new ArgumentException();

				this._topRightY = value;
			}
		}

		/// <summary>
		/// Gets or sets the horizontal radius of the bottom right corner, in unit determined by the context of the object.
		/// </summary>
		[DefaultValue(0)]
		[RefreshProperties(RefreshProperties.All)]
		[C1Description("CornerRadius.BottomRightX", "Specifies the x-radius of the bottom right corner.")]
		public double BottomRightX
		{
			get
			{
				return this._bottomRightX;
			}
			set
			{
				if (value < 0)
					throw new ArgumentException();

				this._bottomRightX = value;
			}

		}

		/// <summary>
		/// Gets or sets the vertical radius of the bottom right corner, in unit determined by the context of the object.
		/// </summary>
		[DefaultValue(0)]
		[RefreshProperties(RefreshProperties.All)]
		[C1Description("CornerRadius.BottomRightY", "Specifies the y-radius of the bottom right corner.")]
		public double BottomRightY
		{
			get
			{
				return this._bottomRightY;
			}
			set
			{
				if (value < 0)
					throw new ArgumentException();

				this._bottomRightY = value;
			}
		}

		/// <summary>
		/// Gets or sets the horizontal radius of the bottom left corner, in unit determined by the context of the object.
		/// </summary>
		[DefaultValue(0)]
		[RefreshProperties(RefreshProperties.All)]
		[C1Description("CornerRadius.BottomLeftX", "Specifies the x-radius of the bottom left corner.")]
		public double BottomLeftX
		{
			get
			{
				return this._bottomLeftX;
			}
			set
			{
				if (value < 0)
					throw new ArgumentException();

				this._bottomLeftX = value;
			}

		}

		/// <summary>
		/// Gets or sets the vertical radius of the bottom left corner, in unit determined by the context of the object.
		/// </summary>
		[DefaultValue(0)]
		[RefreshProperties(RefreshProperties.All)]
		[C1Description("CornerRadius.BottomLeftY", "Specifies the y-radius of the bottom left corner.")]
		public double BottomLeftY
		{
			get
			{
				return this._bottomLeftY;
			}
			set
			{
				if (value < 0)
					throw new ArgumentException();

				this._bottomLeftY = value;
			}
		}

		/// <summary>
		/// Gets or sets the single value for the radius of all corners.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		[C1Description("CornerRadius.All", "Specifies a single radius value for all corners.")]
		public double? All
		{
			get
			{
				double? allX = this.AllX;
				double? allY = this.AllY;
				// Returns a value only when AllX and AllY both exist and are equal. For X radii of
				// all 4 and Y radii of all 4, All is 4; for X of 4 and Y of 2, All is null.
				if (allX.GetValueOrDefault() != allY.GetValueOrDefault() || !(allX.HasValue & allY.HasValue))
				{
					allX = null;
				}
				return allX;
			}
			set
			{
				// Setting null is ignored rather than clearing the radii, because null only means
				// the corners differ.
				if (value.HasValue)
				{
					this._SetAllX(value.Value);
					this._SetAllY(value.Value);
				}
			}
		}

		/// <summary>
		/// Gets or sets the single value for the horizontal radius of all corners.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		[C1Description("CornerRadius.AllX", "Specifies a single X radius value for all corners.")]
		public double? AllX
		{
			get
			{
				// Exact double equality is used, so radii that differ by a rounding error make
				// AllX null.
				if (this.TopLeftX == this.TopRightX && this.TopLeftX == this.BottomLeftX && this.TopLeftX == this.BottomRightX)
					return this.TopLeftX;
				return null;
			}
			set
			{
				if (value.HasValue)
					this._SetAllX(value.Value);
			}
		}

		/// <summary>
		/// Gets or sets the single value for the vertical radius of all corners.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		[C1Description("CornerRadius.AllY", "Specifies a single Y radius value for all corners.")]
		public double? AllY
		{
			get
			{
				if (this.TopLeftY == this.TopRightY && this.TopLeftY == this.BottomLeftY && this.TopLeftY == this.BottomRightY)
					return this.TopLeftY;
				return null;
			}
			set
			{
				if (value.HasValue)
					this._SetAllY(value.Value);
			}
		}

		/// <summary>
		/// Converts the corner radius to string.
		/// </summary>
		/// <returns>Corner radius as a string.</returns>
		public override string ToString()
		{
			// The text format is defined by C1Serializer, which must be able to read the result
			// back.
			return C1Serializer.CornerRadiusToString(this);
		}

		private double _topLeftX;
		private double _topLeftY;
		private double _topRightX;
		private double _topRightY;
		private double _bottomLeftX;
		private double _bottomLeftY;
		private double _bottomRightX;
		private double _bottomRightY;
	}
}
