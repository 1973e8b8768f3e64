using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Windows.Forms;

using C1.Util.Licensing;

namespace C1.Util.Licensing
{
	/// <summary>
	/// License provider that validates licenses through the product's license validator.
	/// </summary>
	internal class ProviderInfo : LicenseProvider
	{
		/// <summary>
		/// One validator instance is shared by every Validate, ShowAboutBox and Nag path in the
		/// process.
		/// </summary>
		private static ComponentLicenseValidator gcLicProvider = new ComponentLicenseValidator();

		/// <summary>
		/// Set to empty while the validator runs, then to null, and to the key text only after a
		/// product license is seen.
		/// </summary>
		private static string _gcLicenseKey = null;

		/// <summary>
		/// Cached result for types of this assembly; Validate reuses it only while it reports
		/// Licensed.
		/// </summary>
		internal static LicenseInfo _gcLicenseInfo = null;

		/// <summary>
		/// The context and allowExceptions arguments are ignored; validation always follows the
		/// nag-and-AppDomain defaults.
		/// </summary>
		public override License GetLicense( LicenseContext context, Type type, object instance, bool allowExceptions )
		{
			return Validate( type, instance );
		}

		internal static LicenseInfo Validate( Type type, object instance )
		{
			return Validate( type, instance, true );
		}

		internal static LicenseInfo Validate( Type type, object instance, bool showNagDialog )
		{
			return Validate( type, instance, showNagDialog, true );
		}


		/// <summary>
		/// Call LicenseProvider.GetLicense to request a license and cache the result
		/// for the types of this assembly.
		/// </summary>
		internal static LicenseInfo Validate(Type type, object instance, bool showNagDialog, bool useAppDomainTest)
		{
			LicenseInfo licInfo = null;
			// Compares full names, so a type from a differently versioned or signed copy of this
			// assembly is not cached.
			bool isC1Assembly = type != null && type.Assembly.FullName == Assembly.GetExecutingAssembly().FullName;

			// Validate may be called many times, so the license info
			// of this assembly's types is cached to speed it up.
			if (isC1Assembly && _gcLicenseInfo != null && _gcLicenseInfo.IsLicensed)
			{
				// A cached Trial or Invalid result is never returned here, so those cases are
				// re-validated on every call.
				return _gcLicenseInfo;
			}

			// The stack check runs before the validator, so an allowed host never reaches the
			// validator or the exceptions below.
			if (AllowedAssemblyAttribute.CallerIsAllowed())
				return new LicenseInfo(type, LicenseKind.Licensed);

			LicenseContext context = LicenseManager.CurrentContext;

			string licenseToken = null;
			// Always true here, so the validator is always asked in design-time mode, whatever the
			// current usage mode is.
			bool designTime = true;

			_gcLicenseKey = string.Empty;
			License license = null;
			// The current context is re-read from LicenseManager rather than using the local copy
			// taken above.
			license = gcLicProvider.GetLicense( LicenseManager.CurrentContext, type, instance, designTime );
			_gcLicenseKey = null;

			if (license != null)
			{
				licenseToken = license.LicenseKey;

				// Token prefixes are compared ordinally, so case and culture never affect which
				// branch runs.
				if	(licenseToken.StartsWith("Product License", StringComparison.Ordinal))
				{
					_gcLicenseKey = licenseToken;

					if (licenseToken.Contains("Expired"))
					{
						// An expired product license fails hard; an expired trial only downgrades
						// to Trial and does not throw.
						throw new LicenseException(type);
					}

					licInfo = new LicenseInfo(type, LicenseKind.Licensed);
				}
				else if (licenseToken.StartsWith("Trial License", StringComparison.Ordinal))
				{
					if (licenseToken.Contains("Expired"))
					{
						// An expired trial yields Trial, which IsLicensed treats as unlicensed.
						licInfo = new LicenseInfo(type, LicenseKind.Trial);
					}
					else
					{
						licInfo = new LicenseInfo(type, LicenseKind.Licensed);
					}

					// Assigning zero or less forces Status to Trial even on the unexpired branch.
					licInfo.Remaining = gcLicProvider.GetRemainingDaysOfCurrent();
				}
			}
			else
			{
				// No license at all always throws; a non-null token matching neither prefix
				// returns null instead.
				throw new LicenseException(type);
			}

			// Caching happens even when licInfo is null or Trial, replacing any earlier value.
			if (isC1Assembly)
			{
				_gcLicenseInfo = licInfo;
			}

			return licInfo;
		}

		internal static void _doBreak()
		{
		}

		/// <summary>
		/// li.Remaining is read before the null test on li, so a null li throws
		/// NullReferenceException rather than LicenseException.
		/// </summary>
		internal static void Nag( Type type, LicenseInfo li, bool designTime )
		{

			int remainingDays = li.Remaining;

			// Zero or negative remaining days throw in both modes; an unlicensed trial throws only
			// at design time.
			if ((designTime && li != null && !li.IsLicensed && li.IsTrial) || remainingDays <= 0)
				throw new LicenseException(li.LicensedType);
		}

		/// <summary>
		/// Validates only when called from a product assembly with a matching runtime key.
		/// </summary>
		internal static LicenseInfo Validate( Type type, object instance, Assembly callingAsm, string runtimeKey )
		{
			// The call has no effect; it only marks this entry point.
			_doBreak();

			// A null runtimeKey throws here unless the assembly check has already failed.
			if ( !IsC1Assembly( callingAsm )
				|| !runtimeKey.StartsWith( "c1v01" ) )
				return new LicenseInfo( type, LicenseKind.Invalid );
			else
				return Validate( type, instance );
		}

