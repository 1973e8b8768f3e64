using System.ComponentModel;
using System.Resources;
using System.Globalization;
using System.Reflection;
using C1.Win.Localization;

namespace C1.Win.BarCode.Localization
{
	/// <summary>
	/// A strongly-typed resource class, which looks up localized strings, etc.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class Strings
	{
		/// <summary>
		/// Null until assigned by a host; nothing here creates a default.
		/// </summary>
		private static ResourceManager resourceManager;

		/// <summary>
		/// Returns the cached ResourceManager instance used by this class.
		/// </summary>
		public static ResourceManager ResourceManager
		{
			get { return resourceManager; }
			set { resourceManager = value; }
		}

		/// <summary>
		/// Overrides the current thread's CurrentUICulture property,
		/// and uses the current thread's UICulture.
		/// </summary>
		public static CultureInfo UICulture
		{
			// Read fresh on every call, unlike DesignStrings.UICulture, which caches the first
			// culture.
			get { return System.Threading.Thread.CurrentThread.CurrentUICulture; }
		}

		public static class Errors
		{
			/// <summary>
			/// Checksum for this barcode is mandatory
			/// </summary>
			public static string BarCheckSumEnabledMustBeTrue
			{
				get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Checksum for this barcode is mandatory."); }
			}

			/// <summary>
			/// BarNarrow must be > 0
			/// </summary>
			public static string BarNarrowMustBePositive
			{
				get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "BarNarrow must be > 0."); }
			}

			/// <summary>
			/// BarWide must be > 0
			/// </summary>
			public static string BarWideMustBePositive
			{
				get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "BarWide must be > 0."); }
			}

			/// <summary>
			/// BarHeight must be > 0
			/// </summary>
			public static string BarHeightMustBePositive
			{
				get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "BarHeight must be > 0."); }
			}

			/// <summary>
			/// Invalid symbol size (should be between 2 and 10)
			/// </summary>
			public static string InvalidSymbolSize
			{
				// The range 2 to 10 lives only in this text; the check that enforces it is
				// elsewhere.
				get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Invalid symbol size (should be between 2 and 10)."); }
			}

			/// <summary>
			/// Gets collections of localized error messages.
			/// </summary>
			public static string GetError(string code, string defaultValue)
			{
				// The key is prefixed with "Errors.", so a code of "Foo" looks up "Errors.Foo" and
				// falls back to defaultValue.
				return StringsManager.GetCustomString(typeof(Strings), "Errors." + code, defaultValue);
			}
		}
	}
}
