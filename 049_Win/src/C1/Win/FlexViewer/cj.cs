using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using C1.Win.FlexViewer.Localization;

namespace C1.Win.FlexViewer
{
	/// <summary>
	/// Structure with references to all elements that can be placed on ribbonbars.
	/// </summary>
	/// <remarks>
	/// This type lets you configure the ribbon and place action buttons in it.
	/// </remarks>
	[TypeConverter(typeof(UnsortedExpandableConverter))]
	public class RibbonElements
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RibbonElements"/> class.
		/// </summary>
		/// <param name="fv"></param>
		internal RibbonElements(C1FlexViewer fv)
		{
			// Every element is created once here, bound to the matching ribbon item that the
			// viewer already owns, and is never replaced afterwards. The viewer's ribbon items
			// must therefore exist before this constructor runs. All entries pass the same
			// trailing false, true arguments.
			_PrintLayout = new ButtonActionElement(fv, fv.PrintLayoutRibbonButton, FlexViewerAction.PrintLayout, false, true);
			_StopLoading = new ButtonActionElement(fv, fv.StopLoadingRibbonButton, FlexViewerAction.StopLoading, false, true);
			_Refresh = new ButtonActionElement(fv, fv.RefreshRibbonButton, FlexViewerAction.Refresh, false, true);
			_Parameters = new ButtonActionElement(fv, fv.ParametersRibbonButton, FlexViewerAction.Parameters, false, true);
			_Outlines = new ButtonActionElement(fv, fv.OutlinesRibbonButton, FlexViewerAction.Outlines, false, true);
			_Thumbnails = new ButtonActionElement(fv, fv.ThumbnailsRibbonButton, FlexViewerAction.Thumbnails, false, true);
			_FirstPage = new ButtonActionElement(fv, fv.FirstPageRibbonButton, FlexViewerAction.FirstPage, false, true);
			_PrevPage = new ButtonActionElement(fv, fv.PrevPageRibbonButton, FlexViewerAction.PrevPage, false, true);
			// The page number box and the page count label are wrapped in their own element types,
			// which is why they sit in separate fields rather than in the ButtonActionElement
			// list.
			_PageNumber = new TextBoxActionElement(fv, fv.CurrentPageRibbonTextBox, FlexViewerAction.PageNumberBox, false, true);
			_PageCount = new LabelActionElement(fv, fv.PageCountRibbonLabel, FlexViewerAction.PageCountLabel, false, true);
			_NextPage = new ButtonActionElement(fv, fv.NextPageRibbonButton, FlexViewerAction.NextPage, false, true);
			_LastPage = new ButtonActionElement(fv, fv.LastPageRibbonButton, FlexViewerAction.LastPage, false, true); ;
			_NavigateBack = new ButtonActionElement(fv, fv.NavigateBackRibbonButton, FlexViewerAction.NavigateBack, false, true);
			_NavigateForward = new ButtonActionElement(fv, fv.NavigateForwardRibbonButton, FlexViewerAction.NavigateForward, false, true);
			_PageSets = new ButtonActionElement(fv, fv.PageSetsRibbonButton, FlexViewerAction.PageSets, false, true);
			_ZoomLevel = new ButtonActionElement(fv, fv.ZoomLevelRibbonButton, FlexViewerAction.ZoomLevel, false, true);
			_Zoom100 = new ButtonActionElement(fv, fv.Zoom100RibbonButton, FlexViewerAction.Zoom100, false, true);
			_PageWidth = new ButtonActionElement(fv, fv.PageWidthRibbonButton, FlexViewerAction.PageWidth, false, true);
			_WholePage = new ButtonActionElement(fv, fv.WholePageRibbonButton, FlexViewerAction.WholePage, false, true);
			_Portrait = new ButtonActionElement(fv, fv.PortraitRibbonButton, FlexViewerAction.Portrait, false, true);
			_Landscape = new ButtonActionElement(fv, fv.LandscapeRibbonButton, FlexViewerAction.Landscape, false, true);
			_PageSetup = new ButtonActionElement(fv, fv.PageSetupRibbonButton, FlexViewerAction.PageSetup, false, true);
			_Print = new ButtonActionElement(fv, fv.PrintRibbonButton, FlexViewerAction.Print, false, true);
			_Export = new ButtonActionElement(fv, fv.ExportRibbonButton, FlexViewerAction.Export, false, true);
			_FindTextTool = new ButtonActionElement(fv, fv.FindTextRibbonButton, FlexViewerAction.FindTextTool, false, true);
			_HandTool = new ButtonActionElement(fv, fv.HandRibbonButton, FlexViewerAction.HandTool, false, true);
			_SelectTextTool = new ButtonActionElement(fv, fv.TextSelectionRibbonButton, FlexViewerAction.SelectTextTool, false, true);
			_CopyText = new ButtonActionElement(fv, fv.CopyTextRibbonButton, FlexViewerAction.CopyText, false, true);
		}
		#region Private Field
		/// <summary>
		/// These fields are assigned only in the constructor, so after construction they are never
		/// null, and the getters and ShouldSerialize methods need no null checks.
		/// </summary>
		private ButtonActionElement _PrintLayout, _StopLoading, _Refresh, _Parameters, _Outlines, _Thumbnails, _FirstPage, _PrevPage, _NextPage, _LastPage,
			_NavigateBack, _NavigateForward, _PageSets, _ZoomLevel, _Zoom100, _WholePage, _PageWidth, _Portrait, _Landscape, _PageSetup, _Print, _Export,
			_SelectTextTool, _HandTool, _FindTextTool, _CopyText;
		/// <summary>
		/// The PageNumberBox property returns this field. Its name differs from the property name,
		/// so the two must be renamed together.
		/// </summary>
		private TextBoxActionElement _PageNumber;
		/// <summary>
		/// The PageCountLabel property returns this field. Its name differs from the property name,
		/// so the two must be renamed together.
		/// </summary>
		private LabelActionElement _PageCount;