		/// <summary>
		/// Returns the cached license info when none is given but a license key is.
		/// </summary>
		internal static LicenseInfo newLicenseStatus( LicenseInfo licInfo, string licenseKey )
		{
			if ( licInfo == null && licenseKey != null )
				licInfo = _gcLicenseInfo;

			return licInfo;
		}

		internal static void ShowAboutBox( object instance )
		{
			// The about-box lookup runs only at design time and only when the validator has no
			// current product.
			if ( ProviderInfo.gcLicProvider.GetCurrentProduct() == null
				&& LicenseManager.UsageMode == LicenseUsageMode.Designtime )
			{
				// If the instance belongs to another assembly, let that assembly's
				// license provider show its own about box.
				if ( Assembly.GetExecutingAssembly() != instance.GetType().Assembly )
				{
					// Get the static ShowAboutBox method from the calling assembly's license provider
					MethodInfo aboutBoxMethod = ProviderInfo.GetC1Type( instance ).Assembly
						.GetType( "C1.Util.Licensing.ProviderInfo" )
						.GetMethod( "ShowAboutBox", BindingFlags.Static | BindingFlags.NonPublic, null,
						new[] { typeof( object ) }, null );

					// If there is an about box method on the license
					if ( aboutBoxMethod != null )
					{
						// Show the about box
						aboutBoxMethod.Invoke( null, new object[] { instance } );
					}
					// The cross-assembly path returns before NotifyLicenseUsed, leaving usage
					// reporting to the other assembly's method.
					return;
				}

				if ( ProviderInfo.gcLicProvider.GetCurrentProduct() == null
					&& LicenseManager.UsageMode == LicenseUsageMode.Designtime )
				{
					// Requesting a license here makes the validator resolve a current product for
					// this instance before usage is reported.
					ProviderInfo.gcLicProvider.GetLicense( LicenseManager.CurrentContext,
						instance.GetType(), instance, false );
				}
			}

			ProviderInfo.gcLicProvider.NotifyLicenseUsed( instance );
		}

		private static void ShowAboutBox( Type type, LicenseInfo licInfo )
		{
			// Requires a public parameterless constructor; a type without one throws
			// NullReferenceException.
			object instance = type.GetConstructor( Type.EmptyTypes ).Invoke( new object[0] );

			ProviderInfo.gcLicProvider.NotifyLicenseUsed( instance );
		}

		internal static void ShowAboutBox( Type type, LicenseInfo licInfo, bool designTime )
		{
			// Both licInfo and designTime are ignored.
			ProviderInfo.ShowAboutBox( type, null );
		}

		// common methods:

		internal static Type GetC1Type( object instance )
		{
			// Walks from the runtime type up through base types and returns the most derived type
			// declared in a product assembly.
			Type type = instance.GetType();

			while ( type != null && type != typeof( object ) )
			{
				if ( IsC1Assembly( type.Assembly ) )
					return type;

				type = type.BaseType;
			}

			// Returns null when no type in the chain carries the product marker, which makes the
			// caller's reflection chain throw.
			return null;
		}

		private static bool IsC1Assembly(Assembly asm)
		{
			foreach (object attr in asm.GetCustomAttributes(false))
			{
				// Matches by simple type name, so any attribute class with that name counts,
				// whatever its namespace.
				if (attr.GetType().Name == "C1ProductInfoAttribute")
					return true;
			}

			return false;
		}
	}
}


/// <summary>
/// License state of a licensed type.
/// </summary>
internal class LicenseInfo : License
{
	// 30 days is the trial time limit.
	internal const int TrialPeriod = 30;
	/// <summary>
	/// Never set by the constructor, so LicenseKey is null unless KeyText is assigned.
	/// </summary>
	private string _licenseKey;

	private LicenseKind _type;
	private System.Type _licensedType = null;
	private bool _flagged = false;
	private bool _verified = false;

	public override void Dispose() { }

	public override System.String LicenseKey
	{
		get { return this.KeyText; }
	}

	internal string KeyText
	{
		get
		{
			return _licenseKey;
		}
		set
		{
			_licenseKey = value;
		}
	}

	/// <summary>
	/// int.MinValue marks "not computed yet"; the getter replaces it on first read.
	/// </summary>
	private int _remainingTrialDays = int.MinValue;

	/// <summary>
	/// With the default int.MaxValue, a non-default Status gives 30 - int.MaxValue = -2147483617
	/// remaining days.
	/// </summary>
	internal int MaxDays = int.MaxValue;

	internal LicenseInfo(Type licensedType, LicenseKind type)
	{
		this.LicensedType = licensedType;
		this.Status = type;
	}


	internal LicenseKind Status
	{
		get
		{
			return _type;
		}
		set
		{
			_type = value;
		}
	}

	internal Type LicensedType
	{
		get
		{
			return _licensedType;
		}
		set
		{
			_licensedType = value;
		}
	}

	internal int DaysRemaining
	{
		get
		{
			// A default Status gives -1, so Remaining computes 30 - (-1) = 31.
			return (Status == default(LicenseKind) ? -1 : MaxDays);
		}
	}

