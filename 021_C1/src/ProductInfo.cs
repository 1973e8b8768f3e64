/*
 * Defines product identity and license data built from a signed text record. Each access to Record
 * splits the stored text into payload and signature, verifies the signature and decodes eleven
 * fields. It drops the record if its product ID differs from that of a fresh T. State, Message and
 * IsExpired all go through GetStateAndMessage, which checks the machine binding at run time and
 * turns the days from GetRemainingDays into a state and message.
 */
using System;
using System.Reflection;
using System.ComponentModel;

internal abstract class ProductInfo
{
	public abstract Guid ProductId { get; }
	public abstract string ProductName { get; }
	public abstract Version ProductVersion	{ get; }

	public virtual bool SupportsTrial => false;

	/// <summary>
	/// Products are equal when their ProductId values match, whatever their concrete types, and
	/// GetHashCode uses the same key.
	/// </summary>
	public override bool Equals(object obj)
	{
		var other = obj as ProductInfo;
		return other != null && this.ProductId == other.ProductId;
	}

	public override int GetHashCode()
	{
		return this.ProductId.GetHashCode();
	}
}

internal class LicenseData<T> : ILicenseData<T> where T : ProductInfo, new()
{
	bool isActivated = false;
	bool isDesignTime;

	/// <summary>
	/// Each read reruns GetStateAndMessage, so the record is parsed and its signature verified
	/// again every time.
	/// </summary>
	public LicenseEdition State
	{
		get
		{
			LicenseEdition state;
			string message;
			this.GetStateAndMessage(out state, out message);
			return state;
		}
	}
	public string Message
	{
		get
		{
			LicenseEdition state;
			string message;
			this.GetStateAndMessage(out state, out message);
			return message;
		}
	}

	public bool IsTrial => this.Record.IsTrialRecord;
	public string Edition
	{
		get
		{
			return this.Record != null ? this.Record.Edition : string.Empty;
		}
	}
	public string Customer
	{
		get
		{
			return this.Record != null ? this.Record.Customer : string.Empty;
		}
	}
	public string Reference
	{
		get
		{
			return this.Record != null ? this.Record.Reference : string.Empty;
		}
	}
	public string Licensee
	{
		get
		{
			return this.Record != null ? this.Record.LicenseeName : string.Empty;
		}
	}
	public bool IsActivated
	{
		get
		{
			return isActivated;
		}
		set
		{
			isActivated = value;
		}
	}

	public string Machine
	{
		get
		{
			// A machine-bound record reports the current machine's name; an unbound record reports
			// the name stored in it.
			if(this.Record == null)
			{
				return string.Empty;
			}
			else if(this.Record.IsMachineBound)
			{
				return Environment.MachineName.ToString();
			}
			else
			{
				return this.Record.MachineName;
			}
		}
	}
	public LicenseData(string nativeData, bool isDesignTime, DateTime baseDate)
	{
		this.NativeData = nativeData;
		this.IsDesignTime = isDesignTime;
		this.BaseDate = baseDate;
	}
	public string NativeData { get; private set; }
	public bool IsDesignTime
	{
		get
		{
			return isDesignTime;
		}
		private set
		{
			isDesignTime = value;
		}
	}

	public bool IsExpired => this.State == LicenseEdition.c;
	public DateTime BaseDate { get; private set; }

	/// <summary>
	/// Returns null when the data is missing, malformed, not verified, or for another product.
	/// </summary>
	LicenseData<T>.LicenseRecord Record
	{
		get
		{
			var record = LicenseData<T>.ParseNativeData(this.NativeData);
			if (record == null)
			{
				return null;
			}
			if (record.ProductId != this.Product.ProductId)
			{
				return null;
			}
			return record;
		}
	}
	public T Product
	{
		get
		{
			// Creates a new T on every read.
			return new T();
		}
	}

	#region NativeData
	static LicenseData<T>.LicenseRecord ParseNativeData(string nativeData)
	{
		if (string.IsNullOrEmpty(nativeData))
		{
			return null;
		}
		// Expects exactly "payload;signature"; any other number of ';' separators gives null.
		var parts = nativeData.Split(';');
		if (parts.Length != 2){
			return null;
		}

		// The signature is checked before parsing. Guid, bool and int parse errors are caught
		// below and also give null.
		if (!LicenseSignature.VerifySignature(parts[0], parts[1]))
		{
			return null;
		}
		try
		{
			return LicenseData<T>.ParseRecord(parts[0]);
		}
		catch
		{
			return null;
		}
	}
	static LicenseData<T>.LicenseRecord ParseRecord(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return null;
		}
		var fields = text.Split(',');

