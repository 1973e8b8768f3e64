using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;

namespace GrapeCity.Common.Resources
{
	/// <summary>
	/// Texts and images of the chart's licence dialog and licence messages, read from the
	/// GrapeCity.Common.Resources.LicenseResource table (the member names are the ones the licence
	/// code calls). The table is not part of this tree: a text that is not found is given as its
	/// key, and a missing image as a blank placeholder.
	/// </summary>
	internal static class LicenseResource
	{
		/// <summary>The resource table; the validator swaps in a localized one.</summary>
		internal static ResourceManager aw = new ResourceManager("GrapeCity.Common.Resources.LicenseResource", typeof(LicenseResource).Assembly);

		/// <summary>Culture of the texts; null follows the thread's UI culture.</summary>
		internal static CultureInfo ax;

		/// <summary>Header image of a denied licence (error).</summary>
		internal static MemoryStream ay
		{
			get { return GetImage("error"); }
		}

		/// <summary>Header image of a granted licence (information).</summary>
		internal static MemoryStream az
		{
			get { return GetImage("info"); }
		}

		/// <summary>Header image of a licence that needs attention (warning).</summary>
		internal static MemoryStream ba
		{
			get { return GetImage("warning"); }
		}

		/// <summary>Window icon of the licence dialog.</summary>
		internal static MemoryStream bb
		{
			get
			{
				MemoryStream stream = GetObject("C1_Logomark");
				return stream ?? BlankIcon();
			}
		}

		private static MemoryStream GetObject(string name)
		{
			try
			{
				return aw.GetObject(name, ax) as MemoryStream;
			}
			catch (MissingManifestResourceException)
			{
				return null;
			}
		}

		private static MemoryStream GetImage(string name)
		{
			MemoryStream stream = GetObject(name);
			if (stream != null)
				return stream;
			// Blank placeholder for the missing image.
			var blank = new MemoryStream();
			using (var bmp = new System.Drawing.Bitmap(16, 16))
				bmp.Save(blank, System.Drawing.Imaging.ImageFormat.Png);
			blank.Position = 0;
			return blank;
		}

		/// <summary>
		/// A blank 16x16 icon: one 32-bit image with a clear AND mask, in the .ico layout.
		/// </summary>
		private static MemoryStream BlankIcon()
		{
			const int size = 16, pixelBytes = size * size * 4, maskBytes = size * 4;
			var stream = new MemoryStream();
			var w = new BinaryWriter(stream);
			w.Write((short)0); w.Write((short)1); w.Write((short)1);
			w.Write((byte)size); w.Write((byte)size); w.Write((byte)0); w.Write((byte)0);
			w.Write((short)1); w.Write((short)32); w.Write(40 + pixelBytes + maskBytes); w.Write(6 + 16);
			w.Write(40); w.Write(size); w.Write(size * 2); w.Write((short)1); w.Write((short)32);
			w.Write(0); w.Write(pixelBytes + maskBytes); w.Write(0); w.Write(0); w.Write(0); w.Write(0);
			w.Write(new byte[pixelBytes + maskBytes]);
			w.Flush();
			stream.Position = 0;
			return stream;
		}

		private static string GetString(string name, params object[] args)
		{
			string format = null;
			try
			{
				format = aw.GetString(name, ax);
			}
			catch (MissingManifestResourceException)
			{
			}
			if (format == null)
				return name;
			return args.Length == 0 ? format : string.Format(CultureInfo.CurrentCulture, format, args);
		}

		/// <summary>
		/// Look of the dialog for a licence state: a when granted, b when a trial or licence has
		/// expired, c otherwise.
		/// </summary>
		internal static LicenseStyle a(LicenseEdition state)
		{
			switch (state)
			{
				case LicenseEdition.c:
				case LicenseEdition.e:
					return LicenseStyle.a;
				case LicenseEdition.d:
				case LicenseEdition.f:
					return LicenseStyle.b;
				default:
					return LicenseStyle.c;
			}
		}

		/// <summary>Caption of the licence dialog.</summary>
		internal static string b()
		{
			return GetString("DialogText");
		}

		/// <summary>Text of the OK button.</summary>
		internal static string c()
		{
			return GetString("OKButtonText");
		}

		/// <summary>Text of the About button, with its access key.</summary>
		internal static string d()
		{
			return GetString("AboutButtonText", '&');
		}

		/// <summary>Header of the design-time details.</summary>
		internal static string f()
		{
			return GetString("RunBodyDetailHeader");
		}