	internal bool IsFlagged
	{
		get
		{
			return _flagged;
		}
		set
		{
			_flagged = value;
		}
	}

	internal bool IsLicensed
	{
		get
		{
			return Status == LicenseKind.Licensed;
		}
	}

	internal bool IsTrial
	{
		get
		{
			return Status == LicenseKind.Trial;
		}
	}

	internal bool IsVerified
	{
		get
		{
			return _verified;
		}
		set
		{
			_verified = value;
		}
	}

	/// <summary>
	/// The number of days remaining before the trial license expires.
	/// Setting zero or less marks the license as an expired trial.
	/// </summary>
	internal int Remaining
	{
		get
		{
			// The derived value is cached once; later changes to Status or MaxDays do not update
			// it.
			if (_remainingTrialDays == int.MinValue)
				_remainingTrialDays = (TrialPeriod - this.DaysRemaining);

			return _remainingTrialDays;
		}
		set
		{
			_remainingTrialDays = value;

			if (_remainingTrialDays <= 0)
			{
				// Zero is stored as -1, so a value just set to expired is never mistaken for a
				// live zero-day count.
				if (_remainingTrialDays == 0)
					_remainingTrialDays = -1;

				// Only the setter downgrades Status; the lazily computed getter value never does.
				this.Status = LicenseKind.Trial;
			}
		}
	}
}


namespace C1.Util.Licensing
{
	#region Attributes

	/// <summary>
	/// Inherited=false: the about name is read only from the member it is declared on.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, Inherited=false)] 
	sealed class C1AboutNameAttribute : System.Attribute 
	{ 
		private string _aboutName;
		public C1AboutNameAttribute(string aboutName) 
		{ 
			_aboutName = aboutName; 
		} 
		public string AboutName 
		{ 
			get { return _aboutName; } 
		}
	} 

