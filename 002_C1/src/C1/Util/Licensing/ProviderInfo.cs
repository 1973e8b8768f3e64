/*
 * Decides whether a licensed component type may be used: first a cached result for types from this
 * assembly, then an assembly-wide authorization check, then a shared provider whose license key
 * text is sorted into valid, expired or failing cases. The shorter overloads all end in the
 * four-argument Validate, and about-box requests at design time may be routed to the copy of this
 * class in the component's own product assembly.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace C1.Util.Licensing
{
	#region ** ProviderInfo
	// This class provides encapsulation of C1 licensing logic for C1 controls,
	// hiding the license behind a provider.
	internal class ProviderInfo : LicenseProvider
	{
		/// <summary>
		/// Shared by all validation and about-box calls.
		/// </summary>
		static C1LicenseProvider gcLicProvider = new C1LicenseProvider();
		static string _gcLicenseKey = null;

		internal static RuntimeLicense _gcLicenseInfo = null; // Only used for the C1 base assembly

		// Called by the licensing provider
		public override License GetLicense (LicenseContext context, Type type, object instance, bool allowExceptions) {
			return Validate (type, instance);
		}

		// Called by the environment
		internal static RuntimeLicense Validate (Type type, object instance)
		{
			return Validate (type, instance, true);
		}

		internal static RuntimeLicense Validate (Type type, object instance, bool showNagDialog)
		{
			return Validate (type, instance, showNagDialog, true);
		}

		internal static RuntimeLicense Validate (Type type, object instance,
									bool showNagDialog, bool useAppDomainTest)
		{
			RuntimeLicense li = null;

			bool isC1Assembly = (type != null) && (type.Assembly.FullName == System.Reflection.Assembly.GetExecutingAssembly ().FullName);
			// Types from this assembly reuse the cached result, but only while it still reports
			// itself valid; otherwise validation runs again.
			if (isC1Assembly && _gcLicenseInfo != null)
			{
				if (_gcLicenseInfo.IsValid)
				{
					return _gcLicenseInfo;
				}		
			}

			if (LicenseCheckAttribute.IsCurrentAssemblyAuthorized())
			{
				return new RuntimeLicense(type, LicenseStatus.Valid);
			}
			LicenseContext currentContext = LicenseManager.CurrentContext;
		
			#pragma warning disable 219

			string C1LicenseKey = null;
			bool allowException = true;
			// Because the key field is blanked before the provider call and cleared after it, it
			// holds a key only once a product license is recognized.
			_gcLicenseKey = String.Empty;

			#pragma warning restore 219

			// This license provider will throw an Exception in case
			// of incorrect license information

			License lic1 = gcLicProvider.GetLicense (LicenseManager.CurrentContext, 
				type, 
				instance, 
				allowException);

			_gcLicenseKey = null;

			if (lic1 != null)
			{
				C1LicenseKey = lic1.LicenseKey;
				if (C1LicenseKey.StartsWith ("Product License", StringComparison.Ordinal))
				{
					_gcLicenseKey = C1LicenseKey;
					// An expired product license fails outright, whereas an expired trial below is
					// returned with Expired status.
					if (C1LicenseKey.Contains ("Expired"))
					{
						throw new System.ComponentModel.LicenseException (type);
					}
					li = new RuntimeLicense (type, LicenseStatus.Valid);
				}
				else if (C1LicenseKey.StartsWith ("Trial License", StringComparison.Ordinal))
				{
					if (C1LicenseKey.Contains ("Expired"))
					{
						li = new RuntimeLicense (type, LicenseStatus.Expired);
					}
					else
					{
						li = new RuntimeLicense (type, LicenseStatus.Valid);
					}
					li.DaysLeft = gcLicProvider.GetDaysLeft ();
				}
			}
			else
			{
				throw new System.ComponentModel.LicenseException (type);
			}
			// A key starting with neither prefix leaves li null, and that null is returned and,
			// for this assembly, cached.
			if (isC1Assembly)
			{
				_gcLicenseInfo = li; // The complete assembly getting now an valid license information
			}
			return li;
		}

		internal static void _doBreak()
		{
		}

		internal static void Nag (Type type, RuntimeLicense li, bool designTime)
		{
			int triesLeft = li.DaysLeft;
			// At design time an invalid license fails; in every other case a DaysLeft of zero or
			// less fails.
			if (designTime && li != null && !li.IsValid && li.IsInvalid)
			{
				throw new System.ComponentModel.LicenseException(li.LicensedType); 
			}
			else if (li.DaysLeft <= 0) 
			{
				throw new System.ComponentModel.LicenseException(li.LicensedType);
			}
		}

		internal static RuntimeLicense Validate (Type type, object instance, System.Reflection.Assembly callingAsm, string runtimeKey)
		{
			 _doBreak ();

			 // Revalidate the license.
			 if (!IsC1Assembly (callingAsm) || !runtimeKey.StartsWith ("c1v01"))
				{
				 return new RuntimeLicense (type, LicenseStatus.Invalid); 
				}

			return Validate (type, instance);
		}

		internal static RuntimeLicense newLicenseStatus (RuntimeLicense licInfo, string licenseKey)
		{
			if (licInfo == null && licenseKey != null) 
			{
				licInfo = _gcLicenseInfo;
			}

			return licInfo;
		}

		// Called by everyone who wants to show the about box.
		internal static void ShowAboutBox(object instance)
		{
			if (gcLicProvider.GetCachedLicense () == null &&
				LicenseManager.UsageMode == LicenseUsageMode.Designtime)
			{
				// When the instance's type comes from another assembly, the about box is delegated
				// by reflection to the static ShowAboutBox(object) of that product assembly's own
				// ProviderInfo, found through the first base type defined there.
				if (System.Reflection.Assembly.GetExecutingAssembly() != instance.GetType().Assembly)
				{
					Type C1Type = GetC1Type(instance);
					Type c1ProviderInfo = C1Type.Assembly.GetType("C1.Util.Licensing.ProviderInfo");
                    System.Reflection.MethodInfo methodInfo = c1ProviderInfo.GetMethod("ShowAboutBox",
						System.Reflection.BindingFlags.NonPublic |
						System.Reflection.BindingFlags.Static,
						null, 
						new Type[] { typeof(object) },
						null);

					methodInfo?.Invoke (null, new object[] { instance }); // Call the correct ShowAboutBox
					return;
				}
				else
				{
					if (gcLicProvider.GetCachedLicense () == null &&
						LicenseManager.UsageMode == LicenseUsageMode.Designtime)
					{
						// Requests a license with exceptions turned off before the about box is
						// shown.
						License lic1 = gcLicProvider.GetLicense (LicenseManager.CurrentContext,
												instance.GetType (),
												instance,
												false);
					}
				}
			}
			
			gcLicProvider.ShowAboutBox (instance);
		}


		static void ShowAboutBox (Type type, RuntimeLicense licInfo)
		{
			// The type needs a public parameterless constructor; the new instance exists only to
			// be passed to the about box.
			object c1ObjInstance = type.GetConstructor (Type.EmptyTypes).Invoke (new object[] { });
			gcLicProvider.ShowAboutBox (c1ObjInstance);
		}
		internal static void ShowAboutBox (Type type, RuntimeLicense licInfo, bool designTime)
		{
			ShowAboutBox (type, null);
		}

		internal static Type GetC1Type (object instance)
		{
			// Walks the base-type chain from the instance's own type, stopping before object, and
			// returns the first type declared in a product assembly, or null if there is none.
			for (Type type = instance.GetType (); type != null && type != typeof (object); type = type.BaseType)
			{
				if (IsC1Assembly (type.Assembly))
				{
					return type;
				}
			}
			return null;
		}

		private static bool IsC1Assembly (System.Reflection.Assembly asm)
		{
			foreach (object attr in asm.GetCustomAttributes (false))
			{
                // Matches by the attribute's simple type name only, so any attribute class with
                // that name counts, whatever its namespace or assembly.
                if (attr.GetType().Name == "C1ProductInfoAttribute")
                {
                    return true;
                }
			}
			return false;
		}
	}
	#endregion
}