		/// <summary>Header text for the product and licence state.</summary>
		internal static string g(ProductInfo product, bool isDesignTime, LicenseEdition state, int days)
		{
			string nl = Environment.NewLine;
			string prefix = isDesignTime ? "Design" : "Run";
			switch (state)
			{
				case LicenseEdition.a: return GetString(prefix + "NotExistHeader", product.ProductName, nl);
				case LicenseEdition.c: return GetString(prefix + "TrialNotExpiredHeader", product.ProductName, nl, days);
				case LicenseEdition.d: return GetString(prefix + "TrialExpiredHeader", product.ProductName, nl);
				case LicenseEdition.e: return GetString(prefix + "ProductActivatedHeader", product.ProductName);
				case LicenseEdition.f: return GetString(prefix + "ProductExpiredHeader", product.ProductName);
				default: return GetString(prefix + "InvalidHeader", product.ProductName, nl);
			}
		}

		/// <summary>
		/// Body text for the product and licence state, with the web link the dialog offers under it
		/// (design time only; at run time none).
		/// </summary>
		internal static string i(ProductInfo product, bool isDesignTime, LicenseEdition state, int days, out LicenseInfo2 link)
		{
			link = LicenseInfo2.a;
			if (isDesignTime)
			{
				switch (state)
				{
					case LicenseEdition.a: link = LicenseInfo2.e; return GetString("DesignNotExistBody");
					case LicenseEdition.c: link = days > 3 ? LicenseInfo2.b : LicenseInfo2.d; return GetString(days > 3 ? "DesignTrialNotExpiredBodyFAQ" : "DesignTrialNotExpiredBodyShop");
					case LicenseEdition.d: link = LicenseInfo2.d; return GetString("DesignTrialExpiredBody", Environment.NewLine);
					case LicenseEdition.e: return GetString("DesignProductActivatedBody", product.ProductName);
					case LicenseEdition.f: link = LicenseInfo2.f; return GetString("DesignProductExpiredBody");
					default: link = LicenseInfo2.e; return GetString("DesignInvalidBody");
				}
			}
			switch (state)
			{
				case LicenseEdition.a: return GetString("RunNotExistBody", product.ProductName);
				case LicenseEdition.c: return GetString("RunTrialNotExpiredBody", product.ProductName);
				case LicenseEdition.d: return GetString("RunTrialExpiredBody", product.ProductName);
				case LicenseEdition.e: return GetString("RunProductActivatedBody", product.ProductName);
				case LicenseEdition.f: return GetString("RunProductExpiredBody");
				default: return GetString("RunInvalidBody", product.ProductName);
			}
		}

		/// <summary>Text of the link that starts the activation tool.</summary>
		internal static string k()
		{
			return GetString("DesignLinkRunActivateTool");
		}

		/// <summary>Text of a web link.</summary>
		internal static string l(LicenseInfo2 link)
		{
			switch (link)
			{
				case LicenseInfo2.b: return GetString("DesignLinkFAQ");
				case LicenseInfo2.c: return GetString("DesignLinkActivation");
				case LicenseInfo2.d: return GetString("DesignLinkShop");
				case LicenseInfo2.e: return GetString("DesignLinkHowToActivate");
				case LicenseInfo2.f: return GetString("DesignLinkLicenseRenewal");
				default: throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Details of the licensed assembly: name and version, then, for a licence record, the
		/// machine, the date and the licensee.
		/// </summary>
		internal static string m(ProductInfo product, bool isDesignTime, LicenseEdition state, DateTime? baseDate, string machine, string licensee)
		{
			string nl = Environment.NewLine;
			Assembly asm = product.GetType().Assembly;
			var sb = new StringBuilder();
			sb.Append(GetString("RunBodyDetailAssembly", asm.FullName.Split(',')[0])).Append(nl);
			sb.Append(GetString("RunBodyDetailAssemblyVersion", product.ProductVersion)).Append(nl);
			if (state != LicenseEdition.a && state != LicenseEdition.b)
			{
				if (!string.IsNullOrEmpty(machine))
					sb.Append(GetString("RunBodyDetailBuildMachine", machine)).Append(nl);
				if (baseDate.HasValue && baseDate.Value != DateTime.MinValue)
					sb.Append(GetString("RunBodyDetailBuildDate", baseDate.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture))).Append(nl);
				if (!string.IsNullOrEmpty(licensee))
					sb.Append(GetString("RunBodyDetailProductKey", licensee));
			}
			return sb.ToString();
		}
	}
}