	#endregion
}


	/// <summary>
	/// Lists host assemblies that may use this assembly without a license
	/// when they are found on the call stack.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly, Inherited = false, AllowMultiple = true)] 
	internal sealed class AllowedAssemblyAttribute : Attribute
	{
		/// <summary>
		/// Each constructed attribute adds its entries to one shared static dictionary with value
		/// false; a repeated name overwrites the earlier value.
		/// </summary>
		public AllowedAssemblyAttribute(params string[] supportApps)
		{
			foreach (string app in supportApps)
			{
				// A false value keeps this assembly's own frames from matching that entry.
				s_dictSupportApps[app] = false;
			}
		}
		/// <summary>
		/// Entries are "name;token" fragments; every fragment must occur, in order, in a caller's
		/// full name.
		/// </summary>
		static readonly List<string> s_defaultApps = new List<string>(new string[] { 
"FarPoint.Win.Spread;PublicKeyToken=327c3516b1b18457",
"FarPoint.Win.Spread;PublicKeyToken=a5fa960294d899e7",
"GrapeCity.Spreadsheet.WinForms;PublicKeyToken=327c3516b1b18457",
"GrapeCity.Spreadsheet.WinForms;PublicKeyToken=a5fa960294d899e7",
"GrapeCity.Win.Spread;PublicKeyToken=327c3516b1b18457",
"GrapeCity.Win.Spread;PublicKeyToken=a5fa960294d899e7",
"FarPoint.SpreadDesigner;PublicKeyToken=327c3516b1b18457",
"FarPoint.SpreadDesigner;PublicKeyToken=a5fa960294d899e7"
});

		/// <summary>
		/// Stays null until InitializeSupportApps sees both the assembly attribute and at least one
		/// entry; null means no host is allowed.
		/// </summary>
		static IDictionary<string, bool> s_supportApps = null;
		/// <summary>
		/// Shared by the defaults, which are stored as true, and by the attribute constructors,
		/// which store false.
		/// </summary>
		static readonly IDictionary<string, bool> s_dictSupportApps = new Dictionary<string, bool>();

		static IDictionary<string, bool> _supportApps
		{
			get { return s_dictSupportApps; }
		}

		/// <summary>
		/// Returns true when a known host assembly is found on the call stack.
		/// </summary>
		/// <returns></returns>
		internal static bool CallerIsAllowed()
		{
			// Get support apps
			InitializeSupportApps();
			// Otw we have no support apps, no premise to exist so return
			if (s_supportApps == null || s_supportApps.Count == 0)
				return false;

			// Get the current assembly full name
			string thisAssemblyQualifiedName = System.Reflection.Assembly.GetExecutingAssembly().FullName;

			// Validate the caller assembly
			if (string.IsNullOrEmpty(thisAssemblyQualifiedName))
				return false;

			// Get the current assembly public key token
			string thisAssemblyToken = GetAssemblyToken(thisAssemblyQualifiedName);

			// Validate assembly token
			if (string.IsNullOrEmpty(thisAssemblyToken))
				return false;

			// Get the callstack
		    StackTrace stackTrace = new StackTrace();
			// Frames may include this method and the validator chain; those are filtered through
			// the token and isThisAssembly checks.
			var stackFrames = stackTrace.GetFrames();

			// Validate the callstack
			if (stackFrames == null || stackFrames.Length == 0)
				return false;

			// Check each frame of the callstack
			return stackFrames.Any(
				stackFrame =>
				ComponentCalledMe(
					stackFrame,
					thisAssemblyQualifiedName,
					thisAssemblyToken));
		}

		/// <summary>
		/// Initializes the collection containing the information about the known license trigger host applications.
		/// </summary>
		private static void InitializeSupportApps()
		{
			// Check whether the collection was already initializaed
			if (s_supportApps != null)
				return;

			// Add the defaults, all known applications currently supported for trial usage
			foreach (var defaultApp in s_defaultApps)
			{
				// Defaults are stored as true, so even this assembly's own frames can match a
				// default entry.
				_supportApps[defaultApp] = true;
			}

			// Get this attribute from the current assembly
			AllowedAssemblyAttribute[] attributes = null;
			// Attribute constructors run during GetCustomAttributes, so they add their entries to
			// the shared dictionary here.
			try {
				// If reflection throws, attributes stays null and s_supportApps stays null, so no
				// host is allowed.
				attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AllowedAssemblyAttribute), inherit: false) as AllowedAssemblyAttribute[];
			} catch { /* Intentionally eat any exception. Stuff might happen when running under partial trust/impersonation.*/ }

			// If no attribute was found, nothing to do
			if (attributes == null || attributes.Length == 0)
				return;

			// If the attribute had no further configuration options, nothing to do
			if (_supportApps.Count == 0)
				return;

			// Otw, assign the new collection
			s_supportApps = _supportApps;
		}

		/// <summary>
		/// Determines whether the currently examined frame contains an assembly marked as a known trial license trigger.
		/// </summary>
		/// <param name="stackFrame">The currently examined frame in the callstack.</param>
		/// <param name="thisAssemblyQualifiedName">The current assembly qualified name.</param>
		/// <param name="thisAssemblyToken">The current assembly token.</param>
		/// <returns>True if the currently examined frame contains a known host application trial license trigger assembly.</returns>
		private static bool ComponentCalledMe(StackFrame stackFrame, string thisAssemblyQualifiedName, string thisAssemblyToken)
		{
			// Get the calling assembly
			string stackFrameAssemblyQualifiedName = GetLicensee(stackFrame);

			// Validate the assemby qualified name
			if (string.IsNullOrEmpty(stackFrameAssemblyQualifiedName))
				return false;

			// Get the assembly token
			string calledAssemblyToken = GetAssemblyToken(stackFrameAssemblyQualifiedName);
			
			// Validate the assembly token
			if (string.IsNullOrEmpty(calledAssemblyToken))
				return false;

			// Is the stack frame assembly this?
			bool isThisAssembly = string.Equals(stackFrameAssemblyQualifiedName, thisAssemblyQualifiedName) && string.Equals(calledAssemblyToken, thisAssemblyToken);

			// Check whether the current assembly was called by a known trial license trigger host application
			return
				s_supportApps.Any(
					token =>
					IsKnownLicenseTrigger(
						token.Key, stackFrameAssemblyQualifiedName, isThisAssembly, token.Value));
		}

		/// <summary>
		/// Gets the full qualified name of the assembly owning the currently examined stack frame.
		/// </summary>
		/// <param name="stackFrame">The currently examined stack frame.</param>
		/// <returns>The full qualified name of the assembly.</returns>
		private static string GetLicensee(StackFrame stackFrame)
		{
			// Reflection over a frame can throw for dynamic or unloaded methods; any failure means
			// the frame names no assembly.
			try
			{
				// Get the current declaring method
				MethodBase methodInformation = stackFrame.GetMethod();

				// Validate it exists
				if (methodInformation == null)
				return null;

				// Get the reflected type from the declaring method and validate it exists
				Type reflectedType = methodInformation.ReflectedType;
				// ReflectedType can be null for global or dynamically emitted methods.
				if (reflectedType == null)
				return null;

				// Get its assembly from the reflected type and validate it exists
				Assembly reflectedTypeAssembly = reflectedType.Assembly;
				// Every non-null Type has an assembly, so this check never triggers.
				if (reflectedTypeAssembly == null)
				return null;

				// Finally, return the fuly qualified name of the reflected type assembly
				return reflectedTypeAssembly.FullName;
			}
			catch
			{ }

			// Reached only after an exception; the frame is then skipped.
			return null;
		}

		/// <summary>
		/// Gets the public key token of the current assembly.
		/// </summary>
		/// <param name="assemblyQualifiedName">The full assembly qualified name of the current assembly.</param>
		/// <returns>The public key token of the current assembly.</returns>
		private static string GetAssemblyToken(string assemblyQualifiedName)
		{
			// Get the last index where the public key token appears
			int lastIndexOf = assemblyQualifiedName.LastIndexOf("PublicKeyToken=", StringComparison.OrdinalIgnoreCase);

			// If there is no public key token...
			if (lastIndexOf == -1)
			return null;

			// Otw, return the public key token
			return assemblyQualifiedName.Substring(lastIndexOf);
		}

		/// <summary>
		/// Helper method to determine whether the examined assembly is a 
		/// well known trigger for trial usage.
		/// </summary>
		/// <param name="runtimeToken">The well known trial trigger assembly full qualified name.</param>
		/// <param name="stackFrameAssemblyQualifiedName">The currently examined caller assembly from the callstack.</param>
		/// <param name="isThisAssembly">True if this assembly is the caller assembly.</param>
		/// <param name="isThisAssemblyTheValidRuntimeAssembly">True if this assembly itself may act as the trigger.</param>
		/// <returns>True if the stack frame contains a well known trial trigger assemby.</returns>
		private static bool IsKnownLicenseTrigger(string runtimeToken, string stackFrameAssemblyQualifiedName, bool isThisAssembly, bool isThisAssemblyTheValidRuntimeAssembly)
		{
			if (isThisAssembly && !isThisAssemblyTheValidRuntimeAssembly)
				return false;

			// Get the runtime parts
			string[] runtimeParts = runtimeToken?.Split(';');

			// Validate the runtime part
			if (runtimeParts == null || runtimeParts.Length == 0)
				return false;

			// Each search starts where the previous fragment ended, so fragments must appear in
			// the listed order.
			int lastIndexOf = 0;

			// Go thru the runtime parts and try to match the stack frame assembly qualified name
			// If a part can't be found, break the execution and return false as a result of the verification
			foreach (string part in runtimeParts)
			{
				// Find current part in the stack frame name
				lastIndexOf = stackFrameAssemblyQualifiedName.IndexOf(part, lastIndexOf, StringComparison.OrdinalIgnoreCase);

				// Break if the part could not be found
				if (lastIndexOf == -1)
					break;

				// Otw, update the last index where the part was found
				lastIndexOf += part.Length;
			}

			// If we were able to match all the parts, the stack contains a well known trigger
			return lastIndexOf >= 0;
		}
	}


