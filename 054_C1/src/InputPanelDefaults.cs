/*
 * Holds shared defaults in one static class: localized message texts, decimal range limits
 * expressed as double and float, and fixed integer and tick constants. The readonly fields are set
 * once when the class is first initialized, while the const values are copied into each use at
 * compile time.
 */
using System;


internal static class InputPanelDefaults
{
	/// <summary>
	/// These messages are read from the localization strings once, during static initialization, so
	/// a later change to the UI culture does not alter the text held here.
	/// </summary>
	internal static readonly string ValueOutOfScopeMessage = C1.Win.BrataRel.Localization.Strings.ValueOutOfScope;

	internal static readonly string IncorrectPositionNumberMessage = C1.Win.BrataRel.Localization.Strings.IncorrectPositionNumber;

	internal static readonly string ValueOutOfBoundsMessage = C1.Win.BrataRel.Localization.Strings.ValueOutOfBounds;

	internal static readonly string DefaultItemText = C1.Win.BrataRel.Localization.Strings.DefaultItem;
	
	
	/// <summary>
	/// decimal.MinValue and decimal.MaxValue, about ±7.9228E+28, cannot be held exactly in a
	/// double, so these values are rounded approximations of the decimal limits rather than exact
	/// bounds.
	/// </summary>
	internal static readonly double NegativeMaxDecimalAsDouble  = Convert.ToDouble(decimal.MinValue);
	internal static readonly double MaxDecimalAsDouble  = Convert.ToDouble(decimal.MaxValue);

	/// <summary>
	/// A float keeps only about seven significant digits, so these limits are rounded even more
	/// coarsely than the double ones.
	/// </summary>
	internal static readonly float NegativeMaxDecimalAsSingle  = Convert.ToSingle(decimal.MinValue);
	internal static readonly float MaxDecimalAsSingle  = Convert.ToSingle(decimal.MaxValue);
	
	internal static readonly decimal DecimalOne  = decimal.One;
	internal static readonly decimal DecimalHundred  = 100m;
	internal static readonly decimal DecimalZero  = decimal.Zero;
	internal const int FlatBorderWidth = 2;
	internal const int FocusBorderWidth = 2;
	internal const int ButtonSpacing = 8;
	internal const int ButtonSize = 16;
	internal const int RowHeight = 40;
	internal const int DefaultWidth = 100;
	internal const int HeaderHeight = 30;
	internal const int MaxRowCountLimit = 9998;
	/// <summary>
	/// Padding(int) applies FlatBorderWidth to all four sides, giving 2 on each side, so changing
	/// FlatBorderWidth also changes this default.
	/// </summary>
	internal static readonly System.Windows.Forms.Padding DefaultPadding = new System.Windows.Forms.Padding(FlatBorderWidth);
	internal const int SeparatorWidth = 2;
	internal const int InnerBorderWidth = 2;
	internal const int IconSpacing = 8;
	internal const int NoOffset = 0;
	internal const int DpiReferenceSize = 72;
	internal const int ShortItemHeight = 24;
	internal const int TextLineHeight = 25;
	internal const int RepeatCount = 3;
	internal const int DefaultCapacity = 100;
	internal const int HalfWidth = 50;
	/// <summary>
	/// LongDelay, LargeDelay, HalfSecondDelay and ExtraDelay all equal 500 but are separate
	/// constants, so editing one leaves the others unchanged.
	/// </summary>
	internal const int LongDelay = 500;
	internal const int MediumWidth = 150;
	internal const int MaxCharacters = 100;
	internal const int PopupOffset = 29;
	internal const int DefaultMargin = 100;
	internal const int CaretWidth = 15;
	internal const int ColumnGap = 21;
	internal const int DefaultLimit = 100;
	internal const int MinimumValue = 0;
	internal const int TooltipDelayStep = 10;
	internal const int ZeroIndex = 0;
	internal const int ScrollThreshold = 106;
	internal const int MinimumStep = 1;
	internal const int WeekdayCount = 7;
	internal const int WideWidth = 300;
	internal const int NarrowWidth = 80;
	internal const int LargeDelay = 500;
	internal const int LargeWidth = 150;
	internal const int XLargeWidth = 250;
	internal const int CenterOffset = 100;
	internal const int SingleStep = 1;
	internal const int HalfSecondDelay = 500;
	internal const int TimeoutLimit = 5000;
	internal const int PanelWidth = 120;
	internal const int SmallStep = 10;
	internal const int StartIndex = 0;
	internal const int ExtraDelay = 500;
	internal const int ExtraWidth = 150;
	internal const int UnitStep = 1;
	internal const int ColumnCount = 5;
	internal const int NoneValue = 0;
	internal const int DefaultRowHeight = 22;
	internal const int PaddingStep = 14;
	internal const int ItemSpacing = 20;
	internal const long MaxDurationTicks = 2000000L;
	internal const long LongDurationTicks = 3200000L;
	internal const long ShortDurationTicks = 1500000L;
};
