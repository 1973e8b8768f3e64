/*
 * Supplies the localizable text for BrataRel's design-time side: dialog captions, button labels,
 * undo-style descriptions, error messages and tooltips. Each string is a static property on a
 * nested static class of DesignStrings. Every getter calls
 * C1.Win.Localization.StringsManager.GetString with two arguments: its own MethodBase, from
 * MethodBase.GetCurrentMethod(), and its English text. The property name and its declaring nested
 * class therefore go with every request. The two attribute classes tie description and category
 * metadata to DesignStrings by passing typeof(DesignStrings) to their base classes. DesignStrings
 * also holds a settable ResourceManager and a UICulture that is read from the current thread on
 * first use and kept afterwards.
 */
using System;
using System.IO;
using System.Reflection;
using System.Globalization;
using System.Resources;
using System.ComponentModel;

namespace C1.Win.BrataRel.Localization
{
	/// <summary>
	/// AttributeTargets.All lets this description attribute go on any kind of member or type, not
	/// only properties.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	internal class C1DescriptionAttribute : C1.Win.Localization.C1DescriptionAttribute
	{
		/// <summary>
		/// Forwards key and description unchanged and adds typeof(DesignStrings) as the first base
		/// argument. Every use of this attribute in the namespace thus names the same string table
		/// without repeating the type at each call site.
		/// </summary>
		public C1DescriptionAttribute(string key, string description)
			: base(typeof(DesignStrings), key, description)
		{
		}
	}
	/// <summary>
	/// Category counterpart of C1DescriptionAttribute, likewise bound to DesignStrings and usable
	/// on any target.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	internal class C1CategoryAttribute : C1.Win.Localization.C1CategoryAttribute
	{
		/// <summary>
		/// Single-argument form that passes only the category name, with no separate key, along
		/// with typeof(DesignStrings).
		/// </summary>
		public C1CategoryAttribute(string categoryName) : base(typeof(DesignStrings), categoryName)
		{
		}

		/// <summary>
		/// Two-argument form that passes an explicit key as well as the category name, in that
		/// order after typeof(DesignStrings).
		/// </summary>
		public C1CategoryAttribute(string key, string categoryName)
			: base(typeof(DesignStrings), key, categoryName)
		{
		}
	}
	/// <summary>
	/// EditorBrowsableState.Never hides the class from IntelliSense listings while it stays public
	/// and callable.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class DesignStrings
	{
		/// <summary>
		/// Stays null until something assigns ResourceManager; nothing in this class creates a
		/// manager.
		/// </summary>
		private static System.Resources.ResourceManager _rm;
		/// <summary>
		/// Plain read/write access with no validation. The getter returns whatever was last stored,
		/// including null, and a later assignment replaces the earlier one.
		/// </summary>
		public static System.Resources.ResourceManager ResourceManager
		{
			get { return DesignStrings._rm; }
			set { DesignStrings._rm = value; }
		}

		/// <summary>
		/// Cache behind UICulture; null until the first read of that property.
		/// </summary>
		private static System.Globalization.CultureInfo _ci;
		public static System.Globalization.CultureInfo UICulture
		{
			// Read only; there is no setter, and nothing shown resets _ci.
			get
			{
				// The first read captures CultureInfo.CurrentUICulture of the thread that happens
				// to read first. Later changes to the UI culture, on that thread or any other, are
				// not seen through this property.
				if (DesignStrings._ci == null)
				{
					DesignStrings._ci = System.Globalization.CultureInfo.CurrentUICulture;
				}
				return DesignStrings._ci;
			}
		}

        /// <summary>
        /// Short command captions. Because each getter passes its own MethodBase, the declaring
        /// type DesignStrings.Action is part of what GetString receives. This keeps these entries
        /// apart from same-named ones elsewhere, such as AcceleratorForm.CheckAccelerators, which
        /// holds different text.
        /// </summary>
        public static class Action
        {
            /// <summary>
            /// Inside a property getter, MethodBase.GetCurrentMethod() returns the generated
            /// accessor get_AddNewItem, not the property. Renaming the property changes the method
            /// handed to GetString, while leaving the English text alone.
            /// </summary>
            public static string AddNewItem
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add New Item");
                }
            }
            public static string EditItems
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Edit Items");
                }
            }
            public static string CheckAccelerators
            {
                get
                {
                    // Shorter wording than AcceleratorForm.CheckAccelerators ("Check Keyboard
                    // Accelerators"). The two are separate accessors on different nested classes,
                    // so editing one leaves the other as is.
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Check Accelerators");
                }
            }
            public static string ClearAllItems
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Clear All Items");
                }
            }
            public static string ChooseDataSource
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Choose Data Source");
                }
            }
            public static string VisualStyle
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Visual Style");
                }
            }
            /// <summary>
            /// The property name and its text differ ("LoadFromXML" versus "Load From XML File").
            /// The text is a separate argument from the MethodBase, so rewording it leaves the
            /// accessor untouched, and renaming the property leaves the text untouched.
            /// </summary>
            public static string LoadFromXML
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Load From XML File");
                }
            }
            public static string SaveAsXML
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Save As XML File");
                }
            }
            /// <summary>
            /// A fixed caption with no placeholder, so it can be shown as returned without
            /// string.Format.
            /// </summary>
            public static string AboutBrataRel
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "About BrataRel");
                }
            }
        }
        /// <summary>
        /// Labels for a collection-editing form. Cancel and OK here repeat literals found in other
        /// nested classes, but each is its own accessor with its own declaring type, so a change to
        /// one does not carry over to the others.
        /// </summary>
        public static class InputCollectionForm
        {
            public static string Cancel
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Cancel");
                }
            }
            public static string OK
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "OK");
                }
            }
            /// <summary>
            /// In Windows Forms labels and buttons that show mnemonics, the '&amp;' marks the
            /// following letter as the access key. Here "&amp;Select item..." displays without the
            /// ampersand and with S as the key. A translation needs its own '&amp;' to keep a
            /// mnemonic, and a literal ampersand would be written '&amp;&amp;'.
            /// </summary>
            public static string SelectItem
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "&Select item and add to list below:");
                }
            }
            public static string Add
            {
                get
                {
                    // The '&' makes A the access key of the Add button's caption.
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "&Add");
                }
            }
            public static string MoveUp
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Move Up");
                }
            }
            public static string MoveDown
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Move Down");
                }
            }
            public static string Remove
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Remove");
                }
            }
            /// <summary>
            /// Lowercase "properties:" with no placeholder. Misc.XProperties holds the related "{0}
            /// properties:", which expects a value to be formatted in front of it.
            /// </summary>
            public static string Properties
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "properties:");
                }
            }
            public static string InsertBefore
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Insert Before");
                }
            }
            public static string InsertAfter
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Insert After");
                }
            }
            /// <summary>
            /// The access key is M. Keep the trailing colon in translations so the label reads the
            /// same way as the other field labels.
            /// </summary>
            public static string Members
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "&Members:");
                }
            }
        }
        /// <summary>
        /// Captions for a tooltip editor. The toolbar captions carry their keyboard shortcut in
        /// parentheses as part of the displayed text, so a translation changes only what the user
        /// reads.
        /// </summary>
        public static class ToolTipEditorForm
        {
            public static string Cut
            {
                get
                {
                    // The "(Ctrl+X)" suffix is plain text inside the literal; the same pattern
                    // holds for Copy, Paste, Bold, Italic, Underline, BulletedList and
                    // NumberedList below.
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Cut (Ctrl+X)");
                }
            }
            public static string Copy
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Copy (Ctrl+C)");
                }
            }
            public static string Paste
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Paste (Ctrl+V)");
                }
            }
            public static string Bold
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Bold (Ctrl+B)");
                }
            }
            public static string Italic
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Italic (Ctrl+I)");
                }
            }
            public static string Underline
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Underline (Ctrl+U)");
                }
            }
            public static string BulletedList
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Bulleted List (Ctrl+L)");
                }
            }
            public static string NumberedList
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Numbered List (Ctrl+N)");
                }
            }
            public static string InsertImage
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Insert Image");
                }
            }
            public static string TopSeparator
            {
                get
                {
                    // The '&' sits inside the word, so "To&p Separator" displays as "Top
                    // Separator" with p, not T, as the access key. This avoids a clash with
                    // Title's T on the same form.
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "To&p Separator");
                }
            }
            public static string BottomSeparator
            {
                get
                {
                    // The access key is o, inside "Bottom", which leaves B free for BodyText's
                    // "&Body Text".
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "B&ottom Separator");
                }
            }
            public static string Title
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "&Title");
                }
            }
            public static string BodyText
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "&Body Text");
                }
            }
            public static string Subtitle
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "&Subtitle");
                }
            }
            public static string Image
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "&Image");
                }
            }
            public static string Subimage
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Subi&mage");
                }
            }
            public static string Cancel
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Cancel");
                }
            }
            /// <summary>
            /// Unlike InputCollectionForm.OK, AcceleratorForm.OK and ControlHostForm.OK, this one
            /// carries '&amp;', giving the button O as its access key.
            /// </summary>
            public static string OK
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "&OK");
                }
            }
            public static string Preview
            {
                get
                {
                    // The leading and trailing spaces are part of the value. Code that trims or
                    // compares it must allow for them, and a translation needs the same padding to
                    // keep the spacing around the caption.
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), " Preview ");
                }
            }
            public static string PreviewTooltip
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Preview ToolTip");
                }
            }
            /// <summary>
            /// Office and Html are bare single-word captions. They are returned as written and
            /// contain no placeholder or access-key marker.
            /// </summary>
            public static string Office
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Office");
                }
            }
            public static string Html
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Html");
                }
            }
            /// <summary>
            /// Capitalized and without a colon, unlike InputCollectionForm.Properties
            /// ("properties:"). The two are separate entries despite the shared property name.
            /// </summary>
            public static string Properties
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Properties");
                }
            }
            public static string TooltipEditor
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "ToolTip Editor");
                }
            }
        }
        public static class AcceleratorForm
        {
            public static string ClearAll
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "&Clear All");
                }
            }
            public static string FixDuplicates
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "&Fix Duplicates");
                }
            }
            public static string OK
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "OK");
                }
            }
            public static string Cancel
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Cancel");
                }
            }
            public static string ComponentsAndAccelerators
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "&Input Components and Accelerators:");
                }
            }
            public static string AddMissing
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "&Add Missing");
                }
            }
            /// <summary>
            /// Ends with a colon and a space, so text appended directly follows on the same line.
            /// Misc.AcceleratorsInUse holds the identical literal under a different declaring type
            /// and is a separate entry.
            /// </summary>
            public static string AcceleratorsInUse
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Accelerators in use elsewhere on the form: ");
                }
            }
            public static string CheckAccelerators
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Check Keyboard Accelerators");
                }
            }
        }
        /// <summary>
        /// Labels for a form that asks for a class name. AddingInputControlHost duplicates the
        /// literal of Misc.AddingInputControlHost but is a distinct accessor on ControlHostForm.
        /// </summary>
        public static class ControlHostForm
        {
            public static string ClassName
            {
                get
                {
                    // A prompt that ends with a colon; it holds no placeholder, and the class name
                    // is entered separately.
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "The class name of an InputControlHost to be added:");
                }
            }
            public static string OK
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "OK");
                }
            }
            public static string Cancel
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Cancel");
                }
            }
            public static string AddingInputControlHost
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Adding InputControlHost");
                }
            }
        }
        /// <summary>
        /// Undo-style descriptions, error messages, navigator captions, column headers and format
        /// strings. Many members hold {0}, or {0} and {1}, for string.Format. Passing fewer
        /// arguments than the highest index plus one makes string.Format throw FormatException, and
        /// a translation must keep the same indices.
        /// </summary>
        public static class Misc
        {
            public static string PanelCollectionEditor
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "BrataRel Item Collection Editor");
                }
            }
            public static string LoadXFromXML
            {
                get
                {
                    // Takes one argument. For example, string.Format(LoadXFromXML, "inputPanel1")
                    // yields the English "Load inputPanel1 from XML file".
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Load {0} from XML file");
                }
            }
            public static string UnsupportedDataSource
            {
                get
                {
                    // A complete sentence with no placeholder, so it can be used as an exception
                    // or message text without formatting.
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "This DataSource is not supported.");
                }
            }
            public static string SelectedIndexOutOfRange
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "The value of the SelectedIndex property is out of range.");
                }
            }
            public static string HighlightedIndexOutOfRange
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "The value of the HighlightedIndex property is out of range.");
                }
            }
            public static string NoArgumentInCountLabel
            {
                get
                {
                    // Here '{0}' is an example shown to the user, not a slot to fill. Shown
                    // unformatted, it displays literally. Passed through string.Format with an
                    // argument, the quoted example would be replaced by that argument.
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "The Count label must contain an argument, such as '{0}'.");
                }
            }
            public static string OfX
            {
                get
                {
                    // For example, string.Format(OfX, 12) gives "of 12". A translation may move
                    // {0} but must keep it.
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "of {0}");
                }
            }
            public static string MenuCollectionEditor
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "InputMenu Item Collection Editor");
                }
            }
            public static string GridPanelCollectionEditor
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "InputGridPanel Item Collection Editor");
                }
            }
            public static string FlowPanelCollectionEditor
            {
                // A caption string only; unlike XEditor it has no placeholder, so the component
                // name is part of the fixed text.
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "InputFlowPanel panel Item Collection Editor");
                }
            }
            /// <summary>
            /// MoveFirst through ReloadData are navigation and data-command captions with no
            /// placeholder or access-key marker.
            /// </summary>
            public static string MoveFirst
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Move First");
                }
            }
            public static string MovePrevious
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Move Previous");
                }
            }
            public static string MoveNext
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Move Next");
                }
            }
            public static string MoveLast
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Move Last");
                }
            }
            public static string AddNew
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add New");
                }
            }
            public static string Delete
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Delete");
                }
            }
            public static string Edit
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Edit");
                }
            }
            public static string ApplyChanges
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Apply Changes");
                }
            }
            public static string CancelChanges
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Cancel Changes");
                }
            }
            public static string SaveData
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Save Data");
                }
            }
            public static string ReloadData
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Reload Data");
                }
            }
            public static string FrozenInBoundMode
            {
                get
                {
                    // Message used when the Items collection cannot change because DataSource is
                    // set. It is plain text; the condition itself is not checked here.
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Unable to modify the Items collection when the DataSource property is set.");
                }
            }
            public static string ItemsFrozen
            {
                get
                {
                    // Same shape as FrozenInBoundMode, but the stated reason is a running
                    // debugger. PropertyFrozen, AcceleratorsFrozen and InputPanelFrozen follow the
                    // same wording.
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Unable to modify the Items collection while the debugger is running.");
                }
            }
            public static string ModifyItemsCollection
            {
                get
                {
                    // For example, string.Format(ModifyItemsCollection, "inputPanel1") yields
                    // "Modify inputPanel1.Items collection". The ".Items" after the placeholder is
                    // literal text.
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Modify {0}.Items collection");
                }
            }
            public static string AddImageItem
            {
                get
                {
                    // The parentheses are part of the displayed text. Code that compares a list
                    // entry against this value must compare against the translated string, since
                    // the English literal is only what is passed to GetString.
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "(Add image...)");
                }
            }
            public static string NoneItem
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "(None)");
                }
            }
            public static string NewImage
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "New Image...");
                }
            }
            public static string XEditor
            {
                get
                {
                    // For example, string.Format(XEditor, "Image") yields "Image Editor"; a
                    // translation may place {0} anywhere.
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "{0} Editor");
                }
            }
            public static string PropertyFrozen
            {
                get
                {
                    // One placeholder inside a sentence. For example,
                    // string.Format(PropertyFrozen, "Text") yields "Unable to modify the Text
                    // property while the debugger is running."
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Unable to modify the {0} property while the debugger is running.");
                }
            }
            public static string ModifyXY
            {
                get
                {
                    // Two placeholders joined by a literal dot. For example,
                    // string.Format(ModifyXY, "inputPanel1", "Font") yields "Modify
                    // inputPanel1.Font". Supplying only one argument throws FormatException.
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Modify {0}.{1}");
                }
            }
            public static string EditImageCollection
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Edit Image Collection");
                }
            }
            public static string Reset
            {
                get
                {
                    // "&Reset" and "&Description" give R and D as access keys. The remaining
                    // labels down to Accelerator carry no '&'.
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "&Reset");
                }
            }
            public static string Description
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "&Description");
                }
            }
            /// <summary>
            /// Order, Component, Type, Text and Accelerator are single words with no placeholder or
            /// access key.
            /// </summary>
            public static string Order
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Order");
                }
            }
            public static string Component
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Component");
                }
            }
            public static string Type
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Type");
                }
            }
            public static string Text
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Text");
                }
            }
            public static string Accelerator
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Accelerator");
                }
            }
            public static string InUseByXY
            {
                get
                {
                    // For example, string.Format(InUseByXY, "a", "b") yields "In use by a (b)";
                    // InUseByX below is the one-argument form, "In use by a".
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "In use by {0} ({1})");
                }
            }
            public static string InUseByX
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "In use by {0}");
                }
            }
            public static string NoMoreKeysAvailable
            {
                get
                {
                    // The three trailing dots are part of the literal, not a placeholder.
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "No more keys available...");
                }
            }
            public static string AcceleratorsInUse
            {
                get
                {
                    // Same literal as AcceleratorForm.AcceleratorsInUse, including the trailing
                    // space, but a separate accessor on Misc.
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Accelerators in use elsewhere on the form: ");
                }
            }
            public static string ClassNameIsEmpty
            {
                get
                {
                    // The next several members are complete sentences with no placeholder, ready
                    // for direct display.
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "The class name can't be empty.");
                }
            }
            public static string ClassNameMustIncludeNamespace
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "The class name must include the namespace.");
                }
            }
            public static string TypeResolutionServiceNotAvailable
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "The ITypeResolutionService is not available.");
                }
            }
            public static string TypeNotFound
            {
                get
                {
                    // Ends with a newline ('\n'), so anything concatenated after it starts on a
                    // new line. A translation should keep the trailing \n to keep that layout.
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "The specified type not found:\n");
                }
            }
            public static string NotDerivedFromControlHost
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "The specified type does not derive from InputControlHost.");
                }
            }
            public static string NoPublicConstructor
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "The specified type hasn't got a public constructor without parameters.");
                }
            }
            public static string AddingInputControlHost
            {
                get
                {
                    // Identical text to ControlHostForm.AddingInputControlHost; each is looked up
                    // through its own accessor.
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Adding InputControlHost");
                }
            }
            public static string AcceleratorsFrozen
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Unable to modify keyboard accelerators while the debugger is running.");
                }
            }
            public static string InputPanelFrozen
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Unable to modify the Input Panel while the debugger is running.");
                }
            }
            public static string DeleteAllFromConfirmation
            {
                get
                {
                    // A question with one placeholder. For example,
                    // string.Format(DeleteAllFromConfirmation, "inputPanel1") yields "Are you sure
                    // you want to delete all items from inputPanel1?"
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Are you sure you want to delete all items from {0}?");
                }
            }
            public static string ClearAllItemsFrom
            {
                get
                {
                    // For example, string.Format(ClearAllItemsFrom, "inputPanel1") yields "Clear
                    // All Items from inputPanel1".
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Clear All Items from {0}");
                }
            }
            public static string XmlFilePattern
            {
                get
                {
                    // Follows the FileDialog.Filter layout of description|pattern pairs separated
                    // by '|'. There are two pairs here: "XML files" with *.xml, and "All files"
                    // with *.*. A translation should change only the descriptions. An odd number
                    // of segments makes assignment to Filter throw ArgumentException.
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "XML files|*.xml|All files|*.*");
                }
            }
            public static string BadPanelXml
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Bad Input Panel XML.");
                }
            }
            public static string PasteComponents
            {
                get
                {
                    // The "(s)" covers both singular and plural in one fixed text, so no count is
                    // formatted in.
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Paste input component(s)");
                }
            }
            public static string DeleteXComponents
            {
                get
                {
                    // For example, string.Format(DeleteXComponents, 3) yields "Delete 3 input
                    // component(s)".
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Delete {0} input component(s)");
                }
            }
            public static string CreateComponent
            {
                get
                {
                    // The single quotes around {0} are literal characters in composite formatting.
                    // string.Format(CreateComponent, "x") yields "Create new component: 'x'".
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Create new component: '{0}'");
                }
            }
            public static string SelectTypeItem
            {
                get
                {
                    // Lowercase and in parentheses, like NoneItem and AddImageItem, which are
                    // entries of the same style.
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "(select item type)");
                }
            }
            public static string Rotate90
            {
                get
                {
                    // The degree sign is a non-ASCII character. The file's encoding must be kept
                    // when it is edited, or the literal passed to GetString changes.
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Rotate 90°");
                }
            }
            public static string ResetImages
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Reset Images");
                }
            }
            public static string ResetToolTips
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Reset ToolTips");
                }
            }
            public static string ChooseImage
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Choose Image");
                }
            }
            public static string ResetSize
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Reset Size");
                }
            }
            public static string RotateSeparator
            {
                get
                {
                    // Fixed text naming InputSeparator; RotateX below is the general form with
                    // {0}.
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Rotate InputSeparator");
                }
            }
            public static string RotateX
            {
                get
                {
                    // RotateX, ResetImagesOfX, ResetTooltipsOfX, ResetSizeOfX, ResizeX and MoveX
                    // each take exactly one argument. For example, string.Format(MoveX, "button1")
                    // yields "Move button1".
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Rotate {0}");
                }
            }
            public static string ResetImagesOfX
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Reset images of {0}");
                }
            }
            public static string ResetTooltipsOfX
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Reset tooltips of {0}");
                }
            }
            public static string ResetSizeOfX
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Reset size of {0}");
                }
            }
            public static string ResizeX
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Resize {0}");
                }
            }
            public static string MoveX
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Move {0}");
                }
            }
            public static string PreviousMonth
            {
                get
                {
                    // PreviousMonth through NextYear are fixed captions with no placeholder.
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Previous Month");
                }
            }
            public static string NextMonth
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Next Month");
                }
            }
            public static string PreviousYear
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Previous Year");
                }
            }
            public static string NextYear
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Next Year");
                }
            }
            public static string PopulateWithComponents
            {
                get
                {
                    // For example, string.Format(PopulateWithComponents, "inputPanel1") yields
                    // "Populate inputPanel1 with bound components".
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Populate {0} with bound components");
                }
            }
            public static string NothingSelected
            {
                get
                {
                    // Lowercase and with no placeholder, unlike XSelected, which formats a value
                    // in front of "selected".
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "nothing selected");
                }
            }
            public static string NoneLabel
            {
                get
                {
                    // Angle brackets with inner spaces, distinct from NoneItem's "(None)". The two
                    // are separate entries, and a change to one does not affect the other.
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "< None >");
                }
            }
            public static string XSelected
            {
                get
                {
                    // For example, string.Format(XSelected, "button1") yields "button1 selected".
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "{0} selected");
                }
            }
            public static string XSelectedIncluding
            {
                get
                {
                    // Ends with a trailing space after "including".
                    // string.Format(XSelectedIncluding, 4) gives "4 items selected, including "
                    // with a space, so concatenated text follows directly.
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "{0} items selected, including ");
                }
            }
            public static string MultipleItemsLabel
            {
                get
                {
                    // Same bracket style as NoneLabel, for when more than one item is involved.
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "< Multiple Items >");
                }
            }
            public static string XProperties
            {
                get
                {
                    // For example, string.Format(XProperties, "button1") yields "button1
                    // properties:".
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "{0} properties:");
                }
            }
            public static string TodayX
            {
                get
                {
                    // The {0} item has no format specifier, so string.Format without a provider
                    // renders the argument with its ToString under the current culture. The caller
                    // controls the format by what it passes.
                    return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Today: {0}");
                }
            }
        }
    }
}
