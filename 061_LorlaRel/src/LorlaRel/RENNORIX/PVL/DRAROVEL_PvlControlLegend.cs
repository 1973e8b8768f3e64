using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;


namespace LorlaRel.RENNORIX.PVL
{
	/// <summary>
	/// Legend object. 
	/// </summary>
	public class DRAROVEL_PvlControlLegend: DRAROVEL_PvlControl, IGIS_PvlControlLegend, IGIS_PrintableControl
	{
		#region Constructors
	
		/// <summary>
        /// Create an instance.
        /// </summary>
        /// <param name="_context">context of the control</param> 
		public DRAROVEL_PvlControlLegend(
			DRAROVEL_PvlContext _context
		) : base (_context)
		{
		}

		#endregion//Constructors
		#region PrivateMethods

	
		/// <summary>
		/// Do create object
		/// </summary>
		/// <param name="_context">platform context</param>
		protected internal override void doCreate( DRAROVEL_PvlContext _context
		) {
			// The name passed here selects the platform implementation. Every later call casts
			// this object to IGIS_PvlControlLegend, so the name must produce an object that
			// implements it. The NOTRANS marker keeps the name out of translation, because it is a
			// lookup key and not display text.
			oPlatform = _context.Platform.CreateObject(this, "Legend");//NOTRANS
		}

		#endregion

		#region Protected


		/// <summary>
		/// Init visual.
		/// </summary>
		protected internal override void initControl()
		{
			// No legend-specific setup is done here. The platform object owns all visual state, so
			// only the base initialisation runs.
			base.initControl();
		}
		#endregion




		/// <summary>
		/// Returns the shared singleton, so every legend reports the same metaclass instance.
		/// </summary>
		public override PVL.DRAROVEL_PvlControl.MetaClass GetMetaClass() {
			return DRAROVEL_PvlControlLegend.MetaClass.Instance;
		}
		/// <summary>
		/// Metaclass used to create legends from a context when the concrete type is not known at
		/// compile time.
		/// </summary>
		public class MetaClass : PVL.DRAROVEL_PvlControl.MetaClass {
			/// <summary>
			/// There is one shared instance. The protected internal constructor keeps outside code
			/// from making more.
			/// </summary>
			public static readonly MetaClass Instance = new DRAROVEL_PvlControlLegend.MetaClass();
			protected internal MetaClass() {
			}
			public override Type ActualType() {
				return typeof(DRAROVEL_PvlControlLegend);
			}
			/// <summary>
			/// Creates a fresh legend bound to the given context. Its platform object is made
			/// through doCreate.
			/// </summary>
			public  Object @new(DRAROVEL_PvlContext _context) {
				return new DRAROVEL_PvlControlLegend( _context );
			}
		}

		#region Properties

		/// <summary>
		/// Unique internal descriptor for serialization.
		/// </summary>
		public string InternalName
		{
			get {
				return this.fget_InternalName();
			}
			set {
				this.fset_InternalName( value );
			}
		}

		/// <summary>
		/// Value of GIS_Viewer.
		/// </summary>
		protected internal IGIS_Viewer fget_GIS_Viewer()
		{
			// Nothing is cached on this side. Each read goes to the platform object, so it always
			// reflects the platform's current value.
			return this.platformLegend().fget_GIS_Viewer();
		}

		/// <summary>
		/// The explicit interface members route to the protected internal accessors, so interface
		/// calls and property calls share one path.
		/// </summary>
		IGIS_Viewer IGIS_PvlControlLegend.fget_GIS_Viewer()
		{
			return this.fget_GIS_Viewer();
		}

		/// <summary>
		/// Value of GIS_Viewer.
		/// </summary>
		protected internal void fset_GIS_Viewer(
			IGIS_Viewer _value
		)
		{
			// The value is handed to the platform object unchanged. Any checks or redraw on
			// assignment happen there.
			this.platformLegend().fset_GIS_Viewer( _value ) ;
		}

		void IGIS_PvlControlLegend.fset_GIS_Viewer(
			IGIS_Viewer _value
		)
		{
			this.fset_GIS_Viewer( _value ) ;
		}

		/// <summary>
		/// Viewer attached to the legend.
		/// </summary>
		public IGIS_Viewer GIS_Viewer {
			get {
				return fget_GIS_Viewer();
			}
			set {
				fset_GIS_Viewer( value );
			}
		} // GIS_Viewer

		/// <summary>
		/// Value of GIS_Layer.
		/// </summary>
		protected internal DRAROVEL_Layer fget_GIS_Layer()
		{
			// Like the other settings, the layer is read from the platform object each time it is
			// requested.
			return this.platformLegend().fget_GIS_Layer();
		}

		DRAROVEL_Layer IGIS_PvlControlLegend.fget_GIS_Layer()
		{
			return this.fget_GIS_Layer();
		}

		/// <summary>
		/// Value of GIS_Layer.
		/// </summary>
		protected internal void fset_GIS_Layer(
			DRAROVEL_Layer _value
		)
		{
			this.platformLegend().fset_GIS_Layer( _value ) ;
		}

