/*
 * Holds one raw license string and interprets it on demand. The string is a payload and a
 * signature joined by ';'. The signature is checked against the payload, and the payload is then
 * split into eleven comma-separated Base64 fields that make up a LicenseRecord. Nothing is cached:
 * Record reparses and reverifies the string on each access, and Status, Message and IsActivated
 * each rerun GetStatus. GetStatus combines the record with the product id, a machine check for
 * run-time use and GetRemainingDays.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Text;

/// <summary>
/// Holds detailed information of License
/// </summary>
/// <typeparam name="T">class of a product</typeparam>
internal class NativeLicense<T> : LicenseData<T> where T : ProductInfo, new()
{
	private bool _validated;
	private bool _designTime;

	public LicenseStatus Status
	{
		get
		{
			LicenseStatus text;
			string text2;
			this.GetStatus(out text, out text2);
			return text;
		}
	}

	public string Message
	{
		get
		{
			LicenseStatus text;
			string text2;
			this.GetStatus(out text, out text2);
			return text2;
		}
	}

	public bool IsTrial
	{
		get { return Record.IsTrial; }
	}

	public string VersionTag
	{
		get
		{
			if (Record == null)
			{
				return string.Empty;
			}

			return Record.VersionTag;
		}
	}

	public string Edition
	{
		get
		{
			if (Record == null)
			{
				return string.Empty;
			}

			return Record.Edition;
		}
	}

	public string OrderNumber
	{
		get
		{
			if (Record == null)
			{
				return string.Empty;
			}

			return Record.OrderNumber;
		}
	}

	public string ProductName
	{
		get
		{
			if (Record == null)
			{
				return string.Empty;
			}

			return Record.ProductName;
		}
	}

	public bool IsValidated
	{
		get { return _validated; }
		set { _validated = value; }
	}

	public string Host
	{
		get
		{
			if (Record == null)
			{
				return string.Empty;
			}
			// For any-machine licenses the current machine name is reported instead of the
			// recorded one.
			if (Record.IsAnyMachine)
			{
				return Environment.MachineName;
			}

			return Record.MachineName;
		}
	}

	public NativeLicense(string nativeData, bool designTime, DateTime baseDate)
	{
		NativeData = nativeData;
		IsDesignTime = designTime;
		BaseDate = baseDate;
	}

	public string NativeData { get; private set; }

	public bool IsDesignTime
	{
		get { return _designTime; }
		private set { _designTime = value; }
	}

	public bool IsActivated
	{
		get { return Status == LicenseStatus.Activated; }
	}
	public DateTime BaseDate { get; private set; }

	private LicenseRecord Record
	{
		get
		{
			// Parsing and verification repeat on every access. A record for another product id is
			// dropped, so the Record-based string properties then return empty strings.
			LicenseRecord licenseRecord = ParseLicense(NativeData);
			if (licenseRecord == null)
			{
				return null;
			}

			if (licenseRecord.ProductId != this.Product.ProductId)
			{
				return null;
			}

			return licenseRecord;
		}
	}

	public T Product
	{
		// Returns a new T on each call; ProductInfo equality by ProductId makes these instances
		// interchangeable.
		get { return Activator.CreateInstance<T>(); }
	}


	private static LicenseRecord ParseLicense(string license)
	{
		if (string.IsNullOrEmpty(license)) return null;

		var tokens = license.Split(';');
		// Exactly one ';' is required, and the signature is verified over the payload text before
		// any field is decoded.
		if (tokens.Length != 2) return null;

		if (!LicenseCrypto.VerifySignature(tokens[0], tokens[1])) return null;

		LicenseRecord result;
		// A malformed Guid, bool, int or Base64 field yields a null record instead of an
		// exception.
		try
		{
			result = DecodeLicense(tokens[0]);
		}
		catch
		{
			result = null;
		}

		return result;
	}

	private static LicenseRecord DecodeLicense(string license)
	{
		if (string.IsNullOrEmpty(license)) return null;

		var fields = license.Split(',');
		if (fields.Length != 11) return null;

		return new LicenseRecord
		{
			ProductId = Guid.Parse(DecodeField(fields[0])),
			ProductName = DecodeField(fields[1]),
			MachineName = DecodeField(fields[2]),
			IsAnyMachine = bool.Parse(DecodeField(fields[3])),
			StartDayOffset = int.Parse(DecodeField(fields[4]), CultureInfo.InvariantCulture),
			IsTrial = bool.Parse(DecodeField(fields[5])),
			ExpiryDayOffset = int.Parse(DecodeField(fields[6]), CultureInfo.InvariantCulture),
			DesignTimeExpiryOffset = int.Parse(DecodeField(fields[7]), CultureInfo.InvariantCulture),
			VersionTag = DecodeField(fields[8]),
			Edition = DecodeField(fields[9]),
			OrderNumber = DecodeField(fields[10])
		};
	}

	private static string DecodeField(string field)
	{
		if (string.IsNullOrEmpty(field))
		{
			return string.Empty;
		}

		return Encoding.UTF8.GetString(LicenseCrypto.DecodeBase64Url(field));
	}

	/// <summary>
	/// An offset of 0 means no expiry: the method returns int.MaxValue, which GetStatus shows
	/// without a days-left suffix. A base date more than a day ahead returns -1, i.e. expired. A
	/// positive offset is an absolute day count from the ToDate epoch; a negative one is a duration
	/// added to baseDate. Example: offset -30 with baseDate today gives 30.
	/// </summary>
	private static int CalcRemaining(DateTime baseDate, int baseDateDesc)
	{
		if (baseDateDesc == 0)
		{
			return int.MaxValue;
		}

		if (baseDate > DateTime.Today.AddDays(1))
		{
			return -1;
		}

		if (baseDateDesc > 0)
		{
			return (ToDate(baseDateDesc) - DateTime.Today).Days;
		}
		return (baseDate + TimeSpan.FromDays(-baseDateDesc) - DateTime.Today).Days;
	}

	private static DateTime ToDate(int days)
	{
		// Turns a day count into a date by adding it to the fixed epoch.
		return new DateTime(2000, 1, 1) + TimeSpan.FromDays(days);
	}

	public int GetRemainingDays()
	{
		var licenseToData = Record;
		if (licenseToData == null)
		{
			return -1;
		}
		// Design-time use pairs ProvisionalExpirationDate with DesignTimeExpiryOffset; run-time
		// use pairs EvaluationExpirationDate with ExpiryDayOffset.
		var baseDate = this.IsDesignTime ? ProvisionalExpirationDate(licenseToData) : EvaluationExpirationDate(licenseToData);
		var baseDateDesc = this.IsDesignTime ? licenseToData.DesignTimeExpiryOffset : licenseToData.ExpiryDayOffset;
		return CalcRemaining(baseDate, baseDateDesc);
	}

	/// <summary>
	/// Returns the earlier of BaseDate and the run-time expiry derived from ExpiryDayOffset. For
	/// any-machine licenses, or for a zero offset, that expiry stays at DateTime.MaxValue, so
	/// BaseDate is returned.
	/// </summary>
	private DateTime ProvisionalExpirationDate(LicenseRecord license)
	{
		var baseDate = this.BaseDate;

		var remainingDays = DateTime.MaxValue;
		if (!license.IsAnyMachine)
		{
			if (license.ExpiryDayOffset > 0)
			{
				remainingDays = ToDate(license.ExpiryDayOffset);
			}
			else if (license.ExpiryDayOffset < 0)
			{
				remainingDays = ToDate(license.StartDayOffset) + TimeSpan.FromDays(-license.ExpiryDayOffset);
			}
		}

		if (!(remainingDays > baseDate))
		{
			return remainingDays;
		}

		return baseDate;
	}

	private DateTime EvaluationExpirationDate(LicenseRecord license)
	{
		var maintenanceExpirationDate = ToDate(license.StartDayOffset);

		// Only any-machine licenses can use a BaseDate later than the start-day date, and only
		// when its year is below the fixed limit; every other case returns the start-day date.
		if (license.IsAnyMachine)
		{
			if (BaseDate > maintenanceExpirationDate)
			{
				if (BaseDate.Year < 2050)
					return BaseDate;
			}
		}

		return maintenanceExpirationDate;
	}

	public void GetStatus(out LicenseStatus status, out string statusName)
	{
		var product = Activator.CreateInstance<T>() as ProductInfo;
		if (string.IsNullOrEmpty(NativeData))
		{
			status = LicenseStatus.NotFound;
			statusName = "No License";
			return;
		}

		status = LicenseStatus.Invalid;
		statusName = "Invalid License";

		var valid = Record;
		if (valid == null || valid.ProductId != product.ProductId)
		{
			return;
		}


		// Run-time licenses that are not any-machine must match this machine. A name starting with
		// "**" must continue with CalcKey in uppercase hex, e.g. "**A"; if it also ends in
		// "-build", only an entry assembly accepted by IsLicenseCompiler passes. Any other name
		// must equal Environment.MachineName exactly.
		if (!IsDesignTime && !valid.IsAnyMachine)
		{
			// match machine ID
			if (valid.MachineName.StartsWith("**"))
			{
				if (!valid.MachineName.StartsWith(string.Format("**{0:X}", CalcKey())))
				{
					return;
				}

				if (valid.MachineName.EndsWith("-build") && !IsLicenseCompiler())
				{
					return;
				}
			}
			else if (valid.MachineName != Environment.MachineName)
			{
				return;
			}
		}

		var remaining = GetRemainingDays();
		var expired = (remaining < 0);
		// Example: 12 remaining days gives " (12 days left)"; int.MaxValue gives an empty suffix.
		// Expired messages never carry the suffix.
		var msg = (remaining == int.MaxValue) ? "" : string.Format(System.Globalization.CultureInfo.InvariantCulture, " ({0} days left)", remaining);
		if (valid.IsTrial)
		{
			status = expired ? LicenseStatus.TrialExpired : LicenseStatus.TrialActivated;
			statusName = expired ? "Trial License, Expired" : "Trial License, Activated" + msg;
		}
		else
		{
			status = expired ? LicenseStatus.Expired : LicenseStatus.Activated;
			statusName = expired ? "Product License, Expired" : "Product License, Activated" + msg;
		}
	}

	/// <summary>
	/// Folds the machine name into a value from 0 to 15. Each character is shifted by its index and
	/// OR-ed with its right shift, all of this XOR-ed into a short. The two lowest nibbles are then
	/// XOR-ed and masked to 4 bits, so the result prints as a single hex digit.
	/// </summary>
	private static int CalcKey()
	{
		var location = Environment.MachineName;

		short alg = 0;
		for (int i = 0; i < location.Length; i++)
		{
			var alg_temp = (short)location[i];
			var rotr = (short)((alg_temp << i) | (alg_temp >> (16 - i)));
			alg ^= rotr;
		}
		alg = (short)((short)((alg >> 4) ^ alg) & 0xF);

		return alg;
	}

	private static bool IsLicenseCompiler()
	{
		var asm = Assembly.GetEntryAssembly();
		if (asm != null)
		{
			var name = asm.FullName;
			if (name != null && name.StartsWith("lc", StringComparison.OrdinalIgnoreCase)
				&& name.EndsWith("PublicKeyToken=b03f5f7f11d50a3a", StringComparison.OrdinalIgnoreCase))
				return true;
		}

		return false;
	}

	private class LicenseRecord
	{
		public Guid ProductId;
		public string ProductName;
		public string MachineName;
		public bool IsAnyMachine;
		public int StartDayOffset;
		public bool IsTrial;
		public int ExpiryDayOffset;
		public int DesignTimeExpiryOffset;
		public string VersionTag;
		public string Edition;
		public string OrderNumber;
	}
}