namespace C1.Util.Licensing
{
	#region Attributes

	/// <summary>
	/// AllowMultiple is true: one assembly or class may carry several product codes.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class,
		Inherited = false, AllowMultiple = true)]
		sealed class C1ProductInfoAttribute : Attribute
	{
		private string _productCode;
		private string _productGUID;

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

	#endregion
}


namespace C1.Win.C1Chart
{
	/// <summary>
	/// Implements a data-bound field picker for design-time.
	/// The editor brings up a list of available members in the ParentControl's DataSource.
	/// </summary>
	public class C1DataMemberFieldEditor : UITypeEditor
	{
		// The service is used to hide the drop down list.
		private System.Windows.Forms.Design.IWindowsFormsEditorService m_editorService;

		// Simple ListBox:
		private System.Windows.Forms.ListBox m_listBox;

		// The service provider passed to EditValue.
		private IServiceProvider m_serviceProvider;

		/// <summary>
		/// Edits the specified value using the editor style indicated
		/// by the GetEditStyle method.
		/// </summary>
		/// <param name="context"><see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
		/// <param name="provider"><see cref="T:System.IServiceProvider"/> that this editor can use to obtain services.</param>
		/// <param name="value">The value to edit.</param>
		/// <returns>The new value of the object. If the value of the object has not changed, this should return the same object it was passed.</returns>
		public override object EditValue(ITypeDescriptorContext context,
			IServiceProvider provider, object value)
		{                        
			// Check for a valid context, owner and for proper serivce provider management.
			if (context != null && context.Instance != null && provider != null)
			{
				// Record m_serviceProvider for later use..
				m_serviceProvider = provider;

				// Get an instance of the IWindowsFormsEditorService service.
				m_editorService = (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));				
								
				// If it is not null then create a new list box,
				// populate it and use IWindowsFormsEditorService.DropDownControl
				// (method) to display it.
				if (m_editorService != null)
				{
					// Create an instance of an internal control to be used
					// to house the UI.
					m_listBox = new ListBox();

					// Set border to none.
					m_listBox.BorderStyle = BorderStyle.None;

					// For now, all we respond to is a simple on click event....
					m_listBox.MouseDown += new MouseEventHandler(OnSelectionChanged);

					// Get the ParentControl...
					Control parentControl = null;
					// The instance is used directly when it is a control; otherwise its
					// ParentControl property is read.
					if(context.Instance is Control)
					{
						parentControl = (Control)context.Instance;
					}
					if(parentControl == null)
					{
						// Lookup by name through TypeDescriptor, so any component exposing
						// ParentControl as a Control works.
						PropertyDescriptor parentControlProperty = TypeDescriptor.GetProperties(context.Instance)["ParentControl"];
						if(parentControlProperty != null)
						{
							object pc = parentControlProperty.GetValue(context.Instance);
							if(pc is Control)
							{
								parentControl = (Control)pc;
							}
						}
					}

					// Fill the list box.
					if(parentControl != null)
					{
						// May return an empty array but never null when it falls back to the data
						// source.
						string[] items = GetItemNames(parentControl);
						if(items != null)
							m_listBox.Items.AddRange(items);
						// Show the current selection.
						if(value != null)
							m_listBox.SelectedIndex = m_listBox.Items.IndexOf(value);

						// Drop down...
						m_editorService.DropDownControl(m_listBox);
						// Keep the existing value when no item is selected.
						if(m_listBox.SelectedItem == null)
							return value;
						// Process the selected value: set the new value..                                
						return m_listBox.SelectedItem;                  
					}
				}
                
			}                                    

			// The default return...
			return value;
		}