		void IGIS_PvlControlLegend.fset_GIS_Layer(
			DRAROVEL_Layer _value
		)
		{
			this.fset_GIS_Layer( _value ) ;
		}

		/// <summary>
		/// Layer shown in the legend.
		/// </summary>
		public DRAROVEL_Layer GIS_Layer {
			get {
				return fget_GIS_Layer();
			}
			set {
				fset_GIS_Layer( value );
			}
		} // GIS_Layer

		/// <summary>
		/// Value of GIS_Layers.
		/// </summary>
		protected internal TObjectList<DRAROVEL_LayerAbstract> fget_GIS_Layers()
		{
			// The list returned here comes straight from the platform object; this wrapper does
			// not copy it.
			return this.platformLegend().fget_GIS_Layers();
		}

		TObjectList<DRAROVEL_LayerAbstract> IGIS_PvlControlLegend.fget_GIS_Layers()
		{
			return this.fget_GIS_Layers();
		}

		/// <summary>
		/// Value of GIS_Layers.
		/// </summary>
		protected internal void fset_GIS_Layers(
			TObjectList<DRAROVEL_LayerAbstract> _value
		)
		{
			// The list is passed through as is. Any question of which side owns or frees it is
			// settled by the platform object.
			this.platformLegend().fset_GIS_Layers( _value ) ;
		}

		void IGIS_PvlControlLegend.fset_GIS_Layers(
			TObjectList<DRAROVEL_LayerAbstract> _value
		)
		{
			this.fset_GIS_Layers( _value ) ;
		}

		/// <summary>
		/// Layers shown in the legend.
		/// </summary>
		public TObjectList<DRAROVEL_LayerAbstract> GIS_Layers {
			get {
				return fget_GIS_Layers();
			}
			set {
				fset_GIS_Layers( value );
			}
		} // GIS_Layers

		/// <summary>
		/// Value of GIS_Group.
		/// </summary>
		protected internal IGIS_HierarchyGroup fget_GIS_Group()
		{
			return this.platformLegend().fget_GIS_Group();
		}

		IGIS_HierarchyGroup IGIS_PvlControlLegend.fget_GIS_Group()
		{
			return this.fget_GIS_Group();
		}

		/// <summary>
		/// Value of GIS_Group.
		/// </summary>
		protected internal void fset_GIS_Group(
			IGIS_HierarchyGroup _value
		)
		{
			this.platformLegend().fset_GIS_Group( _value ) ;
		}

		void IGIS_PvlControlLegend.fset_GIS_Group(
			IGIS_HierarchyGroup _value
		)
		{
			this.fset_GIS_Group( _value ) ;
		}

		/// <summary>
		/// Group shown in the legend.
		/// </summary>
		public IGIS_HierarchyGroup GIS_Group {
			get {
				return fget_GIS_Group();
			}
			set {
				fset_GIS_Group( value );
			}
		} // GIS_Group

		/// <summary>
		/// Value of Mode.
		/// </summary>
		protected internal DRAROVEL_ControlLegendMode fget_Mode()
		{
			return this.platformLegend().fget_Mode();
		}

		DRAROVEL_ControlLegendMode IGIS_PvlControlLegend.fget_Mode()
		{
			return this.fget_Mode();
		}

		/// <summary>
		/// Value of Mode.
		/// </summary>
		protected internal void fset_Mode(
			DRAROVEL_ControlLegendMode _value
		)
		{
			this.platformLegend().fset_Mode( _value ) ;
		}

		void IGIS_PvlControlLegend.fset_Mode(
			DRAROVEL_ControlLegendMode _value
		)
		{
			this.fset_Mode( _value ) ;
		}

		/// <summary>
		/// Legend mode.
		/// </summary>
		public DRAROVEL_ControlLegendMode Mode {
			get {
				return fget_Mode();
			}
			set {
				fset_Mode( value );
			}
		} // Mode

		/// <summary>
		/// Value of Options.
		/// </summary>
		protected internal DRAROVEL_ControlLegendOption fget_Options()
		{
			return this.platformLegend().fget_Options();
		}

		DRAROVEL_ControlLegendOption IGIS_PvlControlLegend.fget_Options()
		{
			return this.fget_Options();
		}

		/// <summary>
		/// Value of Options.
		/// </summary>
		protected internal void fset_Options(
			DRAROVEL_ControlLegendOption _value
		)
		{
			this.platformLegend().fset_Options( _value ) ;
		}

		void IGIS_PvlControlLegend.fset_Options(
			DRAROVEL_ControlLegendOption _value
		)
		{
			this.fset_Options( _value ) ;
		}

		/// <summary>
		/// Legend options.
		/// </summary>
		public DRAROVEL_ControlLegendOption Options {
			get {
				return fget_Options();
			}
			set {
				fset_Options( value );
			}
		} // Options

		/// <summary>
		/// Value of ReverseOrder.
		/// </summary>
		protected internal bool fget_ReverseOrder()
		{
			return this.platformLegend().fget_ReverseOrder();
		}

