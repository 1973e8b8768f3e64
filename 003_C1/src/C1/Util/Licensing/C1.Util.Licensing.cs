/*
 * Implements a LicenseProvider that forwards license checks to a shared LicenseProviderCore, maps
 * the returned key text to a LicenseInfo state, and caches a valid result for types from the
 * executing assembly. The Validate overloads all end in the four-argument one; the runtime-key
 * overload first requires the calling assembly to carry a C1ProductInfoAttribute. About-box calls
 * either go by reflection to the same-named class in the instance's own assembly or show the form
 * through the shared core. An extension copies raw bytes into a managed array and decodes them
 * with the given UnicodeEncoding.
 */
using System;
using System.Reflection;
using System.ComponentModel;

internal static class string_lx_extension
{
	/// <summary>
	/// Returns a String containing a specified number of characters from the left side (first byte) of a UnicodeEncoding.
	/// </summary>
	public static unsafe string lx(this System.Text.UnicodeEncoding encoding, byte* value, int length)
	{
		// A zero or negative length returns an empty string before the pointer is read.
		if (length <= 0)
			return string.Empty;

		byte[] bytes = new byte[length];

		// Marshal.Copy reads exactly length bytes, so the caller must ensure that many bytes are
		// readable at value.
		System.Runtime.InteropServices.Marshal.Copy((IntPtr)value, bytes, 0, length);

		return encoding.GetString(bytes);
	}
}

namespace C1.Util.Licensing
{
	internal class ProviderInfo : LicenseProvider
	{
		private static LicenseProviderCore gcLicProvider = new LicenseProviderCore();
		/// <summary>
		/// Set to empty around the core call, then reset to null; it keeps the key text only after
		/// a product license is found.
		/// </summary>
		private static string _gcLicenseKey = null;

		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			return Validate(type, instance);
		}

		internal static LicenseInfo _gcLicenseInfo = null;

		internal static LicenseInfo Validate(Type type, object instance)
		{
			return Validate(type, instance, true);
		}

		internal static LicenseInfo Validate(Type type, object instance, bool showNagDialog)
		{
			return Validate(type, instance, showNagDialog, true);
		}

		internal static LicenseInfo Validate(Type type, object instance,
			bool showNagDialog, bool useAppDomainTest)
		{
			LicenseInfo licInst = null;
			// Types from this assembly, matched by full name, read and fill the shared cache;
			// other types are checked on every call.
			bool validateComponent = type != null && type.Assembly.FullName ==
				Assembly.GetExecutingAssembly().FullName;
			if (validateComponent
				&& _gcLicenseInfo != null
				&& _gcLicenseInfo.valid)
			{
				// Only a valid cached result short-circuits, so an invalid or expired result is
				// checked again next time.
				return _gcLicenseInfo;
			}

			if (LicenseOverride.IsActive())
			{
				return new LicenseInfo(type, LicState.Valid);
			}
			var licctx = LicenseManager.CurrentContext;
			string licKey = null;
			bool nagState = true;
			_gcLicenseKey = string.Empty;
			License lic = gcLicProvider.GetLicense(LicenseManager.CurrentContext, type,
				instance, nagState);
			_gcLicenseKey = null;
			if (lic != null)
			{
				licKey = lic.LicenseKey;
				// A product key containing Expired throws, otherwise it is valid; a trial key
				// gives TrialExpired or Valid plus the remaining days. A key with neither prefix
				// leaves licInst null, which is still returned and cached.
				if (licKey.StartsWith("Product License", StringComparison.Ordinal))
				{
					_gcLicenseKey = licKey;
					if (licKey.Contains("Expired"))
					{
						throw new LicenseException(type);
					}
					else licInst = new LicenseInfo(type, LicState.Valid);
				}
				else if (licKey.StartsWith("Trial License", StringComparison.Ordinal))
				{
					if (licKey.Contains("Expired"))
					{
						licInst = new LicenseInfo(type, LicState.TrialExpired);
					}
					else
					{
						licInst = new LicenseInfo(type, LicState.Valid);
					}
					licInst.daysLeft = gcLicProvider.GetTrialDaysLeft();
				}
			}
			else
			{
				throw new LicenseException(type);
			}
			if (validateComponent)
			{
				_gcLicenseInfo = licInst;
			}
			return licInst;
		}

