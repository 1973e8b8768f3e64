/*
 * Holds the sign module's user settings, mostly which sign and support fields the workpage shows.
 * The setting properties store a new value only when it differs, then raise a change notice
 * through the base settings class. Most visibility setters also set one of two dirty flags,
 * exposed as SignSettingsChanged and SupportSettingsChanged, which tell a consumer which group of
 * columns needs another look. The flags are excluded from XML serialization, so they live only in
 * memory. Four settings keep nullable backing fields whose getters put back a default constant
 * when the field is null.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing.Design;

namespace VELVATEC.Roadsoft.Sign
{
	[Serializable]
	public class SignModuleSettings : Core.ModuleSettingsBase
	{
		#region Data Members
		/// <summary>
		/// These are the defaults for the four settings backed by nullable fields. Each of those
		/// getters falls back to its constant when the field is null.
		/// </summary>
		private const bool DEFAULT_SHOW_CITY_TWP = true;
		private const bool DEFAULT_SHEETING_INSTALL_DATE = true;
		private const bool DEFAULT_ORIGINAL_INSTALL_DATE = true;
		private const bool DEFAULT_SHOW_BETWEENROADS = true;

		// This defaults to true because previously users could only pick from
		// an image sign library, but can now pick from a WYSIWYG sign builder.
		// If it were false the user wouldn't even be able to select a sign until
		// they change this flag.
		bool _SimpleSelection = true;
		/// <summary>
		/// Unlike the visibility settings, this one marks neither dirty flag; it only raises a
		/// change notice.
		/// </summary>
		public bool SimpleSelection
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _SimpleSelection; }
			set
			{
				if (_SimpleSelection != value)
				{
					_SimpleSelection = value;
					OnPropertyChanged("SimpleSelection");
				}
			}
		}
		/// <summary>
		/// Stores a path with change notification and is null until assigned. The comparison is
		/// ordinal string equality, so a change in letter case alone still counts as a change.
		/// </summary>
		private string _SignImporterLastPath;
		public string SignImporterLastPath
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _SignImporterLastPath; }
			set
			{
				if (_SignImporterLastPath != value)
				{
					_SignImporterLastPath = value;
					OnPropertyChanged("SignImporterLastPath");
				}
			}
		}

		#endregion

		#region Properties for workpage
		/// <summary>
		/// The field is nullable so that a null value, should one reach it, is repaired to the
		/// default on the next read instead of making Value throw.
		/// </summary>
		private bool? _ShowCityTwp = DEFAULT_SHOW_CITY_TWP;
		public bool ShowCityTwp
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The getter writes the default back into the field, so later reads see a stored
				// value rather than repeating the fallback.
				if (!_ShowCityTwp.HasValue)
				{
					_ShowCityTwp = DEFAULT_SHOW_CITY_TWP;
				}
				return _ShowCityTwp.Value;
			}
			set
			{
				// Comparing a bool? with a bool treats null as different from both true and false.
				// So any assignment made while the field is null stores the value and raises a
				// change.
				if (_ShowCityTwp != value)
				{
					_ShowCityTwp = value;
					OnPropertyChanged("ShowCityTwp");
					// City and township visibility counts as a support-column setting, so it marks
					// the support flag and not the sign flag.
					_SupportFieldVisibilitySettingsChanged = true;
				}
			}
		}
		private bool _ShowReferenceIntersection = true;
		public bool ShowReferenceIntersection
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowReferenceIntersection; }
			set
			{
				if (_ShowReferenceIntersection != value)
				{
					_ShowReferenceIntersection = value;
					OnPropertyChanged("ShowReferenceIntersection");
					// Reference intersection, like reference distance just below, flags support
					// columns.
					_SupportFieldVisibilitySettingsChanged = true;
				}
			}
		}
		/// <summary>
		/// From here through ShowSupportMemo, a change marks only the support flag, never the sign
		/// flag.
		/// </summary>
		private bool _ShowReferenceDistance = true;
		public bool ShowReferenceDistance
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowReferenceDistance; }
			set
			{
				if (_ShowReferenceDistance != value)
				{
					_ShowReferenceDistance = value;
					OnPropertyChanged("ShowReferenceDistance");
					_SupportFieldVisibilitySettingsChanged = true;
				}
			}
		}
		/// <summary>
		/// Turning this off and back on raises two change notices and leaves the support flag set.
		/// The flag records that some change happened, not that the value now differs from what was
		/// last applied.
		/// </summary>
		private bool _ShowMilepoint = true;
		public bool ShowMilepoint
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowMilepoint; }
			set
			{
				if (_ShowMilepoint != value)
				{
					_ShowMilepoint = value;
					OnPropertyChanged("ShowMilepoint");
					_SupportFieldVisibilitySettingsChanged = true;
				}
			}
		}
		private bool _ShowSideOfStreet = true;
		public bool ShowSideOfStreet
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowSideOfStreet; }
			set
			{
				if (_ShowSideOfStreet != value)
				{
					_ShowSideOfStreet = value;
					OnPropertyChanged("ShowSideOfStreet");
					_SupportFieldVisibilitySettingsChanged = true;
				}
			}
		}
		private bool _ShowLateralOffset = true;
		public bool ShowLateralOffset
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowLateralOffset; }
			set
			{
				if (_ShowLateralOffset != value)
				{
					_ShowLateralOffset = value;
					OnPropertyChanged("ShowLateralOffset");
					_SupportFieldVisibilitySettingsChanged = true;
				}
			}
		}
		private bool _ShowGPSInformation = true;
		public bool ShowGPSInformation
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowGPSInformation; }
			set
			{
				if (_ShowGPSInformation != value)
				{
					_ShowGPSInformation = value;
					OnPropertyChanged("ShowGPSInformation");
					_SupportFieldVisibilitySettingsChanged = true;
				}
			}
		}
		private bool _ShowDescription = true;
		public bool ShowDescription
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowDescription; }
			set
			{
				if (_ShowDescription != value)
				{
					_ShowDescription = value;
					OnPropertyChanged("ShowDescription");
					_SupportFieldVisibilitySettingsChanged = true;
				}
			}
		}
		/// <summary>
		/// Size and length both mark the support flag, so a change to either is reported only
		/// through SupportSettingsChanged.
		/// </summary>
		private bool _ShowSize = true;
		public bool ShowSize
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowSize; }
			set
			{
				if (_ShowSize != value)
				{
					_ShowSize = value;
					OnPropertyChanged("ShowSize");
					_SupportFieldVisibilitySettingsChanged = true;
				}
			}
		}
		private bool _ShowLength = true;
		public bool ShowLength
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowLength; }
			set
			{
				if (_ShowLength != value)
				{
					_ShowLength = value;
					OnPropertyChanged("ShowLength");
					_SupportFieldVisibilitySettingsChanged = true;
				}
			}
		}
		private bool _ShowNumberOfLegs = true;
		public bool ShowNumberOfLegs
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowNumberOfLegs; }
			set
			{
				if (_ShowNumberOfLegs != value)
				{
					_ShowNumberOfLegs = value;
					OnPropertyChanged("ShowNumberOfLegs");
					_SupportFieldVisibilitySettingsChanged = true;
				}
			}
		}
		private bool _ShowMaterial = true;
		public bool ShowMaterial
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowMaterial; }
			set
			{
				if (_ShowMaterial != value)
				{
					_ShowMaterial = value;
					OnPropertyChanged("ShowMaterial");
					_SupportFieldVisibilitySettingsChanged = true;
				}
			}
		}
		private bool _ShowBaseType = true;
		public bool ShowBaseType
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowBaseType; }
			set
			{
				if (_ShowBaseType != value)
				{
					_ShowBaseType = value;
					OnPropertyChanged("ShowBaseType");
					_SupportFieldVisibilitySettingsChanged = true;
				}
			}
		}
		private bool _ShowLocaleType = true;
		public bool ShowLocaleType
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowLocaleType; }
			set
			{
				if (_ShowLocaleType != value)
				{
					_ShowLocaleType = value;
					OnPropertyChanged("ShowLocaleType");
					_SupportFieldVisibilitySettingsChanged = true;
				}
			}
		}
		/// <summary>
		/// This support pay item code has a sign counterpart, ShowSignPayItemCode, further down.
		/// The two are independent and mark different flags.
		/// </summary>
		private bool _ShowSupportPayItemCode = true;
		public bool ShowSupportPayItemCode
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowSupportPayItemCode; }
			set
			{
				if (_ShowSupportPayItemCode != value)
				{
					_ShowSupportPayItemCode = value;
					OnPropertyChanged("ShowSupportPayItemCode");
					_SupportFieldVisibilitySettingsChanged = true;
				}
			}
		}
		private bool _ShowLogJobNumber = true;
		public bool ShowLogJobNumber
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowLogJobNumber; }
			set
			{
				if (_ShowLogJobNumber != value)
				{
					_ShowLogJobNumber = value;
					OnPropertyChanged("ShowLogJobNumber");
					_SupportFieldVisibilitySettingsChanged = true;
				}
			}
		}
		private bool _ShowStatus = true;
		public bool ShowStatus
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowStatus; }
			set
			{
				if (_ShowStatus != value)
				{
					_ShowStatus = value;
					OnPropertyChanged("ShowStatus");
					_SupportFieldVisibilitySettingsChanged = true;
				}
			}
		}
		/// <summary>
		/// This is the last setting that marks the support flag.
		/// </summary>
		private bool _ShowSupportMemo = true;
		public bool ShowSupportMemo
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowSupportMemo; }
			set
			{
				if (_ShowSupportMemo != value)
				{
					_ShowSupportMemo = value;
					OnPropertyChanged("ShowSupportMemo");
					_SupportFieldVisibilitySettingsChanged = true;
				}
			}
		}
		/// <summary>
		/// From here through ShowSignMemo, a change marks only the sign flag.
		/// </summary>
		private bool _ShowInventoryNumber = true;
		public bool ShowInventoryNumber
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowInventoryNumber; }
			set
			{
				if (_ShowInventoryNumber != value)
				{
					_ShowInventoryNumber = value;
					OnPropertyChanged("ShowInventoryNumber");
					_SignFieldVisibilitySettingsChanged = true;
				}
			}
		}
		/// <summary>
		/// Assigning a value equal to the current one changes nothing: no notice is raised and the
		/// sign flag keeps its state. For example, assigning true on a fresh object leaves
		/// SignSettingsChanged false.
		/// </summary>
		private bool _ShowTCONumber = true;
		public bool ShowTCONumber
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowTCONumber; }
			set
			{
				if (_ShowTCONumber != value)
				{
					_ShowTCONumber = value;
					OnPropertyChanged("ShowTCONumber");
					_SignFieldVisibilitySettingsChanged = true;
				}
			}
		}
		private bool _ShowUserDescription = true;
		public bool ShowUserDescription
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowUserDescription; }
			set
			{
				if (_ShowUserDescription != value)
				{
					_ShowUserDescription = value;
					OnPropertyChanged("ShowUserDescription");
					_SignFieldVisibilitySettingsChanged = true;
				}
			}
		}
		private bool _ShowSignPayItemCode = true;
		public bool ShowSignPayItemCode
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowSignPayItemCode; }
			set
			{
				if (_ShowSignPayItemCode != value)
				{
					_ShowSignPayItemCode = value;
					OnPropertyChanged("ShowSignPayItemCode");
					_SignFieldVisibilitySettingsChanged = true;
				}
			}
		}
		/// <summary>
		/// The change notice is raised before the flag is set. A PropertyChanged handler that reads
		/// SignSettingsChanged during a first change therefore still sees false, unless an earlier
		/// change already set it.
		/// </summary>
		private bool _ShowSightDistance = true;
		public bool ShowSightDistance
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowSightDistance; }
			set
			{
				if (_ShowSightDistance != value)
				{
					_ShowSightDistance = value;
					OnPropertyChanged("ShowSightDistance");
					_SignFieldVisibilitySettingsChanged = true;
				}
			}
		}
		private bool _ShowDirectionFaces = true;
		public bool ShowDirectionFaces
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowDirectionFaces; }
			set
			{
				if (_ShowDirectionFaces != value)
				{
					_ShowDirectionFaces = value;
					OnPropertyChanged("ShowDirectionFaces");
					_SignFieldVisibilitySettingsChanged = true;
				}
			}
		}
		private bool _ShowBottomHeight = true;
		public bool ShowBottomHeight
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowBottomHeight; }
			set
			{
				if (_ShowBottomHeight != value)
				{
					_ShowBottomHeight = value;
					OnPropertyChanged("ShowBottomHeight");
					_SignFieldVisibilitySettingsChanged = true;
				}
			}
		}
		private bool _ShowSubstrateMaterial = true;
		public bool ShowSubstrateMaterial
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowSubstrateMaterial; }
			set
			{
				if (_ShowSubstrateMaterial != value)
				{
					_ShowSubstrateMaterial = value;
					OnPropertyChanged("ShowSubstrateMaterial");
					_SignFieldVisibilitySettingsChanged = true;
				}
			}
		}
		private bool _ShowHeight = true;
		public bool ShowHeight
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowHeight; }
			set
			{
				if (_ShowHeight != value)
				{
					_ShowHeight = value;
					OnPropertyChanged("ShowHeight");
					_SignFieldVisibilitySettingsChanged = true;
				}
			}
		}
		private bool _ShowWidth = true;
		public bool ShowWidth
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowWidth; }
			set
			{
				if (_ShowWidth != value)
				{
					_ShowWidth = value;
					OnPropertyChanged("ShowWidth");
					_SignFieldVisibilitySettingsChanged = true;
				}
			}
		}
		/// <summary>
		/// The background type, product and lot number settings each have a legend counterpart
		/// below, and all six mark the sign flag.
		/// </summary>
		private bool _ShowBackgroundASTMType = true;
		public bool ShowBackgroundASTMType
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowBackgroundASTMType; }
			set
			{
				if (_ShowBackgroundASTMType != value)
				{
					_ShowBackgroundASTMType = value;
					OnPropertyChanged("ShowBackgroundASTMType");
					_SignFieldVisibilitySettingsChanged = true;
				}
			}
		}
		private bool _ShowBackgrdProduct = true;
		public bool ShowBackgrdProduct
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowBackgrdProduct; }
			set
			{
				if (_ShowBackgrdProduct != value)
				{
					_ShowBackgrdProduct = value;
					OnPropertyChanged("ShowBackgrdProduct");
					_SignFieldVisibilitySettingsChanged = true;
				}
			}
		}
		private bool _ShowBackgroundLotNumber = true;
		public bool ShowBackgroundLotNumber
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowBackgroundLotNumber; }
			set
			{
				if (_ShowBackgroundLotNumber != value)
				{
					_ShowBackgroundLotNumber = value;
					OnPropertyChanged("ShowBackgroundLotNumber");
					_SignFieldVisibilitySettingsChanged = true;
				}
			}
		}
		private bool _ShowLegendASTMType = true;
		public bool ShowLegendASTMType
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowLegendASTMType; }
			set
			{
				if (_ShowLegendASTMType != value)
				{
					_ShowLegendASTMType = value;
					OnPropertyChanged("ShowLegendASTMType");
					_SignFieldVisibilitySettingsChanged = true;
				}
			}
		}
		private bool _ShowLegendProduct = true;
		public bool ShowLegendProduct
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowLegendProduct; }
			set
			{
				if (_ShowLegendProduct != value)
				{
					_ShowLegendProduct = value;
					OnPropertyChanged("ShowLegendProduct");
					_SignFieldVisibilitySettingsChanged = true;
				}
			}
		}
		private bool _ShowLegendLotNumber = true;
		public bool ShowLegendLotNumber
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowLegendLotNumber; }
			set
			{
				if (_ShowLegendLotNumber != value)
				{
					_ShowLegendLotNumber = value;
					OnPropertyChanged("ShowLegendLotNumber");
					_SignFieldVisibilitySettingsChanged = true;
				}
			}
		}
		/// <summary>
		/// This is the last setting that marks the sign flag. The install-date and between-roads
		/// settings after it mark neither flag.
		/// </summary>
		private bool _ShowSignMemo = true;
		public bool ShowSignMemo
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ShowSignMemo; }
			set
			{
				if (_ShowSignMemo != value)
				{
					_ShowSignMemo = value;
					OnPropertyChanged("ShowSignMemo");
					_SignFieldVisibilitySettingsChanged = true;
				}
			}
		}
		/// <summary>
		/// Backs SheetingInstallDate further down, not the OriginalInstallDate property that
		/// follows it.
		/// </summary>
		private bool? _SheetingInstallDate = DEFAULT_SHEETING_INSTALL_DATE;
		/// <summary>
		/// Reads and writes _OriginalInstallDate, which is declared after this property. A change
		/// raises a notice but marks neither dirty flag.
		/// </summary>
		public bool OriginalInstallDate
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				if (!_OriginalInstallDate.HasValue)
				{
					_OriginalInstallDate = DEFAULT_ORIGINAL_INSTALL_DATE;
				}
				return _OriginalInstallDate.Value;
			}
			set
			{
				if (_OriginalInstallDate != value)
				{
					_OriginalInstallDate = value;
					OnPropertyChanged("OriginalInstallDate");
				}
			}
		}
		/// <summary>
		/// Backs OriginalInstallDate above. The ShowBetweenRoads property that follows uses
		/// _ShowBetweenRoads.
		/// </summary>
		private bool? _OriginalInstallDate = DEFAULT_ORIGINAL_INSTALL_DATE;
		/// <summary>
		/// Follows the same null-repair and change rules as ShowCityTwp, but sets no dirty flag.
		/// </summary>
		public bool ShowBetweenRoads
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				if (!_ShowBetweenRoads.HasValue)
				{
					_ShowBetweenRoads = DEFAULT_SHOW_BETWEENROADS;
				}
				return _ShowBetweenRoads.Value;
			}
			set
			{
				if (_ShowBetweenRoads != value)
				{
					_ShowBetweenRoads = value;
					OnPropertyChanged("ShowBetweenRoads");
				}
			}
		}
		/// <summary>
		/// Backs ShowBetweenRoads above and starts at its default constant, true.
		/// </summary>
		private bool? _ShowBetweenRoads = DEFAULT_SHOW_BETWEENROADS;
		/// <summary>
		/// Uses _SheetingInstallDate, declared before OriginalInstallDate. Assigning while that
		/// field is null always counts as a change.
		/// </summary>
		public bool SheetingInstallDate
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				if (!_SheetingInstallDate.HasValue)
				{
					_SheetingInstallDate = DEFAULT_SHEETING_INSTALL_DATE;
				}
				return _SheetingInstallDate.Value;
			}
			set
			{
				if (_SheetingInstallDate != value)
				{
					_SheetingInstallDate = value;
					OnPropertyChanged("SheetingInstallDate");
				}
			}
		}
		#endregion
		#region track when settings are changed
		/// <summary>
		/// Both flags start false and are set by the visibility setters. Only the two public
		/// setters below can clear them.
		/// </summary>
		private bool _SignFieldVisibilitySettingsChanged;
		private bool _SupportFieldVisibilitySettingsChanged;
		/// <summary>
		/// Set to false after the workpanel sees this true and adjusts column visibility.
		/// </summary>
		[XmlIgnore]
		public bool SignSettingsChanged
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _SignFieldVisibilitySettingsChanged; }
			// This is a plain assignment with no change notice, so clearing the flag raises
			// nothing.
			set { _SignFieldVisibilitySettingsChanged = value; }
		}
		/// <summary>
		/// Set to false after the workpanel sees this true and adjusts column visibility.
		/// </summary>
		[XmlIgnore]
		public bool SupportSettingsChanged
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _SupportFieldVisibilitySettingsChanged; }
			set { _SupportFieldVisibilitySettingsChanged = value; }
		}
		#endregion
	}
}
