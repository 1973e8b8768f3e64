using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using C1.Win.GaldaTia.Util;
using C1.Win.GaldaTia.Localization;

namespace C1.Win.GaldaTia
{
	/// <summary>
	/// <see cref="C1DisplayColumn"/> is a set of properties that define a column.  
	/// GaldaTia has a <see cref="C1DisplayColumnCollection"/> of these 
	/// objects which each refer to a <see cref="C1DataColumn"/> object of DataColumnCollection's 
	/// <see cref="C1DataColumnCollection"/>.
	/// </summary>
	[TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class C1DisplayColumn : IColumnInfo, IDisposable
	{
		public enum ColumnChangedEnum
		{
			All,
			CaptionStyle,
			FooterStyle,
			ColumnStyle,
			ColumnDivider,
			CaptionDivider,
			Merge,
			Appearance,
			FooterDivider,
			FetchStyle,
			CellCondition,
			Frozen,
			OwnerDraw
		}

		internal C1.Win.GaldaTia.BaseGrid.View GridView;
		private bool m_disposed;
		internal bool VisibleState;
		internal bool FrozenState;
		private bool m_moving;
		private Style m_captionStyle;
		private Style m_curHeaderStyle;
		private Style m_footingStyle;
		private Style m_normalStyle;
		private Style m_groupHeaderStyle;
		private Style m_groupFooterStyle;
		private Style m_defaultHeaderStyle;
		private Style m_showFilterButtonStyle;
		private bool m_locked;
		private int m_springMinWidth;
		private TypeCode m_typeCode;
		private ColumnMergeEnum m_conColMerge;
		private bool m_visibleWhenInGroup;
		private bool units;
		internal int SubLineIndex;

		[EditorBrowsable(EditorBrowsableState.Never)]
		public C1DataColumn m_dataCol;
		private bool m_button;
		private bool m_buttonAlways;
		private bool m_custButtonStyle;
		private bool m_xButton;
		private bool m_filterButton;
		private bool m_fetchStyle;
		private bool m_buttonHeader, m_buttonFooter;
		private bool m_autoDropDown;
		private bool m_dropDownList;
		private bool m_autoDrop;
		private bool m_ownerDraw;
		internal bool isUnbound;
		private bool m_allowExpressionEditing;
		private Rectangle m_firstCellRect;
		private Rectangle m_lastCellRect;
		private float m_scale;
		internal float Scale
		{
			get
			{
				return m_scale;
			}
			set
			{
				m_scale = value;
			}
		}
		private GridLines m_conColDiv = new GridLines();
		private bool m_allowFocus = true;
		private bool m_allowSizing = true;
		internal Size size = new Size(100, 0);
		internal Size lastSize = new Size(100, 0);
		private Point m_point = new Point(0, 0);
		private bool m_headingDiv = true;
		private bool m_footingDiv = true;
		private bool m_showRO = true;
		private int m_dataColIndex = -1;
		internal System.Collections.Hashtable extraData = new System.Collections.Hashtable();
		[DefaultValue(true), C1Description("C1DisplayColumn.ScaleDropDownHeight", "The value indicating whether the height of the dropdown list is scaled to fit the height of the GaldaTia.")]
		public bool ScaleDropDownHeight { get; set; } = true;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public C1DisplayColumn()
		{
			m_captionStyle = new Style((C1.Win.GaldaTia.BaseGrid.View)null);
			m_curHeaderStyle = new Style((C1.Win.GaldaTia.BaseGrid.View)null);
			m_defaultHeaderStyle = new Style((C1.Win.GaldaTia.BaseGrid.View)null);
			m_normalStyle = new Style((C1.Win.GaldaTia.BaseGrid.View)null);
			m_footingStyle = new Style((C1.Win.GaldaTia.BaseGrid.View)null);
			m_showFilterButtonStyle = new Style((C1.Win.GaldaTia.BaseGrid.View)null);
			m_groupFooterStyle = new Style((C1.Win.GaldaTia.BaseGrid.View)null);
			m_groupHeaderStyle = new Style((C1.Win.GaldaTia.BaseGrid.View)null);
			isUnbound = true;
		}
		internal void ApplyColumnLayout()
		{
			// The data column's settings win only where their has-flag is set. An unset flag
			// leaves the column's own value in place, so the button is only ever turned on here,
			// never off.
			if (m_dataCol.settings.hasButton == true)
			{
				Button = true;
			}
			FromDataColumnStyle();

			if (m_dataCol.settings.hasVisible == true)
			{
				Visible = m_dataCol.settings.Visible;
			}
			if (m_dataCol.settings.hasWidth == true)
			{
				// The sample covers upper case, lower case and digits, so the average character
				// width reflects mixed text rather than one narrow or wide glyph.
				string calcString = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
				int charCount = m_dataCol.settings.Width;
				// Without a view attached to a grid, no Graphics can be created, and the stored
				// width setting is skipped, leaving the current width unchanged.
				if (GridView != null)
				{
					if (GridView.Grid != null)
					{
						using (Graphics g = GridView.Grid.CreateGraphics())
						{
							SizeF sf = g.MeasureString(calcString, Style.Font);
							// Width is the average width of one character in the column font times
							// the stored character count. For example, if the 62-character sample
							// measures 434 pixels, each character counts as 7 pixels, so a count
							// of 10 gives 70. Integer division truncates before the multiply, so
							// the result is a whole multiple of the per-character width.
							Width = Size.Ceiling(sf).Width / calcString.Length * charCount;
						}
					}
				}
			}
		}
		/// <summary>
		/// The current alignment is recorded before any override, so RestoreHorizontalAlignment can
		/// put it back later. Calling this twice without a restore would record the overridden
		/// alignment as the one to restore.
		/// </summary>
		private void FromDataColumnStyle()
		{
			// save current style for serialization
			m_dataCol.settings.currentAlign = Style.HorizontalAlignment;
			if (m_dataCol.settings.hasAlign == true)
			{
				Style.HorizontalAlignment = m_dataCol.settings.Align;
			}
		}
		/// <summary>
		/// This undoes FromDataColumnStyle and ApplyColumnLayout only for the settings whose
		/// has-flag is set. A column hidden by the data column's settings is made visible again,
		/// not returned to any earlier visibility.
		/// </summary>
		internal void RestoreHorizontalAlignment()
		{
			if (m_dataCol.settings.hasAlign == true)
			{
				Style.HorizontalAlignment = m_dataCol.settings.currentAlign;
			}
			if (m_dataCol.settings.hasVisible == true)
			{
				Visible = true;
			}
		}
		/// <summary>
		/// The order matters. Styles must exist before AlignStyles runs, and the type code must be
		/// known before alignment is picked. Handlers are attached before Locked and
		/// ApplyColumnLayout run, so changes made in those steps are reported to the view.
		/// </summary>
		internal C1DisplayColumn(C1.Win.GaldaTia.BaseGrid.View v, C1DataColumn d)
		{
			GridView = v;
			int rowHeight = 0;
			GaldaTia gridForRows = GridView.Grid as GaldaTia;

			if (gridForRows != null)
			{
				// Only inverted and form views take the grid's row height as the column height.
				// Other views fall back to the view's horizontal scroll value.
				if (gridForRows.DataView == DataViewEnum.Inverted || gridForRows.DataView == DataViewEnum.Form)
				{
					rowHeight = gridForRows.ViewRowHeight;
				}
			}


			this.InitStyles();

			m_typeCode = Type.GetTypeCode(d.ColumnType);
			this.AlignStyles();
			size.Height = rowHeight > 0 ? rowHeight : GridView.HorizontalScrollValue;

			InitStyleEvents();

			m_dataCol = d;
			int width = GridView.Grid.DefDisplayColumnWidth;
			// A zero default width from the grid keeps the built-in width of 100.
			if (width != 0)
				size.Width = width;
			// Initialize the Locked property
			if (d.propertyDescriptor != null)
			{
				// A read-only bound property makes the column locked. A writable one leaves Locked
				// unchanged, so it is never cleared here.
				if (d.propertyDescriptor.IsReadOnly)
					Locked = true;
			}
			ApplyColumnLayout();
		}
		/// <summary>
		/// This is an unbound column: it is treated as text, with near alignment throughout.
		/// </summary>
		internal C1DisplayColumn(C1.Win.GaldaTia.BaseGrid.View v)
		{
			GridView = v;
			InitStyles();

			m_captionStyle.HorizontalAlignment = AlignHorzEnum.Near;
			m_curHeaderStyle.HorizontalAlignment = AlignHorzEnum.Near;
			m_defaultHeaderStyle.HorizontalAlignment = AlignHorzEnum.Near;
			m_normalStyle.HorizontalAlignment = AlignHorzEnum.Near;
			m_typeCode = TypeCode.String;
			AlignStyles();

			// add style changed event handlers...
			InitStyleEvents();
		}
		/// <summary>
		/// The styles are copied by value into new child styles of this view's built-in styles, so
		/// editing one column's style does not change the source column. The data column reference
		/// itself is shared, not copied.
		/// </summary>
		internal C1DisplayColumn(C1.Win.GaldaTia.BaseGrid.View v, C1DisplayColumn c)
		{
			GridView = v;

			// copy the styles into the column...
			m_captionStyle = Style.CreateChildStyle(null, GridView.CellStyle);
			m_captionStyle.CopyAttributesFrom(c.m_captionStyle);

			m_curHeaderStyle = Style.CreateChildStyle(null, GridView.SelectedStyle2);
			m_curHeaderStyle.CopyAttributesFrom(c.m_curHeaderStyle);

			m_defaultHeaderStyle = Style.CreateChildStyle(null, GridView.InactiveStyle2);
			m_defaultHeaderStyle.CopyAttributesFrom(c.m_defaultHeaderStyle);

			m_normalStyle = Style.CreateChildStyle(null, GridView.BaseStyle);
			m_normalStyle.CopyAttributesFrom(c.m_normalStyle);

			m_footingStyle = Style.CreateChildStyle(null, GridView.CaptionStyle2);
			m_footingStyle.CopyAttributesFrom(c.m_footingStyle);

			m_showFilterButtonStyle = Style.CreateChildStyle(null, GridView.GroupStyle2);
			m_showFilterButtonStyle.CopyAttributesFrom(c.m_showFilterButtonStyle);

			m_groupFooterStyle = Style.CreateChildStyle(null, GridView.BaseStyle);
			m_groupFooterStyle.CopyAttributesFrom(c.m_groupFooterStyle);

			m_groupHeaderStyle = Style.CreateChildStyle(null, GridView.BaseStyle);
			m_groupHeaderStyle.CopyAttributesFrom(c.m_groupHeaderStyle);

			VisibleState = c.VisibleState;
			m_allowFocus = c.m_allowFocus;
			m_locked = c.m_locked;
			m_allowSizing = c.m_allowSizing;
			size = c.size;
			lastSize = c.lastSize;
			MinWidth = c.MinWidth;
			// Start postion of column
			m_point = c.m_point;
			m_typeCode = c.m_typeCode;
			m_conColMerge = c.m_conColMerge;

			m_visibleWhenInGroup = c.m_visibleWhenInGroup;
			units = c.units;
			SubLineIndex = c.SubLineIndex;
			m_dataCol = c.m_dataCol;

			m_button = c.m_button;
			m_buttonAlways = c.m_buttonAlways;
			m_custButtonStyle = c.m_custButtonStyle;
			m_xButton = c.m_xButton;
			m_filterButton = c.m_filterButton;
			m_headingDiv = c.m_headingDiv;
			m_footingDiv = c.m_footingDiv;
			m_fetchStyle = c.m_fetchStyle;
			m_buttonHeader = c.m_buttonHeader;
			m_buttonFooter = c.m_buttonFooter;
			m_autoDropDown = c.m_autoDropDown;
			m_dropDownList = c.m_dropDownList;
			m_autoDrop = c.m_autoDrop;
			m_ownerDraw = c.m_ownerDraw;
			m_allowExpressionEditing = c.m_allowExpressionEditing;
			FrozenState = c.FrozenState;

			// add style changed event handlers...
			InitStyleEvents();
		}
		/// <summary>
		/// A style with no stored name is replaced by a new child of the given view style, so the
		/// column picks up that view's parent and condition setting. A named style is kept and only
		/// reattached to the grid.
		/// </summary>
		private void CopyStyleForView(ref Style showFilterButtonStyle, Style value)
		{
			if (String.IsNullOrEmpty(showFilterButtonStyle.meName))
			{
				showFilterButtonStyle = Style.CreateChildStyle(null, value);
				showFilterButtonStyle.ConditionsEnabled = value.ConditionsEnabled;
				showFilterButtonStyle.meName = showFilterButtonStyle.Name;
				showFilterButtonStyle.SetParentName(showFilterButtonStyle.Parent.Name);
			}
			showFilterButtonStyle.AttachFrame(GridView.Grid);
		}
		/// <summary>
		/// Rebinding reads the data column from the grid's data source by the stored index. The
		/// index must have been set through DCIdx, and it must be valid for the current data
		/// source. After this the column counts as bound.
		/// </summary>
		internal void Rebind(C1.Win.GaldaTia.BaseGrid.View v)
		{
			GridView = v;
			m_captionStyle.AttachFrame(v.Grid);
			CopyStyleForView(ref m_curHeaderStyle, GridView.SelectedStyle2);
			CopyStyleForView(ref m_defaultHeaderStyle, GridView.InactiveStyle2);
			
			m_normalStyle.AttachFrame(v.Grid);
			m_footingStyle.AttachFrame(v.Grid);
			m_showFilterButtonStyle.AttachFrame(v.Grid);

			// If a group style cannot be attached to the new grid, it is replaced with a fresh
			// child of the base style, so its custom attributes are lost rather than the rebind
			// failing.
			try
			{
				m_groupFooterStyle.AttachFrame(v.Grid);
			}
			catch
			{
				m_groupFooterStyle = Style.CreateChildStyle(null, GridView.BaseStyle);
			}
			try
			{
				m_groupHeaderStyle.AttachFrame(v.Grid);
			}
			catch
			{
				m_groupHeaderStyle = Style.CreateChildStyle(null, GridView.BaseStyle);
			}

			// make sure we don't have a null m_dataCol reference...
			m_dataCol = GridView.Grid.columnCollection[m_dataColIndex];
			m_typeCode = Type.GetTypeCode(m_dataCol.ColumnType);
			isUnbound = false;
			// Handlers are attached again here without first being removed. Calling Rebind on a
			// column whose handlers are already attached means each change is reported more than
			// once.
			InitStyleEvents();
		}
		internal void SetHeaderBounds(Rectangle rect = default(Rectangle))
		{
			m_firstCellRect = rect;
		}
		internal bool IsInHeaderBounds(Point p)
		{
			// The empty checks keep a point at the origin from matching when no bounds have been
			// recorded.
			return m_firstCellRect != Rectangle.Empty && !m_firstCellRect.IsEmpty && m_firstCellRect.Contains(p);
		}
		internal void SetFooterBounds(Rectangle rect = default(Rectangle))
		{
			m_lastCellRect = rect;
		}
		internal bool IsInFooterBounds(Point p)
		{
			return m_lastCellRect != Rectangle.Empty && !m_lastCellRect.IsEmpty && m_lastCellRect.Contains(p);
		}
		/// <summary>
		/// Dispose(true) runs only once; later calls do nothing because of the disposed flag.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}
		public override string ToString()
		{
			return m_dataCol.ToString();
		}
		/// <exclude/>
		public virtual void Dispose(bool disposing)
		{
			if (!m_disposed)
			{
				if (disposing)
				{
                    // The handlers are removed before the styles are taken out of the grid's style
                    // store, so no change notification can reach a column that is being disposed.
                    m_captionStyle.Changed -= new Style.StyleChangedHandler(HeadingStyleChanged);
                    m_curHeaderStyle.Changed -= new Style.StyleChangedHandler(HeadingStyleChanged);
                    m_defaultHeaderStyle.Changed -= new Style.StyleChangedHandler(HeadingStyleChanged);
                    m_normalStyle.Changed -= new Style.StyleChangedHandler(StyleChanged);
                    m_footingStyle.Changed -= new Style.StyleChangedHandler(FooterStyleChanged);
					m_groupFooterStyle.Changed -= new Style.StyleChangedHandler(StyleChanged);
					m_groupHeaderStyle.Changed -= new Style.StyleChangedHandler(StyleChanged);
					m_conColDiv.LineChanged2 -= new GridLines.LineChangedHandler(ColumnDividerChanged);

                    if (GridView != null && GridView.Grid != null)
                    {
						// Only non-built-in styles held in a store are removed from the grid.
						// Failures are ignored, so one missing style does not stop the rest from
						// being removed.
						if (!m_captionStyle.isBuiltIn && m_captionStyle.store != null)
							try
							{
								GridView.Grid.styleMap.RemoveStyle(m_captionStyle.Name);
							}
							catch (Exception) { }
						if (!m_curHeaderStyle.isBuiltIn && m_curHeaderStyle.store != null)
							try
							{
								GridView.Grid.styleMap.RemoveStyle(m_curHeaderStyle.Name);
							}
							catch (Exception) { }
						if (!m_defaultHeaderStyle.isBuiltIn && m_defaultHeaderStyle.store != null)
							try
							{
								GridView.Grid.styleMap.RemoveStyle(m_defaultHeaderStyle.Name);
							}
							catch (Exception) { }
						if (!m_normalStyle.isBuiltIn && m_normalStyle.store != null)
							try
							{
								GridView.Grid.styleMap.RemoveStyle(m_normalStyle.Name);
							}
							catch (Exception) { }
						if (!m_footingStyle.isBuiltIn && m_footingStyle.store != null)
							try
							{
								GridView.Grid.styleMap.RemoveStyle(m_footingStyle.Name);
							}
							catch (Exception) { }
						if (!m_showFilterButtonStyle.isBuiltIn && m_showFilterButtonStyle.store != null)
							try
							{
								GridView.Grid.styleMap.RemoveStyle(m_showFilterButtonStyle.Name);
							}
							catch (Exception) { }
						if (!m_groupFooterStyle.isBuiltIn && m_groupFooterStyle.store != null)
							try
							{
								GridView.Grid.styleMap.RemoveStyle(m_groupFooterStyle.Name);
							}
							catch (Exception) { }
						if (!m_groupHeaderStyle.isBuiltIn && m_groupHeaderStyle.store != null)
							try
							{
								GridView.Grid.styleMap.RemoveStyle(m_groupHeaderStyle.Name);
							}
							catch (Exception) { }
                    }
				}
				m_disposed = true;
			}
		}
		internal void SetVisibleState(bool value)
		{
			VisibleState = value;
		}
		private void InitStyles()
		{
			m_captionStyle = Style.CreateChildStyle(null, GridView.CellStyle);
			m_curHeaderStyle = Style.CreateChildStyle(null, GridView.SelectedStyle2);
			m_curHeaderStyle.ConditionsEnabled = GridView.SelectedStyle2.ConditionsEnabled;
			m_defaultHeaderStyle = Style.CreateChildStyle(null, GridView.InactiveStyle2);
			m_defaultHeaderStyle.ConditionsEnabled = GridView.InactiveStyle2.ConditionsEnabled;
			m_normalStyle = Style.CreateChildStyle(null, GridView.BaseStyle);
			m_footingStyle = Style.CreateChildStyle(null, GridView.CaptionStyle2);
			m_showFilterButtonStyle = Style.CreateChildStyle(null, GridView.GroupStyle2);
			m_groupFooterStyle = Style.CreateChildStyle(null, GridView.BaseStyle);
			m_groupHeaderStyle = Style.CreateChildStyle(null, GridView.BaseStyle);
		}
		private void InitStyleEvents()
		{
            m_captionStyle.Changed += new Style.StyleChangedHandler(HeadingStyleChanged);
            m_curHeaderStyle.Changed += new Style.StyleChangedHandler(HeadingStyleChanged);
            m_defaultHeaderStyle.Changed += new Style.StyleChangedHandler(HeadingStyleChanged);
            m_normalStyle.Changed += new Style.StyleChangedHandler(StyleChanged);
            m_footingStyle.Changed += new Style.StyleChangedHandler(FooterStyleChanged);
            m_groupFooterStyle.Changed += new Style.StyleChangedHandler(StyleChanged);
            m_groupHeaderStyle.Changed += new Style.StyleChangedHandler(StyleChanged);
			m_conColDiv.LineChanged2 += new GridLines.LineChangedHandler(ColumnDividerChanged);
		}
		private void FireColumnChanged()
		{
			OnChanged(ColumnChangedEnum.All);
		}
		protected virtual void OnChanged(ColumnChangedEnum what)
		{
			if (GridView != null)
			{
				GridView.OnDisplayColumnChanged(what, this);	
			}
		}
		private void HeadingStyleChanged(object sender, AttributeChangedEventArgs e)
		{
			OnChanged(ColumnChangedEnum.CaptionStyle);
		}
		private void FooterStyleChanged(object sender, AttributeChangedEventArgs e)
		{
			OnChanged(ColumnChangedEnum.FooterStyle);
		}
		private void StyleChanged(object sender, AttributeChangedEventArgs e)
		{
			OnChanged(ColumnChangedEnum.All);
		}
        private void ColumnDividerChanged(object sender, EventArgs e)
        {
			OnChanged(ColumnChangedEnum.ColumnDivider);
        }
		private void HeadingDividerChanged()
		{
			OnChanged(ColumnChangedEnum.CaptionDivider);
		}
		private void FooterDividerChanged()
		{
			OnChanged(ColumnChangedEnum.FooterDivider);
		}

		/// <summary>
		/// After a reset, the type-based alignment is applied first and then the data column's
		/// alignment override, matching the order used at construction.
		/// </summary>
		internal void ResetStyles()
		{
			Style?.Reset();
			HeadingStyle?.Reset();
			HeadingHotStyle?.Reset();
			ColumnSelectorStyle?.Reset();
			
			AlignStyles();

			FromDataColumnStyle();
		}

		/// <summary>
		/// Booleans are centred, and numeric and date types are aligned far. Anything else,
		/// including strings and Char, is aligned near.
		/// </summary>
		private void AlignStyles()
		{
			AlignHorzEnum align = AlignHorzEnum.Near;

			switch (m_typeCode)
			{
				case TypeCode.Boolean:
					align = AlignHorzEnum.Center; 
					break;
				case TypeCode.DateTime:
					align = AlignHorzEnum.Far; 
					break;
				case TypeCode.Decimal:
					align = AlignHorzEnum.Far; 
					break;
				case TypeCode.Double:
					align = AlignHorzEnum.Far; 
					break;
				case TypeCode.Int16:
					align = AlignHorzEnum.Far; 
					break;
				case TypeCode.Int32:
					align = AlignHorzEnum.Far; 
					break;
				case TypeCode.Int64:
					align = AlignHorzEnum.Far; 
					break;
				case TypeCode.Single:
					align = AlignHorzEnum.Far; 
					break;
				case TypeCode.UInt16:
					align = AlignHorzEnum.Far; 
					break;
				case TypeCode.UInt32:
					align = AlignHorzEnum.Far; 
					break;
				case TypeCode.UInt64:
					align = AlignHorzEnum.Far; 
					break;
			}

			// Setting the alignment may change ConditionsEnabled, so the flag is saved and put
			// back for each header style. The cell style does not have its flag kept this way.
			bool b = m_captionStyle.ConditionsEnabled;
			m_captionStyle.HorizontalAlignment = align;
			m_captionStyle.ConditionsEnabled = b;

			b = m_curHeaderStyle.ConditionsEnabled;
			m_curHeaderStyle.HorizontalAlignment = align;
			m_curHeaderStyle.ConditionsEnabled = b;

			b = m_defaultHeaderStyle.ConditionsEnabled;
			m_defaultHeaderStyle.HorizontalAlignment = align;
			m_defaultHeaderStyle.ConditionsEnabled = b;

			m_normalStyle.HorizontalAlignment = align;
		}
		/// <summary>
		/// Sets or retrieves whether the dropdown opens automatically when a key is typed.
		/// </summary>
		[DefaultValue(false)]
			[C1Description("C1DisplayColumn.AutoDropDown", "Sets or retrieves whether the dropdown opens automatically when a key is typed.")]
		public bool AutoDropDown
		{
			get
			{
				return m_autoDropDown;
			}
			set
			{
				m_autoDropDown = value;
			}
		}

		[DefaultValue(false)]
			[C1Description("C1DisplayColumn.AutoComplete", "Sets or retrieves whether the dropdown auto fills the edit cell with the matched entry.")]
		public bool AutoComplete
		{
			get
			{
				return m_autoDrop;
			}
			set
			{
				m_autoDrop = value;
			}
		}

		/// <summary>
		/// Returns the vertical offset of the top of the cell for the current row.
		/// </summary>
		[Browsable(false)]
			[C1Description("C1DisplayColumn.CellTop", "Returns the vertical offset of the top of the cell for the current row.")]
		public int CellTop
		{
			get
			{
				return GridView.GetGroupOffset(this);
			}
		}

		/// <summary>
		/// Sets or retrieves whether dropdown acts like a dropdown list (text portion is not editable).
		/// </summary>
		[DefaultValue(false), C1Description("C1DisplayColumn.DropDownList", "Sets or retrieves whether dropdown acts like a dropdown list (text portion is not editable).")]
		public bool DropDownList
		{
			get
			{
				return m_dropDownList;
			}
			set
			{
				m_dropDownList = value;
			}
		}
		/// <summary>
		/// Returns the style used to render the column header.
		/// </summary>
		[C1Description("C1DisplayColumn.HeadingStyle", "Returns the style used to render the column header.")]
		public Style HeadingStyle
		{
			get
			{
				return m_captionStyle;
			}
			set
			{
				m_captionStyle = value;				
			}
		}

		/// <summary>
		/// Returns the style used to render the hot column header.
		/// </summary>
		[C1Description("C1DisplayColumn.HeadingHotStyle", "Returns the style used to render the hot column header.")]
		public Style HeadingHotStyle
		{
			get
			{
				return m_defaultHeaderStyle;
			}
			set
			{
				m_defaultHeaderStyle = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the Expression property of this column can be edited by clicking on the ExpressionEditor icon in the column header.
		/// </summary>
		[C1Description("C1DisplayColumn.AllowExpressionEditing", "Gets or sets whether the Expression property of this column can be edited by clicking on the ExpressionEditor icon in the column header."),Browsable (true), DefaultValue (false)]
		public bool AllowExpressionEditing
		{
			get
			{
				return m_allowExpressionEditing;
			}
			// The editor event handler is added only the first time expression editing is turned
			// on for a grid that has no expression editors yet.
			set
			{
				if(m_allowExpressionEditing != value)
				{
					m_allowExpressionEditing = value;
					if(m_allowExpressionEditing == true && DataColumn != null)
					{
						if(DataColumn.frame != null && DataColumn.frame.ExpressionEditors == null)
						DataColumn.frame.CreateExpressionEditor(BoolMode.Editor2);
					}
					if(GridView != null)
					{
						GridView.InvalidateHost();
					}
				}
			}
		}

		/// <summary>
		/// Returns the style used to render the current column header.
		/// </summary>
		[C1Description("C1DisplayColumn.ColumnSelectorStyle", "Returns the style used to render the current column header.")]
		public Style ColumnSelectorStyle
		{
			get
			{
				return m_curHeaderStyle;
			}
			set
			{
				m_curHeaderStyle = value;
			}
		}
		/// <summary>
		/// Returns the style used to render a column.
		/// </summary>
		[C1Description("C1DisplayColumn.Style", "Returns the style used to render a column.")]
		public Style Style
		{
			get
			{
				return m_normalStyle;
			}
			set
			{
				m_normalStyle = value;
			}
		}

		/// <summary>
		/// Returns the style used to render the column footer.
		/// </summary>
		[C1Description("C1DisplayColumn.FooterStyle", "Returns the style used to render the column footer.")]
		public Style FooterStyle
		{
			get
			{
				return m_footingStyle;
			}
			set
			{
				m_footingStyle = value;
			}
		}
		/// <summary>
		/// Returns the style used for the editor.
		/// </summary>
		[C1Description("C1DisplayColumn.EditorStyle", "Returns the style used for the editor.")]
		public Style EditorStyle
		{
			get
			{
				return m_showFilterButtonStyle;
			}
			set
			{
				m_showFilterButtonStyle = value;
			}
		}

		[C1Description("C1DisplayColumn.ShowReadOnlyAsDisabled", "Gets or sets a value indicating whether checkboxes or radiobuttons in this column look like as disabled when this column is read only."),DefaultValue(true)]
		public bool ShowReadOnlyAsDisabled
		{
			get
			{
				return m_showRO;
			}
			set
			{
				if(m_showRO != value)
				{
					m_showRO = value;
					if(GridView != null )
					{
						GridView.InvalidateHost();						
					}
				}
			}
		}

		/// <summary>
		/// Returns the style used to render the cell in the grouped header row.
		/// </summary>
		[C1Description("C1DisplayColumn.GroupHeaderStyle", "Returns the style used to render the cell in the grouped header row.")]
		public Style GroupHeaderStyle
		{
			get
			{
				return m_groupHeaderStyle;
			}
			set
			{
				m_groupHeaderStyle = value;
			}
		}

		/// <summary>
		/// Returns the style used to render the cell in the grouped footer row.
		/// </summary>
		[C1Description("C1DisplayColumn.GroupFooterStyle", "Returns the style used to render the cell in the grouped footer row.")]
		public Style GroupFooterStyle
		{
			get
			{
				return m_groupFooterStyle;
			}
			set
			{
				m_groupFooterStyle = value;
			}
		}

		/// <summary>
		/// Sets or retrieves the columns visibility.
		/// </summary>
		[DefaultValue(false)]
		[C1Description("C1DisplayColumn.Visible", "Sets or retrieves the columns visibility.")]
		public bool Visible
		{
			get
			{
				// When the column follows grouping, visibility comes from the group info instead
				// of the stored state. This does not apply while the grid is serializing, so the
				// stored value is what gets saved.
				if (GridView?.Grid != null && !GridView.Grid.m_serializing && m_visibleWhenInGroup && m_dataCol != null)
				{
					return m_dataCol.GroupInfo.ColumnVisible;
				}
				return VisibleState;
			}
			set
			{
				// Setting the value the column already has does nothing: no scroll reset, no
				// relayout.
				if(VisibleState != value)
				{
					VisibleState = value;
					if(GridView != null && GridView.Grid != null )
					{
						// The scroll range is recomputed before the layout, so the layout sees the
						// new range.
						GridView.UpdateScrollBars();
					}
					if(GridView != null )
					{
						GridView.RecalculateLayout(false);
						GridView.InvalidateHost();
					}
				}
			}
		}
		
		/// <summary>
		/// Sets or retrieves the style of the border drawn between columns.
		/// </summary>
		[C1Description("C1DisplayColumn.ColumnDivider", "Sets or retrieves the style of the border drawn between columns.")]
		public GridLines ColumnDivider
		{
			get
			{
				return m_conColDiv;
			}
			set
			{
				m_conColDiv = value;
			}
		}
		internal void SetWidthValue(int width)
		{
			size.Width = width;
		}

		/// <summary>
		/// Sets or retrieves the width of a column.
		/// </summary>
		[DefaultValue(100)]
		[C1Description("C1DisplayColumn.Width", "Sets or retrieves the width of a column.")]
		public int Width
		{
			get
			{
				return size.Width;
			}
			set
			{
				if(size.Width != value)
				{
					size.Width = value;
					if(GridView != null && GridView.Grid != null )
					{
						GridView.UpdateScrollBars();
					}
					if(GridView != null)
					{
						GridView.RecalculateLayout(false);
						GridView.InvalidateHost();
					}
				}
			}
		}

		/// <summary>
		/// Sets or retrieves the height of a column.
		/// </summary>
		[DefaultValue(0)]
		[C1Description("C1DisplayColumn.Height", "Sets or retrieves the height of a column.")]
		public int Height
		{
			get
			{
				return size.Height;
			}
			set
			{
				if(size.Height != value)
				{
					size.Height = value;
					if(GridView != null && GridView.Grid != null )
					{
						// A height change updates the scroll ranges, just as a width change does.
						GridView.UpdateScrollBars();
					}
					if(GridView != null)
					{
						GridView.RecalculateLayout(false);
						GridView.InvalidateHost();
					}
				}
			}
		}

		internal int CellX
		{
			get
			{
				return m_point.X;
			}
			set
			{
				m_point.X = value;
			}
		}
		internal int CellY
		{
			get
			{
				return m_point.Y;
			}
			set
			{
				m_point.Y = value;
			}
		}
		/// <summary>
		/// Sets or retrieves the ability of a column to receive focus.
		/// </summary>
		[DefaultValue(true)]
			[C1Description("C1DisplayColumn.AllowFocus", "Sets or retrieves the ability of a column to receive focus.")]
		public bool AllowFocus
		{
			get
			{
				return m_allowFocus;
			}
			set
			{
				m_allowFocus = value;
			}
		}

		/// <summary>
		/// Sets or retrieves whether editing is permitted in the column.
		/// </summary>
		[DefaultValue(false), C1Description("C1DisplayColumn.Locked", "Sets or retrieves whether editing is permitted in the column.")]
		public bool Locked
		{
			get
			{
				return m_locked;
			}
			set
			{
				if(m_locked != value)
				{
					m_locked = value;
					FireColumnChanged();
				}
			}
		}

		/// <summary>
		/// Sets or retrieves whether contiguous like-valued cells of this column are merged into one large cell.
		/// </summary>
		[DefaultValue(ColumnMergeEnum.None)]
		[C1Description("C1DisplayColumn.Merge", "Sets or retrieves whether contiguous like-valued cells of this column are merged into one large cell.")]
		public ColumnMergeEnum Merge
		{
			get
			{
				return m_conColMerge;
			}
			set
			{
				if(m_conColMerge != value)
				{
					m_conColMerge = value;
					FireColumnChanged();
				}
			}
		}

		internal bool UseGroupVisibility
		{
			get
			{
				return m_visibleWhenInGroup;
			}
			set
			{
				m_visibleWhenInGroup = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the column scrolls.
		/// </summary>
		[DefaultValue(false)]
		[C1Description("C1DisplayColumn.Frozen", "Gets or sets a value indicating whether the column scrolls.")]
		public bool Frozen
		{
			get
			{
				// Any column the view reports as visible reads as frozen, whatever the stored
				// state. Only the stored state is serialized.
				if(GridView != null && GridView.IsVisibleColumn(this))
				{
					return true;
				}
				return FrozenState;
			}
			set
			{
				if(FrozenState != value)
				{
					FrozenState = value;
					OnChanged(ColumnChangedEnum.Frozen);
				}
			}
		}
		/// <summary>
		/// A filter counts as active when a bound field has filter text, or when a filter object is
		/// set. DataColumn must not be null here.
		/// </summary>
		internal bool HasActiveFilter()
		{
			return ((DataColumn.DataField.Length > 0 && DataColumn.FilterText.Length > 0)
				|| (DataColumn.ActiveFilter != null));
		}
		/// <summary>
		/// This returns the filter for this column alone. When no filter is active, it returns
		/// whatever an empty FilterBuilder produces.
		/// </summary>
		public string GetFilterExpression()
		{
			FilterBuilder filterExpression = new FilterBuilder((GaldaTia)GridView.Grid);
			if (HasActiveFilter())
			{
				filterExpression.AppendColumnFilter(this);
			}
			return filterExpression.ToString();
		}

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected virtual bool ShouldSerializeFrozen()
		{
			return FrozenState;
		}

		internal bool SelectedFlag
		{
			get
			{
				return m_moving;
			}
			set
			{
				m_moving = value;
			}
		}

		/// <exclude/>
		[DefaultValue(0)]		
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int SubLine
		{
			get
			{
				return SubLineIndex;
			}
			set
			{
				SubLineIndex = value;
			}
		}

		/// <summary>
		/// Sets or retrieves interactive column resizing.
		/// </summary>
		[C1Description("C1DisplayColumn.AllowSizing", "Sets or retrieves interactive column resizing."), DefaultValue(true)]
		public bool AllowSizing
		{
			get
			{
				// A column hidden by its group cannot be resized, whatever the stored setting.
				if (m_visibleWhenInGroup && m_dataCol != null && !m_dataCol.GroupInfo.ColumnVisible)
				{
					return false;
				}
				return m_allowSizing;
			}
			set
			{
				m_allowSizing = value;
			}
		}

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected virtual bool ShouldSerializeAllowSizing()
		{
			return !m_allowSizing;
		}

		/// <summary>
		/// Sets or retrieves whether cells in this column look like buttons.
		/// </summary>
		[DefaultValue(false)]
			[C1Description("C1DisplayColumn.ButtonText", "Sets or retrieves whether cells in this column look like buttons.")]
		public bool ButtonText
		{
			get
			{
				return m_button;
			}
			set {
				if (m_button != value)
				{
					m_button = value;
					FireColumnChanged();
				}
			}
		}

		/// <summary>
		/// Sets or retrieves if buttons are displayed for all cells in column.
		/// </summary>
		[DefaultValue(false)]
			[C1Description("C1DisplayColumn.ButtonAlways", "Sets or retrieves if buttons are displayed for all cells in column.")]
		public bool ButtonAlways
		{
			get
			{
				return m_buttonAlways;
			}
			set {
				if (m_buttonAlways != value)
				{
					m_buttonAlways = value;
					FireColumnChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether buttons will use a custom style.
		/// </summary>
		[DefaultValue(false)]
			[C1Description("C1DisplayColumn.ButtonCustomStyle", "Gets or sets a value indicating whether buttons will use a custom style.")]
		public bool ButtonCustomStyle
		{
			get
			{
				return m_custButtonStyle;
			}
			set {
				if (m_custButtonStyle != value)
				{
					m_custButtonStyle = value;
					FireColumnChanged();
				}
			}
		}

		/// <summary>
		/// Sets or retrieves whether a dropdown button will be displayed in this column.
		/// </summary>
		[DefaultValue(false), C1Description("C1DisplayColumn.Button", "Sets or retrieves whether a dropdown button will be displayed in this column.")]
		public bool Button
		{
			get
			{
				return m_xButton;
			}
			set {
				if (m_xButton != value)
				{
					m_xButton = value;
					FireColumnChanged();
				}
			}
		}

		/// <summary>
		/// Sets or retrieves whether a button will be displayed for the filter column.
		/// </summary>
		[DefaultValue(false)]
			[C1Description("C1DisplayColumn.FilterButton", "Sets or retrieves whether a button will be displayed for the filter column.")]
		public bool FilterButton
		{
			get
			{
				// The filter button also shows while the data column's filter drop-down is active.
				// Only the explicit flag is serialized.
				return this.m_filterButton ||
					(this.m_dataCol != null && m_dataCol.IsFilterDropdownActive);
			}
			set {
				if (m_filterButton != value)
				{
					m_filterButton = value;
					FireColumnChanged();
				}
			}
		}

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected virtual bool ShouldSerializeFilterButton()
		{
			return m_filterButton;
		}

		/// <summary>
		/// Sets or retrieves the minimum width a column can resize to when in springmode.
		/// </summary>
		[DefaultValue(0)]
			[C1Description("C1DisplayColumn.MinWidth", "Sets or retrieves the minimum width a column can resize to when in springmode.")]
		public int MinWidth
		{
			get
			{
				return m_springMinWidth;
			}
			set
			{
				m_springMinWidth = value;
			}
		}

		/// <summary>
		/// Sets or retrieves whether to display the divider for this column in the header area.
		/// </summary>
		[DefaultValue(true)]
			[C1Description("C1DisplayColumn.HeaderDivider", "Sets or retrieves whether to display the divider for this column in the header area.")]
		public bool HeaderDivider
		{
			get
			{
				return m_headingDiv;
			}
			set
			{
				if(m_headingDiv != value)
				{
					m_headingDiv = value;
					HeadingDividerChanged();
				}
			}
		}

		/// <summary>
		/// Sets or retrieves whether to display the divider for this column in the footer area.
		/// </summary>
		[DefaultValue(true)]
			[C1Description("C1DisplayColumn.FooterDivider", "Sets or retrieves whether to display the divider for this column in the footer area.")]
		public bool FooterDivider
		{
			get
			{
				return m_footingDiv;
			}
			set
			{
				if(m_footingDiv != value)
				{
					m_footingDiv = value;
					FooterDividerChanged();
				}
			}
		}

		/// <summary>
		/// Sets or retrieves whether the FetchCellStyle event will be raised for a column.
		/// </summary>
		[DefaultValue(false)]
			[C1Description("C1DisplayColumn.FetchStyle", "Sets or retrieves whether the FetchCellStyle event will be raised for a column.")]
		public bool FetchStyle
		{
			get
			{
				return m_fetchStyle;
			}
			set {
				if (m_fetchStyle != value)
				{
					m_fetchStyle = value;
					OnChanged(ColumnChangedEnum.FetchStyle);
				}
			}
		}

		/// <summary>
		/// Controls whether a column header will act like a standard button.
		/// </summary>
		[DefaultValue(false)]
			[C1Description("C1DisplayColumn.ButtonHeader", "Controls whether a column header will act like a standard button.")]
		public bool ButtonHeader
		{
			get
			{
				return m_buttonHeader;
			}
			set
			{
				m_buttonHeader = value;
			}
		}

		/// <summary>
		/// Controls whether a column footer will act like a standard button.
		/// </summary>
		[DefaultValue(false)]
			[C1Description("C1DisplayColumn.ButtonFooter", "Controls whether a column footer will act like a standard button.")]
		public bool ButtonFooter
		{
			get
			{
				return m_buttonFooter;
			}
			set
			{
				m_buttonFooter = value;
			}
		}

        /// <summary>
		/// Sets or retrieves whether cells in this column are drawn by the user in the OwnerDrawCell event.
		/// </summary>
		[DefaultValue(false)]
			[C1Description("C1DisplayColumn.OwnerDraw", "Sets or retrieves whether cells in this column are drawn by the user in the OwnerDrawCell event.")]
		public bool OwnerDraw
        {
            get
            {
                return this.m_ownerDraw;
            }
            set
            {
                this.m_ownerDraw = value;
            }
		}

		/// <summary>
		/// Returns the C1DataColumn associated with this column.
		/// </summary>
		[Browsable(false)]
		[C1Description("C1DisplayColumn.DataColumn", "Returns the C1DataColumn associated with this column.")]
		public C1DataColumn DataColumn
		{
			get
			{
				return m_dataCol;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		protected virtual int DCIdx
		{
			// An unbound column reports -1. A bound one reports its live position in the data
			// source. The setter only records the index that Rebind will use later.
			get
			{
				if(isUnbound)
				{
					return -1;
				}
				return GridView.Grid.columnCollection.IndexOf(m_dataCol);
			}
			set
			{
				m_dataColIndex = value;
			}
		}

		/// <summary>
		/// Adds a new <see cref="Style"/> to GaldaTia styles.  
		/// <list>
		/// <item><b><see cref="CellStyleFlag.Filtered"/></b>&#160;Filtered row style</item>
		/// <item><b><see cref="CellStyleFlag.FilterBar"/></b>&#160;Edit row style</item>	
		/// <item><b><see cref="CellStyleFlag.DeletedRow"/></b>&#160;Deleted Row style</item>
		/// <item><b><see cref="CellStyleFlag.Newrecord"/></b>&#160;New Record style</item>
		/// <item><b><see cref="CellStyleFlag.Modified"/></b>&#160;Modified Row style</item>
		/// </list>
		/// </summary>
		/// <param name="condition"><see cref="CellStyleFlag"/> of C1.Win.GaldaTia.CellStyleFlag</param>
		/// <param name="style">Resulting <see cref="Style"/>.</param>
		/// <remarks>
		/// This method is used for appearance customization.  The <see cref="Style"/> object is added to the columns
		/// existing list of GaldaTia <see cref="Style"/>s for the purposes of conditional formatting.
		/// </remarks>
		public void AddCellStyle(CellStyleFlag condition, Style style)
		{
			// Conditions are held on the column's cell style, so replacing Style drops every
			// condition added here.
			m_normalStyle.AddCellCondition(condition,style);
			OnChanged(ColumnChangedEnum.CellCondition);
		}

		/// <summary>
		/// Applies a <see cref="Style"/> to a cell that matches specified condition.
		/// </summary>
		/// <param name="condition"><see cref="CellStyleFlag"/> indicating the condition.</param>
		/// <param name="style"><see cref="Style"/> to be applied to a cell that matches the specified condition.</param>
		/// <param name="regex">Regular expression to compare value of a cell.</param>
		/// <remarks>
		/// This method is used for appearance customization.  The <see cref="Style"/> object is added to the columns
		/// existing list of GaldaTia <see cref="Style"/>s for the purposes of conditional formatting.
		/// </remarks>
		public void AddRegexCellStyle(CellStyleFlag condition, Style style, string regex)
		{
			m_normalStyle.AddTextCondition(condition, regex, style);
			OnChanged(ColumnChangedEnum.CellCondition);
		}

		/// <summary>
		/// Removes a style that matches specified condition if has been defined for the column.
		/// </summary>
		/// <param name="condition"><see cref="CellStyleFlag"/> indicating the condition.</param>
		/// <remarks>
		/// This method is used to remove custom styles used for conditional formatting.  The corresponding 
		/// <see cref="Style"/> is removed from the columns list of GaldaTia <see cref="Style"/>s.
		/// </remarks>
		public void ClearCellStyle(CellStyleFlag condition)
		{

			m_normalStyle.RemoveCellCondition(condition);
			OnChanged(ColumnChangedEnum.CellCondition);
		}

		/// <summary>
		/// Removes a style that matches specified condition if has been defined for the column.
		/// </summary>
		/// <param name="condition"><see cref="CellStyleFlag"/> indicating the condition.</param>
		/// <remarks>
		/// This method is used to remove custom styles used for conditional formatting.  The corresponding 
		/// <see cref="Style"/> is removed from the columns list of GaldaTia <see cref="Style"/>s.
		/// </remarks>
		public void ClearRegexCellStyle(CellStyleFlag condition)
		{
			// An empty pattern is passed for the removal, so how matches are found depends on
			// RemoveTextCondition.
			m_normalStyle.RemoveTextCondition(condition, "");
			OnChanged(ColumnChangedEnum.CellCondition);
		}

		/// <summary>
		/// Removes a style that matches specified condition if has been defined for the column.
		/// </summary>
		/// <param name="condition"><see cref="CellStyleFlag"/> indicating the condition.</param>
		/// <param name="regex">Regular expression to compare value of a cell.</param>
		/// <remarks>
		/// This method is used to remove custom styles used for conditional formatting.  The corresponding 
		/// <see cref="Style"/> is removed from the columns list of GaldaTia <see cref="Style"/>s.
		/// </remarks>
		public void ClearRegexCellStyle(CellStyleFlag condition, string regex)
		{
			m_normalStyle.RemoveTextCondition(condition, regex);
			OnChanged(ColumnChangedEnum.CellCondition);
		}
		
		/// <summary>
		/// Positions the column to fit it's associated data from all rows
		/// in the datasource.  An AutoSize causes the width to be set to the
		/// width of the longest label.
		/// </summary>
		public void AutoSize()
		{
			GridView.AutoSizeColumn(this);
		}
		/// <summary>
		/// Returns a string representation of the column.
		/// </summary>
		public string Name
		{
			// Name and ToString need a data column. They fail on a column that has none.
			get
			{
				return m_dataCol.Caption;
			}
		}

		internal TypeCode ColumnTypeCode
		{
			get
			{
				return m_typeCode;
			}
		}

		global::C1.Win.GaldaTia.AllowFiltering IColumnInfo.AllowFiltering
        {
			get
			{
				if (DataColumn == null)
				{
					return C1.Win.GaldaTia.AllowFiltering.Default;
				}
				return DataColumn.AllowFiltering;
			}
			set 
			{
				if (DataColumn!= null) 
				{
					DataColumn.AllowFiltering = value;
				}
			}
		}

		IFilterContext IColumnInfo.FilterInfo
		{
			get
			{
				if (DataColumn == null)
				{
					return null;
				}
				return DataColumn.FilterStrategy;
			}
			set
			{
				if (DataColumn != null)
				{
					DataColumn.FilterStrategy = value;
				}
			}
		}
		IFilterContext IColumnInfo.DefaultFilter
		{
			get
			{
				if (DataColumn == null)
				{
					return null;
				}
				return DataColumn.ActiveFilter;
			}
		}
		bool IColumnInfo.IsFilterable
		{
			get
			{
				return DataColumn?.ActiveFilter != null;
			}
		}
		C1.Win.GaldaTia.ValueItems IColumnInfo.ValueItems
		{
			get
			{
				if (DataColumn == null)
				{
					return null;
				}
				return DataColumn.ValueItems;

			}
		}

		Type IColumnInfo.DataType
		{
			get
			{
				if (DataColumn == null)
				{
					return typeof (string);
				}
				return DataColumn.ColumnType;

			}
		}

		int IColumnInfo.ColumnIndex 
		{
			get
			{
				return this.m_dataColIndex;
			}
		}

		string IColumnInfo.Caption 
		{
			get
			{
				return this.DataColumn.NumberFormat;
			}
		}

		bool IColumnInfo.IsSortable
		{
			get
			{
				// The filter drop-down must be active, and the view must not allow column sizing.
				return DataColumn != null && DataColumn.IsFilterDropdownActive && !GridView.AllowColumnSizing;
			}
		}

		void IColumnInfo.Refresh()
		{
			// Refreshing clears only the filter text. An ActiveFilter object stays in place, so
			// HasActiveFilter can still be true afterwards.
			DataColumn.FilterText = string.Empty;
		}
	}
}