		internal static void _doBreak()
		{
		}

		internal static void Nag(Type type, LicenseInfo li, bool designTime)
		{
			var exps = li.daysLeft;
			if (designTime && li != null && !li.valid && li.upgrade || li.daysLeft <= 0)
			{
				throw new LicenseException(li.instance);
			}
		}

		internal static LicenseInfo Validate(Type type, object instance, Assembly callingAsm, string runtimeKey)
		{
			_doBreak();
			// Returns Invalid without asking the core unless both the assembly attribute and the
			// c1v01 prefix are present.
			if (!IsC1Assembly(callingAsm) || !runtimeKey.StartsWith("c1v01"))
			{
				return new LicenseInfo(type, LicState.Invalid);
			}
			return Validate(type, instance);
		}

		internal static LicenseInfo newLicenseStatus(LicenseInfo licInfo, string licenseKey)
		{
			// Falls back to the cache only when no info but a key is given: (null, "k") returns
			// _gcLicenseInfo, while (null, null) returns null.
			if (licInfo == null && licenseKey != null)
			{
				licInfo = _gcLicenseInfo;
			}
			return licInfo;
		}

		internal static void ShowAboutBox(object instance)
		{
			if ((gcLicProvider.GetAboutForm() == null) &&
					(LicenseManager.UsageMode == LicenseUsageMode.Designtime))
			{
				// For an instance from another assembly at design time, that assembly's own
				// ShowAboutBox(object) is invoked and nothing is shown here.
				if (Assembly.GetExecutingAssembly() != instance.GetType().Assembly)
				{
					Type asmType = GetC1Type(instance);
					MethodInfo minfo = asmType.Assembly.GetType("C1.Util.Licensing.ProviderInfo").GetMethod("ShowAboutBox",
						BindingFlags.NonPublic | BindingFlags.Static, null,
						new Type[] { typeof(object) }, null);
					minfo?.Invoke(null, new object[] { instance });
					return;
				}
				else
				{
					if ((gcLicProvider.GetAboutForm() == null) && (LicenseManager.UsageMode == LicenseUsageMode.Designtime))
					{
						gcLicProvider.GetLicense(LicenseManager.CurrentContext, instance.GetType(), instance, false);
					}
				}
			}

			gcLicProvider.ShowAboutForm(instance);
		}

		private static void ShowAboutBox(Type type, LicenseInfo licInfo)
		{
			// Needs a public parameterless constructor on type.
			object instance = type.GetConstructor(Type.EmptyTypes).Invoke(new object[0]);
			gcLicProvider.ShowAboutForm(instance);
		}

		internal static void ShowAboutBox(Type type, LicenseInfo licInfo, bool designTime)
		{
			// licInfo and designTime are not used.
			ShowAboutBox(type, (LicenseInfo)null);
		}

		internal static Type GetC1Type(object instance)
		{
			// Walks up the base chain, stopping before object, and returns the most derived
			// qualifying type, or null.
			for (Type t = instance.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				if (IsC1Assembly(t.Assembly)) return t;
			}
			return null;
		}

		private static bool IsC1Assembly(Assembly asm)
		{
			object[] ca = asm.GetCustomAttributes(false);
			foreach (Attribute a in ca)
			{
				// Matches the simple type name only, so an attribute with that name in any
				// namespace qualifies.
				if (a.GetType().Name == "C1ProductInfoAttribute") return true;
			}
			return false;
		}
	}

	[AttributeUsage(AttributeTargets.All, Inherited = false)]
	internal sealed class C1AboutNameAttribute : Attribute
	{
		private string _aboutName;

		public C1AboutNameAttribute(string aboutName)
		{
			this._aboutName = aboutName;
		}

		public string AboutName
		{
			get
			{
				return this._aboutName;
			}
		}
	}
}