		// Needs exactly eleven comma-separated fields, each holding Base64 text decoded as UTF-8;
		// numbers are parsed with the invariant culture.
		if (fields.Length != 11){
			return null;
		}
		return new LicenseData<T>.LicenseRecord
		{
			ProductId = Guid.Parse(LicenseData<T>.DecodeField(fields[0]) ),
			LicenseeName = LicenseData<T>.DecodeField(fields[1]),
			MachineName = LicenseData<T>.DecodeField(fields[2]),
			IsMachineBound = bool.Parse(LicenseData<T>.DecodeField(fields[3])),
			ExpiryDay = int.Parse(LicenseData<T>.DecodeField(fields[4]), System.Globalization.CultureInfo.InvariantCulture),
			IsTrialRecord = bool.Parse(LicenseData<T>.DecodeField(fields[5])),
			TrialDays = int.Parse(LicenseData<T>.DecodeField(fields[6]), System.Globalization.CultureInfo.InvariantCulture),
			DesignTimeDays = int.Parse(LicenseData<T>.DecodeField(fields[7]), System.Globalization.CultureInfo.InvariantCulture),
			Edition = LicenseData<T>.DecodeField(fields[8]),
			Customer = LicenseData<T>.DecodeField(fields[9]),
			Reference = LicenseData<T>.DecodeField(fields[10]),
		};
	}
	static string DecodeField(string field)
	{
		if (string.IsNullOrEmpty(field))
		{
			return string.Empty;

		}
		return System.Text.Encoding.UTF8.GetString(LicenseSignature.FromBase64Url(field));
	}
	#endregion NativeData

	/// <summary>
	/// A count of 0 means unlimited and gives int.MaxValue, and a start date after tomorrow gives
	/// -1. A positive count is an absolute day from the DayToDate epoch; a negative count is a span
	/// from startDate. For days = -30 with a start ten days ago, the result is 20.
	/// </summary>
	static int GetDaysLeft(DateTime startDate, int days)
	{
		if (days == 0) {
			return int.MaxValue;
		}
		if (startDate > System.DateTime.Today.AddDays(1d))
		{
			return -1;
		}
		if (days > 0)
		{
			return (LicenseData<T>.DayToDate(days) - System.DateTime.Today).Days;
		}

		return (startDate + System.TimeSpan.FromDays((double)(-days)) - System.DateTime.Today).Days;
	}
	static DateTime DayToDate(int day) {
		return new System.DateTime(2000, 1, 1) + System.TimeSpan.FromDays((double)day);
	}

	/// <summary>
	/// Design-time data counts DesignTimeDays from the design-time base date, and run-time data
	/// counts TrialDays from the run-time base date. A missing record gives -1, which
	/// GetStateAndMessage treats as expired.
	/// </summary>
	public int GetRemainingDays()
	{

		LicenseData<T>.LicenseRecord record = this.Record;
		if (record == null)
		{
			return -1;
		}
		return LicenseData<T>.GetDaysLeft(((this.IsDesignTime) ? this.GetDesignTimeBaseDate(record): this.GetRunTimeBaseDate(record)), (this.IsDesignTime) ? record.DesignTimeDays : record.TrialDays);
	}

	/// <summary>
	/// For unbound records, TrialDays caps the date. A positive value is an absolute day; a
	/// negative value adds that many days to the ExpiryDay day. The earlier of the cap and BaseDate
	/// is returned.
	/// </summary>
	DateTime GetDesignTimeBaseDate(LicenseData<T>.LicenseRecord record)
	{

		var baseDate = this.BaseDate;
		var limitDate = System.DateTime.MaxValue;
		if (!record.IsMachineBound)
		{
			if (record.TrialDays > 0)
			{
				limitDate = LicenseData<T>.DayToDate(record.TrialDays);
			}
			else if (record.TrialDays < 0)
			{
				limitDate = LicenseData<T>.DayToDate(record.ExpiryDay) + System.TimeSpan.FromDays((double)(-record.TrialDays));

			}
		}
		return (!(limitDate > baseDate)) ? limitDate : baseDate;
	}
	DateTime GetRunTimeBaseDate(LicenseData<T>.LicenseRecord record)
	{
		System.DateTime issueDate = LicenseData<T>.DayToDate(record.ExpiryDay);

		// A machine-bound record may start from a later BaseDate, but only one before the year
		// 2050; otherwise the ExpiryDay day is used.
		if (record.IsMachineBound && this.BaseDate > issueDate)
		{
			if (this.BaseDate.Year < 2050)
			{
				return this.BaseDate;
			}
		}
		return issueDate;
	}

	/// <summary>
	/// Starts from "Invalid License", so every failed check returns it. At run time, an unbound
	/// record's machine name must match: a "**" prefix needs the current hash digit, a "-build"
	/// suffix also needs the license compiler as host, and any other name must equal the machine
	/// name. A non-trial record with 5 days left gives LicenseEdition.e and "Product License,
	/// Activated (5 days left)".
	/// </summary>
	public void GetStateAndMessage(out LicenseEdition state, out string message)
	{
		var product = new T();

		if (string.IsNullOrEmpty(this.NativeData))
		{
			state = LicenseEdition.a;
			message = "No License";
			return;
		}
		state = LicenseEdition.b;
		message = "Invalid License";
		var record = Record;
		if (record == null || record.ProductId != product.ProductId)
		{
			return;
		}
		if (!this.IsDesignTime)
		{
			if(!record.IsMachineBound)
			{
				if(record.MachineName.StartsWith("**"))
				{
					if (!record.MachineName.StartsWith(string.Format("**{0:X}", LicenseData<T>.GetMachineHash())))
					{
						return;
					}
					else if(record.MachineName.EndsWith("-build") && !LicenseData<T>.IsLicenseCompilerHost())
					{
						return;
					}
				}
				else if (record.MachineName != System.Environment.MachineName)
					return;
			}
		}

		var daysLeft = this.GetRemainingDays();
		var expired =  daysLeft < 0;
		// Unlimited licenses carry no day count in the message.
		var text = daysLeft == int.MaxValue ? "" : string.Format(System.Globalization.CultureInfo.InvariantCulture, " ({0} days left)", daysLeft);

		if (record.IsTrialRecord)
		{
			state = (expired) ? LicenseEdition.d : LicenseEdition.c;
			message = (expired) ? (("Trial License, Expired")) : ("Trial License, Activated" + text);
			return;
		}
		state = (expired) ? LicenseEdition.f : LicenseEdition.e;
		message = (expired) ? ("Product License, Expired") : ("Product License, Activated" + text);
	}

	/// <summary>
	/// Rotates each character left by its index and XORs it into a 16-bit value, then XORs bits 4
	/// to 7 onto bits 0 to 3 to give 0 to 15. For "A" (65), (65 &gt;&gt; 4) ^ 65 = 69 and 69 &amp;
	/// 15 = 5.
	/// </summary>
	static int GetMachineHash()
	{
		var machineName = System.Environment.MachineName;

		short hash = 0;
		for (var i = 0; i < machineName.Length; i++)
		{
			var ch = (short)machineName[i];
			hash ^= (short)((ch << i) | (ch >> (16 - i)));

		}
		hash = (short)(((hash >> 4) ^ hash) & 15);
		return hash;
	}
	/// <summary>
	/// True when the entry assembly's full name starts with "lc" and ends with the given public key
	/// token.
	/// </summary>
	static bool IsLicenseCompilerHost()
	{
		var entryAssembly = System.Reflection.Assembly.GetEntryAssembly();
		if (entryAssembly != null)
		{
			var text = entryAssembly.FullName;
			if (text != null &&
				text.StartsWith("lc", StringComparison.OrdinalIgnoreCase) &&
				text.EndsWith("PublicKeyToken=b03f5f7f11d50a3a", StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
		}
		return false;
	}

	private class LicenseRecord
	{
		public Guid ProductId;

		public string LicenseeName;

		public string MachineName;

		public bool IsMachineBound;

		public int ExpiryDay;

		public bool IsTrialRecord;

		public int TrialDays;

		public int DesignTimeDays;

		public string Edition;

		public string Customer;

		public string Reference;
	}

}