		#endregion


		/// <summary>
		/// Gets the element for the PrintLayout action.
		/// </summary>
		[C1Description("RibbonElements.PrintLayout", "Gets the element for the PrintLayout action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement PrintLayout
		{
			// The property has no setter, and the getter always returns the instance created in
			// the constructor. With Content serialization, designer code therefore sets members on
			// this existing object instead of replacing it.
			get
			{
				return _PrintLayout;
			}
		}
		/// <summary>
		/// Determines if the property PrintLayout should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializePrintLayout()
		{
			// The element is serialized as Content, so the designer writes only its
			// sub-properties. This returns true only when the helper finds at least one of them
			// worth writing; when nothing differs from its defaults, no code is generated for the
			// element.
			return PrintHelpers.HasSerializableProperties(_PrintLayout);
		}

		/// <summary>
		/// Gets the element for the StopLoading action.
		/// </summary>
		[C1Description("RibbonElements.StopLoading", "Gets the element for the StopLoading action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement StopLoading
		{
			get
			{
				return _StopLoading;
			}
		}
		/// <summary>
		/// Determines if the property StopLoading should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializeStopLoading()
		{
			return PrintHelpers.HasSerializableProperties(_StopLoading);
		}

		/// <summary>
		/// Gets the element for the Refresh action.
		/// </summary>
		[C1Description("RibbonElements.Refresh", "Gets the element for the Refresh action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement Refresh
		{
			get
			{
				return _Refresh;
			}
		}
		/// <summary>
		/// Determines if the property Refresh should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializeRefresh()
		{
			return PrintHelpers.HasSerializableProperties(_Refresh);
		}

		/// <summary>
		/// Gets the element for the Parameters action.
		/// </summary>
		[C1Description("RibbonElements.Parameters", "Gets the element for the Parameters action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement Parameters
		{
			get
			{
				return _Parameters;
			}
		}
		/// <summary>
		/// Determines if the property Parameters should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializeParameters()
		{
			return PrintHelpers.HasSerializableProperties(_Parameters);
		}

		/// <summary>
		/// Gets the element for the Outlines action.
		/// </summary>
		[C1Description("RibbonElements.Outlines", "Gets the element for the Outlines action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement Outlines
		{
			get
			{
				return _Outlines;
			}
		}
		/// <summary>
		/// Determines if the property Outlines should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializeOutlines()
		{
			return PrintHelpers.HasSerializableProperties(_Outlines);
		}

		/// <summary>
		/// Gets the element for the Thumbnails action.
		/// </summary>
		[C1Description("RibbonElements.Thumbnails", "Gets the element for the Thumbnails action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement Thumbnails
		{
			get
			{
				return _Thumbnails;
			}
		}
		/// <summary>
		/// Determines if the property Thumbnails should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializeThumbnails()
		{
			return PrintHelpers.HasSerializableProperties(_Thumbnails);
		}

		/// <summary>
		/// Gets the element for the FirstPage action.
		/// </summary>
		[C1Description("RibbonElements.FirstPage", "Gets the element for the FirstPage action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement FirstPage
		{
			get
			{
				return _FirstPage;
			}
		}
		/// <summary>
		/// Determines if the property FirstPage should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializeFirstPage()
		{
			return PrintHelpers.HasSerializableProperties(_FirstPage);
		}

		/// <summary>
		/// Gets the element for the PrevPage action.
		/// </summary>
		[C1Description("RibbonElements.PrevPage", "Gets the element for the PrevPage action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement PrevPage
		{
			get
			{
				return _PrevPage;
			}
		}
		/// <summary>
		/// Determines if the property PrevPage should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializePrevPage()
		{
			return PrintHelpers.HasSerializableProperties(_PrevPage);
		}

		/// <summary>
		/// Gets the element for the PageNumberBox item.
		/// </summary>
		[C1Description("RibbonElements.PageNumberBox", "Gets the element for the PageNumberBox item.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TextBoxActionElement PageNumberBox
		{
			get
			{
				// This returns _PageNumber, not a field named after the property. Keep the getter
				// and ShouldSerializePageNumberBox pointing at the same field.
				return _PageNumber;
			}
		}
		/// <summary>
		/// Determines if the property PageNumberBox should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializePageNumberBox()
		{
			return PrintHelpers.HasSerializableProperties(_PageNumber);
		}

		/// <summary>
		/// Gets the element for the PageCountLabel item.
		/// </summary>
		[C1Description("RibbonElements.PageCountLabel", "Gets the element for the PageCountLabel item.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public LabelActionElement PageCountLabel
		{
			get
			{
				// This returns _PageCount, not a field named after the property. Keep the getter
				// and ShouldSerializePageCountLabel pointing at the same field.
				return _PageCount;
			}
		}
		/// <summary>
		/// Determines if the property PageCountLabel should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializePageCountLabel()
		{
			return PrintHelpers.HasSerializableProperties(_PageCount);
		}

		/// <summary>
		/// Gets the element for the NextPage action.
		/// </summary>
		[C1Description("RibbonElements.NextPage", "Gets the element for the NextPage action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement NextPage
		{
			get
			{
				return _NextPage;
			}
		}
		/// <summary>
		/// Determines if the property NextPage should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializeNextPage()
		{
			return PrintHelpers.HasSerializableProperties(_NextPage);
		}

		/// <summary>
		/// Gets the element for the LastPage action.
		/// </summary>
		[C1Description("RibbonElements.LastPage", "Gets the element for the LastPage action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement LastPage
		{
			get
			{
				return _LastPage;
			}
		}
		/// <summary>
		/// Determines if the property LastPage should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializeLastPage()
		{
			return PrintHelpers.HasSerializableProperties(_LastPage);
		}

		/// <summary>
		/// Gets the element for the NavigateBack action.
		/// </summary>
		[C1Description("RibbonElements.NavigateBack", "Gets the element for the NavigateBack action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement NavigateBack
		{
			get
			{
				return _NavigateBack;
			}
		}
		/// <summary>
		/// Determines if the property NavigateBack should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializeNavigateBack()
		{
			return PrintHelpers.HasSerializableProperties(_NavigateBack);
		}

		/// <summary>
		/// Gets the element for the NavigateForward action.
		/// </summary>
		[C1Description("RibbonElements.NavigateForward", "Gets the element for the NavigateForward action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement NavigateForward
		{
			get
			{
				return _NavigateForward;
			}
		}
		/// <summary>
		/// Determines if the property NavigateForward should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializeNavigateForward()
		{
			return PrintHelpers.HasSerializableProperties(_NavigateForward);
		}

		/// <summary>
		/// Gets the element for the PageSets action.
		/// </summary>
		[C1Description("RibbonElements.PageSets", "Gets the element for the PageSets action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement PageSets
		{
			get
			{
				return _PageSets;
			}
		}
		/// <summary>
		/// Determines if the property PageSets should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializePageSets()
		{
			return PrintHelpers.HasSerializableProperties(_PageSets);
		}

		/// <summary>
		/// Gets the element for the ZoomLevel action.
		/// </summary>
		[C1Description("RibbonElements.ZoomLevel", "Gets the element for the ZoomLevel action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement ZoomLevel
		{
			get
			{
				return _ZoomLevel;
			}
		}
		/// <summary>
		/// Determines if the property ZoomLevel should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializeZoomLevel()
		{
			return PrintHelpers.HasSerializableProperties(_ZoomLevel);
		}

		/// <summary>
		/// Gets the element for the Zoom100 action.
		/// </summary>
		[C1Description("RibbonElements.Zoom100", "Gets the element for the Zoom100 action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement Zoom100
		{
			get
			{
				return _Zoom100;
			}
		}
		/// <summary>
		/// Determines if the property Zoom100 should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializeZoom100()
		{
			return PrintHelpers.HasSerializableProperties(_Zoom100);
		}

		/// <summary>
		/// Gets the element for the PageWidth action.
		/// </summary>
		[C1Description("RibbonElements.PageWidth", "Gets the element for the PageWidth action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement PageWidth
		{
			get
			{
				return _PageWidth;
			}
		}
		/// <summary>
		/// Determines if the property PageWidth should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializePageWidth()
		{
			return PrintHelpers.HasSerializableProperties(_PageWidth);
		}

		/// <summary>
		/// Gets the element for the WholePage action.
		/// </summary>
		[C1Description("RibbonElements.WholePage", "Gets the element for the WholePage action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement WholePage
		{
			get
			{
				return _WholePage;
			}
		}
		/// <summary>
		/// Determines if the property WholePage should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializeWholePage()
		{
			return PrintHelpers.HasSerializableProperties(_WholePage);
		}

		/// <summary>
		/// Gets the element for the Portrait action.
		/// </summary>
		[C1Description("RibbonElements.Portrait", "Gets the element for the Portrait action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement Portrait
		{
			get
			{
				return _Portrait;
			}
		}
		/// <summary>
		/// Determines if the property Portrait should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializePortrait()
		{
			return PrintHelpers.HasSerializableProperties(_Portrait);
		}

		/// <summary>
		/// Gets the element for the Landscape action.
		/// </summary>
		[C1Description("RibbonElements.Landscape", "Gets the element for the Landscape action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement Landscape
		{
			get
			{
				return _Landscape;
			}
		}
		/// <summary>
		/// Determines if the property Landscape should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializeLandscape()
		{
			return PrintHelpers.HasSerializableProperties(_Landscape);
		}

		/// <summary>
		/// Gets the element for the PageSetup action.
		/// </summary>
		[C1Description("RibbonElements.PageSetup", "Gets the element for the PageSetup action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement PageSetup
		{
			get
			{
				return _PageSetup;
			}
		}
		/// <summary>
		/// Determines if the property PageSetup should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializePageSetup()
		{
			return PrintHelpers.HasSerializableProperties(_PageSetup);
		}

		/// <summary>
		/// Gets the element for the Print action.
		/// </summary>
		[C1Description("RibbonElements.Print", "Gets the element for the Print action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement Print
		{
			get
			{
				return _Print;
			}
		}
		/// <summary>
		/// Determines if the property Print should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializePrint()
		{
			return PrintHelpers.HasSerializableProperties(_Print);
		}

		/// <summary>
		/// Gets the element for the Export action.
		/// </summary>
		[C1Description("RibbonElements.Export", "Gets the element for the Export action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement Export
		{
			get
			{
				return _Export;
			}
		}
		/// <summary>
		/// Determines if the property Export should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializeExport()
		{
			return PrintHelpers.HasSerializableProperties(_Export);
		}

		/// <summary>
		/// Gets the element for the FindTextTool action.
		/// </summary>
		[C1Description("RibbonElements.FindTextTool", "Gets the element for the FindTextTool action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement FindTextTool
		{
			get
			{
				return _FindTextTool;
			}
		}
		/// <summary>
		/// Determines if the property FindTextTool should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializeFindTextTool()
		{
			return PrintHelpers.HasSerializableProperties(_FindTextTool);
		}

		/// <summary>
		/// Gets the element for the HandTool action.
		/// </summary>
		[C1Description("RibbonElements.HandTool", "Gets the element for the HandTool action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement HandTool
		{
			get
			{
				return _HandTool;
			}
		}
		/// <summary>
		/// Determines if the property HandTool should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializeHandTool()
		{
			return PrintHelpers.HasSerializableProperties(_HandTool);
		}

		/// <summary>
		/// Gets the element for the SelectTextTool action.
		/// </summary>
		[C1Description("RibbonElements.SelectTextTool", "Gets the element for the SelectTextTool action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement SelectTextTool
		{
			get
			{
				return _SelectTextTool;
			}
		}
		/// <summary>
		/// Determines if the property SelectTextTool should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializeSelectTextTool()
		{
			return PrintHelpers.HasSerializableProperties(_SelectTextTool);
		}

		/// <summary>
		/// Gets the element for the CopyText action.
		/// </summary>
		[C1Description("RibbonElements.CopyText", "Gets the element for the CopyText action.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonActionElement CopyText
		{
			get
			{
				return _CopyText;
			}
		}
		/// <summary>
		/// Determines if the property CopyText should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializeCopyText()
		{
			return PrintHelpers.HasSerializableProperties(_CopyText);
		}
	}

	/// <summary>
	/// Represents a RibbonGroup in FlexViewer RibbonBar.
	/// </summary>
	public class RibbonActionGroup
	{
		/// <summary>
		/// This is the owning viewer. It is exposed through FlexViewer and not otherwise used in
		/// this class.
		/// </summary>
		private C1FlexViewer _fv;
		/// <summary>
		/// This is the wrapped ribbon group. It is read and written on every property access, so it
		/// must stay non-null for the lifetime of this object.
		/// </summary>
		private C1.Win.Ribbon.RibbonGroup _ribbonGroup;
		private string _toolTip;
		/// <summary>
		/// These hold the defaults captured in the constructor. They change only through the
		/// *Default setters, and each such change also resets the live value.
		/// </summary>
		private string _keyTip = string.Empty;
		private string _text = string.Empty;
		private Image _image;

		/// <summary>
		/// Initializes a new instance of the <see cref="RibbonActionGroup"/> class.
		/// </summary>
		/// <param name="fv"></param>
		/// <param name="ribbonGroup"></param>
		public RibbonActionGroup(C1FlexViewer fv, C1.Win.Ribbon.RibbonGroup ribbonGroup)
		{
			_fv = fv;
			_ribbonGroup = ribbonGroup;
			// Storing this wrapper in the group's Tag lets code that only holds the ribbon group
			// reach its RibbonActionGroup. Wrapping the same group a second time replaces the Tag,
			// so only the last wrapper is reachable this way.
			ribbonGroup.Tag = this;
			// The four fields below copy whatever the ribbon group holds at this moment and treat
			// it as the default. Anything set on the group before this constructor runs therefore
			// counts as default and is never serialized. Anything set afterwards differs from the
			// snapshot and is serialized.
			_text = ribbonGroup.Text;
			// Unlike the *Default setters, these copies are not coalesced to an empty string, so a
			// null value on the group stays null here. The != checks then compare null with null
			// and report no change.
			_keyTip = ribbonGroup.GroupKeyTip;
			_toolTip = ribbonGroup.GroupToolTip;
			_image = ribbonGroup.Image;
		}

		/// <summary>
		/// Gets FlexViewer where RibbonBar containing this group is placed
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public C1FlexViewer FlexViewer
		{
			get
			{
				// This is hidden from the property grid and from serialization. It only gives
				// access back to the owning viewer.
				return _fv;
			}
		}

		/// <summary>
		/// Gets underlying ribbon group object
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public C1.Win.Ribbon.RibbonGroup RibbonGroup
		{
			get
			{
				// This is hidden from the property grid and from serialization, because its state
				// is already persisted through Text, KeyTip, ToolTip and Image.
				return _ribbonGroup;
			}
		}

		/// <summary>
		/// Gets or sets group text.
		/// </summary>
		[C1Description("RibbonActionGroup.Text", "Gets or sets the group text.")]
		public string Text
		{
			get
			{
				// There is no backing field; the getter and setter pass straight through to the
				// wrapped ribbon group, which is the single source of truth.
				return _ribbonGroup.Text;
			}
			set
			{
				_ribbonGroup.Text = value;
			}
		}
		/// <summary>
		/// Determines if the property Text should be serialized
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected internal bool ShouldSerializeText()
		{
			// The live value is read from the ribbon group, not from a field, so changes made
			// directly on the group are also detected here. String != compares by value, ordinal
			// and case-sensitive. For example, "Zoom" against the default "zoom" counts as changed
			// and is serialized.
			return Text != TextDefault;
		}
		/// <summary>
		/// Resets the property to it default value.
		/// </summary>
		protected internal void ResetText()
		{
			// Assigning through the Text property writes the default onto the ribbon group itself,
			// so the change is visible at once.
			Text = TextDefault;
		}
		/// <summary>
		/// Gets or sets the default value of group text.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string TextDefault
		{
			get
			{
				return _text;
			}
			set
			{
				// Null becomes an empty string, so after this setter the live text is never null.
				// The default is stored first, and ResetText then copies it onto the live group.
				// Setting the default therefore also discards any text the user had changed.
				_text = value ?? "";
				// Because the live text now equals the new default, ShouldSerializeText returns
				// false right after this call.
				ResetText();
			}
		}

		/// <summary>
		/// Gets or sets a KeyTip text.
		/// </summary>
		[C1Description("RibbonActionGroup.KeyTip", "Gets or sets the KeyTip text.")]
		public string KeyTip
		{
			get
			{
				// This maps the KeyTip property onto the group's GroupKeyTip, passing through with
				// no backing field.
				return _ribbonGroup.GroupKeyTip;
			}
			set
			{
				_ribbonGroup.GroupKeyTip = value;
			}
		}
		/// <summary>
		/// Determines if the property KeyTip should be serialized
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected internal bool ShouldSerializeKeyTip()
		{
			// This is a value comparison of the live GroupKeyTip against the stored default.
			return KeyTip != KeyTipDefault;
		}
		/// <summary>
		/// Resets the property to it default value.
		/// </summary>
		protected internal void ResetKeyTip()
		{
			KeyTip = KeyTipDefault;
		}
		/// <summary>
		/// Gets or sets the default value of KeyTip.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string KeyTipDefault
		{
			get
			{
				return _keyTip;
			}
			set
			{
				// This follows the same rule as TextDefault: null becomes "", the new default is
				// written into the live KeyTip, and any custom key tip is overwritten.
				_keyTip = value ?? "";
				ResetKeyTip();
			}
		}


		/// <summary>
		/// Gets or sets a ToolTip text.
		/// </summary>
		[C1Description("RibbonActionGroup.ToolTip", "Gets or sets the tooltip text.")]
		public string ToolTip
		{
			get
			{
				// This maps the ToolTip property onto the group's GroupToolTip, passing through
				// with no backing field.
				return _ribbonGroup.GroupToolTip;
			}
			set
			{
				_ribbonGroup.GroupToolTip = value;
			}
		}
		/// <summary>
		/// Determines if the property ToolTip should be serialized
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected internal bool ShouldSerializeToolTip()
		{
			// This is a value comparison of the live GroupToolTip against the stored default.
			return ToolTip != ToolTipDefault;
		}
		/// <summary>
		/// Resets the property to it default value.
		/// </summary>
		protected internal void ResetToolTip()
		{
			ToolTip = ToolTipDefault;
		}
		/// <summary>
		/// Gets or sets the default value of ToolTip.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string ToolTipDefault
		{
			get
			{
				return _toolTip;
			}
			set
			{
				// This follows the same rule as TextDefault: null becomes "", and ResetToolTip
				// pushes the value onto the group, replacing any custom tooltip.
				_toolTip = value ?? "";
				ResetToolTip();
			}
		}
		/// <summary>
		/// Gets or sets group image.
		/// </summary>
		[C1Description("RibbonActionGroup.Image", "Gets or sets the group image.")]
		public Image Image
		{
			get
			{
				// This passes through to the group's image, with no copy taken.
				return _ribbonGroup.Image;
			}
			set
			{
				_ribbonGroup.Image = value;
			}
		}
		/// <summary>
		/// Determines if the property Image should be serialized
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected internal bool ShouldSerializeImage()
		{
			// Image has no value equality here, so != compares references. A different Image
			// object with identical pixels still counts as changed and is serialized. Assigning
			// the very same default instance back does not count as a change.
			return Image != ImageDefault;
		}
		/// <summary>
		/// Resets the property to it default value.
		/// </summary>
		protected internal void ResetImage()
		{
			// This assigns the stored default instance itself to the ribbon group, with no copy
			// made. Both references then point at one Image object, so disposing one disposes the
			// other.
			Image = ImageDefault;
		}
		/// <summary>
		/// Gets or sets the default value of Image.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Image ImageDefault
		{
			get
			{
				return _image;
			}
			set
			{
				// Unlike the string defaults, null is kept as is, so a null default is allowed.
				// ResetImage then clears the live image as well.
				_image = value;
				ResetImage();
			}
		}
	}

	/// <summary>
	/// Structure with references to all RibbonGroups that are placed in FlexViewer ribbon bar
	/// </summary>
	/// <remarks>
	/// This type lets you configure the ribbon groups in <see cref="C1FlexViewer"/> RibbonBar.
	/// For example, to change the Zoom group:
	/// <code>
	/// c1FlexViewer1.RibbonGroups.Zoom.Text = "Scale";
	/// c1FlexViewer1.RibbonGroups.Zoom.ToolTip = ".....";
	/// </code>
	/// </remarks>
	[TypeConverter(typeof(UnsortedExpandableConverter))]
	public class RibbonGroups
	{
		/// <summary>
		/// These fields are assigned once in the constructor and never reassigned, so the getters
		/// never return null.
		/// </summary>
		private RibbonActionGroup _viewGroup;
		private RibbonActionGroup _navigationGroup;
		private RibbonActionGroup _zoomGroup;
		private RibbonActionGroup _pagesGroup;
		private RibbonActionGroup _toolsGroup;

		/// <summary>
		/// Initializes a new instance of the <see cref="RibbonGroups"/> class.
		/// </summary>
		/// <param name="fv"></param>
		internal RibbonGroups(C1FlexViewer fv)
		{
			// Each wrapper snapshots the viewer's ribbon group as it is now and tags that group
			// with itself. The viewer's groups must therefore be fully set up before RibbonGroups
			// is constructed, or later setup values will be treated as user changes.
			_viewGroup = new RibbonActionGroup(fv, fv.ViewRibbonGroup);
			_navigationGroup = new RibbonActionGroup(fv, fv.NavigationRibbonGroup);
			_zoomGroup = new RibbonActionGroup(fv, fv.ZoomRibbonGroup);
			_pagesGroup = new RibbonActionGroup(fv, fv.PagesRibbonGroup);
			_toolsGroup = new RibbonActionGroup(fv, fv.ToolsRibbonGroup);
		}

		/// <summary>
		/// Gets the element for the View group.
		/// </summary>
		[C1Description("RibbonGroups.View", "Gets the element for the View group.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RibbonActionGroup View
		{
			// This is read-only and always returns the same wrapper, so designer code edits the
			// group in place.
			get
			{
				return _viewGroup;
			}
		}
		/// <summary>
		/// Determines if the property View should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializeView()
		{
			// A group is written by the designer only when the helper finds a non-default
			// sub-property, such as text, key tip, tooltip or image, on the wrapper.
			return PrintHelpers.HasSerializableProperties(_viewGroup);
		}

		/// <summary>
		/// Gets the element for the Navigation group.
		/// </summary>
		[C1Description("RibbonGroups.Navigation", "Gets the element for the Navigation group.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RibbonActionGroup Navigation
		{
			get
			{
				return _navigationGroup;
			}
		}
		/// <summary>
		/// Determines if the property Navigation should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializeNavigation()
		{
			return PrintHelpers.HasSerializableProperties(_navigationGroup);
		}

		/// <summary>
		/// Gets the element for the Zoom group.
		/// </summary>
		[C1Description("RibbonGroups.Zoom", "Gets the element for the Zoom group.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RibbonActionGroup Zoom
		{
			get
			{
				return _zoomGroup;
			}
		}
		/// <summary>
		/// Determines if the property Zoom should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializeZoom()
		{
			return PrintHelpers.HasSerializableProperties(_zoomGroup);
		}

		/// <summary>
		/// Gets the element for the Pages group.
		/// </summary>
		[C1Description("RibbonGroups.Pages", "Gets the element for the Pages group.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RibbonActionGroup Pages
		{
			get
			{
				return _pagesGroup;
			}
		}
		/// <summary>
		/// Determines if the property Pages should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializePages()
		{
			return PrintHelpers.HasSerializableProperties(_pagesGroup);
		}

		/// <summary>
		/// Gets the element for the Tools group.
		/// </summary>
		[C1Description("RibbonGroups.Tools", "Gets the element for the Tools group.")]
		[TypeConverter(typeof(GenericExpandableConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RibbonActionGroup Tools
		{
			get
			{
				return _toolsGroup;
			}
		}
		/// <summary>
		/// Determines if the property Tools should be serialized.
		/// </summary>
		/// <returns>true if property is not default</returns>
		protected bool ShouldSerializeTools()
		{
			return PrintHelpers.HasSerializableProperties(_toolsGroup);
		}
	}
}
