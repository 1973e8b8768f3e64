using System.Reflection;
using C1.Win.Localization;

namespace C1.Win.Ribbon.Localization
{
    /// <summary>
    /// Strings of the ribbon and status bar designers, in nested classes by kind.
    /// </summary>
    public static class DesignStrings
    {
        /// <summary>
        /// Strings of the ribbon and status bar designers: verbs, floatie captions and messages.
        /// </summary>
        public static class MiscStrings
        {
            /// <summary>
            /// Gets a localized string similar to About.
            /// </summary>
            public static string About
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "About"); }
            }

            /// <summary>
            /// Gets a localized string similar to About C1StatusBar.
            /// </summary>
            public static string AboutC1StatusBar
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "About C1StatusBar"); }
            }

            /// <summary>
            /// Gets a localized string similar to About MellaRa.
            /// </summary>
            public static string AboutMellaRa
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "About MellaRa"); }
            }

            /// <summary>
            /// Gets a localized string similar to Actions.
            /// </summary>
            public static string Actions
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Actions"); }
            }

            /// <summary>
            /// Gets a localized string similar to Add button.
            /// </summary>
            public static string AddButton
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add button"); }
            }

            /// <summary>
            /// Gets a localized string similar to Add check box.
            /// </summary>
            public static string AddCheckBox
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add check box"); }
            }

            /// <summary>
            /// Gets a localized string similar to Add color picker.
            /// </summary>
            public static string AddColorPicker
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add color picker"); }
            }

            /// <summary>
            /// Gets a localized string similar to Add combo box.
            /// </summary>
            public static string AddComboBox
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add combo box"); }
            }

            /// <summary>
            /// Gets a localized string similar to Add contextual tab group.
            /// </summary>
            public static string AddContextualTabGroup
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add contextual tab group"); }
            }

            /// <summary>
            /// Gets a localized string similar to Add control host.
            /// </summary>
            public static string AddControlHost
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add control host"); }
            }

            /// <summary>
            /// Gets a localized string similar to Add date picker.
            /// </summary>
            public static string AddDatePicker
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add date picker"); }
            }

            /// <summary>
            /// Gets a localized string similar to Add font combo box.
            /// </summary>
            public static string AddFontComboBox
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add font combo box"); }
            }

            /// <summary>
            /// Gets a localized string similar to Add gallery.
            /// </summary>
            public static string AddGallery
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add gallery"); }
            }

            /// <summary>
            /// Gets a localized string similar to Add group.
            /// </summary>
            public static string AddGroup
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add group"); }
            }

            /// <summary>
            /// Gets a localized string similar to Add label.
            /// </summary>
            public static string AddLabel
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add label"); }
            }

            /// <summary>
            /// Gets a localized string similar to Add launcher button.
            /// </summary>
            public static string AddLauncherButton
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add launcher button"); }
            }

            /// <summary>
            /// Gets a localized string similar to Add menu.
            /// </summary>
            public static string AddMenu
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add menu"); }
            }

            /// <summary>
            /// Gets a localized string similar to Add numeric box.
            /// </summary>
            public static string AddNumericBox
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add numeric box"); }
            }

            /// <summary>
            /// Gets a localized string similar to Add progress bar.
            /// </summary>
            public static string AddProgressBar
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add progress bar"); }
            }

            /// <summary>
            /// Gets a localized string similar to Add radio button.
            /// </summary>
            public static string AddRadioButton
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add radio button"); }
            }

            /// <summary>
            /// Gets a localized string similar to Add separator.
            /// </summary>
            public static string AddSeparator
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add separator"); }
            }

            /// <summary>
            /// Gets a localized string similar to Add split button.
            /// </summary>
            public static string AddSplitButton
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add split button"); }
            }

            /// <summary>
            /// Gets a localized string similar to Add tab.
            /// </summary>
            public static string AddTab
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add tab"); }
            }

            /// <summary>
            /// Gets a localized string similar to Add text box.
            /// </summary>
            public static string AddTextBox
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add text box"); }
            }

            /// <summary>
            /// Gets a localized string similar to Add time picker.
            /// </summary>
            public static string AddTimePicker
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add time picker"); }
            }

            /// <summary>
            /// Gets a localized string similar to Add to hot item list.
            /// </summary>
            public static string AddToHotItemList
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add to hot item list"); }
            }

            /// <summary>
            /// Gets a localized string similar to Add to quick access toolbar.
            /// </summary>
            public static string AddToQuickAccessToolbar
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add to quick access toolbar"); }
            }

            /// <summary>
            /// Gets a localized string similar to Add toggle button.
            /// </summary>
            public static string AddToggleButton
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add toggle button"); }
            }

            /// <summary>
            /// Gets a localized string similar to Add tool bar.
            /// </summary>
            public static string AddToolBar
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add tool bar"); }
            }

            /// <summary>
            /// Gets a localized string similar to Add track bar.
            /// </summary>
            public static string AddTrackBar
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add track bar"); }
            }

            /// <summary>
            /// Gets a localized string similar to Adding a Control Host.
            /// </summary>
            public static string AddingControlHost
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Adding a Control Host"); }
            }

            /// <summary>
            /// Gets a localized string similar to &amp;Alphabetic.
            /// </summary>
            public static string AmpAlphabetic
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "&Alphabetic"); }
            }

            /// <summary>
            /// Gets a localized string similar to &amp;Categorized.
            /// </summary>
            public static string AmpCategorized
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "&Categorized"); }
            }

            /// <summary>
            /// Gets a localized string similar to &amp;Description.
            /// </summary>
            public static string AmpDescription
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "&Description"); }
            }

            /// <summary>
            /// Gets a localized string similar to &amp;Reset.
            /// </summary>
            public static string AmpReset
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "&Reset"); }
            }

            /// <summary>
            /// Gets a localized string similar to Backstage view attached.
            /// </summary>
            public static string BackstageViewAttached
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Backstage view attached"); }
            }

            /// <summary>
            /// Gets a localized string similar to Backstage view edit left bottom pane items.
            /// </summary>
            public static string BackstageViewEditLeftBottomPaneItems
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Backstage view edit left bottom pane items"); }
            }

            /// <summary>
            /// Gets a localized string similar to Backstage view edit left pane items.
            /// </summary>
            public static string BackstageViewEditLeftPaneItems
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Backstage view edit left pane items"); }
            }

            /// <summary>
            /// Gets a localized string similar to The file does not hold a valid ribbon template.
            /// </summary>
            public static string BadRibbonXml
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "The file does not hold a valid ribbon template."); }
            }

            /// <summary>
            /// Gets a localized string similar to The file does not hold a valid status bar template.
            /// </summary>
            public static string BadSbXml
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "The file does not hold a valid status bar template."); }
            }

            /// <summary>
            /// Gets a localized string similar to C1StatusBar Designer.
            /// </summary>
            public static string C1StatusBarDesigner
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "C1StatusBar Designer"); }
            }

            /// <summary>
            /// Gets a localized string similar to Cancel.
            /// </summary>
            public static string Cancel
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Cancel"); }
            }

            /// <summary>
            /// Gets a localized string similar to Change image.
            /// </summary>
            public static string ChangeImage
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Change image"); }
            }

            /// <summary>
            /// Gets a localized string similar to The class name cannot be empty.
            /// </summary>
            public static string ClassNameCantBeEmpty
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "The class name cannot be empty."); }
            }

            /// <summary>
            /// Gets a localized string similar to The class name must include its namespace.
            /// </summary>
            public static string ClassNameMustIncludeNamespace
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "The class name must include its namespace."); }
            }

            /// <summary>
            /// Gets a localized string similar to Class name of the control host:.
            /// </summary>
            public static string ClassNameOfControlHost
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Class name of the control host:"); }
            }

            /// <summary>
            /// Gets a localized string similar to Color scheme.
            /// </summary>
            public static string ColorScheme
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Color scheme"); }
            }

            /// <summary>
            /// Gets a localized string similar to Contextual color.
            /// </summary>
            public static string ContextualColor
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Contextual color"); }
            }

            /// <summary>
            /// Gets a localized string similar to Copy.
            /// </summary>
            public static string Copy
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Copy"); }
            }

            /// <summary>
            /// Gets a localized string similar to Copy failed: .
            /// </summary>
            public static string CopyFailed
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Copy failed: "); }
            }

            /// <summary>
            /// Gets a localized string similar to Cue banner:.
            /// </summary>
            public static string CueBannerColon
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Cue banner:"); }
            }

            /// <summary>
            /// Gets a localized string similar to Custom.
            /// </summary>
            public static string Custom
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Custom"); }
            }

            /// <summary>
            /// Gets a localized string similar to Cut.
            /// </summary>
            public static string Cut
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Cut"); }
            }

            /// <summary>
            /// Gets a localized string similar to Cut failed: .
            /// </summary>
            public static string CutFailed
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Cut failed: "); }
            }

            /// <summary>
            /// Gets a localized string similar to Delete.
            /// </summary>
            public static string Delete
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Delete"); }
            }

            /// <summary>
            /// Gets a localized string similar to Delete failed: .
            /// </summary>
            public static string DeleteFailed
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Delete failed: "); }
            }

            /// <summary>
            /// Gets a localized string similar to Description:.
            /// </summary>
            public static string DescriptionColon
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Description:"); }
            }

            /// <summary>
            /// Gets a localized string similar to Edit context tab caption.
            /// </summary>
            public static string EditContextTabCaption
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Edit context tab caption"); }
            }

            /// <summary>
            /// Gets a localized string similar to Edit group caption.
            /// </summary>
            public static string EditGroupCaption
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Edit group caption"); }
            }

            /// <summary>
            /// Gets a localized string similar to Edit item label.
            /// </summary>
            public static string EditItemLabel
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Edit item label"); }
            }

            /// <summary>
            /// Gets a localized string similar to Edit the item text.
            /// </summary>
            public static string EditItemText
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Edit the item text"); }
            }

            /// <summary>
            /// Gets a localized string similar to Edit tab caption.
            /// </summary>
            public static string EditTabCaption
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Edit tab caption"); }
            }

            /// <summary>
            /// Gets a localized string similar to Editable.
            /// </summary>
            public static string Editable
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Editable"); }
            }

            /// <summary>
            /// Gets a localized string similar to Enable smart designer.
            /// </summary>
            public static string EnableSmartDesigner
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Enable smart designer"); }
            }

            /// <summary>
            /// Gets a localized string similar to Existing items.
            /// </summary>
            public static string ExistingItems
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Existing items"); }
            }

            /// <summary>
            /// Gets a localized string similar to Hide show items.
            /// </summary>
            public static string HideShowItems
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Hide show items"); }
            }

            /// <summary>
            /// Gets a localized string similar to Hide tab header row.
            /// </summary>
            public static string HideTabHeaderRow
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Hide tab header row"); }
            }

            /// <summary>
            /// Gets a localized string similar to Horizontal alignment.
            /// </summary>
            public static string HorizontalAlignment
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Horizontal alignment"); }
            }

            /// <summary>
            /// Gets a localized string similar to Icons preset.
            /// </summary>
            public static string IconsPreset
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Icons preset"); }
            }

            /// <summary>
            /// Gets a localized string similar to Image files (*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.ico)|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.ico|All files (*.*)|*.*.
            /// </summary>
            public static string ImageFileMask
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Image files (*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.ico)|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.ico|All files (*.*)|*.*"); }
            }

            /// <summary>
            /// Gets a localized string similar to The file is not a valid image.
            /// </summary>
            public static string InvalidImageFile
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "The file is not a valid image."); }
            }

            /// <summary>
            /// Gets a localized string similar to Label:.
            /// </summary>
            public static string LabelColon
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Label:"); }
            }

            /// <summary>
            /// Gets a localized string similar to Load ribbon template.
            /// </summary>
            public static string LoadRibbonTemplate
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Load ribbon template"); }
            }

            /// <summary>
            /// Gets a localized string similar to Load Status Bar template.
            /// </summary>
            public static string LoadSbTemplate
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Load Status Bar template"); }
            }

            /// <summary>
            /// Gets a localized string similar to Max text length.
            /// </summary>
            public static string MaxTextLength
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Max text length"); }
            }

            /// <summary>
            /// Gets a localized string similar to MellaRa Designer.
            /// </summary>
            public static string MellaRaDesigner
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "MellaRa Designer"); }
            }

            /// <summary>
            /// Gets a localized string similar to Misc settings.
            /// </summary>
            public static string MiscSettings
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Misc settings"); }
            }

            /// <summary>
            /// Gets a localized string similar to Miscellaneous.
            /// </summary>
            public static string Miscellaneous
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Miscellaneous"); }
            }

            /// <summary>
            /// Gets a localized string similar to Change the state of the check box.
            /// </summary>
            public static string ModifyStateOfCheckBox
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Change the state of the check box"); }
            }

            /// <summary>
            /// Gets a localized string similar to Modify the ToolTip of {0}.
            /// </summary>
            public static string ModifyToolTip
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Modify the ToolTip of {0}"); }
            }

            /// <summary>
            /// Gets a localized string similar to Move down.
            /// </summary>
            public static string MoveDown
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Move down"); }
            }

            /// <summary>
            /// Gets a localized string similar to Move up.
            /// </summary>
            public static string MoveUp
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Move up"); }
            }

            /// <summary>
            /// Gets a localized string similar to New icon ({0}).
            /// </summary>
            public static string NewIcon
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "New icon ({0})"); }
            }

            /// <summary>
            /// Gets a localized string similar to The type has no constructor without parameters.
            /// </summary>
            public static string NoCtorWithoutParameters
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "The type has no constructor without parameters."); }
            }

            /// <summary>
            /// Gets a localized string similar to (none).
            /// </summary>
            public static string None
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "(none)"); }
            }

            /// <summary>
            /// Gets a localized string similar to OK.
            /// </summary>
            public static string Ok
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "OK"); }
            }

            /// <summary>
            /// Gets a localized string similar to Optional.
            /// </summary>
            public static string Optional
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Optional"); }
            }

            /// <summary>
            /// Gets a localized string similar to Paste.
            /// </summary>
            public static string Paste
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Paste"); }
            }

            /// <summary>
            /// Gets a localized string similar to Paste failed: .
            /// </summary>
            public static string PasteFailed
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Paste failed: "); }
            }

            /// <summary>
            /// Gets a localized string similar to Preset size.
            /// </summary>
            public static string PresetSize
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Preset size"); }
            }

            /// <summary>
            /// Gets a localized string similar to Properties.
            /// </summary>
            public static string Properties
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Properties"); }
            }

            /// <summary>
            /// Gets a localized string similar to QAT items.
            /// </summary>
            public static string QatItems
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "QAT items"); }
            }

            /// <summary>
            /// Gets a localized string similar to QAT Items Collection Editor.
            /// </summary>
            public static string QatItemsCE
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "QAT Items Collection Editor"); }
            }

            /// <summary>
            /// Gets a localized string similar to QAT location.
            /// </summary>
            public static string QatLocation
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "QAT location"); }
            }

            /// <summary>
            /// Gets a localized string similar to QAT Menu Collection Editor.
            /// </summary>
            public static string QatMenuCE
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "QAT Menu Collection Editor"); }
            }

            /// <summary>
            /// Gets a localized string similar to QAT Menu Custom Buttons Collection Editor.
            /// </summary>
            public static string QatMenuCustomButtonsCE
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "QAT Menu Custom Buttons Collection Editor"); }
            }

            /// <summary>
            /// Gets a localized string similar to QAT menu items.
            /// </summary>
            public static string QatMenuItems
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "QAT menu items"); }
            }

            /// <summary>
            /// Gets a localized string similar to Recommended.
            /// </summary>
            public static string Recommended
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Recommended"); }
            }

            /// <summary>
            /// Gets a localized string similar to Remove from hot.
            /// </summary>
            public static string RemoveFromHot
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Remove from hot"); }
            }

            /// <summary>
            /// Gets a localized string similar to Remove from QAT.
            /// </summary>
            public static string RemoveFromQat
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Remove from QAT"); }
            }

            /// <summary>
            /// Gets a localized string similar to Remove launcher button.
            /// </summary>
            public static string RemoveLauncherButton
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Remove launcher button"); }
            }

            /// <summary>
            /// Gets a localized string similar to Reset properties.
            /// </summary>
            public static string ResetProperties
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Reset properties"); }
            }

            /// <summary>
            /// Gets a localized string similar to Save ribbon template.
            /// </summary>
            public static string SaveRibbonTemplate
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Save ribbon template"); }
            }

            /// <summary>
            /// Gets a localized string similar to Save Status Bar template.
            /// </summary>
            public static string SaveSbTemplate
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Save Status Bar template"); }
            }

            /// <summary>
            /// Gets a localized string similar to Status Bar left pane items.
            /// </summary>
            public static string SbLeftPaneItems
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Status Bar left pane items"); }
            }

            /// <summary>
            /// Gets a localized string similar to Status Bar right pane items.
            /// </summary>
            public static string SbRightPaneItems
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Status Bar right pane items"); }
            }

            /// <summary>
            /// Gets a localized string similar to 16 x 16.
            /// </summary>
            public static string Size16
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "16 x 16"); }
            }

            /// <summary>
            /// Gets a localized string similar to 20 x 20.
            /// </summary>
            public static string Size20
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "20 x 20"); }
            }

            /// <summary>
            /// Gets a localized string similar to 32 x 32.
            /// </summary>
            public static string Size32
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "32 x 32"); }
            }

            /// <summary>
            /// Gets a localized string similar to Switch the tab page.
            /// </summary>
            public static string SwitchTabPage
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Switch the tab page"); }
            }

            /// <summary>
            /// Gets a localized string similar to Text area width.
            /// </summary>
            public static string TextAreaWidth
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Text area width"); }
            }

            /// <summary>
            /// Gets a localized string similar to Text:.
            /// </summary>
            public static string TextColon
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Text:"); }
            }

            /// <summary>
            /// Gets a localized string similar to Text settings.
            /// </summary>
            public static string TextSettings
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Text settings"); }
            }

            /// <summary>
            /// Gets a localized string similar to ToolTip:.
            /// </summary>
            public static string ToolTipColon
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "ToolTip:"); }
            }

            /// <summary>
            /// Gets a localized string similar to ToolTip Editor.
            /// </summary>
            public static string ToolTipEditor
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "ToolTip Editor"); }
            }

            /// <summary>
            /// Gets a localized string similar to The type does not derive from RibbonControlHost.
            /// </summary>
            public static string TypeDoesntDeriveFromControlHost
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "The type does not derive from RibbonControlHost."); }
            }

            /// <summary>
            /// Gets a localized string similar to Type '{0}' was not found.
            /// </summary>
            public static string TypeNotFound
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Type '{0}' was not found."); }
            }

            /// <summary>
            /// Gets a localized string similar to Type resolution is not available.
            /// </summary>
            public static string TypeResolutionNotAvailable
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Type resolution is not available."); }
            }

            /// <summary>
            /// Gets a localized string similar to Unable to make the change: .
            /// </summary>
            public static string UnableToChange
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Unable to make the change: "); }
            }

            /// <summary>
            /// Gets a localized string similar to Unable to modify the ToolTip.
            /// </summary>
            public static string UnableToModifyToolTip
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Unable to modify the ToolTip."); }
            }

            /// <summary>
            /// Gets a localized string similar to XML files (*.xml)|*.xml|All files (*.*)|*.*.
            /// </summary>
            public static string XmlFileMask
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "XML files (*.xml)|*.xml|All files (*.*)|*.*"); }
            }
        }
    }
}