		private string[] GetItemNames(Control ctrl)
		{
			// Get fields form C1.Designer.IDataFieldProvider
			C1Chart c1c = ctrl as C1Chart;
			// Charts with a web chart part ask that part's designer for field names instead of
			// reading the data source.
			if(c1c != null && c1c.m_webChart != null)
			{
				if(m_serviceProvider != null)
				{
					System.ComponentModel.Design.IDesignerHost host = (System.ComponentModel.Design.IDesignerHost)m_serviceProvider.GetService(typeof(System.ComponentModel.Design.IDesignerHost));
					if(host != null)
					{
						object designer = host.GetDesigner((IComponent)c1c.m_webChart);
						if(designer != null)
						{
							Designer.IDataFieldProvider dfp = designer as Designer.IDataFieldProvider;
							if(dfp != null)
							{
								// A provider's list is returned as is, without merging names from
								// the data source.
								return dfp.GetFieldNames(null);
							}
						}
					}
				}
			}
			else
			{
				// The chart without a web chart part reaches the data-source fallback unless it
				// implements the provider interface itself.
				Designer.IDataFieldProvider dfp = ctrl as Designer.IDataFieldProvider;
				if(dfp != null)
				{
					return dfp.GetFieldNames(null);
				}
			}

			// Doesn't support Designer.IDataFieldProvider, populate names from the data source.
			ArrayList itemNames = new ArrayList();
			if(ctrl != null)
			{
				// Get the DataSource property using reflection.
				System.ComponentModel.PropertyDescriptor dsp = System.ComponentModel.TypeDescriptor.GetProperties(ctrl)["DataSource"];
				if(dsp != null)
				{
					object ds = dsp.GetValue(ctrl);
					if(ds != null)
					{
						// An empty data member gives the top-level list's manager; the direct cast
						// throws if the binding manager is not a CurrencyManager.
						System.Windows.Forms.CurrencyManager cm = (System.Windows.Forms.CurrencyManager)ctrl.BindingContext[ds, ""];
						if(cm != null)
						{
							try
							{
								foreach(PropertyDescriptor pd in cm.GetItemProperties())
								{
									try
									{
										// A property that is itself a list yields "Parent.Child"
										// names, for example "Orders.Total"; a non-list property
										// throws and falls to the catch.
										foreach(PropertyDescriptor spd in ((System.Windows.Forms.CurrencyManager)ctrl.BindingContext[ds, pd.DisplayName]).GetItemProperties())
										{
											itemNames.Add(pd.DisplayName + "." + spd.DisplayName);
										}
									}
									catch
									{
										// A property without sub-properties is listed by its own
										// display name.
										itemNames.Add(pd.DisplayName);
									}
								}
							}
							catch
							{
								// Any failure while enumerating discards partial results and
								// leaves an empty list.
								itemNames.Clear();
							}
						}
					}
				}
			}
			// ArrayList.ToArray with typeof(string) always yields a string array, possibly empty.
			return (string[])itemNames.ToArray(typeof(string));
		}

