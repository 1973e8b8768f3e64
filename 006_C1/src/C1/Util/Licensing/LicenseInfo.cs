/*
 * Describes a License with a licensed type, an AnchorMode status and trial-day bookkeeping. Start
 * counts as a full license and Middle as expired, and setting RemainingDays to zero or less forces
 * Middle. The two attributes below carry about-box name and product code metadata; ProviderInfo
 * recognizes product assemblies by the product attribute's type name.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Linq;

internal class LicenseInfo : License
{
	#region ** types, consts, vars

	internal const int TrialPeriod = 30;

	internal int ValidDays = int.MaxValue;
	/// <summary>
	/// int.MinValue marks the count as not yet computed.
	/// </summary>
	private int remainingDays = int.MinValue;

	private string licenseKeyText;
	private AnchorMode status;
	private Type licensedType;
	private bool isActivated;
	private bool isNagged;

	#endregion
	#region ** ctor

	internal LicenseInfo(Type type, AnchorMode licenseStatus)
	{
		this.LicensedType = type;
		Status = licenseStatus;
	}

	#endregion
	#region ** object model

	public override void Dispose()
	{
	}

	public override string LicenseKey
	{
		get { return LicenseKeyText; }
	}

	internal string LicenseKeyText
	{
		get { return licenseKeyText; }
		set { licenseKeyText = value; }
	}

	internal AnchorMode Status
	{
		get { return status; }
		set { status = value; }
	}

	internal Type LicensedType
	{
		get { return licensedType; }
		set { licensedType = value; }
	}

	/// <summary>
	/// Returns -1 when Status is AnchorMode's default value, and ValidDays otherwise.
	/// </summary>
	internal int ValidityDays
	{
		get { return (Status != default(AnchorMode)) ? ValidDays : -1; }
	}

	internal bool IsActivated
	{
		get { return isActivated; }
		set { isActivated = value; }
	}

	internal bool IsFullLicense
	{
		get { return Status == AnchorMode.Start; }
	}

	internal bool IsExpired
	{
		get { return Status == AnchorMode.Middle; }
	}

	internal bool IsNagged
	{
		get { return isNagged; }
		set { isNagged = value; }
	}

	/// <summary>
	/// On first read, the count is TrialPeriod minus ValidityDays. Example: ValidDays 10 with a
	/// non-default status gives 20. With the default ValidDays of int.MaxValue, it gives a large
	/// negative number, which is not caught by the setter's expiry rule.
	/// </summary>
	internal int RemainingDays
	{
		get
		{
			if (remainingDays == int.MinValue) remainingDays = TrialPeriod - ValidityDays;
			return remainingDays;
		}
		set
		{
			remainingDays = value;
			if (remainingDays <= 0)
			{
				// Zero is stored as -1, and any count of zero or less marks the license expired.
				if (remainingDays == 0) remainingDays = -1;
				Status = AnchorMode.Middle;
			}
		}
	}

	#endregion
}

namespace C1.Util.Licensing
{
	[AttributeUsage(System.AttributeTargets.All, Inherited = false)]
	internal sealed class C1AboutNameAttribute : System.Attribute
	{
		private string _aboutName;

		public C1AboutNameAttribute(string aboutName)
		{
			_aboutName = aboutName;
		}

		public string AboutName
		{
			get
			{
				return _aboutName;
			}
		}
	}
}

namespace C1.Util.Licensing
{
	[System.AttributeUsage(System.AttributeTargets.Assembly |
		System.AttributeTargets.Class, Inherited = false, AllowMultiple = true)]
	internal sealed class C1ProductInfoAttribute : System.Attribute
	{
		private readonly string _productCode;
		private readonly string _productGUID;

		public C1ProductInfoAttribute(string productCode, string productGUID)
		{
			_productCode = productCode;
			_productGUID = productGUID;
		}

		public string ProductCode
		{
			get { return _productCode; }
		}

		public string ProductGUID
		{
			get { return _productGUID; }
		}
	}
}
