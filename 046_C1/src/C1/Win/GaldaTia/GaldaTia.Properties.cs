using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Resources;
using System.Data;

using C1.Win.GaldaTia.Util;
using C1.Win.GaldaTia.Util.Xml;
using C1.Win.GaldaTia.Util.Xml.Serialization;
using C1.Win.GaldaTia.BaseGrid;
using C1.Win.GaldaTia.Design;
using C1.Win.GaldaTia.Localization;

namespace C1.Win.GaldaTia
{
    public partial class GaldaTia : C1.Win.GaldaTia.BaseGrid.Frame, C1.Win.C1Themes.Shared.IC1ThemeControl
	{
		/// <summary>
		/// Sets/returns picture displayed for the AddNew row in the record selector column
		/// </summary>
		/// <remarks>
		/// Sets/returns picture displayed for the AddNew row in the record selector column
		/// </remarks>
		[
		Localizable(true),
		C1Category("Display"),
		C1Description("GaldaTia.PictureAddnewRow", "Sets/returns picture displayed for the AddNew row in the record selector column"),
		Layout,
		Editor(typeof(ImageEditor), typeof(UITypeEditor)),
		]
		public Image PictureAddnewRow
		{
			get
			{
				return this.Glyphs[GlyphType.AddNewRow];
			}
			set
			{
				this.Glyphs[GlyphType.AddNewRow] = value;
			}
		}

		/// <summary>
		/// Returns True if the PictureAddnewRow was changed from the default image.  False if it is 
		/// still the image used when the control was created.  
		/// </summary>
		/// <returns>Boolean representing whether the property has been changed.</returns>
        /// <remarks>
        /// Returns True if the PictureAddnewRow was changed from the default image.  False if it is 
        /// still the image used when the control was created.  
        /// </remarks>
		protected bool ShouldSerializePictureAddnewRow()
		{
            // Serialization follows the glyph table's default flag rather than an image
            // comparison. This property has no DefaultValue attribute, so this method and
            // ResetPictureAddnewRow decide designer behavior.
            return (Glyphs.UsesDefaultGlyph(GlyphType.AddNewRow) == false);
		}

        /// <summary>
        /// Resets the PictureAddnewRow property to its default value.
        /// </summary>
        /// <remarks>
        /// Resets the PictureAddnewRow property to its default value.
        /// </remarks>
		protected void ResetPictureAddnewRow()
		{
            // Assigning null is how the glyph table is returned to its default image here.
            Glyphs[GlyphType.AddNewRow] = null;
		}


        /// <summary>
        /// Sets/returns picture displayed for the FilterBar row in the record selector column
        /// </summary>
        /// <remarks>
        /// Sets/returns picture displayed for the FilterBar row in the record selector column
        /// </remarks>
        [
        DefaultValue(null),
        Localizable(true),
        C1Category("Display"),
        C1Description("GaldaTia.PictureFilterBar", "Sets/returns picture displayed for the FilterBar row in the record selector column"),
        Layout,
        Editor(typeof(ImageEditor), typeof(UITypeEditor)),
        ]
        public Image PictureFilterBar
        {
            get
            {
                // With DefaultValue(null), the designer saves this picture whenever it reads back
                // non-null.
                return Glyphs[GlyphType.FilterBar];
            }
            set
            {
                Glyphs[GlyphType.FilterBar] = value;
            }
        }


        /// <summary>
        /// Sets/returns picture displayed for a standard row in the record selector column
        /// </summary>
        /// <remarks>
        /// Sets/returns picture displayed for a standard row in the record selector column
        /// </remarks>
        [
        DefaultValue(null),
        Localizable(true),
        C1Category("Display"),
        C1Description("GaldaTia.PictureStandardRow", "Sets/returns picture displayed for a standard row in the record selector column"),
        Layout,
        Editor(typeof(ImageEditor), typeof(UITypeEditor)),
        ]
        public Image PictureStandardRow
        {
            get
            {
                return Glyphs[GlyphType.StandardRow];
            }
            set
            {
                Glyphs[GlyphType.StandardRow] = value;
            }
        }


        /// <summary>
        /// Sets/returns picture displayed for the header row in the record selector column
        /// </summary>
        /// <remarks>
        /// Sets/returns picture displayed for the header row in the record selector column
        /// </remarks>
        [
        DefaultValue(null),
        Localizable(true),
        C1Category("Display"),
        C1Description("GaldaTia.PictureHeaderRow", "Sets/returns picture displayed for the header row in the record selector column"),
        Layout,
        Editor(typeof(ImageEditor), typeof(UITypeEditor)),
        ]
        public Image PictureHeaderRow
        {
            get
            {
                return Glyphs[GlyphType.HeaderRow];
            }
            set
            {
                Glyphs[GlyphType.HeaderRow] = value;
            }
        }

