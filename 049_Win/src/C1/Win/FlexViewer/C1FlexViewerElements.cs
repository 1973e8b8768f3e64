/*
 * Groups the toolbar, status bar and search bar controls of a C1FlexViewer into three collections
 * for the designer. Each control is wrapped in an action element tied to a FlexViewerAction value.
 * The owning viewer builds each collection internally and passes itself, so every element is made
 * from a control field the owner already holds. Each element is exposed through a read-only
 * property marked for content serialization, so the Windows Forms designer writes out the
 * element's own settings instead of replacing it. A matching ShouldSerialize method per property
 * asks PrintHelpers.HasSerializableProperties whether that element has anything worth writing.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using C1.Win.FlexViewer.Localization;

namespace C1.Win.FlexViewer
{
	#region ** C1FlexViewerElements

	#region ** ToolBar
	/// <summary>
	/// Defines the ToolBarElements class, which represents the elements on the ActionBar.
	/// </summary>
    [TypeConverter(typeof(UnsortedExpandableConverter))]
    public class ToolBarElements
	{
		/// <summary>
		/// Each element field is assigned once, in the constructor, and nowhere else in this class.
		/// The property for it therefore hands out the same instance for the collection's whole
		/// lifetime, and designer edits land on that shared object.
		/// </summary>
		private ButtonActionElement _printLayout;
		private ButtonActionElement _parameters;
		private ButtonActionElement _outlines;
		private ButtonActionElement _thumbnails;
		/// <summary>
		/// The two spacers carry FlexViewerAction.None and have no public property or
		/// ShouldSerialize method, so neither the property grid nor designer serialization reaches
		/// them through this class.
		/// </summary>
		private BaseActionElement   _spacer1;
		private ButtonActionElement _first;
		private ButtonActionElement _prev;
		private TextBoxActionElement _pageNumber;
		private LabelActionElement  _pageCount;
		private ButtonActionElement _next;
		private ButtonActionElement _last;
		private BaseActionElement   _spacer2;
		private ButtonActionElement _print;
		private ButtonActionElement _export;
		private ButtonActionElement _find;
		private ButtonActionElement _minimizeRibbon;
		private ButtonActionElement _expandRibbon;

		/// <summary>
		/// Each owner control field is read at the moment this runs, so the owner must create those
		/// controls first. A control the owner later assigns to the same field is not seen by the
		/// element already built here. Because the constructor is internal, only code in this
		/// assembly can build the collection.
		/// </summary>
		internal ToolBarElements(C1FlexViewer owner)
		{
			_printLayout	= new ButtonActionElement(	owner, owner._cPrintLayout,  FlexViewerAction.PrintLayout,  true,  true );
			_parameters		= new ButtonActionElement(	owner, owner._cParameters,	FlexViewerAction.Parameters,	true,  true );
			_outlines		= new ButtonActionElement(	owner, owner._cOutline,		FlexViewerAction.Outlines,		true,  true );
			_thumbnails		= new ButtonActionElement(	owner, owner._cThumbnails,	FlexViewerAction.Thumbnails,	true,  true );
			_spacer1		= new BaseActionElement(	owner, owner._spacer1,			FlexViewerAction.None,			true,  true );
			_first			= new ButtonActionElement(	owner, owner._cFirst,	FlexViewerAction.FirstPage,	true,  true );
			_prev			= new ButtonActionElement(	owner, owner._cPrev,		FlexViewerAction.PrevPage,	true,  true );
			// The page number box and the page count are the only toolbar entries wrapped as a
			// text box element and a label element; the rest are buttons or plain base elements.
			_pageNumber		= new TextBoxActionElement(owner, owner._cPageNum,	FlexViewerAction.PageNumberBox, true,  true );
			_pageCount		= new LabelActionElement(	owner, owner._cPages,		FlexViewerAction.PageCountLabel, true,  true );
			_next			= new ButtonActionElement(	owner, owner._cNext,		FlexViewerAction.NextPage,	true,  true );
			_last			= new ButtonActionElement(	owner, owner._cLast,		FlexViewerAction.LastPage,	true,  true );
			_spacer2		= new BaseActionElement(	owner, owner._spacer2,			FlexViewerAction.None,			true,  true );
			_print			= new ButtonActionElement(	owner, owner._cPrint,		FlexViewerAction.Print,		true,  true );
			_export			= new ButtonActionElement(	owner, owner._cExport,		FlexViewerAction.Export,	true,  true );
			// The find element wraps owner._cExtra, whose name does not match the property, so
			// trace _cExtra when following how the FindTextTool control is handled.
			_find			= new ButtonActionElement(	owner, owner._cExtra,		FlexViewerAction.FindTextTool,		true,  true );
			// Both ribbon buttons pass false as the first flag, while every other toolbar element
			// passes true; the second flag is true for all of them.
			_minimizeRibbon	= new ButtonActionElement(	owner, owner._cMinimizeRibbon,  FlexViewerAction.MinimizeRibbon,  false,  true );
			_expandRibbon	= new ButtonActionElement(	owner, owner._cExpandRibbon,	   FlexViewerAction.ExpandRibbon,	 false,  true );
		}
		/// <summary>
		/// Gets the element for the PrintLayout action.
		/// </summary>
		[C1Description("ToolBarElements.PrintLayout", "Gets the element for the PrintLayout action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ButtonActionElement PrintLayout
		{ 
			// There is no setter, so with Content visibility the designer writes assignments to
			// this element's own properties instead of replacing the element.
			get{ return _printLayout; }
		}

		/// <summary>
		/// Gets the element for the Parameters action.
		/// </summary>
		[C1Description("ToolBarElements.Parameters", "Gets the element for the Parameters action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ButtonActionElement Parameters
		{ 
			// Returns the constructor's instance; code holding this reference keeps seeing later
			// changes made through the property grid.
			get{ return _parameters; }
		}

		/// <summary>
		/// Gets the element for the Outlines action.
		/// </summary>
		[C1Description("ToolBarElements.Outlines", "Gets the element for the Outlines action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ButtonActionElement Outlines
		{ 
			get{ return _outlines; }
		}

		/// <summary>
		/// Gets the element for the Thumbnails action.
		/// </summary>
		[C1Description("ToolBarElements.Thumbnails", "Gets the element for the Thumbnails action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ButtonActionElement Thumbnails
		{ 
			get{ return _thumbnails; }
		}

		/// <summary>
		/// Gets the element for the FirstPage action.
		/// </summary>
		[C1Description("ToolBarElements.FirstPage", "Gets the element for the FirstPage action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ButtonActionElement FirstPage
		{ 
			// Reads the field _first; the property and field names differ, so keep both in step
			// when editing.
			get{ return _first; }
		}

		/// <summary>
		/// Gets the element for the PrevPage action.
		/// </summary>
		[C1Description("ToolBarElements.PrevPage", "Gets the element for the PrevPage action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ButtonActionElement PrevPage
		{ 
			get{ return _prev; }
		}

		/// <summary>
		/// Gets the element for the PageNumberBox item.
		/// </summary>
		[C1Description("ToolBarElements.PageNumberBox", "Gets the element for the PageNumberBox item.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TextBoxActionElement PageNumberBox
		{ 
			// Typed as TextBoxActionElement, so callers reach text box specific members without a
			// cast.
			get{ return _pageNumber; }
		}

		/// <summary>
		/// Gets the element for the PageCountLabel item.
		/// </summary>
		[C1Description("ToolBarElements.PageCountLabel", "Gets the element for the PageCountLabel item.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public LabelActionElement PageCountLabel
		{ 
			// Typed as LabelActionElement, matching the wrapper created for owner._cPages.
			get{ return _pageCount; }
		}

		/// <summary>
		/// Gets the element for the NextPage action.
		/// </summary>
		[C1Description("ToolBarElements.NextPage", "Gets the element for the NextPage action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ButtonActionElement NextPage
		{ 
			get{ return _next; }
		}

		/// <summary>
		/// Gets the element for the LastPage action.
		/// </summary>
		[C1Description("ToolBarElements.LastPage", "Gets the element for the LastPage action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ButtonActionElement LastPage
		{ 
			get{ return _last; }
		}

		/// <summary>
		/// Gets the element for the Print action.
		/// </summary>
		[C1Description("ToolBarElements.Print", "Gets the element for the Print action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ButtonActionElement Print
		{ 
			get{ return _print; }
		}

		/// <summary>
		/// Gets the element for the Export action.
		/// </summary>
		[C1Description("ToolBarElements.Export", "Gets the element for the Export action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ButtonActionElement Export
		{ 
			get{ return _export; }
		}

		/// <summary>
		/// Gets the element for the FindTextTool action.
		/// </summary>
		[C1Description("ToolBarElements.FindTextTool", "Gets the element for the FindTextTool action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement FindTextTool
		{
			// Exposes the element built around owner._cExtra under the FindTextTool name.
			get { return _find; } 
        }

		/// <summary>
		/// Gets the element for the MinimizeRibbon action.
		/// </summary>
		[C1Description("ToolBarElements.MinimizeRibbon", "Gets the element for the MinimizeRibbon action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement MinimizeRibbon
		{
			// This and ExpandRibbon are the only toolbar properties whose elements were built with
			// false as the first flag.
			get { return _minimizeRibbon; }
		}

		/// <summary>
		/// Gets the element for the ExpandRibbon action.
		/// </summary>
		[C1Description("ToolBarElements.ExpandRibbon", "Gets the element for the ExpandRibbon action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement ExpandRibbon
		{
			get { return _expandRibbon; }
		}




		/// <summary>
		/// The designer finds this method by reflection from the name ShouldSerialize plus the
		/// property name. Renaming PrintLayout or this method alone therefore silently disconnects
		/// the check. When it returns false, the whole PrintLayout element is left out of generated
		/// code even though Content visibility is set.
		/// </summary>
		protected bool ShouldSerializePrintLayout()	{ return PrintHelpers.HasSerializableProperties(_printLayout); }
		/// <summary>
		/// Same test for Parameters. Each check looks only at its own element, so one customized
		/// element does not pull the others into generated code.
		/// </summary>
		protected bool ShouldSerializeParameters()	{ return PrintHelpers.HasSerializableProperties(_parameters); }
		protected bool ShouldSerializeOutlines()	{ return PrintHelpers.HasSerializableProperties(_outlines); }
		protected bool ShouldSerializeThumbnails()	{ return PrintHelpers.HasSerializableProperties(_thumbnails); }
		protected bool ShouldSerializeFirstPage()	{ return PrintHelpers.HasSerializableProperties(_first); }
		protected bool ShouldSerializePrevPage()	{ return PrintHelpers.HasSerializableProperties(_prev); }
		/// <summary>
		/// The page number box is checked the same way as the buttons, although it wraps a text box
		/// element; HasSerializableProperties accepts each element type used here.
		/// </summary>
		protected bool ShouldSerializePageNumberBox(){ return PrintHelpers.HasSerializableProperties(_pageNumber); }
		protected bool ShouldSerializePageCountLabel(){ return PrintHelpers.HasSerializableProperties(_pageCount); }
		protected bool ShouldSerializeNextPage()	{ return PrintHelpers.HasSerializableProperties(_next); }
		protected bool ShouldSerializeLastPage()	{ return PrintHelpers.HasSerializableProperties(_last); }
		protected bool ShouldSerializePrint()		{ return PrintHelpers.HasSerializableProperties(_print); }
		protected bool ShouldSerializeExport()		{ return PrintHelpers.HasSerializableProperties(_export); }
		/// <summary>
		/// Tied to the FindTextTool property name, not to the _cExtra control it wraps.
		/// </summary>
		protected bool ShouldSerializeFindTextTool(){ return PrintHelpers.HasSerializableProperties(_find); }
		protected bool ShouldSerializeMinimizeRibbon(){ return PrintHelpers.HasSerializableProperties(_minimizeRibbon); }
		/// <summary>
		/// The checks match the public properties one for one, fifteen each; the spacers have no
		/// check because they have no property.
		/// </summary>
		protected bool ShouldSerializeExpandRibbon(){ return PrintHelpers.HasSerializableProperties(_expandRibbon); }
	}
	#endregion

	#region ** StatusBar
	/// <summary>
	/// Defines the StatusBarElements class, which represents the elements on the StatusBar.
	/// </summary>
    [TypeConverter(typeof(UnsortedExpandableConverter))]
    public class StatusBarElements
	{
		/// <summary>
		/// Unlike the toolbar, this collection has no spacer fields; every field here is exposed
		/// through a property.
		/// </summary>
		private LabelActionElement _statusLabel;
		/// <summary>
		/// The progress and zoom track controls are wrapped as plain base elements rather than
		/// button, label or text box elements, and their properties return BaseActionElement.
		/// </summary>
		private BaseActionElement _progress;
		private ButtonActionElement _rotateCounterClock;
		private ButtonActionElement _rotateClock;
		private ButtonActionElement _single;
		private ButtonActionElement _continuous;
		private ButtonActionElement _twoUp;
		private ButtonActionElement _twoUpContinuous;
		private BaseActionElement _trackbar;
		private ButtonActionElement _zoomLevel;

		/// <summary>
		/// Every status bar element passes false then true for the two flags, the pair the toolbar
		/// uses only for its ribbon buttons. As with the toolbar, all owner controls named here
		/// must exist before this runs.
		/// </summary>
		internal StatusBarElements(C1FlexViewer owner)
		{
			_statusLabel		= new LabelActionElement( 		owner, owner._label,			FlexViewerAction.StatusLabel, false, true );
			_progress			= new BaseActionElement(		owner, owner._progress,			FlexViewerAction.ProgressBar,  false,  true );
			_rotateCounterClock = new ButtonActionElement(		owner, owner._cRotateCounterClock,  FlexViewerAction.RotateCounterClockwise,  false, true );
			_rotateClock		= new ButtonActionElement(		owner, owner._cRotateClock,			FlexViewerAction.RotateClockwise,  false, true );
			_single				= new ButtonActionElement(		owner, owner._cPageViewSingle,	FlexViewerAction.PageViewSingle, false, true );
			_continuous			= new ButtonActionElement(		owner, owner._cPageViewContinuous, FlexViewerAction.PageViewContinuous, false, true );
			_twoUp				= new ButtonActionElement(		owner, owner._cPageViewTwoUp,	FlexViewerAction.PageViewTwoUp, false, true );
			_twoUpContinuous	= new ButtonActionElement(		owner, owner._cPageViewTwoUpContinuous, FlexViewerAction.PageViewTwoUpContinuous, false, true );
			_trackbar			= new BaseActionElement(		owner, owner._trackbar,			FlexViewerAction.ZoomTrack, false, true );
			// The zoom level is a button element, unlike the neighbouring zoom track, which is a
			// base element.
			_zoomLevel			= new ButtonActionElement(		owner, owner._cZoomLevel,		FlexViewerAction.ZoomLevel, false, true );
		}

		/// <summary>
		/// Gets the element for the StatusLabel item.
		/// </summary>
		[C1Description("StatusBarElements.StatusLabel", "Gets the element for the StatusLabel item.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public LabelActionElement StatusLabel
		{ 
			get{ return _statusLabel; } 
		}

		/// <summary>
		/// Gets the element for the ProgressBar item.
		/// </summary>
		[C1Description("StatusBarElements.ProgressBar", "Gets the element for the ProgressBar item.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public BaseActionElement ProgressBar
		{ 
			// Typed BaseActionElement, matching the wrapper built for owner._progress.
			get{ return _progress; } 
		}

		/// <summary>
		/// Gets the element for the RotateCounterClockwise action.
		/// </summary>
		[C1Description("StatusBarElements.RotateCounterClockwise", "Gets the element for the RotateCounterClockwise action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public BaseActionElement RotateCounterClockwise
		{ 
			// Declared as BaseActionElement although the field is a ButtonActionElement. The
			// return compiles because ButtonActionElement derives from BaseActionElement, so
			// callers needing button members must cast.
			get{ return _rotateCounterClock; } 
		}

		/// <summary>
		/// Gets the element for the RotateClockwise action.
		/// </summary>
		[C1Description("StatusBarElements.RotateClockwise", "Gets the element for the RotateClockwise action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public BaseActionElement RotateClockwise
		{ 
			// Uses the same widened return type as RotateCounterClockwise.
			get{ return _rotateClock; } 
		}
		
		/// <summary>
		/// Gets the element for the PageViewSingle action.
		/// </summary>
		[C1Description("StatusBarElements.PageViewSingle", "Gets the element for the PageViewSingle action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement PageViewSingle
		{ 
			// Each of the four page view buttons is a separate element with its own action value;
			// nothing in this class links their states.
			get{ return _single; } 
		}

		/// <summary>
		/// Gets the element for the PageViewContinuous action.
		/// </summary>
		[C1Description("StatusBarElements.PageViewContinuous", "Gets the element for the PageViewContinuous action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement PageViewContinuous
		{ 
			get{ return _continuous; } 
		}

		/// <summary>
		/// Gets the element for the PageViewTwoUp action.
		/// </summary>
		[C1Description("StatusBarElements.PageViewTwoUp", "Gets the element for the PageViewTwoUp action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement PageViewTwoUp
		{ 
			get{ return _twoUp; }
		}

		/// <summary>
		/// Gets the element for the PageViewTwoUpContinuous action.
		/// </summary>
		[C1Description("StatusBarElements.PageViewTwoUpContinuous", "Gets the element for the PageViewTwoUpContinuous action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement PageViewTwoUpContinuous
		{ 
			get{ return _twoUpContinuous; } 
		}
		
		/// <summary>
		/// Gets the element for the ZoomTrack item.
		/// </summary>
		[C1Description("StatusBarElements.ZoomTrack", "Gets the element for the ZoomTrack item.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public BaseActionElement ZoomTrack
		{ 
			// Exposes the track bar wrapper under the name ZoomTrack, which follows its action
			// value rather than the field name.
			get{ return _trackbar; } 
		}

		/// <summary>
		/// Gets the element for the ZoomLevel action.
		/// </summary>
		[C1Description("StatusBarElements.ZoomLevel", "Gets the element for the ZoomLevel action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement ZoomLevel
		{ 
			get{ return _zoomLevel; } 
		}




		/// <summary>
		/// Found by name like the toolbar checks; returning false keeps the status label element
		/// out of generated code.
		/// </summary>
		protected bool ShouldSerializeStatusLabel()	{ return PrintHelpers.HasSerializableProperties(_statusLabel); }
		protected bool ShouldSerializeProgressBar()	{ return PrintHelpers.HasSerializableProperties(_progress); }

		/// <summary>
		/// The rotate checks pass the button-typed fields directly, so the widened return type of
		/// their properties does not affect them.
		/// </summary>
		protected bool ShouldSerializeRotateCounterClockwise() { return PrintHelpers.HasSerializableProperties(_rotateCounterClock); }
		protected bool ShouldSerializeRotateClockwise() { return PrintHelpers.HasSerializableProperties(_rotateClock); }


		/// <summary>
		/// One check per page view button, each independent of the others.
		/// </summary>
		protected bool ShouldSerializePageViewSingle()	{ return PrintHelpers.HasSerializableProperties(_single); }
		protected bool ShouldSerializePageViewContinuous(){ return PrintHelpers.HasSerializableProperties(_continuous); }
		protected bool ShouldSerializePageViewTwoUp()	{ return PrintHelpers.HasSerializableProperties(_twoUp); }
		protected bool ShouldSerializePageViewTwoUpContinuous(){ return PrintHelpers.HasSerializableProperties(_twoUpContinuous); }

		/// <summary>
		/// Pairs with the ZoomTrack property, so the method name follows the property, not the
		/// _trackbar field.
		/// </summary>
		protected bool ShouldSerializeZoomTrack()	{ return PrintHelpers.HasSerializableProperties(_trackbar); }
		protected bool ShouldSerializeZoomLevel()	{ return PrintHelpers.HasSerializableProperties(_zoomLevel); }
	}
	#endregion

	#region ** SearchBar
	/// <summary>
	/// Defines the SearchBarElements class, which represents the elements on the SearchBar.
	/// </summary>
    [TypeConverter(typeof(UnsortedExpandableConverter))]
    public class SearchBarElements
	{
		/// <summary>
		/// Backs both the CloseSearch property and its ShouldSerialize check.
		/// </summary>
		private ButtonActionElement _closeSeach;
		private TextBoxActionElement _searchTextBox;
		private ButtonActionElement  _searchPrev;
		private ButtonActionElement  _searchNext;
		private ButtonActionElement  _matchCase;
		private ButtonActionElement  _matchWholeWord;
		private ButtonActionElement  _searchOnCurrentPage;
		/// <summary>
		/// The three separators share FlexViewerAction.SearchBarSeparator and, like the toolbar
		/// spacers, have no property or ShouldSerialize method.
		/// </summary>
		private BaseActionElement    _separator1;
		private BaseActionElement    _separator2;
		private BaseActionElement    _separator3;
		/// <summary>
		/// Also has no property, so it is reachable only inside this class.
		/// </summary>
		private BaseActionElement    _searchOnCurrentPageSeparator;

		/// <summary>
		/// Every search bar element passes false as the first flag. All owner controls named here
		/// must already exist when the owner calls this.
		/// </summary>
		internal SearchBarElements(C1FlexViewer owner)
		{
			_closeSeach			= new ButtonActionElement( owner,	owner._closeSearchBtn,	FlexViewerAction.CloseSearch, false, true );
			_searchTextBox		= new TextBoxActionElement(owner,	owner._searchTextBox,	FlexViewerAction.SearchTextBox, false, true );
			_searchPrev			= new ButtonActionElement( owner,	owner._searchPrevBtn,	FlexViewerAction.SearchPrev, false, true );
			_searchNext			= new ButtonActionElement( owner,	owner._searchNextBtn,	FlexViewerAction.SearchNext, false, true );
			_matchCase			= new ButtonActionElement( owner,	owner._matchCaseBtn,	FlexViewerAction.MatchCase, false, true );
			_matchWholeWord		= new ButtonActionElement( owner,	owner._matchWholeWordBtn, FlexViewerAction.MatchWholeWord, false, true );
			// The only element in the three collections that passes false as the second flag;
			// every other element passes true.
			_searchOnCurrentPage= new ButtonActionElement( owner,	owner._searchOnCurrentPageBtn, FlexViewerAction.SearchOnCurrentPage, false, false );
			_separator1			= new BaseActionElement(   owner,	owner._searchSeparator1, FlexViewerAction.SearchBarSeparator, false, true );
			_separator2			= new BaseActionElement(   owner,	owner._searchSeparator2, FlexViewerAction.SearchBarSeparator, false, true );
			_separator3			= new BaseActionElement(   owner,	owner._searchSeparator3, FlexViewerAction.SearchBarSeparator, false, true );
			_searchOnCurrentPageSeparator = new BaseActionElement( owner, owner._searchOnCurrentPageSeparator, FlexViewerAction.SearchOnCurrentPage, false, true );
		}

		/// <summary>
		/// Gets the element for the CloseSearch action.
		/// </summary>
		[C1Description("SearchBarElements.CloseSearch", "Gets the element for the CloseSearch action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement CloseSearch
		{ 
			get { return _closeSeach; }
		}

		/// <summary>
		/// Gets the element for the SearchTextBox item.
		/// </summary>
		[C1Description("SearchBarElements.SearchTextBox", "Gets the element for the SearchTextBox item.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TextBoxActionElement SearchTextBox
		{ 
			// Typed TextBoxActionElement, so callers reach the search box's text box members
			// without a cast.
			get { return _searchTextBox; }
		}

		/// <summary>
		/// Gets the element for the SearchPrev action.
		/// </summary>
		[C1Description("SearchBarElements.SearchPrev", "Gets the element for the SearchPrev action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement SearchPrev
		{ 
			get { return _searchPrev; }
		}
		
		/// <summary>
		/// Gets the element for the SearchNext action.
		/// </summary>
		[C1Description("SearchBarElements.SearchNext", "Gets the element for the SearchNext action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement SearchNext
		{ 
			get { return _searchNext; }
		}

		/// <summary>
		/// Gets the element for the MatchCase action.
		/// </summary>
		[C1Description("SearchBarElements.MatchCase", "Gets the element for the MatchCase action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement MatchCase
		{ 
			get { return _matchCase; }
		}

		/// <summary>
		/// Gets the element for the MatchWholeWord action.
		/// </summary>
		[C1Description("SearchBarElements.MatchWholeWord", "Gets the element for the MatchWholeWord action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement MatchWholeWord
		{ 
			get { return _matchWholeWord; }
		}

		/// <summary>
		/// Gets the element for the SearchOnCurrentPage action.
		/// </summary>
		[C1Description("SearchBarElements.SearchOnCurrentPage", "Gets the element for the SearchOnCurrentPage action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement SearchOnCurrentPage
		{ 
			// Returns the button element only; the separator built beside it is not exposed.
			get { return _searchOnCurrentPage; }
		}


		/// <summary>
		/// Found by name like the other checks; returning false omits the close element from
		/// generated code.
		/// </summary>
		protected bool ShouldSerializeCloseSearch()	{ return PrintHelpers.HasSerializableProperties(_closeSeach); }
		protected bool ShouldSerializeSearchTextBox(){ return PrintHelpers.HasSerializableProperties(_searchTextBox); }
		protected bool ShouldSerializeSearchPrev()	{ return PrintHelpers.HasSerializableProperties(_searchPrev); }
		protected bool ShouldSerializeSearchNext()	{ return PrintHelpers.HasSerializableProperties(_searchNext); }
		protected bool ShouldSerializeMatchCase()	{ return PrintHelpers.HasSerializableProperties(_matchCase); }
		protected bool ShouldSerializeMatchWholeWord(){ return PrintHelpers.HasSerializableProperties(_matchWholeWord); }
		/// <summary>
		/// The last check. The search bar has seven properties and seven checks, while its four
		/// separators have neither.
		/// </summary>
		protected bool ShouldSerializeSearchOnCurrentPage(){ return PrintHelpers.HasSerializableProperties(_searchOnCurrentPage); }

	}

	#endregion
	#endregion
}
