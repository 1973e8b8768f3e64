/*
 * Turns a signed license string into ILicense<T> views that report license state, key text and
 * days left. LicenseData<T> splits the string into payload and signature, verifies the signature
 * with LicenseCrypto, decodes eleven base64url fields, and rejects them when the decoded product
 * id differs from T's. The fields are parsed again on every Fields access, so each property read
 * verifies the signature again. GetLicenseStatus combines machine binding, the day counters and
 * the trial flag into a LicenseState and a key string. ExpiredLicenseData<T> wraps another license
 * to force the expired state, and NoLicenseData<T> stands in when there is no license data at all.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Wraps license data and reports it as an expired product license.
/// </summary>
internal sealed class ExpiredLicenseData<T> : ILicense<T> where T : ProductBase, new()
{
  /// <summary>
  /// The wrapped license; every member not fixed to an expired value forwards to it, including
  /// writes to IsTrialRun.
  /// </summary>
  private ILicense<T> license;

  public ExpiredLicenseData(ILicense<T> license)
  {
    this.license = license;
  }

  public T Product
  {
    get { return license.Product; }
  }

  public LicenseState LicenseState
  {
    get { return LicenseState.ProductExpired; }
  }

  public string ProductKey
  {
    get { return "Product License, Expired"; }
  }

  public bool IsActivated
  {
    get { return false; }
  }

  public string ProductName
  {
    get { return license.ProductName; }
  }

  public string ActivationUrl
  {
    get { return license.ActivationUrl; }
  }

  public string ContactUrl
  {
    get { return license.ContactUrl; }
  }

  public string HelpUrl
  {
    get { return license.HelpUrl; }
  }

  public string ShopUrl
  {
    get { return license.ShopUrl; }
  }

  public bool IsExpired
  {
    get { return license.IsExpired; }
  }

  public bool IsTrialRun
  {
    get { return license.IsTrialRun; }
    set { license.IsTrialRun = value; }
  }

  public bool IsDesignTime
  {
    get { return false; }
  }

  public DateTime BaseDate
  {
    get { return license.BaseDate; }
  }

  public int GetLicenseInfo()
  {
    return license.GetLicenseInfo();
  }

  /// <summary>
  /// Calls the wrapped license only to fill the out parameters, then overwrites both with the fixed
  /// expired state and key, so callers never see the inner status.
  /// </summary>
  public void GetLicenseStatus(out LicenseState state, out string key)
  {
    license.GetLicenseStatus(out state, out key);
    state = LicenseState;
    key = ProductKey;
  }
}

/// <summary>
/// License data used when no license exists.
/// </summary>
internal sealed class NoLicenseData<T> : ILicense<T> where T : ProductBase, new()
{
  private T product;

  public NoLicenseData(T product)
  {
    this.product = product;
  }

  public T Product
  {
    get { return product; }
  }

  public LicenseState LicenseState
  {
    get { return LicenseState.NotExist; }
  }

  public string ProductKey
  {
    get { return "No License"; }
  }

  public bool IsActivated
  {
    get { return false; }
  }

  public string ProductName
  {
    get { return null; }
  }

  public string ActivationUrl
  {
    get { return null; }
  }

  public string ContactUrl
  {
    get { return null; }
  }

  public string HelpUrl
  {
    get { return null; }
  }

  public string ShopUrl
  {
    get { return null; }
  }

  /// <summary>
  /// Counts as expired whenever the process is not in a designer host, so a missing license blocks
  /// runtime use but not designer use.
  /// </summary>
  public bool IsExpired
  {
    get { return DesignTimeDetector.IsRuntime; }
  }

  public bool IsTrialRun
  {
    get { return true; }
    // Writes are ignored; a missing license always reads as a trial run.
    set { }
  }

  public bool IsDesignTime
  {
    get { return false; }
  }

  public DateTime BaseDate
  {
    get { return DateTime.MinValue; }
  }

  public int GetLicenseInfo()
  {
    return 0;
  }

  public void GetLicenseStatus(out LicenseState state, out string key)
  {
    state = LicenseState;
    key = ProductKey;
  }
}

/// <summary>
/// License data read from a signed license string.
/// </summary>
internal class LicenseData<T> : ILicense<T> where T : ProductBase, new()
{
  private bool isTrialRun;
  private bool isExpired;

  /// <summary>
  /// LicenseState and ProductKey each run the full GetLicenseStatus check, including signature
  /// verification, on every read.
  /// </summary>
  public LicenseState LicenseState
  {
    get
    {
      LicenseState state;
      string key;
      GetLicenseStatus(out state, out key);
      return state;
    }
  }

  public string ProductKey
  {
    get
    {
      LicenseState state;
      string key;
      GetLicenseStatus(out state, out key);
      return key;
    }
  }

  public bool IsActivated
  {
    get { return Fields != null && Fields.IsTrial; }
  }

  /// <summary>
  /// These accessors each return one decoded field of the verified license, or an empty string when
  /// Fields is null.
  /// </summary>
  public string ProductName
  {
    get
    {
      if (Fields != null)
        return Fields.Version;
      return string.Empty;
    }
  }

  public string ActivationUrl
  {
    get
    {
      if (Fields != null)
        return Fields.Edition;
      return string.Empty;
    }
  }

  public string ContactUrl
  {
    get
    {
      if (Fields != null)
        return Fields.Channel;
      return string.Empty;
    }
  }

  public string HelpUrl
  {
    get
    {
      if (Fields != null)
        return Fields.Customer;
      return string.Empty;
    }
  }

  public bool IsTrialRun
  {
    get { return isTrialRun; }
    set { isTrialRun = value; }
  }

  public string ShopUrl
  {
    get
    {
      // For licenses valid on any machine, the current machine name is reported instead of the
      // stored Machine field.
      if (Fields == null)
        return string.Empty;
      if (Fields.AnyMachine)
        return Environment.MachineName;
      return Fields.Machine;
    }
  }

  /// <summary>
  /// nativeData is kept raw and parsed lazily; expired makes GetLicenseInfo use the trial start
  /// date and the trial expiry counter, and turns off the machine check in GetLicenseStatus.
  /// </summary>
  public LicenseData(string nativeData, bool expired, DateTime baseDate)
  {
    NativeData = nativeData;
    IsExpired = expired;
    BaseDate = baseDate;
  }

  public string NativeData { get; private set; }

  public bool IsExpired
  {
    get { return isExpired; }
    private set { isExpired = value; }
  }

  public bool IsDesignTime
  {
    get { return LicenseState == LicenseState.ProductActivated; }
  }

  public DateTime BaseDate { get; private set; }

  private LicenseFields Fields
  {
    get
    {
      // A payload signed for a different product id is treated the same as an unreadable one and
      // yields null.
      LicenseFields fields = ParseLicense(NativeData);
      if (fields == null)
        return null;
      if (fields.ProductId != Product.ProductId)
        return null;
      return fields;
    }
  }

  public T Product
  {
    // A new T is created on every read, which relies on the parameterless constructor required by
    // the new() constraint.
    get { return Activator.CreateInstance<T>(); }
  }

  private static LicenseFields ParseLicense(string data)
  {
    if (string.IsNullOrEmpty(data))
      return null;
    // The expected shape is payload;signature with exactly one ';', and the signature is checked
    // over the still-encoded payload text before any field is decoded.
    string[] parts = data.Split(';');
    if (parts.Length != 2)
      return null;
    if (!LicenseCrypto.VerifySignature(parts[0], parts[1]))
      return null;
    try
    {
      // Any Guid, bool or int parse failure in the fields turns into null rather than an
      // exception.
      return ParseFields(parts[0]);
    }
    catch
    {
      return null;
    }
  }

  private static LicenseFields ParseFields(string data)
  {
    if (string.IsNullOrEmpty(data))
      return null;
    string[] parts = data.Split(',');
    // Fields are positional: eleven comma-separated base64url values, decoded to UTF-8 text, in
    // the order assigned below.
    if (parts.Length != 11)
      return null;
    return new LicenseFields
    {
      ProductId = Guid.Parse(DecodeField(parts[0])),
      Customer = DecodeField(parts[1]),
      Machine = DecodeField(parts[2]),
      AnyMachine = bool.Parse(DecodeField(parts[3])),
      StartDay = int.Parse(DecodeField(parts[4]), CultureInfo.InvariantCulture),
      IsTrial = bool.Parse(DecodeField(parts[5])),
      ExpiryDay = int.Parse(DecodeField(parts[6]), CultureInfo.InvariantCulture),
      TrialExpiryDay = int.Parse(DecodeField(parts[7]), CultureInfo.InvariantCulture),
      Version = DecodeField(parts[8]),
      Edition = DecodeField(parts[9]),
      Channel = DecodeField(parts[10])
    };
  }

  private static string DecodeField(string field)
  {
    if (string.IsNullOrEmpty(field))
      return string.Empty;
    // An empty field decodes to an empty string, which makes Guid.Parse, bool.Parse and int.Parse
    // throw for the typed fields; ParseLicense catches that.
    return Encoding.UTF8.GetString(LicenseCrypto.DecodeBase64Url(field));
  }

  private static int GetDaysLeft(DateTime start, int expiryDay)
  {
    // Day counters work as follows: 0 means no expiry and returns int.MaxValue, a positive value
    // is an absolute day number for DayToDate, and a negative value is a length in days counted
    // from start. For example, expiryDay -30 with a start ten days ago gives 20, while a start
    // later than tomorrow gives -1.
    if (expiryDay == 0)
      return int.MaxValue;
    if (start > DateTime.Today.AddDays(1d))
      return -1;
    if (expiryDay > 0)
      return (DayToDate(expiryDay) - DateTime.Today).Days;
    return (start + TimeSpan.FromDays(-expiryDay) - DateTime.Today).Days;
  }

  private static DateTime DayToDate(int day)
  {
    // Day numbers count whole days from a fixed base date, so day 0 is the base itself.
    return new DateTime(2000, 1, 1) + TimeSpan.FromDays(day);
  }

  public int GetLicenseInfo()
  {
    // Returns -1 when the fields are missing. A license flagged expired measures days left from
    // GetTrialStartDate against TrialExpiryDay; otherwise it measures from GetStartDate against
    // ExpiryDay.
    LicenseFields fields = Fields;
    if (fields == null)
      return -1;
    return GetDaysLeft(IsExpired ? GetTrialStartDate(fields) : GetStartDate(fields), IsExpired ? fields.TrialExpiryDay : fields.ExpiryDay);
  }

  private DateTime GetTrialStartDate(LicenseFields fields)
  {
    DateTime baseDate = BaseDate;
    DateTime expiry = DateTime.MaxValue;
    // For machine-bound licenses, the product expiry date is worked out from ExpiryDay with the
    // same sign rules as GetDaysLeft; any-machine licenses and an ExpiryDay of 0 keep
    // DateTime.MaxValue.
    if (!fields.AnyMachine)
    {
      if (fields.ExpiryDay > 0)
        expiry = DayToDate(fields.ExpiryDay);
      else if (fields.ExpiryDay < 0)
        expiry = DayToDate(fields.StartDay) + TimeSpan.FromDays(-fields.ExpiryDay);
    }
    // Returns the earlier of that expiry and BaseDate, so the trial cannot start after the product
    // license ended; when expiry is MaxValue, BaseDate wins.
    if (!(expiry > baseDate))
      return expiry;
    return baseDate;
  }

  private DateTime GetStartDate(LicenseFields fields)
  {
    DateTime start = DayToDate(fields.StartDay);
    // Any-machine licenses start at BaseDate when it is later than StartDay, unless BaseDate's
    // year is 2050 or later, in which case StartDay is kept.
    if (fields.AnyMachine && BaseDate > start)
    {
      if (BaseDate.Year < 2050)
        return BaseDate;
    }
    return start;
  }

  public void GetLicenseStatus(out LicenseState state, out string key)
  {
    ProductBase product = Activator.CreateInstance<T>();
    if (string.IsNullOrEmpty(NativeData))
    {
      state = LicenseState.NotExist;
      key = "No License";
      return;
    }
    // Default result for any failure past this point is state Valid with the key text 'Invalid
    // License'; only a verified, matching and machine-accepted license reaches the day count.
    state = LicenseState.Valid;
    key = "Invalid License";
    LicenseFields fields = Fields;
    if (fields == null || fields.ProductId != product.ProductId)
      return;
    // Machine binding applies only to non-expired, machine-bound licenses. A Machine value
    // starting with '**' must continue with the one-digit hex GetMachineHash, and a '-build'
    // suffix also requires the license compiler host; any other value must equal the machine name
    // exactly.
    if (!IsExpired && !fields.AnyMachine)
    {
      if (fields.Machine.StartsWith("**"))
      {
        if (!fields.Machine.StartsWith(string.Format("**{0:X}", GetMachineHash())))
          return;
        if (fields.Machine.EndsWith("-build") && !IsLicenseCompilerHost())
          return;
      }
      else if (fields.Machine != Environment.MachineName)
      {
        return;
      }
    }
    int daysLeft = GetLicenseInfo();
    bool expired = daysLeft < 0;
    // Activated keys get a days-left suffix unless the license has no expiry (int.MaxValue); for
    // example, 12 days gives 'Product License, Activated (12 days left)'. A negative count selects
    // the expired state.
    string suffix = daysLeft == int.MaxValue ? "" : string.Format(CultureInfo.InvariantCulture, " ({0} days left)", daysLeft);
    if (fields.IsTrial)
    {
      state = expired ? LicenseState.TrialExpired : LicenseState.TrialNotExpired;
      key = expired ? "Trial License, Expired" : "Trial License, Activated" + suffix;
      return;
    }
    state = expired ? LicenseState.ProductExpired : LicenseState.ProductActivated;
    key = expired ? "Product License, Expired" : "Product License, Activated" + suffix;
  }

  /// <summary>
  /// Folds the machine name into a value from 0 to 15: each char is rotated left by its index
  /// within 16 bits and XORed in, then the high bits are mixed down and the low four kept. For
  /// example, name 'A' (65) gives hash 65, then (65&gt;&gt;4)^65 = 4^65 = 69, and 69 &amp; 15 = 5,
  /// so the license Machine must start with '**5'.
  /// </summary>
  private static int GetMachineHash()
  {
    string name = Environment.MachineName;
    short hash = 0;
    for (int i = 0; i < name.Length; i++)
    {
      short c = (short)name[i];
      hash ^= (short)(c << i | c >> 16 - i);
    }
    hash = (short)((short)(hash >> 4 ^ hash) & 15);
    return hash;
  }

  private static bool IsLicenseCompilerHost()
  {
    Assembly entry = Assembly.GetEntryAssembly();
    if (entry != null)
    {
      string fullName = entry.FullName;
      // True only when the entry assembly's full name starts with 'lc' and ends with the given
      // public key token, so '-build' machine licenses pass only under that host.
      if (fullName != null && fullName.StartsWith("lc", StringComparison.OrdinalIgnoreCase) && fullName.EndsWith("PublicKeyToken=b03f5f7f11d50a3a", StringComparison.OrdinalIgnoreCase))
        return true;
    }
    return false;
  }

  /// <summary>
  /// Decoded payload; the field order here matches the positional parsing in ParseFields.
  /// </summary>
  private class LicenseFields
  {
    public Guid ProductId;
    public string Customer;
    public string Machine;
    public bool AnyMachine;
    public int StartDay;
    public bool IsTrial;
    public int ExpiryDay;
    public int TrialExpiryDay;
    public string Version;
    public string Edition;
    public string Channel;
  }
}

/// <summary>
/// Verifies license signatures and handles base64url encoding.
/// </summary>
internal static class LicenseCrypto
{
  private static RSAParameters PublicKey
  {
    get { return new RSAParameters { Modulus = DecodeBase64Url(""), Exponent = DecodeBase64Url("AQAB") }; }
  }

  /// <summary>
  /// Verifies an RSA signature with SHA-256 over the UTF-8 bytes of data, creating and disposing a
  /// provider on each call.
  /// </summary>
  public static bool VerifySignature(string data, string signature)
  {
    using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
    {
      rsa.ImportParameters(PublicKey);
      return rsa.VerifyData(Encoding.UTF8.GetBytes(data), "SHA256", DecodeBase64Url(signature));
    }
  }

  public static string EncodeBase64Url(byte[] data)
  {
    // Produces standard base64 with the trailing '=' removed; DecodeBase64Url restores the
    // padding.
    return Convert.ToBase64String(data).TrimEnd('=');
  }

  public static byte[] DecodeBase64Url(string text)
  {
    if (string.IsNullOrEmpty(text))
      return new byte[0];
    // Pads to a multiple of four before decoding, so a 6-character text gets '==' appended; null
    // or empty input yields an empty array.
    if (text.Length % 4 != 0)
    {
      int padding = 4 - text.Length % 4;
      text += new string('=', padding);
    }
    return Convert.FromBase64String(text);
  }
}