		bool IGIS_PvlControlLegend.fget_ReverseOrder()
		{
			return this.fget_ReverseOrder();
		}

		/// <summary>
		/// Value of ReverseOrder.
		/// </summary>
		protected internal void fset_ReverseOrder(
			bool _value
		)
		{
			this.platformLegend().fset_ReverseOrder( _value ) ;
		}

		void IGIS_PvlControlLegend.fset_ReverseOrder(
			bool _value
		)
		{
			this.fset_ReverseOrder( _value ) ;
		}

		/// <summary>
		/// If true, items are shown in reverse order.
		/// </summary>
		public bool ReverseOrder {
			get {
				return fget_ReverseOrder();
			}
			set {
				fset_ReverseOrder( value );
			}
		} // ReverseOrder

		/// <summary>
		/// Value of CompactView.
		/// </summary>
		protected internal bool fget_CompactView()
		{
			return this.platformLegend().fget_CompactView();
		}

		bool IGIS_PvlControlLegend.fget_CompactView()
		{
			return this.fget_CompactView();
		}

		/// <summary>
		/// Value of CompactView.
		/// </summary>
		protected internal void fset_CompactView(
			bool _value
		)
		{
			this.platformLegend().fset_CompactView( _value ) ;
		}

		void IGIS_PvlControlLegend.fset_CompactView(
			bool _value
		)
		{
			this.fset_CompactView( _value ) ;
		}

		/// <summary>
		/// If true, the legend is shown in compact view.
		/// </summary>
		public bool CompactView {
			get {
				return fget_CompactView();
			}
			set {
				fset_CompactView( value );
			}
		} // CompactView

		/// <summary>
		/// Value of DrawIconStyle.
		/// </summary>
		protected internal DRAROVEL_LegendIconStyle fget_DrawIconStyle()
		{
			return this.platformLegend().fget_DrawIconStyle();
		}

		DRAROVEL_LegendIconStyle IGIS_PvlControlLegend.fget_DrawIconStyle()
		{
			return this.fget_DrawIconStyle();
		}

		/// <summary>
		/// Value of DrawIconStyle.
		/// </summary>
		protected internal void fset_DrawIconStyle(
			DRAROVEL_LegendIconStyle _value
		)
		{
			this.platformLegend().fset_DrawIconStyle( _value ) ;
		}

		void IGIS_PvlControlLegend.fset_DrawIconStyle(
			DRAROVEL_LegendIconStyle _value
		)
		{
			this.fset_DrawIconStyle( _value ) ;
		}

		/// <summary>
		/// Style of drawn icons.
		/// </summary>
		public DRAROVEL_LegendIconStyle DrawIconStyle {
			get {
				return fget_DrawIconStyle();
			}
			set {
				fset_DrawIconStyle( value );
			}
		} // DrawIconStyle

		/// <summary>
		/// Value of DialogOptions.
		/// </summary>
		protected internal DRAROVEL_ControlLegendDialogOptions fget_DialogOptions()
		{
			return this.platformLegend().fget_DialogOptions();
		}

		DRAROVEL_ControlLegendDialogOptions IGIS_PvlControlLegend.fget_DialogOptions()
		{
			return this.fget_DialogOptions();
		}

		/// <summary>
		/// Value of DialogOptions.
		/// </summary>
		protected internal void fset_DialogOptions(
			DRAROVEL_ControlLegendDialogOptions _value
		)
		{
			this.platformLegend().fset_DialogOptions( _value ) ;
		}

		void IGIS_PvlControlLegend.fset_DialogOptions(
			DRAROVEL_ControlLegendDialogOptions _value
		)
		{
			this.fset_DialogOptions( _value ) ;
		}

		/// <summary>
		/// Options of the settings dialog.
		/// </summary>
		public DRAROVEL_ControlLegendDialogOptions DialogOptions {
			get {
				return fget_DialogOptions();
			}
			set {
				fset_DialogOptions( value );
			}
		} // DialogOptions

		/// <summary>
		/// Value of RightToLeft.
		/// </summary>
		protected internal bool fget_RightToLeft()
		{
			return this.platformLegend().fget_RightToLeft();
		}

		bool IGIS_PvlControlLegend.fget_RightToLeft()
		{
			return this.fget_RightToLeft();
		}

		/// <summary>
		/// Value of RightToLeft.
		/// </summary>
		protected internal void fset_RightToLeft(
			bool _value
		)
		{
			this.platformLegend().fset_RightToLeft( _value ) ;
		}

		void IGIS_PvlControlLegend.fset_RightToLeft(
			bool _value
		)
		{
			this.fset_RightToLeft( _value ) ;
		}

		/// <summary>
		/// If true, the legend is laid out right to left.
		/// </summary>
		public bool RightToLeft {
			get {
				return fget_RightToLeft();
			}
			set {
				fset_RightToLeft( value );
			}
		} // RightToLeft

