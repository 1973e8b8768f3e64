namespace C1.Win.FlexViewer
{
    /// <summary>
    /// The <see cref="ZoomDialogStrings"/> class holds all localizable UI strings in ZoomDialog.
    /// By default, ZoomDialog loads UI strings from <see cref="C1.Win.FlexViewer.Localization.Strings.ZoomDialog"/> class.
    /// If you need to customize some string, you can substitute the strings for this instance that 
    /// is used in ZoomDialog.
    /// </summary>
    public class ZoomDialogStrings
    {
        /// <summary>
        /// Creates a new instance of the <see cref="ZoomDialogStrings"/> class.
        /// </summary>
        internal ZoomDialogStrings()
        {
                // Every field starts null, so each Reset call is what gives its property the
                // localized default. A property left out here would read null until first set,
                // because only the setter turns null into empty. Each Reset touches only its own
                // field, so the order of these calls does not matter.
                ResetDialogCaption();
                ResetAutoZoomGroupBox();
                ResetActualSizeOption();
                ResetPageWidthOption();
                ResetWholePageOption();
                ResetCustomZoomOption();
                ResetZoomLabel();
                ResetWideLayoutCheck();
                ResetFacingPagesCheck();
                ResetContinuousCheck();
                ResetPageColumnsLabel();
                ResetPageRowsLabel();
                ResetNoRotationItem();
                ResetRotate90ClockwiseItem();
                ResetRotate90CounterClockwiseItem();
                ResetRotate180Item();
                ResetCloseButton();
        }

        /// <summary>
        /// Written only through the DialogCaption setter, so it is never null once the constructor
        /// has run.
        /// </summary>
        private string _dialogCaption;

        /// <summary>
        /// Gets or sets the text displayed in Zoom dialog caption.
        /// </summary>
        [C1.Win.FlexViewer.Localization.C1Description("ZoomDialogStrings.DialogCaption", "Gets or sets the text displayed in Zoom dialog caption.")]
        public string DialogCaption
        {
            get { return _dialogCaption; }
            // Null is stored as an empty string, so readers never get null. An empty caption then
            // differs from a non-empty default, so ShouldSerializeDialogCaption reports it as
            // changed and keeps it. Only ResetDialogCaption brings the default back.
            set { _dialogCaption = value ?? string.Empty; }
        }
        
        /// <summary>
        /// ShouldSerialize method, used by the PropertyGrid to determine whether the property's value is different from the default value.
        /// </summary>
        /// <returns>True if the property's value is different from the default value.</returns>
        protected internal bool ShouldSerializeDialogCaption()
        {
            // The Windows Forms designer finds ShouldSerializeDialogCaption and ResetDialogCaption
            // by name, so rename both together with the property. String != compares content
            // ordinally and case-sensitively, so "Zoom" and "zoom" count as different. The default
            // is read again on every call, not captured at construction.
            return this.DialogCaption != C1.Win.FlexViewer.Localization.Strings.ZoomDialog.DialogCaption;
        }

        /// <summary>
        /// Reset method, sets the property to the default value.
        /// </summary>
        protected internal void ResetDialogCaption()
        {
            // Goes through the setter, so a null default would be stored as empty and
            // ShouldSerializeDialogCaption would then report a difference.
            this.DialogCaption = C1.Win.FlexViewer.Localization.Strings.ZoomDialog.DialogCaption;
        }

        private string _autoZoomGroupBox;

        /// <summary>
        /// Gets or sets the caption text for the "Auto Zoom" group box.
        /// </summary>
        [C1.Win.FlexViewer.Localization.C1Description("ZoomDialogStrings.AutoZoomGroupBox", "Gets or sets the caption text for the \"Auto Zoom\" group box.")]
        public string AutoZoomGroupBox
        {
            get { return _autoZoomGroupBox; }
            // Same null rule as the caption: null becomes empty, and empty counts as a change from
            // a non-empty default.
            set { _autoZoomGroupBox = value ?? string.Empty; }
        }
        
        /// <summary>
        /// ShouldSerialize method, used by the PropertyGrid to determine whether the property's value is different from the default value.
        /// </summary>
        /// <returns>True if the property's value is different from the default value.</returns>
        protected internal bool ShouldSerializeAutoZoomGroupBox()
        {
            // If the default text changes after construction, an untouched value is reported as
            // changed here.
            return this.AutoZoomGroupBox != C1.Win.FlexViewer.Localization.Strings.ZoomDialog.AutoZoomGroupBox;
        }

        /// <summary>
        /// Reset method, sets the property to the default value.
        /// </summary>
        protected internal void ResetAutoZoomGroupBox()
        {
            // Without this call in the constructor, the group box text would start out null.
            this.AutoZoomGroupBox = C1.Win.FlexViewer.Localization.Strings.ZoomDialog.AutoZoomGroupBox;
        }

        private string _actualSizeOption;

        /// <summary>
        /// Gets or sets the text displayed for the "100%" option.
        /// </summary>
        [C1.Win.FlexViewer.Localization.C1Description("ZoomDialogStrings.ActualSizeOption", "Gets or sets the text displayed for the \"100%\" option.")]
        public string ActualSizeOption
        {
            get { return _actualSizeOption; }
            // Null becomes empty. The stored value is never null after construction.
            set { _actualSizeOption = value ?? string.Empty; }
        }
        
        /// <summary>
        /// ShouldSerialize method, used by the PropertyGrid to determine whether the property's value is different from the default value.
        /// </summary>
        /// <returns>True if the property's value is different from the default value.</returns>
        protected internal bool ShouldSerializeActualSizeOption()
        {
            // Ordinal, case-sensitive comparison with the default read at call time.
            return this.ActualSizeOption != C1.Win.FlexViewer.Localization.Strings.ZoomDialog.ActualSizeOption;
        }

        /// <summary>
        /// Reset method, sets the property to the default value.
        /// </summary>
        protected internal void ResetActualSizeOption()
        {
            this.ActualSizeOption = C1.Win.FlexViewer.Localization.Strings.ZoomDialog.ActualSizeOption;
        }

        private string _pageWidthOption;

        /// <summary>
        /// Gets or sets the text displayed for the "Page Width" option.
        /// </summary>
        [C1.Win.FlexViewer.Localization.C1Description("ZoomDialogStrings.PageWidthOption", "Gets or sets the text displayed for the \"Page Width\" option.")]
        public string PageWidthOption
        {
            get { return _pageWidthOption; }
            // Null becomes empty. Clearing the text is kept as a change, not treated as a reset.
            set { _pageWidthOption = value ?? string.Empty; }
        }
        
        /// <summary>
        /// ShouldSerialize method, used by the PropertyGrid to determine whether the property's value is different from the default value.
        /// </summary>
        /// <returns>True if the property's value is different from the default value.</returns>
        protected internal bool ShouldSerializePageWidthOption()
        {
            // Found by the designer by name. It must match the PageWidthOption property name
            // exactly.
            return this.PageWidthOption != C1.Win.FlexViewer.Localization.Strings.ZoomDialog.PageWidthOption;
        }

        /// <summary>
        /// Reset method, sets the property to the default value.
        /// </summary>
        protected internal void ResetPageWidthOption()
        {
            this.PageWidthOption = C1.Win.FlexViewer.Localization.Strings.ZoomDialog.PageWidthOption;
        }

        private string _wholePageOption;

        /// <summary>
        /// Gets or sets the text displayed for the "Whole Page" option.
        /// </summary>
        [C1.Win.FlexViewer.Localization.C1Description("ZoomDialogStrings.WholePageOption", "Gets or sets the text displayed for the \"Whole Page\" option.")]
        public string WholePageOption
        {
            get { return _wholePageOption; }
            // Null becomes empty, so the getter never returns null after construction.
            set { _wholePageOption = value ?? string.Empty; }
        }
        
        /// <summary>
        /// ShouldSerialize method, used by the PropertyGrid to determine whether the property's value is different from the default value.
        /// </summary>
        /// <returns>True if the property's value is different from the default value.</returns>
        protected internal bool ShouldSerializeWholePageOption()
        {
            // True for any text that differs from the current default, including the empty string.
            return this.WholePageOption != C1.Win.FlexViewer.Localization.Strings.ZoomDialog.WholePageOption;
        }

        /// <summary>
        /// Reset method, sets the property to the default value.
        /// </summary>
        protected internal void ResetWholePageOption()
        {
            this.WholePageOption = C1.Win.FlexViewer.Localization.Strings.ZoomDialog.WholePageOption;
        }

        private string _customZoomOption;

        /// <summary>
        /// Gets or sets the text displayed for the "Custom" option.
        /// </summary>
        [C1.Win.FlexViewer.Localization.C1Description("ZoomDialogStrings.CustomZoomOption", "Gets or sets the text displayed for the \"Custom\" option.")]
        public string CustomZoomOption
        {
            get { return _customZoomOption; }
            // Null becomes empty. Only ResetCustomZoomOption restores the localized text.
            set { _customZoomOption = value ?? string.Empty; }
        }
        
        /// <summary>
        /// ShouldSerialize method, used by the PropertyGrid to determine whether the property's value is different from the default value.
        /// </summary>
        /// <returns>True if the property's value is different from the default value.</returns>
        protected internal bool ShouldSerializeCustomZoomOption()
        {
            // Ordinal comparison: a difference only in letter case still counts as a change.
            return this.CustomZoomOption != C1.Win.FlexViewer.Localization.Strings.ZoomDialog.CustomZoomOption;
        }

        /// <summary>
        /// Reset method, sets the property to the default value.
        /// </summary>
        protected internal void ResetCustomZoomOption()
        {
            this.CustomZoomOption = C1.Win.FlexViewer.Localization.Strings.ZoomDialog.CustomZoomOption;
        }

        private string _zoomLabel;

        /// <summary>
        /// Gets or sets the text displayed for the "Zoom %" label.
        /// </summary>
        [C1.Win.FlexViewer.Localization.C1Description("ZoomDialogStrings.ZoomLabel", "Gets or sets the text displayed for the \"Zoom %\" label.")]
        public string ZoomLabel
        {
            get { return _zoomLabel; }
            // Null becomes empty. An empty label is a legal value and is kept as a change.
            set { _zoomLabel = value ?? string.Empty; }
        }
        
        /// <summary>
        /// ShouldSerialize method, used by the PropertyGrid to determine whether the property's value is different from the default value.
        /// </summary>
        /// <returns>True if the property's value is different from the default value.</returns>
        protected internal bool ShouldSerializeZoomLabel()
        {
            return this.ZoomLabel != C1.Win.FlexViewer.Localization.Strings.ZoomDialog.ZoomLabel;
        }

        /// <summary>
        /// Reset method, sets the property to the default value.
        /// </summary>
        protected internal void ResetZoomLabel()
        {
            // Shares its default with the designer reset. Uses the setter, so the null rule
            // applies here too.
            this.ZoomLabel = C1.Win.FlexViewer.Localization.Strings.ZoomDialog.ZoomLabel;
        }

        private string _wideLayoutCheck;

        /// <summary>
        /// Gets or sets the text displayed on the "Wide Layout" check box.
        /// </summary>
        [C1.Win.FlexViewer.Localization.C1Description("ZoomDialogStrings.WideLayoutCheck", "Gets or sets the text displayed on the \"Wide Layout\" check box.")]
        public string WideLayoutCheck
        {
            get { return _wideLayoutCheck; }
            // Null becomes empty, so the stored text is never null once constructed.
            set { _wideLayoutCheck = value ?? string.Empty; }
        }
        
        /// <summary>
        /// ShouldSerialize method, used by the PropertyGrid to determine whether the property's value is different from the default value.
        /// </summary>
        /// <returns>True if the property's value is different from the default value.</returns>
        protected internal bool ShouldSerializeWideLayoutCheck()
        {
            // Compares against the default read now, so this follows the default as it is at call
            // time.
            return this.WideLayoutCheck != C1.Win.FlexViewer.Localization.Strings.ZoomDialog.WideLayoutCheck;
        }

        /// <summary>
        /// Reset method, sets the property to the default value.
        /// </summary>
        protected internal void ResetWideLayoutCheck()
        {
            this.WideLayoutCheck = C1.Win.FlexViewer.Localization.Strings.ZoomDialog.WideLayoutCheck;
        }

        private string _facingPagesCheck;

        /// <summary>
        /// Gets or sets the text displayed on the "Facing Pages" check box.
        /// </summary>
        [C1.Win.FlexViewer.Localization.C1Description("ZoomDialogStrings.FacingPagesCheck", "Gets or sets the text displayed on the \"Facing Pages\" check box.")]
        public string FacingPagesCheck
        {
            get { return _facingPagesCheck; }
            // Null becomes empty. Clearing the check box text is reported as a difference from the
            // default.
            set { _facingPagesCheck = value ?? string.Empty; }
        }
        
        /// <summary>
        /// ShouldSerialize method, used by the PropertyGrid to determine whether the property's value is different from the default value.
        /// </summary>
        /// <returns>True if the property's value is different from the default value.</returns>
        protected internal bool ShouldSerializeFacingPagesCheck()
        {
            return this.FacingPagesCheck != C1.Win.FlexViewer.Localization.Strings.ZoomDialog.FacingPagesCheck;
        }

        /// <summary>
        /// Reset method, sets the property to the default value.
        /// </summary>
        protected internal void ResetFacingPagesCheck()
        {
            // Restores the localized default through the setter, not by writing the field
            // directly.
            this.FacingPagesCheck = C1.Win.FlexViewer.Localization.Strings.ZoomDialog.FacingPagesCheck;
        }

        private string _continuousCheck;

        /// <summary>
        /// Gets or sets the text displayed on the "Continuous" check box.
        /// </summary>
        [C1.Win.FlexViewer.Localization.C1Description("ZoomDialogStrings.ContinuousCheck", "Gets or sets the text displayed on the \"Continuous\" check box.")]
        public string ContinuousCheck
        {
            get { return _continuousCheck; }
            // Null becomes empty, which keeps the getter from ever returning null after
            // construction.
            set { _continuousCheck = value ?? string.Empty; }
        }
        
        /// <summary>
        /// ShouldSerialize method, used by the PropertyGrid to determine whether the property's value is different from the default value.
        /// </summary>
        /// <returns>True if the property's value is different from the default value.</returns>
        protected internal bool ShouldSerializeContinuousCheck()
        {
            // Paired by name with ResetContinuousCheck and the ContinuousCheck property.
            return this.ContinuousCheck != C1.Win.FlexViewer.Localization.Strings.ZoomDialog.ContinuousCheck;
        }

        /// <summary>
        /// Reset method, sets the property to the default value.
        /// </summary>
        protected internal void ResetContinuousCheck()
        {
            this.ContinuousCheck = C1.Win.FlexViewer.Localization.Strings.ZoomDialog.ContinuousCheck;
        }

        private string _pageColumnsLabel;

        /// <summary>
        /// Gets or sets the "Page Columns" label text.
        /// </summary>
        [C1.Win.FlexViewer.Localization.C1Description("ZoomDialogStrings.PageColumnsLabel", "Gets or sets the \"Page Columns\" label text.")]
        public string PageColumnsLabel
        {
            get { return _pageColumnsLabel; }
            // Null becomes empty. Empty is kept as a change when the default is non-empty.
            set { _pageColumnsLabel = value ?? string.Empty; }
        }
        
        /// <summary>
        /// ShouldSerialize method, used by the PropertyGrid to determine whether the property's value is different from the default value.
        /// </summary>
        /// <returns>True if the property's value is different from the default value.</returns>
        protected internal bool ShouldSerializePageColumnsLabel()
        {
            return this.PageColumnsLabel != C1.Win.FlexViewer.Localization.Strings.ZoomDialog.PageColumnsLabel;
        }

        /// <summary>
        /// Reset method, sets the property to the default value.
        /// </summary>
        protected internal void ResetPageColumnsLabel()
        {
            // Called by the constructor, which is what keeps the initial value equal to the
            // default.
            this.PageColumnsLabel = C1.Win.FlexViewer.Localization.Strings.ZoomDialog.PageColumnsLabel;
        }

        private string _pageRowsLabel;

        /// <summary>
        /// Gets or sets the "Page Rows" label text.
        /// </summary>
        [C1.Win.FlexViewer.Localization.C1Description("ZoomDialogStrings.PageRowsLabel", "Gets or sets the \"Page Rows\" label text.")]
        public string PageRowsLabel
        {
            get { return _pageRowsLabel; }
            // Null becomes empty. The stored text is never null after construction.
            set { _pageRowsLabel = value ?? string.Empty; }
        }
        
        /// <summary>
        /// ShouldSerialize method, used by the PropertyGrid to determine whether the property's value is different from the default value.
        /// </summary>
        /// <returns>True if the property's value is different from the default value.</returns>
        protected internal bool ShouldSerializePageRowsLabel()
        {
            // Ordinal, case-sensitive comparison with the default as read at call time.
            return this.PageRowsLabel != C1.Win.FlexViewer.Localization.Strings.ZoomDialog.PageRowsLabel;
        }

        /// <summary>
        /// Reset method, sets the property to the default value.
        /// </summary>
        protected internal void ResetPageRowsLabel()
        {
            this.PageRowsLabel = C1.Win.FlexViewer.Localization.Strings.ZoomDialog.PageRowsLabel;
        }

        private string _noRotationItem;

        /// <summary>
        /// Gets or sets the text of 'No Rotation' combobox item.
        /// </summary>
        [C1.Win.FlexViewer.Localization.C1Description("ZoomDialogStrings.NoRotationItem", "Gets or sets the text of 'No Rotation' combobox item.")]
        public string NoRotationItem
        {
            get { return _noRotationItem; }
            // Null becomes empty, so the combo box item text is never null once constructed.
            set { _noRotationItem = value ?? string.Empty; }
        }
        
        /// <summary>
        /// ShouldSerialize method, used by the PropertyGrid to determine whether the property's value is different from the default value.
        /// </summary>
        /// <returns>True if the property's value is different from the default value.</returns>
        protected internal bool ShouldSerializeNoRotationItem()
        {
            // A value equal to the current default is not kept, so it follows later default
            // changes.
            return this.NoRotationItem != C1.Win.FlexViewer.Localization.Strings.ZoomDialog.NoRotationItem;
        }

        /// <summary>
        /// Reset method, sets the property to the default value.
        /// </summary>
        protected internal void ResetNoRotationItem()
        {
            this.NoRotationItem = C1.Win.FlexViewer.Localization.Strings.ZoomDialog.NoRotationItem;
        }

        private string _rotate90ClockwiseItem;

        /// <summary>
        /// Gets or sets the text of 'Rotate 90° Clockwise' combobox item.
        /// </summary>
        [C1.Win.FlexViewer.Localization.C1Description("ZoomDialogStrings.Rotate90ClockwiseItem", "Gets or sets the text of 'Rotate 90° Clockwise' combobox item.")]
        public string Rotate90ClockwiseItem
        {
            get { return _rotate90ClockwiseItem; }
            // Null becomes empty. An empty item text differs from a non-empty default and is kept.
            set { _rotate90ClockwiseItem = value ?? string.Empty; }
        }
        
        /// <summary>
        /// ShouldSerialize method, used by the PropertyGrid to determine whether the property's value is different from the default value.
        /// </summary>
        /// <returns>True if the property's value is different from the default value.</returns>
        protected internal bool ShouldSerializeRotate90ClockwiseItem()
        {
            return this.Rotate90ClockwiseItem != C1.Win.FlexViewer.Localization.Strings.ZoomDialog.Rotate90ClockwiseItem;
        }

        /// <summary>
        /// Reset method, sets the property to the default value.
        /// </summary>
        protected internal void ResetRotate90ClockwiseItem()
        {
            // Restores the default through the setter, so the null rule applies here too.
            this.Rotate90ClockwiseItem = C1.Win.FlexViewer.Localization.Strings.ZoomDialog.Rotate90ClockwiseItem;
        }

        private string _rotate90CounterClockwiseItem;

        /// <summary>
        /// Gets or sets the text of 'Rotate 90° Counter-Clockwise' combobox item.
        /// </summary>
        [C1.Win.FlexViewer.Localization.C1Description("ZoomDialogStrings.Rotate90CounterClockwiseItem", "Gets or sets the text of 'Rotate 90° Counter-Clockwise' combobox item.")]
        public string Rotate90CounterClockwiseItem
        {
            get { return _rotate90CounterClockwiseItem; }
            // Null becomes empty. Only ResetRotate90CounterClockwiseItem restores the localized
            // text.
            set { _rotate90CounterClockwiseItem = value ?? string.Empty; }
        }
        
        /// <summary>
        /// ShouldSerialize method, used by the PropertyGrid to determine whether the property's value is different from the default value.
        /// </summary>
        /// <returns>True if the property's value is different from the default value.</returns>
        protected internal bool ShouldSerializeRotate90CounterClockwiseItem()
        {
            // Renaming the property requires renaming this method and its Reset method to match.
            return this.Rotate90CounterClockwiseItem != C1.Win.FlexViewer.Localization.Strings.ZoomDialog.Rotate90CounterClockwiseItem;
        }

        /// <summary>
        /// Reset method, sets the property to the default value.
        /// </summary>
        protected internal void ResetRotate90CounterClockwiseItem()
        {
            this.Rotate90CounterClockwiseItem = C1.Win.FlexViewer.Localization.Strings.ZoomDialog.Rotate90CounterClockwiseItem;
        }

        private string _rotate180Item;

        /// <summary>
        /// Gets or sets the text of 'Rotate 180°' combobox item.
        /// </summary>
        [C1.Win.FlexViewer.Localization.C1Description("ZoomDialogStrings.Rotate180Item", "Gets or sets the text of 'Rotate 180°' combobox item.")]
        public string Rotate180Item
        {
            get { return _rotate180Item; }
            // Null becomes empty, keeping the getter non-null once the constructor has run.
            set { _rotate180Item = value ?? string.Empty; }
        }
        
        /// <summary>
        /// ShouldSerialize method, used by the PropertyGrid to determine whether the property's value is different from the default value.
        /// </summary>
        /// <returns>True if the property's value is different from the default value.</returns>
        protected internal bool ShouldSerializeRotate180Item()
        {
            // True whenever the text differs from the current default, including an empty string.
            return this.Rotate180Item != C1.Win.FlexViewer.Localization.Strings.ZoomDialog.Rotate180Item;
        }

        /// <summary>
        /// Reset method, sets the property to the default value.
        /// </summary>
        protected internal void ResetRotate180Item()
        {
            this.Rotate180Item = C1.Win.FlexViewer.Localization.Strings.ZoomDialog.Rotate180Item;
        }

        private string _closeButton;

        /// <summary>
        /// Gets or sets the text displayed on the Close button.
        /// </summary>
        [C1.Win.FlexViewer.Localization.C1Description("ZoomDialogStrings.CloseButton", "Gets or sets the text displayed on the Close button.")]
        public string CloseButton
        {
            get { return _closeButton; }
            // Null becomes empty. Clearing the button text is kept as a change.
            set { _closeButton = value ?? string.Empty; }
        }
        
        /// <summary>
        /// ShouldSerialize method, used by the PropertyGrid to determine whether the property's value is different from the default value.
        /// </summary>
        /// <returns>True if the property's value is different from the default value.</returns>
        protected internal bool ShouldSerializeCloseButton()
        {
            return this.CloseButton != C1.Win.FlexViewer.Localization.Strings.ZoomDialog.CloseButton;
        }

        /// <summary>
        /// Reset method, sets the property to the default value.
        /// </summary>
        protected internal void ResetCloseButton()
        {
            // Last Reset called by the constructor. Like the others, it is independent of the
            // calls before it.
            this.CloseButton = C1.Win.FlexViewer.Localization.Strings.ZoomDialog.CloseButton;
        }
    }
}