		/// <summary>
		/// Gets the editor style used by the EditValue method.
		/// </summary>
		/// <remarks>
		/// Returns a drop down editor.
		/// </remarks>
		/// <param name="context">A <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
		/// <returns>The <see cref="T:System.Drawing.Design.UITypeEditorEditStyle"/> constant DropDown.</returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// The drop-down style makes the host call EditValue, which calls DropDownControl.
			return UITypeEditorEditStyle.DropDown;
		}
		
		/// <summary>
		/// Handles a click on the drop down drop in the ListControl.
		/// </summary>
		/// <param name="sender">The ListBox that sent the message.</param>
		/// <param name="e"><see cref="T:System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
		private void OnSelectionChanged(object sender, MouseEventArgs e)
		{
			// Closing on mouse down returns control to EditValue, which reads the list box's
			// SelectedItem.
			if (m_editorService != null)                        
				m_editorService.CloseDropDown();
		}        
	}
}


	/// <summary>Paints scroll bar parts with the Windows visual styles.</summary>
	[SuppressUnmanagedCodeSecurity]
	internal class ScrollBarThemeRenderer : IDisposable
	{
		// Are themes supported on this operating system?
		private static bool _Themed;

		// Windows theme APIs
		[DllImport("UxTheme.dll", CharSet = CharSet.Unicode)]
		private static extern bool IsThemeActive();
		/// <summary>
		/// All theme imports are declared without SetLastError, so failures show only through
		/// return values.
		/// </summary>
		[DllImport("UxTheme.dll", CharSet = CharSet.Unicode)]
		private static extern bool IsAppThemed();
		[DllImport("UxTheme.dll", CharSet = CharSet.Unicode)]
		private static extern IntPtr OpenThemeData(IntPtr hWnd, string classes);
		[DllImport("UxTheme.dll", CharSet = CharSet.Unicode)]
		private static extern IntPtr CloseThemeData(IntPtr hTheme);
		[DllImport("UxTheme.dll", CharSet = CharSet.Unicode)]
		private static extern IntPtr DrawThemeBackground(IntPtr hTheme, IntPtr hdc, int partId, int stateId, ref ThemeRect pRect, ref ThemeRect pClipRect);
		[DllImport("UxTheme.dll", CharSet = CharSet.Unicode)]
		private static extern IntPtr DrawThemeParentBackground(IntPtr hWnd, IntPtr hdc, ref ThemeRect pRect);
		[DllImport("UxTheme.dll", CharSet = CharSet.Unicode)]
		private static extern bool IsThemeBackgroundPartiallyTransparent(IntPtr hTheme, int partId, int stateId);
		/// <summary>
		/// Bit 0x02 of the returned flags is tested below.
		/// </summary>
		[DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
		private static extern int GetThemeAppProperties();

		/// <summary>Gets whether themes are enabled for this application.</summary>
		public static bool ThemeEnabled
		{
			get { return _Themed; }
		}

		/// <summary>Finds out whether themes are supported for this application.</summary>
		public static void DetectThemeSupport()
		{
			// Get the Windows OS version
			OperatingSystem os = Environment.OSVersion;
			// The version is compared as a whole, so 5.1 is not themed and 5.1.2600 is above it.
			Version v = os.Version;

			// Themes are not supported up to version 5.1
			if (v <= new Version(5, 1))
			{
				// Older versions skip the theme calls entirely.
				_Themed = false;
				return;
			}

			// Find out if themes are supported for this application
			if ((IsThemeActive() && IsAppThemed()) && ((GetThemeAppProperties() & 0x02) > 0))
			{
				// Yes, we have themes
				_Themed = true;
				// Themes need an active theme, a themed application and bit 0x02 of the
				// application properties.
				return;
			}

			// No, we don't have themes
			_Themed = false;
		}

		/// <summary>
		/// Detection runs once per AppDomain; later theme changes are not seen unless
		/// DetectThemeSupport is called again.
		/// </summary>
		static ScrollBarThemeRenderer()
		{
			DetectThemeSupport();
		}

		#region RECT & POINT

		/// <summary>
		/// Field order is Left, Top, Right, Bottom, so the struct can be passed by ref to the
		/// native call.
		/// </summary>
		internal struct ThemeRect
		{
			internal int Left, Top;
			
			internal int Right, Bottom;

			/// <summary>
			/// Takes corners, not size: (10, 20, 30, 40) covers 20 by 20 pixels.
			/// </summary>
			internal ThemeRect(int _x1, int _y1, int _x2, int _y2)
			{
				Left = _x1;
				Top = _y1;
				Right = _x2;
				Bottom = _y2;
			}

			internal ThemeRect(Rectangle r)
			{
				Left = r.Left;
				Top = r.Top;
				// A 10,20 rectangle of size 30x40 becomes Right 40, Bottom 60.
				Right = r.Left + r.Width;
				Bottom = r.Top + r.Height;
			}
		}

		#endregion

		// Fields
		private IntPtr _TargethDC = IntPtr.Zero;
		/// <summary>
		/// Opened lazily by the first draw call and kept until ReleaseTheme.
		/// </summary>
		private IntPtr _Themeh = IntPtr.Zero;
		/// <summary>Initializes a new instance of the <see cref="ScrollBarThemeRenderer"/> class.</summary>
		/// <param name="targetControl"><see cref="System.Windows.Forms.Control"/> whose window opens the theme data.</param>
		internal ScrollBarThemeRenderer(Control targetControl)
		{
			// The control's Handle is first read when drawing, which creates the window if it has
			// none yet.
			OwnerControl = targetControl;
		}

		/// <summary>Releases the theme handle.</summary>
		public void Dispose()
		{
			ReleaseTheme();
		}

		internal virtual void ReleaseTheme()
		{
			// Safe to call repeatedly; the handle is reset so a later draw reopens it.
			if (_Themeh != IntPtr.Zero)
			{
				CloseThemeData(_Themeh);
				_Themeh = IntPtr.Zero;
			}
		}

		/// <summary>
		/// Paint a scrollbar button
		/// </summary>
		/// <param name="g"><see cref="System.Drawing.Graphics"/> object to paint on.</param>
		/// <param name="rect">The <see cref="System.Drawing.Rectangle"/> area to fill.</param>
		/// <param name="orientation">The <see cref="System.Windows.Forms.Orientation"/> of the button..</param>
		/// <param name="lst">The <see cref="ScrollButtonStyle"/> of the button..</param>
		/// <param name="bDown">Indicates whether the button is pressed or not.</param>
		internal void DrawScrollBar(Graphics g, Rectangle rect, Orientation orientation,
			ScrollButtonStyle lst, bool bDown)
		{
			// Used unchanged only as a fallback; every handled style replaces it below.
			int partID = (int)lst;

			_TargethDC = g.GetHdc();

			if (_Themeh == IntPtr.Zero)
			{
				// A zero handle, meaning no themed scroll bar, skips drawing but still releases
				// the DC.
				_Themeh = OpenThemeData(OwnerControl.Handle, "SCROLLBAR");
			}

			if (_Themeh != IntPtr.Zero)
			{
				if (lst == ScrollButtonStyle.btnMore)
				{
					partID = 4;
				}
				else if (lst == ScrollButtonStyle.btnLess)
				{
					partID = 3;
				}
				else if (lst == ScrollButtonStyle.btnFill)
				{
					partID = 2;
				}
				if (orientation == Orientation.Horizontal)
				{
					// Horizontal buttons use ids 8 above the vertical ones, for example 4 + 8 =
					// 12.
					partID += 8;
				}
				if (bDown == true)
				{
					// A pressed button adds 4 more, for example a pressed horizontal 4 gives 4 + 8
					// + 4 = 16.
					partID += 4;
				}

				// Here the fixed 1 is passed as the part and the computed value as the state.
				DrawBackground(_Themeh, 1, partID, rect); 
			}
			// Must follow GetHdc in every path; the Graphics object is unusable until the DC is
			// released.
			g.ReleaseHdc(_TargethDC);
		}

		internal void DrawScrollBarBuffered(Graphics g, Rectangle rect, Orientation orientation,
			ScrollButtonStyle lst, bool bDown)
		{						
			// Drawing off-screen first avoids flicker and isolates the HDC of the target Graphics.
			Bitmap offset = null;
			Graphics offsetGraphics = null;

			try
			{
				//-----create tmp bitmap-----
				offset = new Bitmap(rect.Width, rect.Height);
				// The bitmap is drawn at its own origin and then copied into rect on the target.
				Rectangle newRect = new Rectangle(0, 0, rect.Width, rect.Height);
				offsetGraphics = Graphics.FromImage(offset);

				DrawScrollBar(offsetGraphics, newRect, orientation, lst, bDown);
				// Source and destination are the same size, so the copy does not scale.
				g.DrawImage(offset, rect, newRect, GraphicsUnit.Pixel);
			}
			finally
			{
				// Graphics is disposed before the bitmap it draws on.
				if (offsetGraphics != null)
				{
					offsetGraphics.Dispose();
				}

				if (offset != null)
				{
					offset.Dispose();
				}
			}
		}

		/// <summary>Draws a theme thumb that is resizable vertically and horizontally.</summary>
		/// <param name="g"><see cref="System.Drawing.Graphics"/> object to paint on.</param>
		/// <param name="rect">The <see cref="System.Drawing.Rectangle"/> area to fill.</param>
		/// <param name="orientation">The <see cref="System.Windows.Forms.Orientation"/> of the button.</param>
		/// <param name="buttonStyle">The <see cref="ScrollButtonStyle"/> of the button.</param>
		internal void DrawThumb(Graphics g, Rectangle rect, Orientation orientation, ScrollButtonStyle buttonStyle)
		{
			int x = rect.Width, y = rect.Height;
			// Rectangles smaller than 12 pixels on either side are skipped, drawing nothing.
			if (Math.Min(x, y) >= 12)
			{
				_TargethDC = g.GetHdc();

				//-----Thumb-----
				if (_Themeh == IntPtr.Zero)
				{
					_Themeh = OpenThemeData(OwnerControl.Handle, "SCROLLBAR");
				}

				if (_Themeh != IntPtr.Zero)
				{
					int partID = 8;
					if (orientation == Orientation.Vertical)
						partID = 9;
					// The part is chosen by orientation and the state comes from the button style.
					DrawBackground(_Themeh, partID, (int)buttonStyle, rect);
				}
				g.ReleaseHdc(_TargethDC);
			}
		}

		internal void DrawArrow(Graphics g, Rectangle rect, Orientation orientation, ScrollButtonStyle buttonStyle)
		{
			_TargethDC = g.GetHdc();

			if (_Themeh == IntPtr.Zero)
			{
				_Themeh = OpenThemeData(OwnerControl.Handle, "SCROLLBAR");
			}

			if (_Themeh != IntPtr.Zero)
			{
				int partID = 2;
				if (orientation == Orientation.Vertical)
					partID = 3;
				DrawBackground(_Themeh, partID, (int)buttonStyle, rect);
			}
			g.ReleaseHdc(_TargethDC);
		}

		internal void DrawTrack(Graphics g, Rectangle rect, Orientation orientation, ScrollButtonStyle buttonStyle, bool _bDown)
		{
			_TargethDC = g.GetHdc();

			if (_Themeh == IntPtr.Zero)
			{
				_Themeh = OpenThemeData(OwnerControl.Handle, "SCROLLBAR");
			}

			if (_Themeh != IntPtr.Zero)
			{
				int partID = 4;
				if (orientation == Orientation.Vertical)
					partID = 6;
				// Pressed state adds one to the part id: 4 becomes 5, 6 becomes 7.
				if(_bDown)
					partID++;
				DrawBackground(_Themeh, partID, (int)buttonStyle, rect);
			}
			g.ReleaseHdc(_TargethDC);
		}

		internal void DrawSizeGrip(Graphics g, Rectangle rect, bool formLeftToRight)
		{
			_TargethDC = g.GetHdc();

			if (_Themeh == IntPtr.Zero)
			{
				_Themeh = OpenThemeData(OwnerControl.Handle, "SCROLLBAR");
			}

			if (_Themeh != IntPtr.Zero)
			{
				int stateID = 1;
				if (!formLeftToRight)
					stateID = 2;
				// The state is 1 left to right and 2 right to left.
				DrawBackground(_Themeh, 10, stateID, rect);
			}
			g.ReleaseHdc(_TargethDC);
		}

		internal void DrawBackground(IntPtr hTheme, int partID, int stateID, Rectangle rct)
		{
			// Clips to the whole owner control, starting at its top-left corner.
			DrawBackgroundClipped(hTheme, partID, stateID, rct, new Rectangle(new Point(0, 0), OwnerControl.Size));
		}

		internal void DrawBackgroundClipped(IntPtr hTheme, int partID, int stateID, Rectangle rect, Rectangle clipRect)
		{
			ThemeRect rct = new ThemeRect(rect);
			ThemeRect clipRct = new ThemeRect(clipRect);
			// Draws on the DC stored by the calling method, so it must run between that method's
			// GetHdc and ReleaseHdc.
			DrawThemeBackground(hTheme, _TargethDC, partID, stateID, ref rct, ref clipRct);
		}

		/// <summary>The control whose window handle is used to open the theme data.</summary>
		protected Control OwnerControl;
	}