		/// <summary>
		/// Value of RightToLeftFromTranslation.
		/// </summary>
		protected internal bool fget_RightToLeftFromTranslation()
		{
			return this.platformLegend().fget_RightToLeftFromTranslation();
		}

		bool IGIS_PvlControlLegend.fget_RightToLeftFromTranslation()
		{
			return this.fget_RightToLeftFromTranslation();
		}

		/// <summary>
		/// Value of RightToLeftFromTranslation.
		/// </summary>
		protected internal void fset_RightToLeftFromTranslation(
			bool _value
		)
		{
			this.platformLegend().fset_RightToLeftFromTranslation( _value ) ;
		}

		void IGIS_PvlControlLegend.fset_RightToLeftFromTranslation(
			bool _value
		)
		{
			this.fset_RightToLeftFromTranslation( _value ) ;
		}

		/// <summary>
		/// If true, right to left layout is taken from the translation.
		/// </summary>
		public bool RightToLeftFromTranslation {
			get {
				return fget_RightToLeftFromTranslation();
			}
			set {
				fset_RightToLeftFromTranslation( value );
			}
		} // RightToLeftFromTranslation

		/// <summary>
		/// Value of BackgroundColor.
		/// </summary>
		protected internal DRAROVEL_Color fget_BackgroundColor()
		{
			return this.platformLegend().fget_BackgroundColor();
		}

		DRAROVEL_Color IGIS_PvlControlLegend.fget_BackgroundColor()
		{
			return this.fget_BackgroundColor();
		}

		/// <summary>
		/// Value of BackgroundColor.
		/// </summary>
		protected internal void fset_BackgroundColor(
			DRAROVEL_Color _value
		)
		{
			this.platformLegend().fset_BackgroundColor( _value ) ;
		}

		void IGIS_PvlControlLegend.fset_BackgroundColor(
			DRAROVEL_Color _value
		)
		{
			this.fset_BackgroundColor( _value ) ;
		}

		/// <summary>
		/// Background color of the legend.
		/// </summary>
		public DRAROVEL_Color BackgroundColor {
			get {
				return fget_BackgroundColor();
			}
			set {
				fset_BackgroundColor( value );
			}
		} // BackgroundColor

		/// <summary>
		/// Value of Font.
		/// </summary>
		protected internal DRAROVEL_Font fget_Font()
		{
			return this.platformLegend().fget_Font();
		}

		DRAROVEL_Font IGIS_PvlControlLegend.fget_Font()
		{
			return this.fget_Font();
		}

		/// <summary>
		/// Font of the DRAROVEL_Font object.
		/// </summary>
		public DRAROVEL_Font Font {
			// Font has no setter, so it is read-only through this class. Change the returned font
			// object itself instead of replacing it.
			get {
				return fget_Font();
			}
		} // Font

		/// <summary>
		/// Value of FontColor.
		/// </summary>
		protected internal DRAROVEL_Color fget_FontColor()
		{
			return this.platformLegend().fget_FontColor();
		}

		DRAROVEL_Color IGIS_PvlControlLegend.fget_FontColor()
		{
			return this.fget_FontColor();
		}

		/// <summary>
		/// Value of FontColor.
		/// </summary>
		protected internal void fset_FontColor(
			DRAROVEL_Color _value
		)
		{
			this.platformLegend().fset_FontColor( _value ) ;
		}

		void IGIS_PvlControlLegend.fset_FontColor(
			DRAROVEL_Color _value
		)
		{
			this.fset_FontColor( _value ) ;
		}

		/// <summary>
		/// Font color of the legend.
		/// </summary>
		public DRAROVEL_Color FontColor {
			get {
				return fget_FontColor();
			}
			set {
				fset_FontColor( value );
			}
		} // FontColor

		/// <summary>
		/// Value of SelectedNode.
		/// </summary>
		protected internal DRAROVEL_TreeNode fget_SelectedNode()
		{
			return this.platformLegend().fget_SelectedNode();
		}

		DRAROVEL_TreeNode IGIS_PvlControlLegend.fget_SelectedNode()
		{
			return this.fget_SelectedNode();
		}

		/// <summary>
		/// Selected tree node.
		/// </summary>
		public DRAROVEL_TreeNode SelectedNode {
			// Read-only: selection is driven by the platform control and cannot be assigned
			// through this property.
			get {
				return fget_SelectedNode();
			}
		} // SelectedNode

		/// <summary>
		/// Value of LayerParamsChangeEvent.
		/// </summary>
		internal DRAROVEL_LayerEvent fget_LayerParamsChangeEvent()
		{
			// The event handlers are stored on the platform object. Replacing the wrapper leaves
			// handlers that were set on the platform in place.
			return this.platformLegend().fget_LayerParamsChangeEvent();
		}

		DRAROVEL_LayerEvent IGIS_PvlControlLegend.fget_LayerParamsChangeEvent()
		{
			return this.fget_LayerParamsChangeEvent();
		}