        /// <summary>
        /// Sets/returns picture displayed for the footer row in the record selector column
        /// </summary>
        /// <remarks>
        /// Sets/returns picture displayed for the footer row in the record selector column
        /// </remarks>
        [
        DefaultValue(null),
        Localizable(true),
        C1Category("Display"),
        C1Description("GaldaTia.PictureFooterRow", "Sets/returns picture displayed for the footer row in the record selector column"),
        Layout,
        Editor(typeof(ImageEditor), typeof(UITypeEditor)),
        ]
        public Image PictureFooterRow
        {
            get
            {
                return Glyphs[GlyphType.FooterRow];
            }
            set
            {
                Glyphs[GlyphType.FooterRow] = value;
            }
        }

        #region Print/Preview



        /// <summary>
        /// Sets/returns information related to printing the grid 
        /// </summary>
        /// <remarks>
        /// Sets/returns information related to printing the grid 
        /// </remarks>
        [
        Localizable(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        C1Category("Printing"),
        C1Description("GaldaTia.PrintInfo", "Sets/returns information related to printing the grid"),
        Layout,
        ]
        public PrintInfo PrintInfo
        {
            // Read-only, with Content serialization, so the designer saves the members of this
            // object rather than replacing it.
            get
            {
                return printInfo;
            }
        }


        /// <summary>
        /// Sets/returns information related to print preview window of the grid
        /// </summary>
        /// <remarks>
        /// Sets/returns information related to print preview window of the grid
        /// </remarks>
        [
        Localizable(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        C1Category("Printing"),
        C1Description("GaldaTia.PreviewInfo", "Sets/returns information related to print preview window of the grid"),	
        ]
        public PrintPreviewWinSettings PreviewInfo
        {
            // Read-only with Content serialization, like PrintInfo.
            get
            {
                return previewWinSettings;
            }
        }


        #endregion
	
        #region RecordSelector
        /// <summary>
        /// Shows/hides record selection panel at left of grid
        /// </summary>
        /// <remarks>
        /// Shows/hides record selection panel at left of grid
        /// </remarks>
        [
        Localizable(true),
        DefaultValue(true),
        C1Category("Display"),
        C1Description("GaldaTia.RecordSelectors", "Shows/hides record selection panel at left of grid")	
        ]
        public bool RecordSelectors
        {
            get
            {
                // Reads the active split only, while the setter writes every split. When splits
                // differ, the result depends on which split is current.
                return viewManager.ActiveView.AllowRowSizing2;
            }
            set
            {
                // Overrides any per-split setting on every split. The foreach casts each element
                // to Split.
                foreach (Split split in splitCollection)
                {
                    split.RecordSelectors = value;
                }
            }
        }

        /// <summary>
        /// Sets/returns the record selector width
        /// </summary>
        /// <remarks>
        /// Sets/returns the record selector width
        /// </remarks>
        [
        Localizable(true),
        C1Category("Display"),
        C1Description("GaldaTia.RecordSelectorWidth", "Sets/returns the record selector width"),
        Layout
        ]
        public int RecordSelectorWidth
        {
            get
            {
                return scrollBarWidth;
            }
            set
            {
                scrollBarWidth = value;

                // A width of 0 is stored as the system vertical scroll bar width. If that width is
                // 17, setting 0 reads back as 17.
                if (value == 0)
                {
                    scrollBarWidth = SystemInformation.VerticalScrollBarWidth;
                }


                // Splits receive the value as given, so after setting 0 each split gets 0 while
                // this property reports the system width.
                foreach (Split split in splitCollection)
                {
                    split.RecordSelectorWidth = value;
                }
            }
        }

        /// <summary>
        /// Returns True if the RecordSelectorWidth differs from its default value.
        /// </summary>
        /// <remarks>
        /// Returns True if the RecordSelectorWidth differs from its default value.
        /// </remarks>
        protected bool ShouldSerializeRecordSelectorWidth()
        {
            // The default depends on the running system's scroll bar width. Both 0 and an explicit
            // width equal to that system width are left out of serialization.
            return ( scrollBarWidth != SystemInformation.VerticalScrollBarWidth );
        }

        #endregion

		#region Row

         /// <summary>
         /// Sets/returns position of current row
         /// </summary>
         /// <remarks>
         /// Sets/returns position of current row
         /// </remarks>
         [
         Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
         C1Description("GaldaTia.Row", "Sets/returns position of current row")	
         ]
        public int Row
        {
            get
            {
                // Reports the current row of the active split only.
                return viewManager.ActiveView.CurrentRow;
            }
            set
            {
                // The requested position is recorded before BeforeRowColChange is raised. It stays
                // recorded even when a handler cancels the move.
                positionRecorder.Record(splitCollection.IndexOf(viewManager.ActiveView), value, viewManager.ActiveView.CurrentColumn);

                // BeforeRowColChange is raised only when the active split reports it can move to
                // the row. Otherwise no event is raised, and every split is still asked to move.
                if ( viewManager.ActiveView.CanMoveToRow(value)) 
                {
                    CancelEventArgs e_ = new CancelEventArgs();
                    RaiseBeforeRowColChange(e_);

                    if (e_.Cancel)
                        return;
                }


                // Every split receives the same row, so all splits stay on one current row.
                foreach (Split split in splitCollection)
                {
                    split.MoveToRow(value, false);
                }

            }
        }

		#endregion

        #region ScrollTips
        /// <summary>
        /// Enables/disables scroll tips
        /// </summary>
        /// <remarks>
        /// Enables/disables scroll tips
        /// </remarks>
        [
        C1Category("Display"),
        DefaultValue(false),
        Layout,
        Localizable(true),
        C1Description("GaldaTia.ScrollTips", "Enables/disables scroll tips")
        ]
        public bool ScrollTips
        {
            get
            {
                return this.scrollTips;
            }
            set
            {
                scrollTips = value;
            }
        }
        #endregion

        #region SelectedRows
        /// <summary>
        /// Contains a collection of selected rows
        /// </summary>
        /// <remarks>
        /// Contains a collection of selected rows
        /// </remarks>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        C1Description("GaldaTia.SelectedRows", "Contains a collection of selected rows")	
        ]
        public SelectedRowCollection SelectedRows
        {
            get
            {
                return selectedRows;
            }
        }
        #endregion


        #region SelectedCols
        /// <summary>
        /// Contains a collection of selected C1DataColumns
        /// </summary>
        /// <remarks>
        /// Contains a collection of selected C1DataColumns
        /// </remarks>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        C1Description("GaldaTia.SelectedCols", "Contains a collection of selected C1DataColumns")	
        ]
        public SelectedColumnCollection SelectedCols
        {
            get
            {
                return selectedColumns;
            }
        }


