/*
 * Shows and edits the left and right curb-and-gutter records of the road data manager's current
 * segment in a property grid that docks inside the road module's parent form. The constructor
 * subscribes to the parent's refresh event and to the data manager's segment-change and undo
 * events. Each of those handlers, and the form's Load, calls PopulateData, which clears the grid
 * and rebuilds both sides from whatever segment is current at that moment. Grid rows are bound by
 * property name to the left or right CurbGutter object. Hyperlink rows either copy one side onto
 * the other or open a lookup editor, and then rebuild the grid. Dispose detaches the three event
 * subscriptions the constructor attached.
 */
using System;
using C1.Win.C1SuperTooltip;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Shared.Forms;
using VisualHint.SmartPropertyGrid;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;
using DALRINOR.SmartPropertyGrid;
using System.Diagnostics;
using VELVATEC.Roadsoft.Road.Properties;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Road
{
    public class CurbGutterForm : RSLDCBaseDockableForm
    {
        /// <summary>
        /// Grid property IDs for the rows that the handlers must recognise by Id. They are
        /// negative, and PopulateData passes the segment ID as the Id of the other bound rows.
        /// </summary>
        private enum PropertyIDs
        {
            /// <summary>
            /// Id of the hyperlink row that copies the left values onto the right.
            /// </summary>
            LeftToRight = -1,
            /// <summary>
            /// Id of the hyperlink row that copies the right values onto the left.
            /// </summary>
            RightToLeft = -2,
            /// <summary>
            /// Id of the left Type row. _SmartPropertyGrid_PropertyChanged compares against the
            /// literal -3, so this value must not change without updating that handler.
            /// </summary>
            LeftType = -3,
            /// <summary>
            /// Id of the right Type row, which _SmartPropertyGrid_PropertyChanged matches as the
            /// literal -4.
            /// </summary>
            RightType = -4,
            /// <summary>
            /// Id shared by the left and right "Edit Lookup Values" links under Type. Either link
            /// edits the same type lookup table.
            /// </summary>
            LookupEditType = -5,
            /// <summary>
            /// Id shared by both reveal lookup links, so the click handler cannot tell which side
            /// was used.
            /// </summary>
            LookupEditReveal = -6,
            /// <summary>
            /// Id shared by both configuration lookup links.
            /// </summary>
            LookupEditConfiguration = -7
        }

        #region Data Members
        /// <summary>
        /// Source of CurrentSegment and its CurbGutters, and of the segment-change and undo events.
        /// It is read on every rebuild.
        /// </summary>
        private RoadDataManager _RoadDataManager;
        private ViewManager _ViewManager;
        /// <summary>
        /// Parent whose RefreshForms event triggers a rebuild. It is kept so Dispose can
        /// unsubscribe.
        /// </summary>
        private RoadModuleDockParentForm _Parent;
        #endregion

        #region Constructors
        public CurbGutterForm( RoadModuleDockParentForm parent, RoadDataManager roadDataManager, ViewManager viewManager )
        {
            InitializeComponent();

            // The grid style is applied right after the designer code creates the grid and before
            // any rows exist.
            _SmartPropertyGrid.SetStyle( SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments );

            _RoadDataManager = roadDataManager;
            _Parent = parent;

            // Three sources trigger a rebuild from the current segment: a parent refresh, a change
            // of current segment, and an undo of segment changes.
            _Parent.RefreshForms += _Parent_RefreshForms;
            _RoadDataManager.CurrentSegmentChanged += _RoadDataManager_SegmentSelectionChanged;
            _RoadDataManager.SegmentChangesUndone += _RoadDataManager_SegmentChangesUndone;
            _ViewManager = viewManager;

            // Users without Write permission on the Road module get a disabled grid. They can read
            // the values but cannot edit them or click the hyperlinks. No message is shown at
            // construction.
            if ( !GetWritePermissions( false ) )
            {
                _SmartPropertyGrid.Enabled = false;
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Unlike the Load and selection handlers, this handler has no try/catch, so an exception
        /// thrown while rebuilding propagates to whoever raised RefreshForms.
        /// </summary>
        private void _Parent_RefreshForms( object sender, EventArgs e )
        {
            PopulateData();
        }

        /// <summary>
        /// Builds the grid on first display. Any exception is shown to the user instead of aborting
        /// the load.
        /// </summary>
        private void Form_Load( object sender, EventArgs e )
        {
            try
            {
                PopulateData();
            }
            catch ( Exception ex )
            {
                CommonUtils.DisplayException( ex, this );
            }
        }

        /// <summary>
        /// After an undo, the bound CurbGutter objects hold reverted values, so the grid is rebuilt
        /// to show them. This handler also has no try/catch.
        /// </summary>
        private void _RoadDataManager_SegmentChangesUndone( object sender, EventArgs e )
        {
            PopulateData();
        }

        /// <summary>
        /// The previous segment is ignored, and the grid is simply rebuilt for the new current
        /// segment, or shows "No Segment Selected" if there is none.
        /// </summary>
        private void _RoadDataManager_SegmentSelectionChanged( VELVATEC.Roadsoft.Road.OM.Segment previousSegment )
        {
            try
            {
                PopulateData();
            }
            catch ( Exception ex )
            {
                CommonUtils.DisplayException( ex, this );
            }
        }

        private void _SmartPropertyGrid_HyperLinkPropertyClicked( object sender, PropertyHyperLinkClickedEventArgs e )
        {
            try
            {
                // The user's Road permission is read here and passed to the lookup editor.
                ModulePermissions permission = CoreUtils.GlobalUserInfo[ RoadsoftModuleType.Road ];

                // With no current segment there is nothing to copy to or from and no grid rebuild.
                // PopulateData would only show the placeholder category anyway.
                if ( _RoadDataManager.CurrentSegment == null )
                {
                    return;
                }

                // Dispatches on the clicked link's Id. Links for the lookups are the same on both
                // sides, so the side does not matter for them.
                switch ( e.PropertyEnum.Property.Id )
                {
                    case ( int ) PropertyIDs.LeftToRight:
                        // Answering No returns straight away, which skips the rebuild at the end.
                        // Only Yes copies and then refreshes.
                        if ( MessageBox.Show( "Copy Left Values to Right Curb and Gutter?",
                                              "Copy Left Values",
                                              MessageBoxButtons.YesNo,
                                              MessageBoxIcon.Exclamation ) == DialogResult.No )
                        {
                            return;
                        }

                        // Copies the left object's values into the right object, with the source
                        // given first. The grid is rebuilt after the switch so that the right side
                        // shows the copied values.
                        CurbGutter.CopyValues( _RoadDataManager.CurrentSegment.CurbGutters.Left,
                                               _RoadDataManager.CurrentSegment.CurbGutters.Right );
                        break;

                    case ( int ) PropertyIDs.RightToLeft:
                        if ( MessageBox.Show( "Copy Right Values to Left Curb and Gutter?",
                                              "Copy Right Values",
                                              MessageBoxButtons.YesNo,
                                              MessageBoxIcon.Exclamation ) == DialogResult.No )
                        {
                            return;
                        }

                        // Same copy with the source and target swapped: the right values go into
                        // the left object.
                        CurbGutter.CopyValues( _RoadDataManager.CurrentSegment.CurbGutters.Right,
                                               _RoadDataManager.CurrentSegment.CurbGutters.Left );
                        break;

                    case ( int ) PropertyIDs.LookupEditType:
                        // Opens editing of the curb-and-gutter type lookup with the user's
                        // permission. Setting ItemsUpdated afterwards flags the lookup list editor
                        // that its items changed. The rebuild below then reloads the Type rows
                        // from the lookup.
                        EnhancedLookupTableEditForm.EditLookup( Lookups.Instance.ModuleType, Lookups.CurbGutterTypeLookup, permission );
                        EnhancedLookupListBoxEditor.ItemsUpdated = true;
                        break;

                    case ( int ) PropertyIDs.LookupEditReveal:
                        EnhancedLookupTableEditForm.EditLookup( Lookups.Instance.ModuleType, Lookups.CurbGutterRevealLookup, permission );
                        EnhancedLookupListBoxEditor.ItemsUpdated = true;
                        break;

                    case ( int ) PropertyIDs.LookupEditConfiguration:
                        EnhancedLookupTableEditForm.EditLookup( Lookups.Instance.ModuleType, Lookups.CurbGutterConfigurationLookup, permission );
                        EnhancedLookupListBoxEditor.ItemsUpdated = true;
                        break;
                }

                // Rebuilds for every handled link and for any other Id, so copied values and
                // edited lookup lists both appear in the grid.
                PopulateData();
            }
            catch ( Exception ex )
            {
                CommonUtils.DisplayException( ex, this );
            }
        }


        private void _SmartPropertyGrid_PropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            try
            {
                // IDs -3 and -4 are the LeftType and RightType rows. Other rows pass through
                // unchanged.
                int id = e.PropertyEnum.Property.Id;
                // After the left Type is set to an ID above 1 (for example 2), its row is expanded
                // so the detail rows under it become visible. An ID of 0 or 1 leaves the row as it
                // is, because this handler only ever expands and never collapses.
                if ( id == -3 &&
                     _RoadDataManager.CurrentSegment.CurbGutters.Left.Type.ID > 1 )
                {
                    _SmartPropertyGrid.ExpandProperty( e.PropertyEnum,
                                                       true );
                }

                // Same rule for the right Type row, read from the right CurbGutter object.
                if ( id == -4 &&
                     _RoadDataManager.CurrentSegment.CurbGutters.Right.Type.ID > 1 )
                {
                    _SmartPropertyGrid.ExpandProperty( e.PropertyEnum,
                                                       true );
                }
            }
            catch ( Exception ex )
            {
                CommonUtils.DisplayException( ex, this );
            }
        }

        private void _SmartPropertyGrid_PropertyExpanded( object sender, PropertyExpandedEventArgs e )
        {
            // Expanding a row reveals longer labels, so the label column is refitted each time.
            _SmartPropertyGrid.AdjustLabelColumn();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Rebuilds the whole grid from scratch, discarding the earlier rows and expansion state.
        /// Both sides get the same tree: a root category with a Type row, and under Type the lookup
        /// link, Reveal, Configuration, Year Built, Rating, Rating Year and the copy link. The Type
        /// row starts expanded only when the type ID is above 1.
        /// </summary>
        private void PopulateData()
        {
            _SmartPropertyGrid.Clear();
            // Without a segment, the grid holds a single placeholder category and nothing else.
            if ( _RoadDataManager.CurrentSegment == null )
            {
                _SmartPropertyGrid.AppendRootCategory( 0, "No Segment Selected" );
                return;
            }

            // Used as the Id of every bound row except Type. Those rows are never matched by Id in
            // the handlers.
            int segmentID = _RoadDataManager.CurrentSegment.ID;

            PropertyEnumerator cat = _SmartPropertyGrid.AppendRootCategory( 0, "Left Curb and Gutter" );
            // The Type value is read from and written to the left CurbGutter's "Type" property.
            // Its choices are the current contents of the type lookup, copied to an array at
            // rebuild time, so lookup edits appear only after the next rebuild.
            PropertyEnumerator curbType = _SmartPropertyGrid.AppendProperty( cat,
                                                                             ( int ) PropertyIDs.LeftType,
                                                                             "Type",
                                                                             _RoadDataManager.CurrentSegment.CurbGutters.Left,
                                                                             "Type",
                                                                             "",
                                                                             new PropertyValueDisplayedAsAttribute( false, Lookups.CurbGutterTypeLookup.ToArray() ) );
            PropertyEnumerator curbTypeNote = _SmartPropertyGrid.AppendHyperLinkProperty( curbType,
                                                                                          ( int ) PropertyIDs.LookupEditType,
                                                                                          "Edit Lookup Values...",
                                                                                          "" );

            // Collapses the link row itself. Only its parent's expansion decides whether the link
            // is visible.
            _SmartPropertyGrid.ExpandProperty( curbTypeNote,
                                               false );

            // Reveal is a child of Type, so it is hidden while Type is collapsed. It offers the
            // reveal lookup values, also taken as a snapshot.
            PropertyEnumerator reveal = _SmartPropertyGrid.AppendProperty( curbType,
                                                                           segmentID,
                                                                           "Curb Reveal",
                                                                           _RoadDataManager.CurrentSegment.CurbGutters.Left,
                                                                           "Reveal",
                                                                           "",
                                                                           new PropertyValueDisplayedAsAttribute( false, Lookups.CurbGutterRevealLookup.ToArray() ) );
            PropertyEnumerator revealNote = _SmartPropertyGrid.AppendHyperLinkProperty( reveal,
                                                                                        ( int ) PropertyIDs.LookupEditReveal,
                                                                                        "Edit Lookup Values...",
                                                                                        "" );

            _SmartPropertyGrid.ExpandProperty( revealNote,
                                               false );

            PropertyEnumerator configuration = _SmartPropertyGrid.AppendProperty( curbType,
                                                                                  segmentID,
                                                                                  "Configuration",
                                                                                  _RoadDataManager.CurrentSegment.CurbGutters.Left,
                                                                                  "Configuration",
                                                                                  "",
                                                                                  new PropertyValueDisplayedAsAttribute( false, Lookups.CurbGutterConfigurationLookup.ToArray() ) );

            PropertyEnumerator configurationNote = _SmartPropertyGrid.AppendHyperLinkProperty( configuration,
                                                                                               ( int ) PropertyIDs.LookupEditConfiguration,
                                                                                               "Edit Lookup Values...",
                                                                                               "" );

            _SmartPropertyGrid.ExpandProperty( configurationNote,
                                               false );

            // Year Built is bound to the string form of the year. The validator below limits
            // entries to 1900 through the current year.
            PropertyEnumerator yearBuilt = _SmartPropertyGrid.AppendProperty( curbType,
                                                                              segmentID,
                                                                              "Year Built",
                                                                              _RoadDataManager.CurrentSegment.CurbGutters.Left,
                                                                              "YearBuiltString",
                                                                              "" );

            // The upper bound is the year at rebuild time. For example, if the grid is built in
            // year Y and left open past New Year, entering Y+1 stays rejected until the grid is
            // rebuilt.
            yearBuilt.Property.Value.Validator =
                new PropertyValidatorMinMaxEx( ( Int16 ) 1900,
                                               ( Int16 ) DateTime.Now.Year );

            PropertyEnumerator rating = _SmartPropertyGrid.AppendProperty( curbType,
                                                                           segmentID,
                                                                           "Rating",
                                                                           _RoadDataManager.CurrentSegment.CurbGutters.Left,
                                                                           "Rating",
                                                                           "" );

            // Rating Year is also bound through its string form and gets the same
            // 1900-to-current-year validator below.
            PropertyEnumerator ratingYear = _SmartPropertyGrid.AppendProperty( curbType,
                                                                               segmentID,
                                                                               "Rating Year",
                                                                               _RoadDataManager.CurrentSegment.CurbGutters.Left,
                                                                               "RatingYearString",
                                                                               "" );

            ratingYear.Property.Value.Validator =
                new PropertyValidatorMinMaxEx( ( Int16 ) 1900,
                                               ( Int16 ) DateTime.Now.Year );


            // The copy link sits last under Type, so it is visible only when the left Type row is
            // expanded.
            PropertyEnumerator toNext = _SmartPropertyGrid.AppendHyperLinkProperty( curbType,
                                                                                    ( int ) PropertyIDs.LeftToRight,
                                                                                    "Copy Left Values to Right...",
                                                                                    "" );
            // The same "type ID above 1" rule used in _SmartPropertyGrid_PropertyChanged. Here it
            // chooses the initial expansion of the left Type row.
            if ( _RoadDataManager.CurrentSegment.CurbGutters.Left.Type.ID > 1 )
            {
                _SmartPropertyGrid.ExpandProperty( curbType,
                                                   true );
            }

            // The variables are reused for the right side. The right Type row is given RightType
            // as its Id, and every other row repeats the left layout, bound to the Right object
            // instead.
            cat = _SmartPropertyGrid.AppendRootCategory( 0, "Right Curb and Gutter" );
            curbType = _SmartPropertyGrid.AppendProperty( cat,
                                                          ( int ) PropertyIDs.RightType,
                                                          "Type",
                                                          _RoadDataManager.CurrentSegment.CurbGutters.Right,
                                                          "Type",
                                                          "",
                                                          new PropertyValueDisplayedAsAttribute( false, Lookups.CurbGutterTypeLookup.ToArray() ) );
            // This link has the same Id as the left-side type link, so the click handler edits the
            // same type lookup from either side.
            curbTypeNote = _SmartPropertyGrid.AppendHyperLinkProperty( curbType,
                                                                       ( int ) PropertyIDs.LookupEditType,
                                                                       "Edit Lookup Values...",
                                                                       "" );

            _SmartPropertyGrid.ExpandProperty( curbTypeNote,
                                               false );

            reveal = _SmartPropertyGrid.AppendProperty( curbType,
                                                        segmentID,
                                                        "Curb Reveal",
                                                        _RoadDataManager.CurrentSegment.CurbGutters.Right,
                                                        "Reveal",
                                                        "",
                                                        new PropertyValueDisplayedAsAttribute( false, Lookups.CurbGutterRevealLookup.ToArray() ) );
            revealNote = _SmartPropertyGrid.AppendHyperLinkProperty( reveal,
                                                                     ( int ) PropertyIDs.LookupEditReveal,
                                                                     "Edit Lookup Values...",
                                                                     "" );

            _SmartPropertyGrid.ExpandProperty( revealNote,
                                               false );

            configuration = _SmartPropertyGrid.AppendProperty( curbType,
                                                               segmentID,
                                                               "Configuration",
                                                               _RoadDataManager.CurrentSegment.CurbGutters.Right,
                                                               "Configuration",
                                                               "",
                                                               new PropertyValueDisplayedAsAttribute( false, Lookups.CurbGutterConfigurationLookup.ToArray() ) );

            configurationNote = _SmartPropertyGrid.AppendHyperLinkProperty( configuration,
                                                                            ( int ) PropertyIDs.LookupEditConfiguration,
                                                                            "Edit Lookup Values...",
                                                                            "" );

            _SmartPropertyGrid.ExpandProperty( configurationNote,
                                               false );

            yearBuilt = _SmartPropertyGrid.AppendProperty( curbType,
                                                           segmentID,
                                                           "Year Built",
                                                           _RoadDataManager.CurrentSegment.CurbGutters.Right,
                                                           "YearBuiltString",
                                                           "" );

            yearBuilt.Property.Value.Validator =
                new PropertyValidatorMinMaxEx( ( Int16 ) 1900,
                                               ( Int16 ) DateTime.Now.Year );

            rating = _SmartPropertyGrid.AppendProperty( curbType,
                                                        segmentID,
                                                        "Rating",
                                                        _RoadDataManager.CurrentSegment.CurbGutters.Right,
                                                        "Rating",
                                                        "" );

            ratingYear = _SmartPropertyGrid.AppendProperty( curbType,
                                                            segmentID,
                                                            "Rating Year",
                                                            _RoadDataManager.CurrentSegment.CurbGutters.Right,
                                                            "RatingYearString",
                                                            "" );

            ratingYear.Property.Value.Validator =
                new PropertyValidatorMinMaxEx( ( Int16 ) 1900,
                                               ( Int16 ) DateTime.Now.Year );

            // The right side's copy link carries RightToLeft, so it copies in the reverse
            // direction.
            toNext = _SmartPropertyGrid.AppendHyperLinkProperty( curbType,
                                                                 ( int ) PropertyIDs.RightToLeft,
                                                                 "Copy Right Values to Left...",
                                                                 "" );

            // Initial expansion of the right Type row, using the same "ID above 1" rule.
            if ( _RoadDataManager.CurrentSegment.CurbGutters.Right.Type.ID > 1 )
            {
                _SmartPropertyGrid.ExpandProperty( curbType,
                                                   true );
            }

            // The labels are refitted once every row on both sides has been added.
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        /// <summary>
        /// Returns true only when the Road module permission is exactly Write. Any other value
        /// returns false, showing a warning dialog first if showMessage is true.
        /// </summary>
        private bool GetWritePermissions( bool showMessage )
        {
            if ( CoreUtils.GlobalUserInfo[RoadsoftModuleType.Road] !=
                 ModulePermissions.Write )
            {
                if ( showMessage )
                {
                    MessageBox.Show( "You do not have write permissions for the Road Layer",
                                     "Permission Denied.", MessageBoxButtons.OK,
                                     MessageBoxIcon.Warning );
                }
                return false;
            }
            return true;
        }
        #endregion

        #region Component Designer generated code/Dispose Method
        /// <summary>
        /// Detaches this form's handlers from the parent and the data manager, so those objects no
        /// longer call into a disposed form.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                // This line sits outside any try, unlike the two data-manager unsubscriptions
                // below.
                _Parent.RefreshForms -= _Parent_RefreshForms;

                if ( components != null )
                {
                    components.Dispose();
                }

                if ( _RoadDataManager != null )
                {
                    try
                    {
                        // A failure while unsubscribing is written to Trace and swallowed, so the
                        // next unsubscription and base.Dispose still run.
                        _RoadDataManager.CurrentSegmentChanged -= _RoadDataManager_SegmentSelectionChanged;
                    }
                    catch ( Exception ex )
                    {
                        Trace.WriteLine( "Swallowed exception (" + ex.GetType().Name + ") unhooking _RoadDataManager.SelectionChanged: " + ex,
                                         typeof ( CurbGutterForm ).Name );
                    }

                    try
                    {
                        _RoadDataManager.SegmentChangesUndone -= _RoadDataManager_SegmentChangesUndone;
                    }
                    catch ( Exception ex )
                    {
                        Trace.WriteLine( "Swallowed exception (" + ex.GetType().Name + ") unhooking _RoadDataManager.SegmentChangesUndone: " + ex,
                                         typeof ( CurbGutterForm ).Name );
                    }
                }
            }
            // Runs whether or not disposing is true, and after the handlers above.
            base.Dispose( disposing );
        }

        /// <summary>
        /// Creates the grid, fills the dock panel and allows all five dock areas. It hides the
        /// close button and wires the grid's expanded, changed and hyperlink events and the form's
        /// Load event to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            _SmartPropertyGrid = new PropertyGrid();
            ( ( System.ComponentModel.ISupportInitialize ) ( _SmartPropertyGrid ) ).BeginInit();
            SuspendLayout();

            _SmartPropertyGrid.BorderStyle = BorderStyle.None;
            _SmartPropertyGrid.CommentsHeight = 70;
            _SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            _SmartPropertyGrid.Dock = DockStyle.Fill;
            _SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            _SmartPropertyGrid.Location = new System.Drawing.Point( 0, 0 );
            _SmartPropertyGrid.Name = "_SmartPropertyGrid";
            _SmartPropertyGrid.NavigationKeyMode = PropertyGrid.NavigationKeyModes.TabKey;
            _SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            _SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            _SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            _SmartPropertyGrid.Size = new System.Drawing.Size( 339, 405 );
            _SmartPropertyGrid.TabIndex = 7;
            _SmartPropertyGrid.TabKeyNavigationMode = PropertyGrid.TabKeyNavigationModes.NextProperty;
            _SmartPropertyGrid.Text = "propertyGrid1";
            _SmartPropertyGrid.ToolTipMode = PropertyGrid.ToolTipModes.ToolTipsOnValuesAndLabels;
            _SmartPropertyGrid.PropertyExpanded += _SmartPropertyGrid_PropertyExpanded;
            _SmartPropertyGrid.PropertyChanged += _SmartPropertyGrid_PropertyChanged;
            _SmartPropertyGrid.HyperLinkPropertyClicked += _SmartPropertyGrid_HyperLinkPropertyClicked;

            AutoHidePortion = 0.4;
            AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size( 339, 405 );
            CloseButton = false;
            CloseButtonVisible = false;
            Controls.Add( _SmartPropertyGrid );
            DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document |
                        WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft |
                        WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight |
                        WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop |
                        WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom;
            Icon = Resources.curb_icon;
            Name = "CurbGutterForm";
            Text = "Curb/Gutter";
            Load += Form_Load;
            ( ( System.ComponentModel.ISupportInitialize ) ( _SmartPropertyGrid ) ).EndInit();
            ResumeLayout( false );
        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The single control on the form. PopulateData fills it and the event handlers read it.
        /// </summary>
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        #endregion
    }
}