		/// <summary>
		/// Value of LayerParamsChangeEvent.
		/// </summary>
		internal void fset_LayerParamsChangeEvent(
			DRAROVEL_LayerEvent _value
		)
		{
			// Assigning replaces the handler held by the platform object; it is not added to a
			// list of handlers.
			this.platformLegend().fset_LayerParamsChangeEvent( _value ) ;
		}

		void IGIS_PvlControlLegend.fset_LayerParamsChangeEvent(
			DRAROVEL_LayerEvent _value
		)
		{
			this.fset_LayerParamsChangeEvent( _value ) ;
		}

		/// <summary>
		/// Configuration parameter change event.
		/// </summary>
		public DRAROVEL_LayerEvent LayerParamsChangeEvent {
			get {
				return fget_LayerParamsChangeEvent();
			}
			set {  
				fset_LayerParamsChangeEvent( value );
			}
		} // LayerParamsChangeEvent

		/// <summary>
		/// Value of LayerActiveChangeEvent.
		/// </summary>
		internal DRAROVEL_LayerEvent fget_LayerActiveChangeEvent()
		{
			return this.platformLegend().fget_LayerActiveChangeEvent();
		}

		DRAROVEL_LayerEvent IGIS_PvlControlLegend.fget_LayerActiveChangeEvent()
		{
			return this.fget_LayerActiveChangeEvent();
		}

		/// <summary>
		/// Value of LayerActiveChangeEvent.
		/// </summary>
		internal void fset_LayerActiveChangeEvent(
			DRAROVEL_LayerEvent _value
		)
		{
			this.platformLegend().fset_LayerActiveChangeEvent( _value ) ;
		}

		void IGIS_PvlControlLegend.fset_LayerActiveChangeEvent(
			DRAROVEL_LayerEvent _value
		)
		{
			this.fset_LayerActiveChangeEvent( _value ) ;
		}

		/// <summary>
		/// Layer's State change to active.
		/// </summary>
		public DRAROVEL_LayerEvent LayerActiveChangeEvent {
			get {
				return fget_LayerActiveChangeEvent();
			}
			set {  
				fset_LayerActiveChangeEvent( value );
			}
		} // LayerActiveChangeEvent

		/// <summary>
		/// Value of LayerSelectEvent.
		/// </summary>
		internal DRAROVEL_LayerEvent fget_LayerSelectEvent()
		{
			return this.platformLegend().fget_LayerSelectEvent();
		}

		DRAROVEL_LayerEvent IGIS_PvlControlLegend.fget_LayerSelectEvent()
		{
			return this.fget_LayerSelectEvent();
		}

		/// <summary>
		/// Value of LayerSelectEvent.
		/// </summary>
		internal void fset_LayerSelectEvent(
			DRAROVEL_LayerEvent _value
		)
		{
			this.platformLegend().fset_LayerSelectEvent( _value ) ;
		}

		void IGIS_PvlControlLegend.fset_LayerSelectEvent(
			DRAROVEL_LayerEvent _value
		)
		{
			this.fset_LayerSelectEvent( _value ) ;
		}

		/// <summary>
		/// Layer select event.
		/// </summary>
		public DRAROVEL_LayerEvent LayerSelectEvent {
			get {
				return fget_LayerSelectEvent();
			}
			set {  
				fset_LayerSelectEvent( value );
			}
		} // LayerSelectEvent

		/// <summary>
		/// Value of GroupActiveChangeEvent.
		/// </summary>
		internal DRAROVEL_HierarchyGroupEvent fget_GroupActiveChangeEvent()
		{
			return this.platformLegend().fget_GroupActiveChangeEvent();
		}

		DRAROVEL_HierarchyGroupEvent IGIS_PvlControlLegend.fget_GroupActiveChangeEvent()
		{
			return this.fget_GroupActiveChangeEvent();
		}

		/// <summary>
		/// Value of GroupActiveChangeEvent.
		/// </summary>
		internal void fset_GroupActiveChangeEvent(
			DRAROVEL_HierarchyGroupEvent _value
		)
		{
			this.platformLegend().fset_GroupActiveChangeEvent( _value ) ;
		}

		void IGIS_PvlControlLegend.fset_GroupActiveChangeEvent(
			DRAROVEL_HierarchyGroupEvent _value
		)
		{
			this.fset_GroupActiveChangeEvent( _value ) ;
		}

		/// <summary>
		/// Group's State change to active.
		/// </summary>
		public DRAROVEL_HierarchyGroupEvent GroupActiveChangeEvent {
			get {
				return fget_GroupActiveChangeEvent();
			}
			set {  
				fset_GroupActiveChangeEvent( value );
			}
		} // GroupActiveChangeEvent

		/// <summary>
		/// Value of GroupSelectEvent.
		/// </summary>
		internal DRAROVEL_HierarchyGroupEvent fget_GroupSelectEvent()
		{
			return this.platformLegend().fget_GroupSelectEvent();
		}

		DRAROVEL_HierarchyGroupEvent IGIS_PvlControlLegend.fget_GroupSelectEvent()
		{
			return this.fget_GroupSelectEvent();
		}