        #endregion

        #region SelectionLength
        /// <summary>
        /// Sets/returns length of selected text
        /// </summary>
        /// <remarks>
        /// Gets length of highlighted text
        /// </remarks>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        C1Description("GaldaTia.SelectionLength", "Sets/returns length of selected text")
        ]

        public int SelectionLength
        {
            get
            {
                if (viewManager.ActiveView.IsEditing == false)
                {
                    return 0;
                }

                return viewManager.ActiveView.ActiveEditor.SelectionLength;
            }
            set
            {
                // A negative length throws even when no cell is being edited.
                if (value < 0)
                {
                    throw new Exception(Localization.Strings.InvalidLength);
                }

                // When no cell is being edited, a non-negative length is discarded without error.
                // The getter then reports 0.
                if (viewManager.ActiveView.IsEditing)
                {
                    viewManager.ActiveView.ActiveEditor.SelectionLength = value;
                }

            } // set
        }

        #endregion

        #region SelectionStart

        /// <summary>
        /// Sets/returns start of selected text
        /// </summary>
        /// <remarks>
        /// Gets/Sets Character start position of highlighted text in a textbox control
        /// </remarks>
        [
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		C1Description("GaldaTia.SelectionStart", "Sets/returns start of selected text")
        ]
        public int SelectionStart
        {
            get
            {
                if( viewManager.ActiveView.IsEditing )
                    return viewManager.ActiveView.ActiveEditor.SelectionStart;
                return 0;
            }
            set
            {
                // No range check is made here; the value goes straight to the active editor and is
                // dropped when not editing.
                if( viewManager.ActiveView.IsEditing )
                    viewManager.ActiveView.ActiveEditor.SelectionStart = value;
            }
        }
        #endregion


        #region SelectedText

