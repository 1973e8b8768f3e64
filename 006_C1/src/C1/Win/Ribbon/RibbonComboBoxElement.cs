/*
 * Runs a ribbon combo box: a label, an image and a combo panel that holds an editable TextBox, a
 * read-only text label and a drop-down button, plus the list of items in the drop-down pane. Item
 * data is cached: RebuildItems walks DropDownPane.Items to collect visible, enabled buttons and
 * the autocomplete list, guarded by ItemsValid, and most accessors call RefreshItems before they
 * read selectedButton or droppedButton. Keys, clicks and text edits all end in SelectButton or
 * SyncSelection, which update the text through ApplySelectedText and raise notifications on the
 * RibbonComboBox item. Pending edits are tracked with IsFlowBreak and textAtFocus, so CommitText
 * raises the apply notification and CancelEdit restores the text captured on focus. ApplyStyle2
 * picks styles, heights and child layout from where the element is hosted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// Drop-down element that also acts as a focusable ribbon item; its pane is the DropDownLayout
    /// made in CreateDropDownPane and its host is the DropDownPanel made in CreateDropDownHost.
    /// </summary>
    internal class RibbonComboBoxElement : XRibbonDropDownBase, IFocusableRibbonItem
    {
        /// <summary>
        /// Row panel that wraps ImageElement only while the gallery layout is attached;
        /// AttachImageCell creates it and DetachImageCell sets it back to null, so ImageRow can
        /// return null.
        /// </summary>
        private RowPanel imageCell;
        private ComboPanelElement comboPanel;
        /// <summary>
        /// Holds textBox, which is shown when editable, and textLabel, which is shown in list mode;
        /// SetEditable swaps which one is visible.
        /// </summary>
        private ComboTextPanel2 textPanel;
        private LabelElement label;
        private TextBoxElement2 textBox;
        private LabelElement textLabel;
        private Element dropDownArrow;
        /// <summary>
        /// View on which the edit box tooltip was last registered, kept so the tooltip can be
        /// removed from it when the host view changes.
        /// </summary>
        private XView tooltipView;
        private HorizontalAlignment textAlignment;
        private int indentWidth;
        /// <summary>
        /// Text as it was when the edit box gained focus or when an edit was last committed;
        /// CancelEdit restores it.
        /// </summary>
        private string textAtFocus;
        /// <summary>
        /// Committed selection; droppedButton below is the item highlighted in the open list, and
        /// the two can differ while the list is open.
        /// </summary>
        private XRibbonButton selectedButton;
        private XRibbonButton droppedButton;
        /// <summary>
        /// First and last visible elements of any kind in the pane, recorded by RebuildItems and
        /// used to measure drop-down heights.
        /// </summary>
        private Element firstVisible;
        private Element lastVisible;
        /// <summary>
        /// Set by a printable keypress in Append mode so the next TextChanged tries TryAutoAppend;
        /// SelectByTypedText also sets it around SelectButton so the typed prefix is not reset.
        /// </summary>
        private bool autoAppendPending;
        /// <summary>
        /// True only while ToggleDropDown opens the list, so OnDeactivate does not select all text
        /// during that step.
        /// </summary>
        private bool droppingDown;
        /// <summary>
        /// Reentrancy guard: RefreshItems does nothing while a rebuild it started is still running.
        /// </summary>
        private bool refreshingItems;
        /// <summary>
        /// Makes ApplySelectedText write the selected text at most once per selection change;
        /// SelectButton and OnEditTextChanged clear it.
        /// </summary>
        private bool textApplied;
        /// <summary>
        /// Whether the TextBox currently has the custom autocomplete source set; UpdateAutoComplete
        /// keeps it in step with the enabled and suspended flags below.
        /// </summary>
        private bool autoCompleteAttached;
        private bool autoCompleteEnabled;
        private bool autoCompleteSuspended;
        /// <summary>
        /// False forces the next RefreshItems to rebuild the cached button list.
        /// </summary>
        private bool itemsValid;
        private bool hasSelectableItem;
        private bool isEditable;
        private DropDownLayout dropDownPane;
        /// <summary>
        /// Logical (unscaled) width; the label gets the DPI-scaled value.
        /// </summary>
        private int fixedLabelWidth = -1;
        /// <summary>
        /// Prefix typed in list mode, built up by HandleKeyPress and cleared by ResetTypedText.
        /// </summary>
        private string typedText = string.Empty;
        /// <summary>
        /// Items per page for PageUp/PageDown, for the drop-down height and for Ctrl+wheel
        /// scrolling.
        /// </summary>
        private int pageStep = 8;
        private ComboBoxAutoCompleteMode autoCompleteMode = ComboBoxAutoCompleteMode.Append;
        /// <summary>
        /// Texts of the visible, enabled buttons, refilled on each RebuildItems and used as the
        /// TextBox custom autocomplete source.
        /// </summary>
        private readonly AutoCompleteStringCollection autoCompleteItems = new AutoCompleteStringCollection();
        /// <summary>
        /// Visible, enabled buttons in pane order; keyboard navigation indexes into this list,
        /// while the public indexes refer to DropDownPane.Items.
        /// </summary>
        private readonly List<XRibbonButton> visibleButtons = new List<XRibbonButton>();

        internal RibbonComboBoxElement( IRibbonItem a ) : base( a )
        {
        }

        public override bool CanBeAddedToQat => true;

        /// <summary>
        /// Reports pane hosting exactly when the gallery layout with its image cell is attached.
        /// </summary>
        internal override bool IsPaneHosted
        {
            get { return this.IsInGalleryLayout; }
        }

        bool IFocusableRibbonItem.Focused => Focused;

        RibbonItem IFocusableRibbonItem.RibbonItem => ( RibbonItem )this.RibbonItem;

        /// <summary>
        /// Builds the element tree: this holds image, label and comboPanel; comboPanel holds
        /// textPanel and DropDownButton; textPanel holds textBox and textLabel; DropDownButton
        /// holds the arrow.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            // Set through the property rather than SetEditable, so no visibility swap happens
            // here; textLabel is hidden below to match editable mode.
            IsEditable = true;
            this.label = new LabelElement( null );
            this.textBox = new TextBoxElement2( this );
            this.textLabel = new LabelElement( this );
            this.dropDownArrow = new Element();
            this.comboPanel = new ComboPanelElement( this );
            this.textPanel = new ComboTextPanel2( this );

            this.Children.Add(this.ImageElement);
            this.Children.Add(this.label);
            this.Children.Add(this.comboPanel);
            this.comboPanel.Children.Add(this.textPanel);
            this.comboPanel.Children.Add(this.DropDownButton);
            this.textPanel.Children.Add(this.textBox);
            this.textPanel.Children.Add(this.textLabel);
            this.DropDownButton.Children.Add(dropDownArrow);

            // The label stays hidden until the Label setter assigns non-empty text.
            this.label.Visible = false;

            this.textLabel.Text = string.Empty;
            // Default width for the read-only label; the EditWidth setter replaces it with a
            // DPI-scaled value.
            this.textLabel.Width = 80;
            this.textLabel.Visible = false;

            // Leave and LostFocus both go to OnEditLostFocus; on the second call IsFlowBreak is
            // already cleared and IsSizeRefreshing is false, so the apply and lost-focus
            // notifications are not raised twice.
            TextBox tb = this.textBox.TextBox;
            tb.KeyDown += new KeyEventHandler( this.OnEditKeyDown );
            tb.KeyPress += new KeyPressEventHandler( this.OnEditKeyPress );
            tb.KeyUp += new KeyEventHandler( this.OnEditKeyUp );
            tb.GotFocus += new EventHandler( this.OnEditGotFocus );
            tb.LostFocus += new EventHandler( this.OnEditLostFocus );
            tb.Leave += new EventHandler( this.OnEditLostFocus );
            tb.TextChanged += new EventHandler( this.OnEditTextChanged );
            tb.MouseWheel += new MouseEventHandler( this.OnEditMouseWheel );
            tb.MouseDown += new MouseEventHandler( this.OnEditMouseDown );
            tb.MouseUp += new MouseEventHandler( this.OnEditMouseUp );
            tb.ParentChanged += new EventHandler( this.OnEditParentChanged );
        }

        /// <summary>
        /// Adds the visible buttons of the pane's extra-items list to the key tip collection.
        /// </summary>
        internal override void CollectExtraItems(List<IKeyTipItem> a)
        {
            RibbonUtil.CollectVisibleButtons(a, this.DropDownPane.GetItemList(ItemListType.ExtraItems));
        }

        /// <summary>
        /// Set to false by OnStateChanged; RebuildItems sets it to true only when a ribbon control
        /// owner exists.
        /// </summary>
        internal bool ItemsValid
        {
            get { return this.itemsValid; }
            set { this.itemsValid = value; }
        }

        internal bool HasSelectableItem
        {
            get { return this.hasSelectableItem; }
            set { this.hasSelectableItem = value; }
        }

        internal bool IsEditable
        {
            get { return this.isEditable; }
            set { this.isEditable = value; }
        }

        /// <summary>
        /// Assigned only by CreateDropDownPane; Items, FooterItems and all index lookups depend on
        /// it.
        /// </summary>
        internal DropDownLayout DropDownPane
        {
            get { return this.dropDownPane; }
            private set { this.dropDownPane = value; }
        }

        /// <summary>
        /// Every element in the pane, including non-button elements; SelectedIndex and DroppedIndex
        /// are positions in this list.
        /// </summary>
        internal ElementList Items
        {
            get
            {
                return this.DropDownPane.Items;
            }
        }

        internal ElementList FooterItems
        {
            get
            {
                return this.DropDownPane.FooterItems;
            }
        }

        internal List<XRibbonButton> VisibleButtons
        {
            get { return this.visibleButtons; }
        }

        /// <summary>
        /// Any value other than DropDownList makes the element editable.
        /// </summary>
        internal RibbonComboBoxStyle ComboBoxStyle
        {
            get
            {
                if (this.IsEditable) return RibbonComboBoxStyle.DropDown;
                else return RibbonComboBoxStyle.DropDownList;
            }
            set
            {
                this.SetEditable( value != RibbonComboBoxStyle.DropDownList );
            }
        }

        /// <summary>
        /// Turning autocomplete off and on again reattaches it under the new mode;
        /// EnableAutoComplete only turns it on for Suggest, while Append works through
        /// TryAutoAppend.
        /// </summary>
        internal ComboBoxAutoCompleteMode AutoCompleteMode
        {
            get
            {
                return this.autoCompleteMode;
            }
            set
            {
                if( this.autoCompleteMode != value )
                {
                    this.DisableAutoComplete();
                    this.autoCompleteMode = value;
                    this.EnableAutoComplete();
                }
            }
        }

        /// <summary>
        /// Refreshes and resyncs the selection from the current text first, then returns its
        /// position in Items, or -1 when nothing is selected.
        /// </summary>
        internal int SelectedIndex
        {
            get
            {
                this.RefreshItems(true);
                if( this.selectedButton == null ) return -1;
                return this.DropDownPane.Items.IndexOf( this.selectedButton );
            }
        }

        /// <summary>
        /// Sets the field only: no text change, notification or hover update. The refresh does not
        /// resync, so the stored value is not replaced straight away; an element at that index that
        /// is not an XRibbonButton leaves the selection null.
        /// </summary>
        internal void SetSelectedIndex(int a)
        {
            this.RefreshItems(false);

            if (a < 0)
            {
                this.selectedButton = null;
                return;
            }
            this.selectedButton = this.DropDownPane.Items[a] as XRibbonButton;
        }

        internal XRibbonButton SelectedButton
        {
            get
            {
                this.RefreshItems( true );
                return this.selectedButton;
            }
        }

        /// <summary>
        /// Same as SelectedIndex, but for the highlighted item in the open list.
        /// </summary>
        internal int DroppedIndex
        {
            get
            {
                this.RefreshItems(true);
                if (this.droppedButton == null)return -1;
                return this.DropDownPane.Items.IndexOf(this.droppedButton);
            }
        }

        /// <summary>
        /// Stores the highlight without hover painting, scrolling or notifications.
        /// </summary>
        internal void SetDroppedIndex(int a)
        {
            this.RefreshItems(false);

            if (a < 0)
            {
                this.droppedButton = null;
                return;
            }
            this.droppedButton = this.DropDownPane.Items[a] as XRibbonButton;
        }

        internal XRibbonButton DroppedButton
        {
            get
            {
                this.RefreshItems( true );
                return this.droppedButton;
            }
            // Clears the old item's hover, highlights the new one without pulling a preceding text
            // element into view, and raises the dropped-item notification only on a real change.
            set
            {
                if( this.droppedButton != value )
                {
                    if( this.droppedButton != null )
                    {
                        this.droppedButton.SetListHover( false );
                    }
                    this.SetDroppedButton( value, false );
                    this.RibbonComboBox.NotifyDroppedItemChanged();
                }
            }
        }

        internal TextBox EditTextBox
        {
            get { return this.textBox.TextBox; }
        }

        /// <summary>
        /// Read-only edit box; navigation methods and printable keypresses do nothing while it is
        /// set.
        /// </summary>
        internal bool IsTextLocked
        {
            get
            {
                return this.textBox.ReadOnly;
            }
            set
            {
                this.textBox.ReadOnly = value;
            }
        }

        internal override string ToolTip
        {
            get
            {
                return base.ToolTip;
            }
            // Registers the tooltip on the edit box through the current host view. If the host
            // view changed, the tooltip is first removed from the previously remembered view. The
            // view is remembered only for non-empty text, so an empty value stops later cleanup of
            // that view.
            set
            {
                if( ( base.ToolTip ) != value )
                {
                    base.ToolTip = value;
                    XView xView = this.HostControl as XView;
                    if( xView != this.tooltipView && this.tooltipView != null )
                    {
                        if( this.tooltipView.ShowToolTips ) {
                            this.tooltipView.EffectiveTooltip.SetToolTip( this.EditTextBox, null );
                        }
                        this.tooltipView = null;
                    }
                    if( xView != null && xView.ShowToolTips )
                    {
                        xView.EffectiveTooltip.SetToolTip( this.EditTextBox, value );

                        if( !string.IsNullOrEmpty( value ) ) this.tooltipView = xView;
                        else this.tooltipView = null;
                    }
                }
            }
        }

        /// <summary>
        /// Null unless the gallery layout is attached.
        /// </summary>
        internal RowPanel ImageRow
        {
            get { return this.imageCell; }
        }

        internal string Label
        {
            get
            {
                return this.label.Text;
            }
            // Label visibility follows whether the text is non-empty; styles are refreshed only
            // outside the gallery layout.
            set
            {
                if( ( this.label.Text ) != value )
                {
                    this.label.Text = value;
                    this.label.Visible = value.Length > 0;
                    if( !this.IsInGalleryLayout )
                    {
                        this.RefreshStyles();
                    }
                }
            }
        }

        internal RowPanel GetComboPanel()
        {
            return this.comboPanel;
        }

        /// <summary>
        /// Reads the edit box even in list mode; SetDisplayText keeps textBox and textLabel holding
        /// the same text.
        /// </summary>
        internal string Text
        {
            get { return this.EditTextBox.Text; }
        }

        /// <summary>
        /// A change triggers RefreshStyles, and ApplyStyle2 then clones the box text style for
        /// Center or Right alignment.
        /// </summary>
        internal HorizontalAlignment TextAlignment
        {
            get { return this.textAlignment; }
            set
            {
                if( this.textAlignment != value )
                {
                    this.textAlignment = value;
                    this.RefreshStyles();
                }
            }
        }

        /// <summary>
        /// Gets/sets the width of the label.
        /// An integer specifying width in pixels. 
        /// Value -1 means to auto size the label.
        /// </summary>
        internal int FixedLabelWidth
        {
            // Returns -1 whenever the label auto-sizes, whatever value is stored.
            get
            {
                return this.label.AutoWidth ? -1 : this.fixedLabelWidth;
            }
            set
            {
                // The stored value is logical; the label gets it scaled to device units, and
                // RescaleConstantsForDpi applies it again after a DPI change.
                if( this.FixedLabelWidth != value )
                {
                    this.fixedLabelWidth = value;
                    this.label.Width = ( ( ISupportDpi )this.RibbonItem ).LogicalToDeviceUnits( value );
                    this.RefreshIfVisible();
                }
            }
        }

        /// <summary>
        /// Logical left margin of the combo panel, applied only when the caption shows
        /// (CanFitInSize) and in the application-panel and menu layouts.
        /// </summary>
        internal int IndentWidth
        {
            get
            {
                return this.indentWidth;
            }
            set
            {
                if( this.indentWidth != value )
                {
                    this.indentWidth = value;
                    this.RefreshIfVisible();
                }
            }
        }

        /// <summary>
        /// The text box keeps the logical width, while textLabel receives the same width scaled to
        /// device units, so list mode takes the same space.
        /// </summary>
        internal int EditWidth
        {
            get { return this.textBox.EditWidth; }
            set
            {
                if( this.textBox.EditWidth != value )
                {
                    this.textBox.EditWidth = value;
                    this.textLabel.Width = ( ( ISupportDpi )this.RibbonItem ).LogicalToDeviceUnits( value );
                    this.RefreshIfVisible();
                }
            }
        }

        internal string CueText
        {
            get
            {
                return this.textBox.CueText;
            }
            set
            {
                this.textBox.CueText = value;
            }
        }

        /// <summary>
        /// Not validated. With 0 or less, GetDropDownHeight measures the whole list, and page moves
        /// jump by that amount.
        /// </summary>
        internal int PageStep
        {
            get
            {
                return this.pageStep;
            }
            set
            {
                this.pageStep = value;
            }
        }

        /// <summary>
        /// IsStyleRefreshing is raised around both writes so OnEditTextChanged ignores this
        /// programmatic change, with no preview, resync or flow break.
        /// </summary>
        internal void SetDisplayText( string a )
        {
            this.IsStyleRefreshing = true;
            this.EditTextBox.Text = a;
            this.textLabel.Text = a;
            this.IsStyleRefreshing = false;
        }

        /// <summary>
        /// Makes a the selection; b commits the text and moves focus out of the edit box
        /// afterwards. When a is already selected, only the text is corrected or a pending edit
        /// committed.
        /// </summary>
        internal void SelectButton( XRibbonButton a, bool b )
        {
            this.RefreshItems( false );
            // The typed prefix survives only while autoAppendPending is set, which happens in the
            // SelectByTypedText and TryAutoAppend paths.
            if( !this.autoAppendPending )
            {
                this.ResetTypedText();
            }

            if( this.selectedButton != a )
            {
                // While the list is open, the highlight follows the new selection; passing true
                // also scrolls a visible text element just above it into view.
                if( this.droppedButton != a && this.IsDroppedDown )
                {
                    if( this.droppedButton != null )
                    {
                        this.droppedButton.SetListHover( false );
                    }
                    this.SetDroppedButton( a, true );
                    this.RibbonComboBox.NotifyDroppedItemChanged();
                }

                this.selectedButton = a;
                int newIndex = -1;
                if( a != null )
                {
                    newIndex = this.DropDownPane.Items.IndexOf( a );
                }
                // Reports the new value index in Items, or -1 for null.
                this.RibbonComboBox.IndexNotifier.NotifyValueIndex( newIndex, this );

                this.textApplied = false;
                // With a valid item cache, the text is written first without committing, so
                // handlers of the selection notification see the new text; the second call then
                // only commits or selects all, because textApplied is already set.
                if( this.ItemsValid )
                {
                    this.ApplySelectedText( false, false );
                    this.RibbonComboBox.NotifySelectedItemChanged();
                    this.ApplySelectedText( b, true );
                }
                else
                {
                    this.ApplySelectedText( b, true );
                    this.RibbonComboBox.NotifySelectedItemChanged();
                }
            }
            else
            {
                // Same selection: if the box text differs, for example after free typing, it is
                // rewritten from the button (or cleared when a is null) and the method returns.
                string xNewText = a != null ? a.Text : string.Empty;
                if( this.EditTextBox.Text != xNewText )
                {
                    this.textApplied = false;
                    this.ApplySelectedText( b, true );
                    return;
                }
                // Text already matches, so only a pending edit is committed, and only when
                // committing was requested.
                if( b && this.IsFlowBreak )
                {
                    this.CommitText( false );
                    this.MoveFocusFromTextBox( this.EditTextBox );
                }
            }

        }

        /// <summary>
        /// Rebuilds only when the cache is invalid; a says whether the selection is then resynced
        /// from the current text. The typed prefix is cleared after each rebuild.
        /// </summary>
        internal void RefreshItems( bool a )
        {
            if( !this.ItemsValid && !this.refreshingItems )
            {
                this.refreshingItems = true;
                this.RebuildItems();
                if( a ) this.SyncSelection( false );
                this.refreshingItems = false;
                this.ResetTypedText();
            }
        }

        /// <summary>
        /// Example: Items [text T, button A, disabled button B, hidden button C] gives firstVisible
        /// T, lastVisible B, VisibleButtons [A] and autocomplete ["A"]. Autocomplete is detached
        /// while its source is refilled.
        /// </summary>
        internal void RebuildItems()
        {
            this.firstVisible = null;
            this.lastVisible = null;
            this.HasSelectableItem = false;
            this.VisibleButtons.Clear();
            this.DisableAutoComplete();
            this.autoCompleteItems.Clear();
            RibbonStyle styles = null;
            IRibbonControl owner = this.RibbonItem.RibbonControl;
            if (owner != null) styles = owner.XStyleSet.RibbonStyle;

            foreach (Element child in this.DropDownPane.Items)
            {
                if (child.Visible)
                {
                    if (this.firstVisible == null) this.firstVisible = child;
                    this.lastVisible = child;

                    XRibbonButton b = child as XRibbonButton;
                    if (b != null)
                    {
                        // Button images are switched to the drop-down palette only when a ribbon
                        // control, and so a style set, exists.
                        if (owner != null) 
                            b.UpdateImages(styles, StyleImagePalette.DropDown);

                        b.OnLayoutInvalidated();
                        // A disabled button can still make HasSelectableItem true, but it never
                        // enters VisibleButtons or the autocomplete list.
                        if (b.IsSelectable)
                            this.HasSelectableItem = true;
                        if (b.Enabled)
                        {
                            this.VisibleButtons.Add(b);
                            this.autoCompleteItems.Add(b.Text);                            
                        }
                    }
                }
            }

            this.EnableAutoComplete();

            // Without an owner the cache stays invalid, so every RefreshItems rebuilds again.
            this.ItemsValid = owner != null;
        }

        /// <summary>
        /// Measures in the host view from the top of the first visible element to the bottom of the
        /// pageStep-th visible button, or of the last visible element when pageStep does not cut
        /// the list. Example: pageStep 8 with 20 buttons stops at VisibleButtons[7]; with 5 buttons
        /// it stops at lastVisible. Returns 0 before any rebuild found a visible element.
        /// </summary>
        internal int GetDropDownHeight()
        {
            int n = -1;
            int x = -1;
            XView fm = this.DropDownHost.HostControl;
            if(this.firstVisible != null && this.lastVisible != null)
            {
                n = fm.GetBounds( this.firstVisible ).Top;            

                if (this.pageStep > 0 && this.pageStep < this.VisibleButtons.Count)
                    x = fm.GetBounds(this.VisibleButtons[this.pageStep - 1]).Bottom;
                else
                    x = fm.GetBounds(this.lastVisible).Bottom ;
                return x - n;
            }                        
            return 0;
        }

        /// <summary>
        /// Full span from the first to the last visible element, ignoring pageStep; 0 when nothing
        /// is visible.
        /// </summary>
        internal int GetItemsHeight()
        {
            int n = -1;
            int x = -1;
            XView fm = this.DropDownHost.HostControl;
            if(this.firstVisible != null && this.lastVisible != null)
            {
                n = fm.GetBounds( this.firstVisible ).Top;
                x = fm.GetBounds(this.lastVisible).Bottom;
                return x - n;
            }                        
            return 0;
        }

        /// <summary>
        /// Clears the highlight (hover index -1), then selects and highlights the first visible,
        /// enabled button whose text equals the box text, ignoring case, so "arial" matches
        /// "Arial". The value index is always reported; the dropped-item notification is raised
        /// only if the highlight changed, and the selected-item notification only when a is true
        /// and the selection changed.
        /// </summary>
        internal void SyncSelection( bool a )
        {
            XRibbonButton xOldSelectedItem = this.selectedButton;
            XRibbonButton xOldHover = this.droppedButton;

            if( this.droppedButton != null )
            {
                this.droppedButton.SetListHover( false );
                this.RibbonComboBox.IndexNotifier.NotifyHoverIndex( -1, this );
                this.droppedButton = null;
            }
            string t = this.Text;
            this.selectedButton = null;

            if( !string.IsNullOrEmpty( t ) )
            {
                foreach( XRibbonButton i in this.VisibleButtons )
                {
                    if( string.Compare( i.Text, t, true ) == 0 )
                    {
                        this.SetDroppedButton( i, true );
                        this.selectedButton = i;
                        break;
                    }
                }
            }
            int newIndex = -1;
            if (this.selectedButton != null)
            {
                newIndex = this.DropDownPane.Items.IndexOf(this.selectedButton);
            }

            this.RibbonComboBox.IndexNotifier.NotifyValueIndex( newIndex, this );
            
            if( xOldHover != this.droppedButton )
            {
                this.RibbonComboBox.NotifyDroppedItemChanged();
            }

            if( a && xOldSelectedItem != this.selectedButton )
            {
                this.RibbonComboBox.NotifySelectedItemChanged();
            }
        }

        /// <summary>
        /// Starts from the highlighted item when the list is open, otherwise from the selection.
        /// Example with 3 buttons: index 2 stays at 2; no current item, or one not in
        /// VisibleButtons (IndexOf -1), gives index 0.
        /// </summary>
        internal void SelectNext()
        {
            this.RefreshItems( true );
            if( !this.IsTextLocked && this.VisibleButtons.Count > 0 )
            {
                int newIndex = 0;
                XRibbonButton xItem = this.IsDroppedDown ? this.droppedButton : this.selectedButton;
                if( xItem != null )
                {
                    int next = this.VisibleButtons.IndexOf( xItem ) + 1;
                    if( next < this.VisibleButtons.Count ) newIndex = next;
                    else if( next == this.VisibleButtons.Count ) newIndex = this.VisibleButtons.Count - 1;
                }
                this.SelectButton( this.VisibleButtons[newIndex], false );
                // Stamps the time of this keyboard navigation on the pane.
                this.DropDownPane.LastNavigationTicks = DateTime.UtcNow.Ticks;
            }
        }

        /// <summary>
        /// Example: index 0 gives -1, so the default 0 is kept; a missing item gives -2 and also
        /// lands on 0.
        /// </summary>
        internal void SelectPrevious()
        {
            this.RefreshItems( true );
            if( !this.IsTextLocked && this.VisibleButtons.Count > 0 )
            {
                int newIndex = 0;
                XRibbonButton xItem = this.IsDroppedDown ? this.droppedButton : this.selectedButton;
                if( xItem != null )
                {
                    int prev = this.VisibleButtons.IndexOf( xItem ) - 1;
                    if( prev >= 0 ) newIndex = prev;
                }
                this.SelectButton( this.VisibleButtons[newIndex], false );
                this.DropDownPane.LastNavigationTicks = DateTime.UtcNow.Ticks;
            }
        }

        internal void SelectFirst()
        {
            this.RefreshItems( true );
            if( !this.IsTextLocked && this.VisibleButtons.Count > 0 )
            {
                this.SelectButton( this.VisibleButtons[0], false );
                this.DropDownPane.LastNavigationTicks = DateTime.UtcNow.Ticks;
            }
        }

        internal void SelectLast()
        {
            this.RefreshItems( true );
            if( !this.IsTextLocked && this.VisibleButtons.Count > 0 )
            {
                this.SelectButton( this.VisibleButtons[this.VisibleButtons.Count - 1], false );
                this.DropDownPane.LastNavigationTicks = DateTime.UtcNow.Ticks;
            }
        }

        /// <summary>
        /// Example: 20 buttons, current index 15, pageStep 8 gives 23, clamped to 19; with no
        /// current item it lands on index 0.
        /// </summary>
        internal void SelectPageDown()
        {
            this.RefreshItems( true );
            if( !this.IsTextLocked && this.VisibleButtons.Count > 0 )
            {
                int np = 0;
                XRibbonButton xItem = this.IsDroppedDown ? this.droppedButton : this.selectedButton;
                if( xItem != null )
                {
                    int next = this.VisibleButtons.IndexOf( xItem ) + this.pageStep;
                    if( next < this.VisibleButtons.Count ) np = next;
                    else if( next >= this.VisibleButtons.Count ) np = this.VisibleButtons.Count - 1;
                }
                this.SelectButton( this.VisibleButtons[np], false );
                this.DropDownPane.LastNavigationTicks = DateTime.UtcNow.Ticks;
            }
        }

        /// <summary>
        /// Example: current index 5, pageStep 8 gives -3, so index 0 is kept.
        /// </summary>
        internal void SelectPageUp()
        {
            this.RefreshItems( true );
            if( !this.IsTextLocked && this.VisibleButtons.Count > 0 )
            {
                int newIndex = 0;
                XRibbonButton xItem = this.IsDroppedDown ? this.droppedButton : this.selectedButton;
                if( xItem != null )
                {
                    int prev = this.VisibleButtons.IndexOf( xItem ) - this.pageStep;
                    if( prev >= 0 ) newIndex = prev;
                }
                this.SelectButton( this.VisibleButtons[newIndex], false );
                this.DropDownPane.LastNavigationTicks = DateTime.UtcNow.Ticks;
            }
        }

        internal void ResetTypedText()
        {
            this.typedText = string.Empty;
        }

        /// <summary>
        /// Returns the first visible button whose text starts with a, ignoring case ("ar" matches
        /// "Arial"). With b, the search begins at the selected button, inclusive, and does not
        /// wrap; empty input returns null without refreshing.
        /// </summary>
        protected XRibbonButton FindButtonByText( string a, bool b )
        {
            if( !string.IsNullOrEmpty( a ) )
            {
                this.RefreshItems( true );
                int start = 0;
                if( b && this.selectedButton != null )
                {
                    start = Math.Max( 0, this.VisibleButtons.IndexOf( this.selectedButton ) );
                }

                for( int i = start; i < this.VisibleButtons.Count; i++ )
                {
                    XRibbonButton xItem = this.VisibleButtons[i];
                    if( string.Compare( xItem.Text, 0, a, 0, a.Length, true ) == 0 )
                    {
                        return xItem;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Cases that break mark the key handled at the end; cases that return leave it to the
        /// TextBox. Home and End are taken only in list mode, so an editable box keeps its caret
        /// movement, and they set Handled themselves.
        /// </summary>
        internal void HandleKeyDown( KeyEventArgs a )
        {
            switch( a.KeyCode )
            {
                // Enter without modifiers applies the selected text, commits it, moves focus out
                // and raises the click.
                case Keys.Return:
                    if( a.Modifiers != 0 ) return;
                    this.ApplySelectedText( true, false );
                    this.RaiseClicked();
                    break;
                // Escape restores the text captured on focus and closes the list; in the gallery
                // layout focus goes back to the hosting popup, otherwise the click is raised.
                case Keys.Escape:
                    if( a.Modifiers != 0 ) return;
                    this.CancelEdit();
                    this.IsDroppedDown = false;
                    if( this.IsInGalleryLayout ) this.ReturnFocusToPopup();
                    else this.RaiseClicked();
                    break;
                case Keys.F4:
                    if( a.Modifiers != 0 ) return;
                    this.ToggleDropDown();
                    break;
                // Left is taken only for a non-editable element in the gallery layout with the
                // list open, where it closes the list and returns focus to the popup.
                case Keys.Left:
                    if( !this.IsEditable && this.IsInGalleryLayout && this.IsDroppedDown )
                    {
                        this.IsDroppedDown = false;
                        this.ReturnFocusToPopup();
                        break;
                    }
                    return;
                case Keys.Up:
                case Keys.Down:
                    // Alt+Up or Alt+Down toggles the list; without Alt the keys move the selection
                    // by one.
                    if( ( a.Modifiers & Keys.Alt ) == Keys.Alt )
                    {
                        this.ToggleDropDown();
                    }
                    else if( a.KeyCode == Keys.Up )
                    {
                        this.SelectPrevious();
                    }
                    else
                    {
                        this.SelectNext();
                    }
                    break;
                case Keys.Prior:
                    this.SelectPageUp();
                    break;
                case Keys.Next:
                    this.SelectPageDown();
                    break;
                case Keys.Home:
                    if( !this.IsEditable )
                    {
                        this.SelectFirst();
                        a.Handled = true;
                    }
                    return;
                case Keys.End:
                    if( !this.IsEditable )
                    {
                        this.SelectLast();
                        a.Handled = true;
                    }
                    return;
                case Keys.IMEConvert:
                case Keys.IMENonconvert:
                case Keys.IMEAccept:
                case Keys.IMEModeChange:
                case Keys.Space:
                case Keys.Right:
                    return;
                default:
                    return;
            }

            a.Handled = true;
        }

        /// <summary>
        /// Works on characters after key-down handling. Backspace trims the list-mode prefix;
        /// printable characters either prepare auto-append in an editable box or extend the prefix
        /// in list mode.
        /// </summary>
        internal void HandleKeyPress( KeyPressEventArgs a )
        {
            // That character is marked handled, but it still passes through the
            // printable-character branch below.
            if( a.KeyChar == '\u263B' )
            {
                a.Handled = true;
            }

            // Example in list mode: prefix "Ar" becomes "A" and is searched again; an empty prefix
            // selects the first item. In editable mode Backspace is left to the TextBox.
            if( a.KeyChar == 8 )
            {
                if( !this.IsTextLocked && !this.IsEditable && this.typedText.Length > 0 )
                {
                    this.typedText = this.typedText.Substring( 0, this.typedText.Length - 1 );
                    if( this.typedText.Length == 0 ) this.SelectFirst();
                    else this.SelectByTypedText( this.typedText );
                    a.Handled = true;
                }
            }
            else if( !this.IsTextLocked && a.KeyChar >= 32 )
            {
                // The selected text, such as an auto-appended tail, is removed without triggering
                // OnEditTextChanged; the TextBox then inserts the typed character, and that change
                // runs TryAutoAppend when Append mode armed it.
                if( this.IsEditable )
                {
                    this.IsStyleRefreshing = true;
                    this.EditTextBox.SelectedText = string.Empty;
                    this.IsStyleRefreshing = false;
                    this.autoAppendPending = this.autoCompleteMode == ComboBoxAutoCompleteMode.Append;
                }
                else
                {
                    // Example: prefix "A" plus 'r' searches "Ar"; SelectByTypedText stores the
                    // longer prefix only on a match. The key is marked handled, so the read-only
                    // text never changes directly.
                    this.SelectByTypedText( this.typedText + a.KeyChar );
                    a.Handled = true;
                }
            }
        }

        /// <summary>
        /// Only a fixed label width is scaled again; an auto-sized label reports -1 and is skipped.
        /// </summary>
        protected override void RescaleConstantsForDpi( int xOldDpi, int xNewDpi )
        {
            base.RescaleConstantsForDpi( xOldDpi, xNewDpi );

            // update definition-provided dimensions
            if( this.FixedLabelWidth > -1 )
            {
                this.label.Width = ( ( ISupportDpi )this.RibbonItem ).LogicalToDeviceUnits( this.FixedLabelWidth );
            }
        }

        internal override string GetFallbackText()
        {
            return this.Label;
        }

        internal override Element SelfElement
        {
            get { return this.comboPanel; }
        }

        /// <summary>
        /// Also stores the pane, which DropDownPane and Items read.
        /// </summary>
        internal override XRibbonDropDownPane CreateDropDownPane()
        {
            return this.DropDownPane = new DropDownLayout( this );
        }

        internal override ContainerStateData CreateDropDownHost()
        {
            return new DropDownPanel( this );
        }

        /// <summary>
        /// Repaints only when called with true; textBox is null until Initialize creates it. Focus
        /// and enter/leave handlers call this as a repaint trigger.
        /// </summary>
        internal override void OnEnabledChanged( bool a )
        {
            if( this.textBox != null )
            {
                if( a ) this.Invalidate();
            }
        }

        /// <summary>
        /// Always fits. The caption is hidden only in SmallToCG sizing with no SupportedSizing.
        /// Then the label text, without accelerators, becomes the tooltip, and IsVerticalOverflow
        /// marks it as derived so showing the caption again clears it. A tooltip set elsewhere is
        /// kept.
        /// </summary>
        internal override bool CanFitInSize( GroupSizing a, XStyleSet b )
        {
            bool showCaption = ( a & GroupSizing.SmallToCG ) == 0 || this.SupportedSizing != 0;
            this.label.Visible = showCaption && this.Label.Length > 0;

            if( showCaption )
            {
                if( this.IsVerticalOverflow )
                {
                    this.ToolTip = string.Empty;
                    this.IsVerticalOverflow = false;
                }
            }
            else if( this.IsVerticalOverflow || this.ToolTip.Length == 0 )
            {
                this.ToolTip = UiHelpers.RemoveAccelerators( this.Label );
                this.IsVerticalOverflow = true;
            }

            Style xStyle = this.comboPanel.Style;
            // The indent applies only with the caption shown; the panel is marked dirty only when
            // the left margin really changes.
            Thickness xMargins = showCaption ? new Thickness( ( ( ISupportDpi )this.RibbonItem ).LogicalToDeviceUnits( this.indentWidth ), 0, 0, 0 ) : Thickness.Empty;
            if( xStyle != null )
            {
                if( xStyle.Margins.Left != xMargins.Left )
                {
                    xStyle.Margins = xMargins;
                    this.comboPanel.SetDirty();
                }
            }

            return true;
        }

        /// <summary>
        /// Fills a dynamic style by name and returns false for names it does not handle. Text
        /// colors pass through RaiseUpdatingItemStyle, so handlers can replace the chosen ForeColor
        /// before it is copied back.
        /// </summary>
        protected override bool UpdateStyle( DynamicStyle a, Element b )
        {
            UpdatingItemStyleEventArgs e = new UpdatingItemStyleEventArgs( this.RibbonItem as RibbonItem );
            e.IsEnabled = this.IsEnabled;
            RibbonStyle xStyle = ( ( XStyleSet )a.Owner ).RibbonStyle;
            StyleColorSet xColorSet = xStyle.ColorSet;
            switch( a.Name )
            {
                case ( "ButtonImage" ):
                case ( "ButtonImageFlip" ):
                case ( "InnerButtonImage" ):
                case ( "InnerButtonImageFlip" ):
                    a.ForeColor = xColorSet[StyleColor.Text];
                    return true;
                case ( "QatButtonImage" ):
                case ( "QatButtonImageFlip" ):
                    if( this.IsInTopOrBelowQat ) a.ForeColor = xColorSet[StyleColor.FormActiveTitleText];
                    else if( this.IsInQatPopup ) a.ForeColor = xColorSet[StyleColor.PopupFormItemText];
                    else a.ForeColor = xColorSet[StyleColor.FormItemGlyph];
                    return true;
                case ( "OuterButtonImage" ):
                case ( "OuterButtonImageFlip" ):
                    a.ForeColor = xColorSet[StyleColor.StatusBarText];
                    return true;
                case ( "OuterText" ):
                case ( "OuterTextWithHotKey" ):
                    if( !this.IsEnabled ) e.ForeColor = xColorSet[StyleColor.StatusBarDisabledText];
                    else e.ForeColor = xColorSet[StyleColor.StatusBarText];
                    this.RibbonItem.RibbonControl.RaiseUpdatingItemStyle( e ); //notification
                    a.ForeColor = e.ForeColor;
                    return true;
                case ( "NormalText" ):
                    if( !this.IsEnabled ) e.ForeColor = xColorSet[StyleColor.DisabledText];
                    else e.ForeColor = xColorSet[StyleColor.Text];
                    this.RibbonItem.RibbonControl.RaiseUpdatingItemStyle( e ); //notification
                    a.ForeColor = e.ForeColor;
                    return true;
                case ( "ConfigText" ):
                    if( !this.IsEnabled ) e.ForeColor = xColorSet[StyleColor.ToolBarDisabledText];
                    else e.ForeColor = xColorSet[StyleColor.ToolBarText];
                    this.RibbonItem.RibbonControl.RaiseUpdatingItemStyle( e ); //notification
                    a.ForeColor = e.ForeColor;
                    return true;
                case ( "QatText" ):
                    if( this.IsInTopOrBelowQat )
                    {
                        e.ForeColor = xColorSet[this.IsEnabled ? StyleColor.FormTitleItemText : StyleColor.FormTitleItemDisabledText];
                    }
                    else
                    {
                        if( !this.IsEnabled ) e.ForeColor = xColorSet[StyleColor.FormItemDisabledText];
                        else e.ForeColor = xColorSet[StyleColor.FormItemText];
                    }
                    this.RibbonItem.RibbonControl.RaiseUpdatingItemStyle( e ); //notification
                    a.ForeColor = e.ForeColor;
                    return true;
                case ( "ComboPanel" ):
                    // Border is 1 logical pixel by default. IsSizeRefreshing is set while the edit
                    // box has focus, so an editable, focused box counts as focused outside the
                    // gallery layout, or inside it while hot; the bold-border flag then widens it
                    // to 2.
                    a.Border = ( Thickness )( ( ISupportDpi )this.RibbonItem ).LogicalToDeviceUnits( 1 );
                    if( !this.IsEnabled ) //disabled
                    {
                        a.BorderBrush = xColorSet.GetBrush( StyleColor.BoxDisabledBorder );
                        a.BackBrushProvider = xColorSet.CreateProvider( StyleColor.BoxDisabledBackground );
                    }
                    else if( this.IsDroppedDown || ( this.IsEditable && this.IsSizeRefreshing && ( !this.IsInGalleryLayout || this.IsHot ) ) ) //dropped down OR focused
                    {
                        a.Border = ( Thickness )( ( ISupportDpi )this.RibbonItem ).LogicalToDeviceUnits( xStyle.FlagSet[StyleFlag.BoxBoldBorder] ? 2 : 1 );
                        a.BorderBrush = xColorSet.GetBrush( StyleColor.BoxFocusedBorder );
                        a.BackBrushProvider = xColorSet.CreateProvider( StyleColor.BoxBackground );
                    }
                    else if( this.comboPanel.IsHot && !this.IsSizeRefreshing ) //hot
                    {
                        a.BorderBrush = xColorSet.GetBrush( StyleColor.BoxHotBorder );
                        a.BackBrushProvider = xColorSet.CreateProvider( StyleColor.BoxBackground );
                    }
                    else
                    {
                        a.BorderBrush = xColorSet.GetBrush( StyleColor.BoxBorder );
                        a.BackBrushProvider = xColorSet.CreateProvider( StyleColor.BoxBackground );
                    }
                    return true;
                case ( "BoxText" ):
                    if( !this.IsEnabled ) //disabled
                    {
                        // The edit box color travels in ForeColorEditor and is copied to ForeColor
                        // after the handlers run.
                        e.ForeColorEditor = xColorSet[StyleColor.BoxDisabledText];
                        a.BackBrushProvider = xColorSet.CreateProvider( StyleColor.BoxDisabledBackground );
                    }
                    else
                    {
                        e.ForeColorEditor = xColorSet[StyleColor.BoxText];
                        a.BackBrushProvider = xColorSet.CreateProvider( StyleColor.BoxBackground );
                    }
                    this.RibbonItem.RibbonControl.RaiseUpdatingItemStyle( e ); //notification
                    a.ForeColor = e.ForeColorEditor;
                    return true;
                case ( "ComboDropDown" ):
                    if( this.IsEnabled )
                    {
                        // A pressed list, or a hot button while the box is focused, gets edge
                        // borders: with bold borders the left edge uses the hot color and the
                        // other three the focused color, otherwise only a 1-pixel left edge is
                        // drawn.
                        if( this.IsDroppedDown || ( this.DropDownButton.IsHot && this.IsSizeRefreshing ) )
                        {
                            if( xStyle.FlagSet[StyleFlag.BoxBoldBorder] )
                            {
                                a.Border = ( ( ISupportDpi )this.RibbonItem ).LogicalToDeviceUnits( 0, 1, 1, 1 );
                                a.BorderLeft = xColorSet.GetBrush( StyleColor.BoxHotBorder );
                                a.BorderTop = xColorSet.GetBrush( StyleColor.BoxFocusedBorder );
                                a.BorderRight = xColorSet.GetBrush( StyleColor.BoxFocusedBorder );
                                a.BorderBottom = xColorSet.GetBrush( StyleColor.BoxFocusedBorder );
                            }
                            else
                            {
                                a.Border = ( ( ISupportDpi )this.RibbonItem ).LogicalToDeviceUnits( 1, 0, 0, 0 );
                                a.BorderBrush = xColorSet.GetBrush( StyleColor.BoxHotBorder );
                            }
                        }
                        if( this.IsDroppedDown ) //dropped down
                        {
                            a.BackBrushProvider = xStyle.BrushSet.CreateProvider( StyleBrush.Pressed );
                        }
                        else if( this.DropDownButton.IsHot && this.IsSizeRefreshing ) //hot
                        {
                            a.BackBrushProvider = xStyle.BrushSet.CreateProvider( StyleBrush.Hot );
                        }
                        else if( this.DropDownButton.IsHot ) //hot in QAT
                        {
                            a.Border = ( ( ISupportDpi )this.RibbonItem ).LogicalToDeviceUnits( 1, 0, 0, 0 );
                            a.BorderBrush = xColorSet.GetBrush( StyleColor.BoxHotBorder );
                            a.BackBrushProvider = xStyle.BrushSet.CreateProvider( StyleBrush.Hot );
                        }
                    }
                    return true;
                case ( "DropDownArrow" ):
                    // Arrow color: pressed when the list is open, disabled when disabled, hot when
                    // the button is hot or an editable box has focus, otherwise normal.
                    a.BackImage = xStyle.GlyphSet.GetColored( StyleGlyph.ComboArrowDown, xColorSet[( !this.IsDroppedDown ? ( this.IsEnabled ? ( !this.DropDownButton.IsHot && ( !this.IsEditable || !this.IsSizeRefreshing ) ? StyleColor.Arrow : StyleColor.ArrowHot ) : StyleColor.ArrowDisabled ) : StyleColor.ArrowPressed )], false );
                    return true;
                case ( "MenuComboBox" ):
                    if( this.IsDroppedDown ) //dropped down
                    {
                        a.BackBrushProvider = xStyle.BrushSet.CreateProvider( StyleBrush.DropDownPressedItem );
                    }
                    else if( this.IsHot ) //hot
                    {
                        a.BackBrushProvider = xStyle.BrushSet.CreateProvider( StyleBrush.DropDownHotItem );
                    }
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Applies shared child styles, then picks one layout in order: collapsed to popup, top or
        /// bottom toolbar, application panel, group or toolbar or config, status bar, QAT, menu.
        /// Only the application-panel and menu branches attach the gallery image cell; the others
        /// detach it.
        /// </summary>
        internal override void ApplyStyle2( XStyleSet a )
        {
            RibbonStyle xRibbonStyle = a.RibbonStyle;
            Style xStyle;

            // Update AspectStyles:
            Style xTextboxStyle = a[XComboEditStyles.BoxText];
            // Styles are cloned before their alignment changes so the shared style in the set
            // stays as it is; Left uses the set's style unchanged.
            if( this.textAlignment == HorizontalAlignment.Center )
            {
                xTextboxStyle = xTextboxStyle.Clone();
                xTextboxStyle.HorizontalAlignment = ( Alignment )3;
            }
            else if( this.textAlignment == HorizontalAlignment.Right )
            {
                xTextboxStyle = xTextboxStyle.Clone();
                xTextboxStyle.HorizontalAlignment = ( Alignment )2;
            }
            this.textBox.Style = xTextboxStyle;
            this.textLabel.Style = xTextboxStyle;
            // Height of the read-only label is the style set's text height inflated by its style.
            this.textLabel.Height = this.textLabel.Style.InflateHeight( a.TextHeight );

            this.dropDownArrow.Style = a[XCommonStyles.DropDownArrow];
            this.dropDownArrow.Size = this.dropDownArrow.Style.Inflate( xRibbonStyle.GlyphSet.GetSize( StyleGlyph.SmallArrowDown ) );

            // Update LayoutStyle:
            this.textPanel.Style = a[XComboEditStyles.ComboTextPanel];

            // These are resize Layout specific
            this.DropDownButton.Width = -1;
            this.DropDownButton.Style = a[XComboEditStyles.ComboDropDown];

            // IsInGroup is read before AutoWidth is set; that value chooses the group branch and
            // decides whether the panel style is cloned.
            bool bOldState = this.IsInGroup;
            base.AutoWidth = true;

            // Update Layout and Style by size mode:
            if (this.IsCollapsedToPopup && !this.IsRefreshSuppressed)
            {
                if( this.IsInGalleryLayout )
                {
                    this.DetachImageCell();
                }
                this.Width = 0;
            }
            else if( this.IsInTopOrBottomToolBar )
            {
                if( this.IsInGalleryLayout )
                {
                    this.DetachImageCell();
                }
                this.UpdateImages( xRibbonStyle, StyleImagePalette.FormItem );
                this.Height = ( ( ISupportDpi )this.RibbonItem ).LogicalToDeviceUnits( xRibbonStyle.ConstSet[StyleConst.QatItemHeight] );
                this.label.Style = a[XQatStyles.QatText];
                this.label.Height = this.label.Style.InflateHeight( a.TextHeight );
                this.Style = a[XComboEditStyles.ComboEdit];
                this.ImageElement.Style = a[this.IsHotGroup ? XQatStyles.QatButtonImageFlip : XQatStyles.QatButtonImage];
                this.comboPanel.Height = ( ( ISupportDpi )this.RibbonItem ).LogicalToDeviceUnits( xRibbonStyle.ConstSet[StyleConst.QatItemHeight] );
                this.comboPanel.Style = a[XComboEditStyles.ComboPanel];
                this.OnLayoutInvalidated();
            }
            else if (this.IsInsideApplicationPanel)
            {
                if (!this.IsInGalleryLayout)
                {
                    this.AttachImageCell();
                }
                this.UpdateImages( xRibbonStyle, StyleImagePalette.DropDown );
                this.Style = a[XComboEditStyles.MorePaneComboBox];
                // Item height is the small-item constant plus the style's own padding and margins.
                this.Height = ( ( ISupportDpi )this.RibbonItem ).LogicalToDeviceUnits( xRibbonStyle.ConstSet[StyleConst.SmallItemHeight] ) + this.Style.Padding.Height + this.Style.Margins.Height;
                this.label.Style = a[XCommonStyles.NormalText];
                this.label.Height = this.label.Style.InflateHeight( a.TextHeight );
                this.imageCell.Visible = true;
                this.imageCell.Style = a[XMenuStyles.MenuImageCell];
                // 16 logical pixels for the image, inflated by the image cell style.
                int nSize = ( ( ISupportDpi )this.RibbonItem ).LogicalToDeviceUnits( 16 );
                this.imageCell.Size = this.imageCell.Style.Inflate( nSize, nSize );
                this.ImageElement.Style = a[this.IsHotGroup ? XCommonStyles.InnerButtonImageFlip : XCommonStyles.InnerButtonImage];
                // A cloned style receives the indent so the set's shared ComboPanel style keeps
                // its margins.
                xStyle = a[XComboEditStyles.ComboPanel].Clone();
                Thickness xMargins = new Thickness( ( ( ISupportDpi )this.RibbonItem ).LogicalToDeviceUnits( this.indentWidth ), 0, 0, 0 );
                if( xStyle.Margins.Left != xMargins.Left )
                {
                    xStyle.Margins = xMargins;
                    this.comboPanel.SetDirty();
                }
                this.comboPanel.Height = ( ( ISupportDpi )this.RibbonItem ).LogicalToDeviceUnits( xRibbonStyle.ConstSet[StyleConst.SmallItemHeight] );
                this.comboPanel.Style = xStyle;
                this.OnLayoutInvalidated();
            }
            else if (bOldState || this.IsInToolBarOrConfig)
            {
                // Collapsed items reach this branch only while refresh is suppressed, because
                // otherwise the first branch takes them.
                if (!this.IsInConfigToolBar && this.IsCollapsedToPopup)
                {
                    if( this.IsInGalleryLayout )
                    {
                        this.DetachImageCell();
                    }
                    this.UpdateImages( xRibbonStyle, StyleImagePalette.RibbonItem );
                    this.label.Style = a[XCommonStyles.NormalText];
                    this.Height = a.SimplifiedItemHeight;
                    this.comboPanel.Height = ( ( ISupportDpi )this.RibbonItem ).LogicalToDeviceUnits( xRibbonStyle.ConstSet[StyleConst.MediumItemHeight] );
                    if( this.IsCollapsedToPopup )
                    {
                        // The panel loses the simplified edit padding top and bottom; constants 24
                        // and 2 would give 24 - 2*2 = 20 logical pixels before scaling.
                        this.comboPanel.Height -= 2 * ( ( ISupportDpi )this.RibbonItem ).LogicalToDeviceUnits( xRibbonStyle.ConstSet[StyleConst.SimplifiedEditPadding] );
                    }
                    this.label.Height = this.label.Style.InflateHeight( a.TextHeight );
                    this.Style = a[XComboEditStyles.ComboEdit];
                    this.ImageElement.Style = a[this.IsHotGroup ? XCommonStyles.ButtonImageFlip : XCommonStyles.ButtonImage];
                    xStyle = a[XComboEditStyles.ComboPanel];
                    if( bOldState ) xStyle = xStyle.Clone(); //shallow clone to take into account simplified state
                    this.comboPanel.Style = xStyle;
                    // Runs the caption and indent logic again against the newly assigned panel
                    // style.
                    if( bOldState ) this.CanFitInSize( this.GroupSizingMode, a );
                    this.ApplySimplifiedLayout();
                }
                else
                {
                    if( this.IsInGalleryLayout )
                    {
                        this.DetachImageCell();
                    }
                    if( this.IsInConfigToolBar )
                    {
                        this.UpdateImages( xRibbonStyle, StyleImagePalette.FormItem );
                        this.label.Style = a[XCommonStyles.ConfigText];
                    }
                    else
                    {
                        this.UpdateImages( xRibbonStyle, StyleImagePalette.RibbonItem );
                        this.label.Style = a[XCommonStyles.NormalText];
                    }
                    this.Height = ( ( ISupportDpi )this.RibbonItem ).LogicalToDeviceUnits( xRibbonStyle.ConstSet[StyleConst.SmallItemHeight] );
                    this.comboPanel.Height = ( ( ISupportDpi )this.RibbonItem ).LogicalToDeviceUnits( xRibbonStyle.ConstSet[StyleConst.SmallItemHeight] );
                    this.label.Height = this.label.Style.InflateHeight( a.TextHeight );
                    this.Style = a[XComboEditStyles.ComboEdit];
                    this.ImageElement.Style = a[this.IsHotGroup ? XCommonStyles.ButtonImageFlip : XCommonStyles.ButtonImage];
                    xStyle = a[XComboEditStyles.ComboPanel];
                    if( bOldState ) xStyle = xStyle.Clone(); //shallow clone to take into account simplified state
                    this.comboPanel.Style = xStyle;
                    if( bOldState ) this.CanFitInSize( this.GroupSizingMode, a );

                    this.OnLayoutInvalidated();
                }
            }
            else if( this.IsFollowedByStatusBar )
            {
                if( this.IsInGalleryLayout )
                {
                    this.DetachImageCell();
                }
                this.UpdateImages( xRibbonStyle, StyleImagePalette.StatusBar );
                this.Height = ( ( ISupportDpi )this.RibbonItem ).LogicalToDeviceUnits( xRibbonStyle.ConstSet[StyleConst.StatusBarHeight] );
                // The hot-key variant of the text style is used only when the status bar shows hot
                // keys.
                C1StatusBar sb = this.RibbonItem.RibbonControl as C1StatusBar;
                if( sb != null && sb.ShowHotKeys )
                {
                    this.label.Style = a[XCommonStyles.OuterTextWithHotKey];
                }
                else
                {
                    this.label.Style = a[XCommonStyles.OuterText];
                }
                this.label.Height = this.label.Style.InflateHeight( a.TextHeight );
                this.Style = a[XComboEditStyles.ComboEdit];
                this.ImageElement.Style = a[this.IsHotGroup ? XCommonStyles.OuterButtonImageFlip : XCommonStyles.OuterButtonImage];
                this.comboPanel.Height = ( ( ISupportDpi )this.RibbonItem ).LogicalToDeviceUnits( xRibbonStyle.ConstSet[StyleConst.StatusBarHeight] );
                this.comboPanel.Style = a[XComboEditStyles.ComboPanel];
                this.OnLayoutInvalidated();
            }
            else if( this.IsHostedInQAT )
            {
                if( this.IsInGalleryLayout )
                {
                    this.DetachImageCell();
                }
                this.UpdateImages( xRibbonStyle, StyleImagePalette.FormItem );
                this.Height = ( ( ISupportDpi )this.RibbonItem ).LogicalToDeviceUnits( xRibbonStyle.ConstSet[StyleConst.QatItemHeight] );
                this.Style = a[XComboEditStyles.ComboEdit];
                this.comboPanel.Height = ( ( ISupportDpi )this.RibbonItem ).LogicalToDeviceUnits( xRibbonStyle.ConstSet[StyleConst.QatItemHeight] );
                this.comboPanel.Style = a[XComboEditStyles.ComboPanel];
                // In the QAT both image and label are hidden, so the label text becomes the
                // tooltip, as in CanFitInSize.
                this.ImageElement.Visible = false;
                this.label.Visible = false;
                if( this.IsVerticalOverflow || this.ToolTip.Length == 0 )
                {
                    this.ToolTip = UiHelpers.RemoveAccelerators( this.Label );
                    this.IsVerticalOverflow = true;
                }
            }
            else if (this.IsInMenuContext)
            {
                if( !this.IsInGalleryLayout )
                {
                    this.AttachImageCell();
                }
                this.UpdateImages( xRibbonStyle, StyleImagePalette.DropDown );
                this.Height = ( ( ISupportDpi )this.RibbonItem ).LogicalToDeviceUnits( xRibbonStyle.ConstSet[StyleConst.SmallItemHeight] );
                this.Style = a[XComboEditStyles.MenuComboBox];
                this.label.Style = a[XCommonStyles.NormalText];
                this.label.Height = this.label.Style.InflateHeight( a.TextHeight );

                // Large menu items drop the image cell and give the label a left margin of 6
                // logical pixels instead.
                if( this.IsLargeInMenu )
                {
                    this.imageCell.Visible = false;
                    xStyle = this.label.Style.Clone();
                    xStyle.Margins = ( ( ISupportDpi )this.RibbonItem ).LogicalToDeviceUnits( 6, 1, 0, 0 );
                    this.label.Style = xStyle;
                }
                else
                {
                    this.imageCell.Visible = true;
                    this.imageCell.Style = a[XMenuStyles.MenuImageCell];
                    int nSize = ( ( ISupportDpi )this.RibbonItem ).LogicalToDeviceUnits( 16 );
                    this.imageCell.Size = this.imageCell.Style.Inflate( nSize, nSize );
                    this.ImageElement.Style = a[this.IsHotGroup ? XCommonStyles.InnerButtonImageFlip : XCommonStyles.InnerButtonImage];

                }

                xStyle = a[XComboEditStyles.ComboPanel].Clone();
                Thickness xMargins = new Thickness( ( ( ISupportDpi )this.RibbonItem ).LogicalToDeviceUnits( this.indentWidth ), 0, 0, 0 );
                if( xStyle.Margins.Left != xMargins.Left )
                {
                    xStyle.Margins = xMargins;
                    this.comboPanel.SetDirty();
                }
                this.comboPanel.Height = ( ( ISupportDpi )this.RibbonItem ).LogicalToDeviceUnits( xRibbonStyle.ConstSet[StyleConst.SmallItemHeight] );
                this.comboPanel.Style = xStyle;
                this.OnLayoutInvalidated();
            }
        }

        /// <summary>
        /// In the gallery layout a left click activates the element as a finished drag-drop does.
        /// </summary>
        public override void OnMouseDown( MouseEventArgs a )
        {
            if( this.IsInGalleryLayout && a.Button == MouseButtons.Left )
            {
                this.OnDragDropEnded();
            }
        }

        /// <summary>
        /// Does nothing when disabled; an editable element focuses its text box, otherwise the list
        /// opens.
        /// </summary>
        internal override void OnDragDropEnded()
        {
            if( this.IsEnabled )
            {
                if( this.IsEditable )
                {
                    this.textBox.FocusTextBox();
                    this.IsHorizontalOverflow = false;
                }
                else this.PerformDropDown();
            }
        }

        /// <summary>
        /// Only a real change swaps which of textBox and textLabel is visible and clears the typed
        /// prefix.
        /// </summary>
        private void SetEditable( bool a )
        {
            if( this.IsEditable != a )
            {
                this.IsEditable = a;
                this.textBox.Visible = a;
                this.textLabel.Visible = !a;
                this.ResetTypedText();
            }
        }

        #region Rectangles

        public override Rectangle GetLabelRect( XView a )
        {
            if( !this.label.Visible ) return Rectangle.Empty;
            return a.GetBounds( this.label );
        }

        public override Rectangle GetTextRect( XView a )
        {
            // List mode has no editable text area, so an empty rectangle is returned.
            if( !this.IsEditable ) return Rectangle.Empty;
            return a.GetBounds( this.textBox );
        }

        /// <summary>
        /// Every combo returns its arrow as the drop-down spot except a RibbonFontComboBox, which
        /// returns null.
        /// </summary>
        public override Element GetDropDownSpot()
        {
            if( !( this.RibbonItem is RibbonFontComboBox ) )
            {
                return this.dropDownArrow;
            }
            return null;
        }

        /// <summary>
        /// Compares each current flag with its bit in changes: a Visible mismatch invalidates the
        /// cached items for the next RefreshItems, and an IsHot mismatch updates the hot state and
        /// copies it to the image cell in the gallery layout.
        /// </summary>
        protected override void OnStateChanged( Element.ElementFlags changes )
        {
            base.OnStateChanged( changes );
            if( this.Visible != ( ( changes & Element.ElementFlags.Visible ) == Element.ElementFlags.Visible ) )
            {
                this.ItemsValid = false;
            }
            if( this.IsHot ^ ( ( changes & Element.ElementFlags.IsHot ) != 0 ) )
            {
                this.UpdateHotState();
                if( this.IsInGalleryLayout )
                {
                    this.imageCell.IsHot = this.IsHot;
                }
            }
        }

        #endregion

        #region Event Handling

        internal override void RaiseClick()
        {
            this.OnDragDropEnded();
        }

        /// <summary>
        /// Only buttons that were visible and enabled at the last rebuild are selected, and the
        /// choice is committed right away.
        /// </summary>
        internal override void OnChildClicked( Element e )
        {
            XRibbonButton xButton = e as XRibbonButton;
            if( xButton != null && this.VisibleButtons.IndexOf( xButton ) >= 0 )
            {
                this.SelectButton( xButton, true );
            }
        }

        /// <summary>
        /// An uncommitted edit is rolled back to textAtFocus with a preview and a resync that
        /// raises notifications; textApplied is then set so a later ApplySelectedText does not
        /// rewrite it. Focus leaves the edit box in every case.
        /// </summary>
        internal override void CancelEdit()
        {
            if( this.IsFlowBreak )
            {
                if( this.EditTextBox.Text != this.textAtFocus )
                {
                    this.SetDisplayText( this.textAtFocus );
                    this.RibbonComboBox.NotifyComboBoxItemPreview();
                    this.SyncSelection( true );
                }
                this.IsFlowBreak = false;
                this.textApplied = true;
                this.RibbonComboBox.NotifyComboBoxItemCancel();
            }
            this.MoveFocusFromTextBox( this.EditTextBox );
            this.ResetTypedText();
        }

        internal override void OnDeactivate()
        {
            base.OnDeactivate();
            this.RefreshItems( false );
            // All text is selected unless the deactivation happens during ToggleDropDown opening
            // the list, or the text is locked.
            if( !this.droppingDown && !this.IsTextLocked )
            {
                this.textBox.SelectAllText();
            }
        }

        internal override void OnEnterElement()
        {
            base.OnEnterElement();
            
            // Autocomplete suggestions stay detached between OnEnterElement and OnLeaveElement.
            this.SuspendAutoComplete();
            if( !this.IsEditable ) this.OnEnabledChanged( true );
        }

        internal override void OnLeaveElement()
        {
            base.OnLeaveElement();
            
            this.ResumeAutoComplete();
            this.OnEnabledChanged( true );
        }

        internal override Control GetInputControl()
        {
            if( this.IsEditable )
            {
                return this.EditTextBox;
            }
            return null;
        }

        // Editable text changed (be careful, it's raised also when the focus gets and loses):
        private void OnEditTextChanged( object a, EventArgs b )
        {
            if( !this.IsStyleRefreshing )
            {
                bool autoAppended = false;
                if( this.autoAppendPending )
                {
                    this.autoAppendPending = false;
                    autoAppended = this.TryAutoAppend();
                }
                if( !autoAppended )
                {
                    this.RibbonComboBox.NotifyComboBoxItemPreview();
                    this.SyncSelection( true );
                    this.textApplied = false;
                }
                this.IsFlowBreak = true;
            }
        }

        // Editbox is focused:
        private void OnEditGotFocus( object a, EventArgs b )
        {
            if( this.IsDrawingSuppressed || this.Suspended || this.EditTextBox.Parent == null ) return;
            if( this.DropDownHost != null && this.DropDownHost.Visible ) return;

            this.IsDrawingSuppressed = true;
            this.IsSizeRefreshing = true;

            this.ResetTypedText();
            this.textAtFocus = this.Text;

            this.OnEnabledChanged( true );
            this.RibbonComboBox.NotifyEditBoxGotFocus();
            this.RefreshItems( true );
            if( this.IsDroppedDown )
            {
                this.IsHorizontalOverflow = false;
            }
            else if( !UiHelpers.IsLeftButtonOver( this.EditTextBox ) )
            {
                this.EditTextBox.SelectAll();
            }
            else
            {
                this.IsHorizontalOverflow = true;
            }
            this.IsDrawingSuppressed = false;
        }

        // Editbox is unfocused:
        private void OnEditLostFocus( object a, EventArgs b )
        {
            if( this.IsDrawingSuppressed ) return;

            if( this.Suspended || ( this.DropDownHost != null && this.DropDownHost.Visible ) )
            {
                if( this.IsSizeRefreshing )
                {
                    this.IsSizeRefreshing = false;
                    this.OnEnabledChanged( false );
                    this.RibbonComboBox.NotifyEditBoxLostFocus();
                }
                return;
            }

            this.CommitText( Element.ThreadHasFocus( this.EditTextBox.Handle ) );
            // The selection collapses to a caret at the start of the text.
            this.EditTextBox.Select( 0, 0 );

            if( this.IsSizeRefreshing )
            {
                this.IsSizeRefreshing = false;
                this.OnEnabledChanged( true );
                this.RibbonComboBox.NotifyEditBoxLostFocus();
            }
        }

        // Keyboard input:
        private void OnEditKeyDown( object a, KeyEventArgs b )
        {
            this.RibbonComboBox.NotifyEditBoxKeyDown( b );
            if( b.Handled ) return;

            if( this.IsEditable && b.KeyData == Keys.Delete )
            {
                TextBox xTextBox = this.EditTextBox;
                if( xTextBox.SelectionLength == 0 &&
                        xTextBox.SelectionStart < xTextBox.Text.Length )
                {
                    xTextBox.Select( xTextBox.SelectionStart, 1 );
                }
            }

            this.HandleKeyDown( b );
        }

        // Keyboard input:
        private void OnEditKeyPress( object a, KeyPressEventArgs b )
        {
            this.RibbonComboBox.NotifyEditBoxKeyPress( b );
            if( b.Handled ) return;

            this.HandleKeyPress( b );

            if( b.KeyChar == 13 || b.KeyChar == 27 )
            {
                b.Handled = true;
            }
        }

        // Keyboard input:
        private void OnEditKeyUp( object a, KeyEventArgs b )
        {
            this.RibbonComboBox.NotifyEditBoxKeyUp( b );
        }

        /// <summary>
        /// Scrolls only while the list is visible: 20 pixels per event whatever the Delta size,
        /// negated for wheel-down, and multiplied by pageStep with Ctrl (with pageStep 8,
        /// Ctrl+wheel down moves -160).
        /// </summary>
        private void OnEditMouseWheel( object a, MouseEventArgs b )
        {
            DropDownPanel dropDownPanel = this.DropDownHost as DropDownPanel;
            if( dropDownPanel != null && dropDownPanel.Visible && this.VisibleButtons.Count > 0 )
            {
                bool bDown = b.Delta < 0;
                int nAmount = bDown ? -20 : 20;

                if( ( Control.ModifierKeys & Keys.Control ) == Keys.Control )
                {
                    nAmount *= this.pageStep;
                }

                this.DropDownPane.ScrollPanel.ScrollPosition = new Point( 0, this.DropDownPane.ScrollPanel.ScrollPosition.Y + nAmount );
            }
        }

        private void OnEditMouseDown( object a, MouseEventArgs b )
        {
            if( b.Button == MouseButtons.Left && this.IsHorizontalOverflow ) this.textBox.SelectAllText();
        }

        /// <summary>
        /// The first click after mouse focus selects all text, then clears the flag so later clicks
        /// place the caret normally.
        /// </summary>
        private void OnEditMouseUp( object a, MouseEventArgs b )
        {
            if( b.Button == MouseButtons.Left && this.IsHorizontalOverflow )
            {
                this.IsHorizontalOverflow = false;
                this.textBox.SelectAllText();
            }
        }

        /// <summary>
        /// Moves an existing tooltip from the previous view to the new host view, then rechecks
        /// autocomplete, which may attach only while the TextBox has a parent.
        /// </summary>
        private void OnEditParentChanged( object a, EventArgs b )
        {
            if( this.ToolTip.Length != 0 )
            {
                if( this.tooltipView != null )
                {
                    if( this.tooltipView.ShowToolTips ) this.tooltipView.EffectiveTooltip.SetToolTip( this.EditTextBox, null );
                    this.tooltipView = null;
                }
                XView xView = this.HostControl as XView;
                if( xView != null && xView.ShowToolTips )
                {
                    xView.EffectiveTooltip.SetToolTip( this.EditTextBox, this.ToolTip );
                    this.tooltipView = xView;
                }
            }

            this.UpdateAutoComplete();
        }

        private RibbonComboBox RibbonComboBox
        {
            get { return ( RibbonComboBox )this.RibbonItem; }
        }

        /// <summary>
        /// Attaches the item list as a Suggest-mode custom source only while enabled, not suspended
        /// and parented; the TextBox is changed only when that wanted state differs from
        /// autoCompleteAttached.
        /// </summary>
        private void UpdateAutoComplete()
        {
            TextBox xTextBox = this.textBox.TextBox;
            bool bAutoComplete = this.autoCompleteEnabled && !this.autoCompleteSuspended && xTextBox.Parent != null;
            if( bAutoComplete != this.autoCompleteAttached )
            {
                if( bAutoComplete )
                {
                    this.autoCompleteAttached = true;
                    xTextBox.AutoCompleteCustomSource = this.autoCompleteItems;
                    xTextBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
                    xTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
                }
                else
                {
                    this.autoCompleteAttached = false;
                    xTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
                    xTextBox.AutoCompleteSource = AutoCompleteSource.None;
                    xTextBox.AutoCompleteCustomSource = null;
                }
            }
        }

        #region Activation suspension

        private void SuspendAutoComplete()
        {
            if( !this.autoCompleteSuspended )
            {
                this.autoCompleteSuspended = true;
                this.UpdateAutoComplete();
            }
        }

        private void ResumeAutoComplete()
        {
            if( this.autoCompleteSuspended )
            {
                this.autoCompleteSuspended = false;
                this.UpdateAutoComplete();
            }
        }

        #endregion

        /// <summary>
        /// Only Suggest mode turns on the TextBox's own autocomplete; other modes leave it off.
        /// </summary>
        private void EnableAutoComplete()
        {
            if( !this.autoCompleteEnabled && this.autoCompleteMode == ComboBoxAutoCompleteMode.Suggest )
            {
                this.autoCompleteEnabled = true;
                this.UpdateAutoComplete();
            }
        }

        private void DisableAutoComplete()
        {
            if( this.autoCompleteEnabled )
            {
                this.autoCompleteEnabled = false;
                this.UpdateAutoComplete();
            }
        }

        /// <summary>
        /// Searches from the selected item first, then from the start of the list. Example: input
        /// "Ap" matching "Apple" selects Apple and highlights characters 2 to 5, "ple", so the next
        /// keypress replaces them.
        /// </summary>
        private bool TryAutoAppend()
        {
            string input = this.EditTextBox.Text;
            XRibbonButton xItem = this.FindButtonByText( input, true );
            if( xItem == null ) xItem = this.FindButtonByText( input, false );
            if( xItem != null )
            {
                int inputLength = input.Length;
                this.SelectButton( xItem, false );
                this.EditTextBox.Select( inputLength, this.Text.Length - inputLength );
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The prefix is stored only on a match. The pending flag during SelectButton stops it from
        /// being reset, and the flag is cleared right after.
        /// </summary>
        private void SelectByTypedText( string a )
        {
            XRibbonButton xItem = this.FindButtonByText( a, false );
            if( xItem != null )
            {
                this.typedText = a;
                this.autoAppendPending = true;
                this.SelectButton( xItem, false );
                this.autoAppendPending = false;
                this.DropDownPane.LastNavigationTicks = DateTime.UtcNow.Ticks;
            }
        }

        /// <summary>
        /// Opening sets droppingDown only for the duration of the IsDroppedDown change; closing
        /// also returns focus to the gallery popup when that layout is attached.
        /// </summary>
        private void ToggleDropDown()
        {
            if( !this.IsDroppedDown )
            {
                this.droppingDown = true;
                this.IsDroppedDown = true;
                this.droppingDown = false;
            }
            else
            {
                this.IsDroppedDown = false;
                this.ReturnFocusToPopup();
            }
        }

        /// <summary>
        /// Stores the highlight, reports its index in Items (or -1), and when the list is open
        /// scrolls it into view and paints hover. With b, the nearest visible element before it is
        /// included when it is a RibbonTextElement: for Items [text T, A], highlighting A scrolls
        /// to the union of T and A.
        /// </summary>
        private void SetDroppedButton( XRibbonButton a, bool b )
        {
            this.droppedButton = a;
            
            int newIndex = -1;
            if (a != null)
            {
                newIndex = this.DropDownPane.Items.IndexOf(a);
            }
            this.RibbonComboBox.IndexNotifier.NotifyHoverIndex( newIndex, this );

            if( a != null && this.IsDroppedDown )
            {
                Rectangle xRect = a.GetBounds( this.DropDownPane.ScrollPanel );
                if( b )
                {
                    while( newIndex > 0 )
                    {
                        newIndex--;
                        Element xElement = this.DropDownPane.Items[newIndex];
                        if( xElement.Visible )
                        {
                            if( xElement is RibbonTextElement )
                            {
                                xRect = Rectangle.Union( xRect, xElement.GetBounds( this.DropDownPane.ScrollPanel ) );
                            }
                            break;
                        }
                    }
                }
                this.DropDownPane.ScrollPanel.ScrollIntoView( xRect );
                this.droppedButton.SetListHover( true );
            }
        }

        /// <summary>
        /// Rebuilds the child order with the image inside a new row panel and sets the gallery
        /// layout flag that IsPaneHosted reports.
        /// </summary>
        private void AttachImageCell()
        {
            this.imageCell = new RowPanel();
            this.Children.Clear();
            this.Children.Add( this.imageCell );
            this.Children.Add( this.label );
            this.Children.Add( this.comboPanel );
            this.imageCell.Children.Add( this.ImageElement );
            this.IsInGalleryLayout = true;
        }

        /// <summary>
        /// Puts the image back as a direct child and clears the gallery layout flag; safe to call
        /// when no cell exists.
        /// </summary>
        private void DetachImageCell()
        {
            if( this.imageCell != null )
            {
                this.imageCell.Children.Clear();
                this.imageCell = null;
            }
            this.Children.Clear();
            this.Children.Add( this.ImageElement );
            this.Children.Add( this.label );
            this.Children.Add( this.comboPanel );
            this.IsInGalleryLayout = false;
        }

        /// <summary>
        /// Only in the gallery layout: focuses the host control, then asks the hosting popup to
        /// select this element, checking the navigator, menu host and gallery controller types in
        /// that order.
        /// </summary>
        private void ReturnFocusToPopup()
        {
            if( this.IsInGalleryLayout )
            {
                this.HostControl.Focus();

                RibbonDropDownNavigator xCaptionPopup = this.PopupHost as RibbonDropDownNavigator;
                if( xCaptionPopup != null )
                {
                    xCaptionPopup.Select( this );
                    return;
                }

                MenuDropDownHost xPopup = this.PopupHost as MenuDropDownHost;
                if( xPopup != null )
                {
                    xPopup.Select( this );
                    return;
                }

                GalleryPopupController xActivePopup = this.PopupHost as GalleryPopupController;
                if( xActivePopup != null )
                {
                    xActivePopup.SelectElement( this );
                }
            }
        }

        /// <summary>
        /// a commits after the text is set; b lets a null selection clear the text. The text is
        /// written only once per change because of textApplied, while the select-all or commit step
        /// runs on every call.
        /// </summary>
        private void ApplySelectedText( bool a, bool b )
        {
            if( !this.textApplied )
            {
                this.textApplied = true;
                if( this.selectedButton != null )
                {
                    string xNewText = this.selectedButton.Text;
                    if( this.Text != xNewText )
                    {
                        this.IsFlowBreak = true;
                        this.SetDisplayText( xNewText );
                        this.RibbonComboBox.NotifyComboBoxItemPreview();
                    }
                }
                else if( b && this.EditTextBox.Text != string.Empty )
                {
                    this.IsFlowBreak = true;
                    this.SetDisplayText( string.Empty );
                    this.RibbonComboBox.NotifyComboBoxItemPreview();
                }
            }

            if( !a )
            {
                this.textBox.SelectAllText();
            }
            else
            {
                this.CommitText( false );
                this.MoveFocusFromTextBox( this.EditTextBox );
            }
        }

        /// <summary>
        /// With a false, the list closes and a pending edit becomes the new textAtFocus with an
        /// apply notification; with a true only the typed prefix is cleared, which happens in both
        /// cases.
        /// </summary>
        private void CommitText( bool a )
        {
            if( !a )
            {
                this.IsDroppedDown = false;

                if( this.IsFlowBreak )
                {
                    this.IsFlowBreak = false;
                    this.textAtFocus = this.Text;
                    this.RibbonComboBox.NotifyComboBoxItemApply();
                }
            }

            this.ResetTypedText();
        }

        #endregion
    }
}