		/// <summary>
		/// Value of GroupSelectEvent.
		/// </summary>
		internal void fset_GroupSelectEvent(
			DRAROVEL_HierarchyGroupEvent _value
		)
		{
			this.platformLegend().fset_GroupSelectEvent( _value ) ;
		}

		void IGIS_PvlControlLegend.fset_GroupSelectEvent(
			DRAROVEL_HierarchyGroupEvent _value
		)
		{
			this.fset_GroupSelectEvent( _value ) ;
		}

		/// <summary>
		/// Group select event.
		/// </summary>
		public DRAROVEL_HierarchyGroupEvent GroupSelectEvent {
			get {
				return fget_GroupSelectEvent();
			}
			set {  
				fset_GroupSelectEvent( value );
			}
		} // GroupSelectEvent

		/// <summary>
		/// Value of OrderChangeEvent.
		/// </summary>
		internal DRAROVEL_PvlEvent fget_OrderChangeEvent()
		{
			// Unlike the layer events, this one uses the generic DRAROVEL_PvlEvent type. Handlers
			// receive no layer argument.
			return this.platformLegend().fget_OrderChangeEvent();
		}

		DRAROVEL_PvlEvent IGIS_PvlControlLegend.fget_OrderChangeEvent()
		{
			return this.fget_OrderChangeEvent();
		}

		/// <summary>
		/// Value of OrderChangeEvent.
		/// </summary>
		internal void fset_OrderChangeEvent(
			DRAROVEL_PvlEvent _value
		)
		{
			this.platformLegend().fset_OrderChangeEvent( _value ) ;
		}

		void IGIS_PvlControlLegend.fset_OrderChangeEvent(
			DRAROVEL_PvlEvent _value
		)
		{
			this.fset_OrderChangeEvent( _value ) ;
		}

		/// <summary>
		/// Event invoke by layer shifted up/down in legend.
		/// </summary>
		public DRAROVEL_PvlEvent OrderChangeEvent {
			get {
				return fget_OrderChangeEvent();
			}
			set {  
				fset_OrderChangeEvent( value );
			}
		} // OrderChangeEvent

		/// <summary>
		/// Value of OpenDialogEvent.
		/// </summary>
		internal DRAROVEL_LayerEvent fget_OpenDialogEvent()
		{
			return this.platformLegend().fget_OpenDialogEvent();
		}

		DRAROVEL_LayerEvent IGIS_PvlControlLegend.fget_OpenDialogEvent()
		{
			return this.fget_OpenDialogEvent();
		}

		/// <summary>
		/// Value of OpenDialogEvent.
		/// </summary>
		internal void fset_OpenDialogEvent(
			DRAROVEL_LayerEvent _value
		)
		{
			this.platformLegend().fset_OpenDialogEvent( _value ) ;
		}

		void IGIS_PvlControlLegend.fset_OpenDialogEvent(
			DRAROVEL_LayerEvent _value
		)
		{
			this.fset_OpenDialogEvent( _value ) ;
		}

		/// <summary>
		/// Event invoke by open settings dialog icon.
		/// </summary>
		public DRAROVEL_LayerEvent OpenDialogEvent {
			get {
				return fget_OpenDialogEvent();
			}
			set {  
				fset_OpenDialogEvent( value );
			}
		} // OpenDialogEvent

		/// <summary>
		/// Value of TapSimpleEvent.
		/// </summary>
		internal DRAROVEL_PvlMouseEvent fget_TapSimpleEvent()
		{
			// Tap events carry mouse data (DRAROVEL_PvlMouseEvent), while the layer and group events
			// carry the affected item.
			return this.platformLegend().fget_TapSimpleEvent();
		}

		DRAROVEL_PvlMouseEvent IGIS_PvlControlLegend.fget_TapSimpleEvent()
		{
			return this.fget_TapSimpleEvent();
		}

		/// <summary>
		/// Value of TapSimpleEvent.
		/// </summary>
		internal void fset_TapSimpleEvent(
			DRAROVEL_PvlMouseEvent _value
		)
		{
			this.platformLegend().fset_TapSimpleEvent( _value ) ;
		}

		void IGIS_PvlControlLegend.fset_TapSimpleEvent(
			DRAROVEL_PvlMouseEvent _value
		)
		{
			this.fset_TapSimpleEvent( _value ) ;
		}

		/// <summary>
		/// Mouse event, detected after pressing the left mouse button.
		/// </summary>
		public DRAROVEL_PvlMouseEvent TapSimpleEvent {
			get {
				return fget_TapSimpleEvent();
			}
			set {  
				fset_TapSimpleEvent( value );
			}
		} // TapSimpleEvent

		/// <summary>
		/// Value of TapLongEvent.
		/// </summary>
		internal DRAROVEL_PvlMouseEvent fget_TapLongEvent()
		{
			return this.platformLegend().fget_TapLongEvent();
		}

		DRAROVEL_PvlMouseEvent IGIS_PvlControlLegend.fget_TapLongEvent()
		{
			return this.fget_TapLongEvent();
		}