        /// <summary>
        /// Sets/returns selected text
        /// </summary>
        /// <remarks>
        /// Gets the currently selected text in the TextBox
        /// </remarks>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		C1Description("GaldaTia.SelectedText", "Sets/returns selected text")
        ]
        public string SelectedText
        {
            get
            {
                // Returns an empty string when not editing. The setter likewise ignores
                // assignments unless an editor is active.
                if( viewManager.ActiveView.IsEditing )
                    return viewManager.ActiveView.ActiveEditor.SelectedText;

                return string.Empty;
            }
            set
            {
                if( viewManager.ActiveView.IsEditing )
                    viewManager.ActiveView.ActiveEditor.SelectedText = value;
            }
        }

        #endregion


        #region SelRange

        /// <summary>
        /// Returns true if a range of cells is selected
        /// </summary>
        /// <remarks>
        /// Returns true if a range of cells is selected
        /// </remarks>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		C1Description("GaldaTia.SelRange", "Returns true if a range of cells is selected")	
        ]
        public bool SelRange
        {
            get
            {
                return isRangeSelected;
            }
        }
        #endregion

        #region SplitIndex
        /// <summary>
        /// Sets/returns index of the current split in the grid
        /// </summary>
        /// <remarks>
        /// Gets the current grid split being edited by the user.
        /// </remarks>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        C1Category("Display"),
        C1Description("GaldaTia.SplitIndex", "Sets/returns index of the current split in the grid")	
        ]
        public int SplitIndex
        {
            get
            {
                // The index is that of the active split within splitCollection.
                return splitCollection.IndexOf(viewManager.ActiveView);
            }

            set
            {
                // The value is used directly as a position in splitCollection, with no range check
                // in this setter.
                viewManager.SetActiveView(splitCollection[value]);
            }
        }
        #endregion

        #region SpringMode
        /// <summary>
        /// Returns true if columns in the current split size with the split or sets it for all splits
        /// </summary>
        /// <remarks>
        /// Returns true if columns in the current split size with the split
        /// </remarks>
        [
        Localizable(true),
        C1Category("Behavior"),
        DefaultValue(false),
        C1Description("GaldaTia.SpringMode", "Returns true if columns in the current split size with the split or sets it for all splits")	
        ]
        public bool SpringMode
        {
            get
            {
                // Reads the active split only. The setter writes every split.
                return viewManager.ActiveView.IsDragging;
            }

            set
            {
                foreach (BaseGrid.View split in splitCollection)
                {
                    split.IsDragging = value;
                }

                // The spring layout pass runs only at runtime and only when enabling. Turning the
                // mode off stores false on each split and runs no layout pass here.
                if (value && (this.DesignMode == false))
                {
                    viewManager.AdjustAllViews();
                }
            }
        }
        #endregion

        #region TabAcrossSplits

        /// <summary>
        /// Allows/disallows user to cross split boundaries using the tab and arrow keys
        /// </summary>
        /// <remarks>
        /// Allows/disallows user to cross split boundaries using the tab and arrow keys
        /// </remarks>
        [
        Localizable(true),
        C1Category("Behavior"),
        DefaultValue(false),
        Layout,
        C1Description("GaldaTia.TabAcrossSplits", "Allows/disallows user to cross split boundaries using the tab and arrow keys")	
        ]
        public bool TabAcrossSplits
        {
            get
            {
                return tabAcrossSplits;
            }
            set
            {
                tabAcrossSplits = value;
            }
        }
        #endregion

        #region TabAction
        /// <summary>
        /// Defines behavior of the tab key in grid
        /// </summary>
        /// <remarks>
        /// Defines behavior of the tab key in grid
        /// </remarks>
        [            
        DefaultValue(TabActionEnum.ControlNavigation),
        C1Category("Behavior"),
		Layout,
        C1Description("GaldaTia.TabAction", "Defines behavior of the tab key in grid")	
        ]
        public TabActionEnum TabAction
        {
            get
            {
                return tabAction;
            }
            set
            {
                tabAction = value;
            }
        }
        #endregion

		#region VisibleCols

         /// <summary>
         /// Returns number of visible columns in the current split
         /// </summary>
         /// <remarks>
         /// Returns number of visible columns in the current split
         /// </remarks>
         [
         Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
         C1Description("GaldaTia.VisibleCols", "Returns number of visible columns in the current split")	
         ]
        public int VisibleCols
        {
            get
            {
                // Counts columns in the active split only.
                return viewManager.ActiveView.VisibleColumnSpan;
            }
        }
		#endregion

		#region VisibleRows

        /// <summary>
        /// Returns number of visible displayed rows
        /// </summary>
        /// <remarks>
        /// Returns number of visible displayed rows
        /// </remarks>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        C1Description("GaldaTia.VisibleRows", "Returns number of visible displayed rows")	
        ]
        public int VisibleRows
        {
            get
            {
                int lastRow = viewManager.ActiveView.GetLastVisibleRow();
                int firstRow = viewManager.ActiveView.GetFirstVisibleRow();

                // In case of it's empty Rows		
                if (lastRow == -1 || firstRow == -1)
                    return 0;

                // The range is inclusive at both ends. First row 5 and last row 9 give 5 visible
                // rows.
                return lastRow - firstRow + 1;
            }

        }
        #endregion

        #region WrapCellPointer
        /// <summary>
        /// Defines behavior of tab and arrow keys at row boundaries
        /// </summary>
        /// <remarks>
        /// Defines behavior of tab and arrow keys at row boundaries
        /// </remarks>
        [
        Localizable(true),
        DefaultValue(false),
        C1Category("Behavior"),
        Layout,
        C1Description("GaldaTia.WrapCellPointer", "Defines behavior of tab and arrow keys at row boundaries")	
        ]
        public bool WrapCellPointer
        {
            get
            {
                return wrapCellPointer;
            }
            set
            {
                wrapCellPointer = value;
            }
        }
        #endregion

		#region VScrollBar

         /// <summary>
         /// Vertical Scroll Bar
         /// </summary>
         /// <remarks>
         /// Vertical Scroll Bar
         /// </remarks>
        [ 
        C1Category("ScrollBars"),
        C1Description("GaldaTia.VScrollBar", "Vertical Scroll Bar")
        ]
        public VBar VScrollBar 
        {
            get 
            { 
                // Returns null when there is no active split. Most other properties here use
                // ActiveView without this check.
                if (viewManager.ActiveView != null)
                    return viewManager.ActiveView.VerticalBar;

                return null;
            }
        }
		#endregion

		#region HScrollBar

		/// <summary>
		/// Horizontal Scroll Bar
		/// </summary>
		/// <remarks>
		/// Horizontal Scroll Bar
		/// </remarks>
        [ 
        C1Category("ScrollBars"),
        C1Description("GaldaTia.HScrollBar", "Horizontal Scroll Bar"),
		Browsable(true)
		]
        public HBar HScrollBar
        {
            get
            {
                // Null when no split is active, as for VScrollBar.
                if (viewManager.ActiveView != null)
                    return viewManager.ActiveView.HorizontalScrollBar;

                return null;
            }
        }
		#endregion

		#region DataView

		/// <summary>
		/// Allows different Views of the data
		/// </summary>
		/// <remarks>
		/// Allows different Views of the data
		/// </remarks>
        [
		Browsable(true),
        C1Category("Display"),
        C1Description("GaldaTia.DataView", "Allows different Views of the data"),	
        DefaultValue(DataViewEnum.Normal),
		Layout
        ]
        public DataViewEnum DataView
        {
            get
            {
                return dataViewMode;
            }
            set
            {
                bool fMultiLinesFixed = false;
				// Assigning the current mode again does nothing, so it never resets views or
				// clears grouping.
				if (dataViewMode != value)
				{
					// Views are reset and the grouping is cleared while dataViewMode still holds
					// the old mode. The new mode is stored only after these steps, just before
					// RebuildViews.
					viewManager.ResetViews();

					// Grouping is discarded only when leaving GroupBy with at least one grouped
					// column. ReleaseCapture is called only in that case.
					if ((dataViewMode == DataViewEnum.GroupBy) && (this.groupedColumns.Count > 0))
					{
						groupedColumns.Clear(); 
						this.ReleaseCapture();
					}

					// PrepareHierarchical runs before the mode changes and before RebuildViews, so
					// the rebuild sees the prepared view manager.
					if (value == DataViewEnum.Hierarchical)
						viewManager.ClearEditState();

					if (value == DataViewEnum.MultipleLinesFixed)
					{
                        // The default of two lines applies only in the designer or outside
                        // InEndInit. While InEndInit is set at runtime, a LinesPerRow of 0 is left
                        // as it is and no sub-lines are assigned in this setter.
                        if (!InEndInit || this.DesignMode)
                        {
                            if (this.LinesPerRow == 0)
                                this.LinesPerRow = 2;
                            // Assigning LinesPerRow here goes through its setter while
                            // dataViewMode still holds the old mode, so that setter skips
                            // AssignSubLines and only recalculates layout. Sub-lines are assigned
                            // later, after RebuildViews, through fMultiLinesFixed.
                            fMultiLinesFixed = true;
                        }
					}

					// Stored after the preparatory steps and before RebuildViews, so the rebuild
					// and everything after it run under the new mode.
					dataViewMode = value;

					this.RebuildViews();
					
					// For Inverted and Form, a positive ViewRowHeight is applied again after the
					// rebuild. A value of zero or less leaves the rebuilt row heights unchanged.
					if ((value == DataViewEnum.Inverted) || (value == DataViewEnum.Form))
					{
						if (ViewRowHeight > 0)
							viewManager.SetDisplayColumnHeight(ViewRowHeight);
					}

					// Runs after RebuildViews so the rebuilt splits get their sub-lines. The
					// foreach casts each split to ColumnSplit, so any other element type throws
					// InvalidCastException.
					if (fMultiLinesFixed)
					{
						foreach (ColumnSplit split in splitCollection)
						{
							split.AssignSubLines();
						}
					}

					Invalidate();
				}
            }
        }
        #endregion

		#region DirectionAfterEnter
		/// <summary>
		/// New cell location when the enter key is pressed
		/// </summary>
		/// <remarks>
		/// New cell location when the enter key is pressed
		/// </remarks>
		[
		DefaultValue(DirectionAfterEnterEnum.MoveRight),
		C1Category("Behavior"),
		Layout,
		C1Description("GaldaTia.DirectionAfterEnter", "New cell location when the enter key is pressed")	
		]
		public DirectionAfterEnterEnum DirectionAfterEnter
		{
			get
			{
				return directionAfterEnter;
			}
			set
			{
				directionAfterEnter = value;
			}
		}
		#endregion

        #region GroupByCaption
        /// <summary>
        /// Sets/returns the text displayed in the group by box when no groupings are defined
        /// </summary>
        /// <remarks>
        /// Sets/returns the text displayed in the group by box when no groupings are defined
        /// </remarks>
        [
        Localizable(true),
        C1Category("Appearance"),
        Layout,
        C1Description("GaldaTia.GroupByCaption", "Sets/returns the text displayed in the group by box when no groupings are defined")
        ]
        public string GroupByCaption
        {
            get
            {
                return groupByCaptionText;
            }
            set
            {
                groupByCaptionText = value;
                this.Invalidate();
            }
        }
        #endregion

        #region GroupedColumns
        /// <summary>
        /// Contains a collection of C1DataColumn objects that represent the columns being grouped
        /// </summary>
        /// <remarks>
        /// Contains a collection of C1DataColumn objects that represent the columns being grouped
        /// </remarks>
        [
        C1Category("Data"),
        C1Description("GaldaTia.GroupedColumns", "Contains a collection of C1DataColumn objects that represent the columns being grouped")	
        ]
        public GroupedColumnCollection GroupedColumns
        {
            get
            {
                return groupedColumns;
            }
        }

        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		CollectionElementType(typeof(int)),
        TypeSerialization(TypeSerialization.FullName)
        ]
        internal int[] GroupedColumnIndexes
        {
            // The getter rebuilds the array from groupedColumns on every read, in grouping order.
            // If columns at positions 3 and 0 are grouped in that order, it returns {3, 0}.
            get 
            {

                // While groupedColumns is non-null, an array passed to the setter is replaced on
                // the next read. The stored array is returned as it is only when groupedColumns is
                // null.
                if (groupedColumns != null)
                {
                    int nGroupedColumnLen = groupedColumns.Count;
                    groupedColumnIndexes = new int[nGroupedColumnLen];

                    for (int nIndex = 0; nIndex < nGroupedColumnLen; nIndex++)
                    {
                        C1DataColumn obj = groupedColumns[nIndex];
                        groupedColumnIndexes[nIndex] = columnCollection.IndexOf(obj);
                    }
                }

                return groupedColumnIndexes; 
            }
            // Stores the array without checking it against groupedColumns or columnCollection.
            set
            {
                groupedColumnIndexes = value;
            }
        }
        #endregion

        #region GroupByAreaVisible
        /// <summary>
        /// Controls the visibility of the Grouping area
        /// </summary>
        /// <remarks>
        /// Controls the visibility of the Grouping area
        /// </remarks>
        [
        Localizable(true),
        C1Category("Appearance"),
        DefaultValue(true),
        Layout,
        C1Description("GaldaTia.GroupByAreaVisible", "Controls the visibility of the Grouping area")	
        ]
        public bool GroupByAreaVisible
        {
            get
            {
                return groupByAreaShown;
            }
            set
            {
                // Layout is recalculated and the grid repainted only when visibility actually
                // changes. The frame layout is updated before the view manager recalculates.
                if (groupByAreaShown != value )
                {
                    groupByAreaShown = value;
                    base.UpdateLayout();
                    this.viewManager.RecalculateLayout();
                    Invalidate();
                }
            }
        }
        #endregion

		#region GroupByRectangle
		/// <summary>
		/// Returns the Rectangle occupied by the Grouping area.
		/// </summary>
		/// <remarks>
		/// Returns the Rectangle occupied by the Grouping area.
		/// </remarks>
 		[C1Description("GaldaTia.GroupByRectangle", "Returns the Rectangle occupied by the Grouping area.")]	
        public Rectangle GroupByRectangle
		{
			get
			{
                return FilterBarArea;
			}
		}
		#endregion


        
        #region ShouldSerializeGroupByCaption

       /// <summary>
       /// Returns True if the GroupByCaption differs from its default text.
       /// </summary>
       /// <remarks>
       /// Returns True if the GroupByCaption differs from its default text.
       /// </remarks>
        private bool ShouldSerializeGroupByCaption()
        {
            // The localized DragColumnHeaderHere text counts as the default. A caption equal to it
            // is not saved by the designer.
            return (groupByCaptionText != Localization.Strings.DragColumnHeaderHere );
        }
        #endregion


        #region DeadAreaBackColor

        /// <summary>
        /// Background color of the dead area in the grid
        /// </summary>
        /// <remarks>
        /// Background color of the dead area in the grid
        /// </remarks>
        [
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        C1Category("Appearance"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        C1Description("GaldaTia.DeadAreaBackColor", "Background color of the dead area in the grid"),
		Obsolete("Use the BackColor property")		
        ]
        public Color DeadAreaBackColor
        {
            get
            {
                return this.BackColor;
            }

            set
            {
                // Obsolete alias for BackColor; it assigns only when the color differs.
                if (this.BackColor != value)
                    this.BackColor = value;
            }
        }
        #endregion

		#region LinesPerRow

		/// <summary>
		/// Number of lines per row in MultipleLinesFixed dataview
		/// </summary>
		/// <remarks>
		/// Number of lines per row in MultipleLinesFixed dataview
		/// </remarks>
		[
		Browsable(true),
		C1Category("Appearance"),
		Layout,
        Localizable(true),
        DefaultValue(0),
		C1Description("GaldaTia.LinesPerRow", "Number of lines per row in MultipleLinesFixed dataview")	
		]
		public int LinesPerRow
		{
			get
			{
				return this.linesPerRow;
			}
			set
			{
				// Setting the current value skips the layout recalculation and repaint.
				if (value != linesPerRow)
				{
					linesPerRow = value;
                    // Sub-lines are reassigned only for a positive count in MultipleLinesFixed
                    // view. Zero or negative values are stored without a range check, and layout
                    // is still recalculated.
                    if ((value > 0) && (this.DataView == DataViewEnum.MultipleLinesFixed))
                    {
					foreach (ColumnSplit split in splitCollection)
					{
						split.AssignSubLines();
                    }
                    }
                    viewManager.RecalculateLayout();
                    Invalidate();

 				}
			}
		}
		#endregion

        #region MaintainRowCurrency
 
		/// <summary>
		/// Controls how the grid maintains row currency when the datasource is sorted.
		/// </summary>
		/// <remarks>
		/// Controls how the grid maintains row currency when the datasource is sorted.
		/// </remarks>
		[
		DefaultValue(false),
		C1Category("Behavior"),
		Layout,
		C1Description("GaldaTia.MaintainRowCurrency", "Controls how the grid maintains row currency when the datasource is sorted."),
		]
        public bool MaintainRowCurrency
		{
			get
			{
				return currentRowState.isTracking;
			}
			set
			{
				// Writes to the shared current-row state only when the value changes.
				if (value != currentRowState.isTracking)
				{
					currentRowState.isTracking = value;
				}
			}
		}
        
        #endregion

		#region RowDivider

		/// <summary>
		/// The style of the border drawn between grid rows.
		/// </summary>
		/// <remarks>
		/// The style of the border drawn between grid rows. You cannot set the RowDivider 
		/// directly. Instead, you set the GridLines.Color and GridLines.Style properties.
		/// </remarks>
		[ 
		Browsable(true),
		C1Category("Appearance"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Layout,
		C1Description("GaldaTia.RowDivider", "The style of the border drawn between grid rows.")
		]
		public GridLines RowDivider 
		{
			// Read-only; the color and style are changed through the returned GridLines object.
			get 
			{ 
				return gridLines;
			}
		}

           /// <summary>
           /// Returns True if the RowDivider was changed from the default color or style.  False if it is 
           /// still the color and style used when the control was created.  
           /// </summary>
           /// <returns>Boolean representing whether the property has been changed.</returns>
           /// <remarks>
           /// Returns True if the RowDivider was changed from the default color or style.  False if it is 
           /// still the color and style used when the control was created.  
           /// </remarks>
           protected virtual bool ShouldSerializeRowDivider()
		{
			// The default is a DarkGray single line. A change to either the color or the style
			// causes the whole object to be serialized.
			return (RowDivider.Color != Color.DarkGray) || (RowDivider.Style != LineStyleEnum.Single);						
		}
		#endregion
	
		#region RowSubDividerColor

		/// <summary>
		/// Color of the subrow divider in a multi-line grid
		/// </summary>
		/// <remarks>
		/// Color of the subrow divider in a multi-line grid
		/// </remarks>
		[
		Browsable(true),
		C1Category("Appearance"),
		Layout,
		Localizable(true),
		C1Description("GaldaTia.RowSubDividerColor", "Color of the subrow divider in a multi-line grid")	
		]
		public Color RowSubDividerColor
		{
			get
			{
				return this.gridLines2.Color;
			}
			set
			{
				// Repaints only when the color actually changes.
				if ( gridLines2.Color != value)
				{
					gridLines2.Color = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Only the color of this second line set is exposed, and it is saved only when it differs
		/// from DarkGray.
		/// </summary>
		protected virtual bool ShouldSerializeRowSubDividerColor()
		{
			return this.gridLines2.Color != Color.DarkGray;
		}

		#endregion

        #region ChildGrid

        /// <summary>
        /// Sets the child grid control when using master/detail
        /// </summary>
        /// <remarks>
        /// Sets the child grid control when using master/detail
        /// </remarks>
        [
        DefaultValue(null),
        C1Description("GaldaTia.ChildGrid", "Sets the child grid control when using master/detail")	
        ]
        public GaldaTia ChildGrid
        {
            get
            {
                return childGridControl;
            }
            set
            {
                // The reference is stored before the null check, so assigning null clears the
                // child grid without touching the previous one.
                childGridControl = value;

                if (value != null)
                {
                    // The child grid is hidden only at runtime, so it stays visible for editing in
                    // the designer.
                    if (this.DesignMode == false)
                        value.Visible = false;

                    childGridControl.Leave += new EventHandler(OnIgnoredEvent);
                    Invalidate();
                    // TabStop is turned off so Tab navigation does not land on the child grid.
                    childGridControl.TabStop = false;
                }
            }
        }

        #endregion
		#region RowSelectorStyle

		/// <summary>
		/// Controls the row selector style for the grid
		/// </summary>
		/// <remarks>
		/// Controls the row selector style for the grid
		/// </remarks>
		[
		C1Category("Styles"),
		C1Description("GaldaTia.RowSelectorStyle", "Controls the row selector style for the grid"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public Style RowSelectorStyle
		{
			get
			{
				return rowSelectorStyle;
			}
			set
			{
				// Only the reference is replaced; nothing is repainted or passed to splits here.
				// Hidden serialization keeps this and the other style properties out of designer
				// code.
				rowSelectorStyle = value;
			}
		}
		#endregion

		#region ColumnSelectorStyle

		/// <summary>
		/// Controls the column selector style for the grid
		/// </summary>
		/// <remarks>
		/// Controls the column selector style for the grid
		/// </remarks>
		[
		C1Category("Styles"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		C1Description("GaldaTia.ColumnSelectorStyle", "Controls the column selector style for the grid")	
		]
		public Style ColumnSelectorStyle
		{
			get
			{
				return columnSelectorStyle;
			}
			set
			{
				columnSelectorStyle = value;
			}
		}
		#endregion

		#region CaptionStyle

		/// <summary>
		/// Controls the caption style for the grid
		/// </summary>
		/// <remarks>
		/// Controls the caption style for the grid
		/// </remarks>
		[
		C1Category("Styles"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		C1Description("GaldaTia.CaptionStyle", "Controls the caption style for the grid")	
		]
		public Style CaptionStyle
		{
			get
			{
				return captionStyle;
			}
			set
			{
				captionStyle = value;
			}
		}
		#endregion

		#region EditorStyle

		/// <summary>
		/// Controls the editor style for the grid
		/// </summary>
		/// <remarks>
		/// Controls the editor style for the grid
		/// </remarks>
		[
		C1Category("Styles"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		C1Description("GaldaTia.EditorStyle", "Controls the editor style for the grid")
		]
		public Style EditorStyle
		{
			get
			{
				return editorStyle;
			}
			set
			{
				editorStyle = value;
			}
		}
		#endregion

		#region EvenRowStyle

		/// <summary>
		/// Controls the row style for even numbered rows
		/// </summary>
		/// <remarks>
		/// Controls the row style for even numbered rows
		/// </remarks>
		[
		C1Category("Styles"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		C1Description("GaldaTia.EvenRowStyle", "Controls the row style for even numbered rows")	
		]
		public Style EvenRowStyle
		{
			get
			{
				return evenRowStyle;
			}
			set
			{
				evenRowStyle = value;
			}
		}
		#endregion

		#region FilterBarStyle

		/// <summary>
		/// Controls the style of the columns in the filter bar
		/// </summary>
		/// <remarks>
		/// Controls the style of the columns in the filter bar
		/// </remarks>
		[
		C1Category("Styles"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		C1Description("GaldaTia.FilterBarStyle", "Controls the style of the columns in the filter bar")	
		]
		public Style FilterBarStyle
		{
			get
			{
				return filterBarStyle;
			}
			set
			{
				filterBarStyle = value;
			}
		}
		#endregion

        #region FilterWatermarkStyle
        
        /// <summary>
        /// Controls the style of the columns in the filter bar when the FilterWatermark is rendered.
        /// </summary>
        /// <remarks>
        /// Controls the style of the columns in the filter bar when the FilterWatermark is rendered.
        /// </remarks>
        [
        C1Category("Styles"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        C1Description("GaldaTia.FilterWatermarkStyle", "Controls the style of the columns in the filter bar when the FilterWatermark is rendered.")
        ]
        public Style FilterWatermarkStyle
        {
            get
            {
                return filterWatermarkStyle;
            }
            set
            {
                filterWatermarkStyle = value;
            }
        }
        #endregion

		#region FooterStyle

		/// <summary>
		/// Controls the footer style for all columns in the grid
		/// </summary>
		/// <remarks>
		/// Controls the footer style for all columns in the grid
		/// </remarks>
		[
		C1Category("Styles"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		C1Description("GaldaTia.FooterStyle", "Controls the footer style for all columns in the grid")	
		]
		public Style FooterStyle
		{
			get
			{
				return footerStyle;
			}
			set
			{
				footerStyle = value;
			}
		}
		#endregion

		#region GroupStyle

		/// <summary>
		/// Controls the style for the grouping area of the grid
		/// </summary>
		/// <remarks>
		/// Controls the style for the grouping area of the grid
		/// </remarks>
		[
		C1Category("Styles"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		C1Description("GaldaTia.GroupStyle", "Controls the style for the grouping area of the grid")	
		]
		public Style GroupStyle
		{
			get
			{
				return groupStyle;
			}
			set
			{
				groupStyle = value;
			}
		}
		#endregion

		#region HeadingStyle

		/// <summary>
		/// Controls the heading style for the grid
		/// </summary>
		/// <remarks>
		/// Controls the heading style for the grid
		/// </remarks>
		[
		C1Category("Styles"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		C1Description("GaldaTia.HeadingStyle", "Controls the heading style for the grid")	
		]
		public Style HeadingStyle
		{
			get
			{
				return headingStyle;
			}
			set
			{
				headingStyle = value;
			}
		}
		#endregion

		#region HeadingHotStyle
		/// <summary>
		/// Controls the appearance of the grids hot column headers.
		/// </summary>
		/// <remarks>
		/// Controls the appearance of the grids hot column headers.
		/// </remarks>
		[
			C1Category("Styles"),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			C1Description("GaldaTia.HeadingHotStyle", "Controls the appearance of the grids hot column headers.")	
		]
		public Style HeadingHotStyle
		{
			get
			{
				return headingHotStyle;
			}
			set
			{
				headingHotStyle = value;
			}
		}
		#endregion

		#region HighLightRowStyle

		/// <summary>
		/// Controls appearance of current row/cell in the grid when MarqueeStyle set to Highlight Row/Cell
		/// </summary>
		/// <remarks>
		/// Controls appearance of current row/cell in the grid when MarqueeStyle set to Highlight Row/Cell
		/// </remarks>
		[
		C1Category("Styles"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		C1Description("GaldaTia.HighLightRowStyle", "Controls appearance of current row/cell in the grid when MarqueeStyle set to Highlight Row/Cell")	
		]
		public Style HighLightRowStyle
		{
			get
			{
				return highlightRowStyle;
			}
			set
			{
				highlightRowStyle = value;
			}
		}
		#endregion

    }
}