		/// <summary>
		/// Value of TapLongEvent.
		/// </summary>
		internal void fset_TapLongEvent(
			DRAROVEL_PvlMouseEvent _value
		)
		{
			this.platformLegend().fset_TapLongEvent( _value ) ;
		}

		void IGIS_PvlControlLegend.fset_TapLongEvent(
			DRAROVEL_PvlMouseEvent _value
		)
		{
			this.fset_TapLongEvent( _value ) ;
		}

		/// <summary>
		/// Mouse event, detected after pressing the right mouse button.
		/// </summary>
		public DRAROVEL_PvlMouseEvent TapLongEvent {
			get {
				return fget_TapLongEvent();
			}
			set {  
				fset_TapLongEvent( value );
			}
		} // TapLongEvent

		/// <summary>
		/// Value of TapDoubleEvent.
		/// </summary>
		internal DRAROVEL_PvlMouseEvent fget_TapDoubleEvent()
		{
			return this.platformLegend().fget_TapDoubleEvent();
		}

		DRAROVEL_PvlMouseEvent IGIS_PvlControlLegend.fget_TapDoubleEvent()
		{
			return this.fget_TapDoubleEvent();
		}

		/// <summary>
		/// Value of TapDoubleEvent.
		/// </summary>
		internal void fset_TapDoubleEvent(
			DRAROVEL_PvlMouseEvent _value
		)
		{
			this.platformLegend().fset_TapDoubleEvent( _value ) ;
		}

		void IGIS_PvlControlLegend.fset_TapDoubleEvent(
			DRAROVEL_PvlMouseEvent _value
		)
		{
			this.fset_TapDoubleEvent( _value ) ;
		}

		/// <summary>
		/// Mouse event, detected after double clicking on the mouse button.
		/// </summary>
		public DRAROVEL_PvlMouseEvent TapDoubleEvent {
			get {
				return fget_TapDoubleEvent();
			}
			set {  
				fset_TapDoubleEvent( value );
			}
		} // TapDoubleEvent


		#endregion //Properties

		#region Public functions

		/// <summary>
		/// Check if layer is expanded.
		/// </summary>
		/// <param name="_layer">
		/// layer to check
		/// </param>
		/// <returns>
		/// True if yes
		/// </returns>
		public bool IsExpanded(
			DRAROVEL_Layer _layer
		)
		{
			// The two IsExpanded overloads are chosen by the static type of the argument. A layer
			// passed as IGIS_HierarchyGroup would not reach this overload.
			return this.platformLegend().IsExpanded( _layer ) ;
		}

		/// <summary>
		/// Check if group is expanded
		/// </summary>
		/// <param name="_group">
		/// group to check
		/// </param>
		/// <returns>
		/// True if yes
		/// </returns>
		public bool IsExpanded(
			IGIS_HierarchyGroup _group
		)
		{
			return this.platformLegend().IsExpanded( _group ) ;
		}

		/// <summary>
		/// Expand the layer
		/// </summary>
		/// <param name="_layer">
		/// layer to expand
		/// </param>
		public void Expand(
			DRAROVEL_Layer _layer
		)
		{
			this.platformLegend().Expand( _layer ) ;
		}

		/// <summary>
		/// Expand the group.
		/// Same as Expand(_group, _deep, false);
		/// </summary>
		/// <param name="_group">
		/// group to expand
		/// </param>
		public void Expand(
			IGIS_HierarchyGroup _group
		)
		{
			// The single-argument overload forwards as its own call rather than calling the
			// three-argument form here. Any defaults for depth and layers are applied by the
			// platform object.
			this.platformLegend().Expand( _group ) ;
		}
 
		/// <summary>
		/// Expand the group.
		/// </summary> 
		/// <param name="_group">
		/// group to expand
		/// </param>
		/// <param name="_deep">
		/// if set to true, deep expansion
		/// </param>
		/// <param name="_layers">
		/// if true expand groups and layers
		/// </param>
		public void Expand(
			IGIS_HierarchyGroup _group,
			bool _deep,
			bool _layers
		)
		{
			// With _deep set, nested groups are expanded as well. With _layers set, layer nodes
			// are expanded too, not only groups.
			this.platformLegend().Expand( _group, _deep, _layers ) ;
		}

		/// <summary>
		/// Collapse the layer.
		/// </summary>
		/// <param name="_layer">layer to collapse</param>
		public void Collapse(
			DRAROVEL_Layer _layer
		)
		{
			this.platformLegend().Collapse( _layer ) ;
		}

		/// <summary>
		/// Collapse the group.
		/// Same as Collapse(_group, _deep, false);
		/// </summary>
		/// <param name="_group">
		/// group to collapse
		/// </param>
		public void Collapse(
			IGIS_HierarchyGroup _group
		)
		{
			// The single-argument overload forwards directly, so the platform object applies the
			// defaults, just as it does for Expand.
			this.platformLegend().Collapse( _group ) ;
		}

		/// <summary>
		/// Collapse the group.
		/// </summary>
		/// <param name="_group">
		/// group to collapse
		/// </param>
		/// <param name="_deep">
		/// if set to true, deep collapsing
		/// </param> 
		/// <param name="_layers">
		/// if true collapse groups and layers
		/// </param>
		public void Collapse(
			IGIS_HierarchyGroup _group,
			bool _deep,
			bool _layers
		)
		{
			this.platformLegend().Collapse( _group, _deep, _layers ) ;
		}

		/// <summary>
		/// Get the node of the control located at the specified position.
		/// </summary>
		/// <param name="_x">x coordinate</param>
		/// <param name="_y">y coordinate</param>
		/// <returns>
		/// node if found; otherwise null
		/// </returns>
		public DRAROVEL_TreeNode GetNodeAt(
			int _x,
			int _y
		)
		{
			// Coordinates are in control space. The result is null when no node lies at the point,
			// so check it before use.
			return this.platformLegend().GetNodeAt( _x, _y ) ;
		}

		/// <summary>
		/// Invalidate all items in DRAROVEL_LegendPanel to force redraw them.
		/// </summary>
		public void InvalidateItems()
		{
			// Forces a redraw of the items only; the settings and the tree state stay as they are.
			this.platformLegend().InvalidateItems() ;
		}
		#endregion
		#region IGIS_PrintableControl implementation

		/// <summary>
		/// The copy is created and owned by the platform object, not by this wrapper. Hand it back
		/// through FreeCopy instead of discarding it.
		/// </summary>
		public IGIS_PrintableControl CreateCopy( )
		{
			// The printable members cast the platform legend through object to
			// IGIS_PrintableControl. The platform object must therefore implement both interfaces,
			// or printing throws InvalidCastException while the legend members keep working.
			return ( ( IGIS_PrintableControl )( object )this.platformControl() ).CreateCopy( );
		}

		/// <summary>
		/// Pass only a control obtained from CreateCopy on this legend. FreeCopy forwards it
		/// unchanged to the platform object that created it.
		/// </summary>
		public void FreeCopy( IGIS_PrintableControl _control)
		{
			( ( IGIS_PrintableControl )( object )this.platformControl() ).FreeCopy( _control);
		}

		public void PrintBmp( DRAROVEL_Bitmap _bitmap)
		{
			( ( IGIS_PrintableControl )( object )this.platformControl() ).PrintBmp( _bitmap);
		}

		/// <summary>
		/// InternalName is stored on the platform object, so the public InternalName property reads
		/// and writes there. Nothing is kept in this wrapper.
		/// </summary>
		internal string fget_InternalName( ) {
			return ( ( IGIS_PrintableControl )( object )this.platformControl() ).InternalName;
		}

		string IGIS_PrintableControl.fget_InternalName( ) {
			return this.fget_InternalName();
		}

		internal void fset_InternalName( string _value) {
			( ( IGIS_PrintableControl )( object )this.platformControl() ).InternalName = _value;
		}

		void IGIS_PrintableControl.fset_InternalName( string _value) {
			this.fset_InternalName(_value);
		}

		#endregion

		/// <summary>
		/// Every forwarding member in this class goes through here. Calling any of them before
		/// doCreate has set oPlatform fails with a null dereference.
		/// </summary>
		internal IGIS_PvlControlLegend platformLegend(

		) {
			DRAROVEL_PvlControlLegend obj_ = this;
			// The cast assumes the object made by doCreate implements IGIS_PvlControlLegend. If
			// the platform returns anything else, every legend member throws InvalidCastException
			// here instead of failing at creation.
			IGIS_PvlControlLegend ret_ = ( IGIS_PvlControlLegend )( ( object )obj_.oPlatform );
			return ret_ ;
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal IGIS_PvlControlLegend platformControl(

		) {
			DRAROVEL_PvlControlLegend obj_ = this;
			// This returns the same object as platformLegend. The printable members use it, so
			// both views always refer to one platform instance.
			return obj_.platformLegend() ;
		}

		/// <summary>
		/// Draws a control on provided bitmap.
		/// </summary>
		/// <param name="_bitmap">bitmap on which the legend will be inserted</param>
		/// <param name="_scale">
		/// set layer's drawing parameters for any required scale
		/// </param> 
		/// <param name="_ppi">
		/// set layer's drawing parameters for any required Pixels Per Inch screen / printer resolution
		/// </param>
		/// <returns>
		/// bitmap object with drawing outcome
		/// </returns>
		public DRAROVEL_Bitmap DrawBmp(
			DRAROVEL_Bitmap _bitmap,
			double _scale,
			int _ppi
		)
		{
			// The result may not be the bitmap that was passed in. Use the returned object as the
			// drawing outcome.
			return this.platformLegend().DrawBmp( _bitmap, _scale, _ppi ) ;
		}

		/// <summary>
		/// Prints the control on the clipboard.
		/// </summary>
		public void PrintClipboard()
		{
			// The clipboard output is produced entirely by the platform object.
			this.platformLegend().PrintClipboard() ;
		}
	}
}
