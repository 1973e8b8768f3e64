/*
 * Adapts a WinForms legend control to the platform-neutral legend and printable-control
 * interfaces. Each property, print call and tree operation casts the stored native control to
 * DRAROVEL_ControlLegend and forwards the call to it. Properties come as an internal or protected
 * internal fget_/fset_ pair plus an explicit interface method that only calls that pair, so every
 * route reaches the same native member. Events work differently: the caller's delegate is kept in
 * an F...Event field, and setting it subscribes or unsubscribes a do... relay on the native
 * control, which converts the native arguments and calls the stored delegate. Apart from the
 * inherited oControl, the ten stored delegates are the only state this class keeps, and the nested
 * MetaClass supplies the shared factory object that creates and identifies wrappers.
 */
using System;

namespace Internal
{
  /// <summary>
  /// Wraps a WinForms DRAROVEL_ControlLegend held in oControl. Almost every member casts oControl and
  /// forwards to it, so oControl must be a DRAROVEL_ControlLegend before any of them is used.
  /// </summary>
  internal class PvlControlLegendWinForms : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms,
                     LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend,
                     LorlaRel.RENNORIX.IGIS_PrintableControl
  {
    public class MetaClass : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms.MetaClass
      {
        /// <summary>
        /// The single shared meta object, assigned once by the static constructor and returned by
        /// GetMetaClass, so all wrappers of this type report the same instance.
        /// </summary>
        public static readonly PvlControlLegendWinForms.MetaClass Instance;
        /// <summary>
        /// Runs once, before the first use of MetaClass; assigning Instance is its last step.
        /// </summary>
        static MetaClass()
        {
          avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
          mbd.rbKt();
          Instance = new PvlControlLegendWinForms.MetaClass();
        }
        /// <summary>
        /// Protected internal, so outside this assembly only derived meta classes can call it.
        /// </summary>
        protected internal MetaClass()  {
avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();mbd.rbKt();}
        /// <summary>
        /// Reports the wrapper type this meta object stands for, not the type of the native legend
        /// it wraps.
        /// </summary>
        public override Type ActualType() {
    return typeof( PvlControlLegendWinForms );    }
        /// <summary>
        /// Builds a wrapper bound to the given context and parent; both arguments go to the public
        /// constructor with no checks here.
        /// </summary>
        public override object @new( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context,
                                     LorlaRel.RENNORIX.PVL.IGIS_PvlBase    _parent
                                    ) {
    return new PvlControlLegendWinForms( _context, _parent );    }
      }

      /// <summary>
      /// Caller-supplied handlers for the native legend's events. Each stays null until its fset_
      /// method runs, and is read only by its fget_ method and its do... relay, which reaches the
      /// native control only while that fset_ method has subscribed it.
      /// </summary>
      private LorlaRel.RENNORIX.DRAROVEL_LayerEvent    FLayerParamsChangeEvent ;
      private LorlaRel.RENNORIX.DRAROVEL_LayerEvent    FLayerActiveChangeEvent ;
      private LorlaRel.RENNORIX.DRAROVEL_LayerEvent    FLayerSelectEvent ;
      private LorlaRel.RENNORIX.DRAROVEL_HierarchyGroupEvent    FGroupActiveChangeEvent ;
      private LorlaRel.RENNORIX.DRAROVEL_HierarchyGroupEvent    FGroupSelectEvent ;
      /// <summary>
      /// Unlike the other stored handlers, this delegate receives only the sender, because
      /// doOrderChange drops the EventArgs of the native EventHandler.
      /// </summary>
      private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent    FOrderChangeEvent ;
      private LorlaRel.RENNORIX.DRAROVEL_LayerEvent    FOpenDialogEvent ;
      /// <summary>
      /// The three tap handlers share one delegate type; their relays turn native tap arguments
      /// into a button value, a shift state and float coordinates.
      /// </summary>
      private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent    FTapSimpleEvent ;
      private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent    FTapDoubleEvent ;
      private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent    FTapLongEvent ;

    /// <summary>
    /// Creates the native legend and attaches it to the platform's parent. Because the parent is
    /// obtained with an as cast, a NativeParent that is not a WinForms Control becomes null and
    /// leaves the legend with no parent instead of throwing.
    /// </summary>
    protected internal override void doCreate( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context )
      {
        // oControl has to be stored before Parent is assigned, because the next line reads the
        // control back through the base field.
        base.oControl = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend();
        ( base.oControl as System.Windows.Forms.Control ).Parent = _context.NativeParent as System.Windows.Forms.Control;
      }
      /// <summary>
      /// CreateCopy, FreeCopy, PrintBmp and PrintPdf implement the printable-control interface
      /// purely by forwarding. Their behaviour, including on null arguments, is that of the native
      /// legend.
      /// </summary>
      public LorlaRel.RENNORIX.IGIS_PrintableControl CreateCopy()
{
         return ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).
                CreateCopy();

}
      /// <summary>
      /// Hands a copy back to the native legend. Pairing it with a copy from CreateCopy is left to
      /// the caller, since nothing here tracks which copies exist.
      /// </summary>
      public void FreeCopy(LorlaRel.RENNORIX.IGIS_PrintableControl pv_copy)
{
         ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).
                FreeCopy(pv_copy);

}
      public void PrintBmp(LorlaRel.RENNORIX.DRAROVEL_Bitmap pv_bitmap)
{
         ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).
                PrintBmp(pv_bitmap);

}
      /// <summary>
      /// pv_pdf is typed object and passed through untouched, so any check of its actual type
      /// happens in the native PrintPdf, if at all.
      /// </summary>
      public void PrintPdf(object pv_pdf, System.Drawing.Rectangle pv_rect)
{
         ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).
                PrintPdf(pv_pdf, pv_rect);
}

      /// <summary>
      /// Reads InternalName straight from the native legend each time; nothing is cached in the
      /// wrapper.
      /// </summary>
      internal string fget_InternalName(
      ) {
  string retValue;

        retValue = ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).InternalName;

  return retValue;
      }
      /// <summary>
      /// The explicit interface getter only calls the internal one, so both paths return the same
      /// native value.
      /// </summary>
      string LorlaRel.RENNORIX.IGIS_PrintableControl.fget_InternalName(
      )
      {
         return this.fget_InternalName(
                );
}

      /// <summary>
      /// Writes InternalName straight into the native legend, so the value is lost if
      /// fset_NativeControl later swaps in another control.
      /// </summary>
      internal void fset_InternalName(
        string value
      ) {

        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).InternalName = value;

      }
      void LorlaRel.RENNORIX.IGIS_PrintableControl.fset_InternalName(
        string value
      )
      {
         this.fset_InternalName(
                  value
                 );
}
      /// <summary>
      /// The public property, the internal fget_/fset_ pair and the interface methods all go to the
      /// same native InternalName, so a value set through one route is read back through any other.
      /// </summary>
      public string InternalName {
get {
          return fget_InternalName(
                );
}
set {
          fset_InternalName(
                  value
                 );
}
        }
      /// <summary>
      /// Relay subscribed on the native LayerParamsChangeEvent; it passes sender and arguments
      /// through unchanged. The null check means a firing while no handler is stored does nothing.
      /// </summary>
      internal void doLayerParamsChange( 
              System.Object pv_Sender,
              LorlaRel.RENNORIX.DRAROVEL_LayerEventArgs _e
            )
        {
            if ( FLayerParamsChangeEvent != null )
                FLayerParamsChangeEvent( pv_Sender, _e ) ;
        }
      /// <summary>
      /// Same pass-through relay for the native LayerActiveChangeEvent, with the same null check on
      /// the stored handler.
      /// </summary>
      internal void doLayerActiveChange( 
              System.Object pv_Sender,
              LorlaRel.RENNORIX.DRAROVEL_LayerEventArgs _e
            )
        {
            if ( FLayerActiveChangeEvent != null )
                FLayerActiveChangeEvent( pv_Sender, _e ) ;
        }
      /// <summary>
      /// Pass-through relay for the native LayerSelectEvent; sender and layer arguments reach the
      /// stored handler unchanged.
      /// </summary>
      internal void doLayerSelect( 
              System.Object pv_Sender,
              LorlaRel.RENNORIX.DRAROVEL_LayerEventArgs _e
            )
        {
            if ( FLayerSelectEvent != null )
                FLayerSelectEvent( pv_Sender, _e ) ;
        }
      /// <summary>
      /// Pass-through relay for group activation; it uses the hierarchy-group argument type rather
      /// than the layer one.
      /// </summary>
      internal void doGroupActiveChange( 
              System.Object pv_Sender,
              LorlaRel.RENNORIX.DRAROVEL_HierarchyGroupEventArgs _e
            )
        {
            if ( FGroupActiveChangeEvent != null )
                FGroupActiveChangeEvent( pv_Sender, _e ) ;
        }
      /// <summary>
      /// Pass-through relay for group selection, with the same null check as the other relays.
      /// </summary>
      internal void doGroupSelect( 
              System.Object pv_Sender,
              LorlaRel.RENNORIX.DRAROVEL_HierarchyGroupEventArgs _e
            )
        {
            if ( FGroupSelectEvent != null )
                FGroupSelectEvent( pv_Sender, _e ) ;
        }
      /// <summary>
      /// Adapts the native EventHandler signature to DRAROVEL_PvlEvent: _e is dropped and only the
      /// sender is forwarded, so any data the native event puts in its EventArgs is lost here.
      /// </summary>
      internal void doOrderChange( 
              System.Object pv_Sender,
              System.EventArgs _e
            )
        {
            if ( FOrderChangeEvent != null )
                FOrderChangeEvent( pv_Sender ) ;
        }
      /// <summary>
      /// Pass-through relay for the native OpenDialogEvent, which uses the layer argument type.
      /// </summary>
      internal void doOpenDialog( 
              System.Object pv_Sender,
              LorlaRel.RENNORIX.DRAROVEL_LayerEventArgs _e
            )
        {
            if ( FOpenDialogEvent != null )
                FOpenDialogEvent( pv_Sender , _e ) ;
        }
      /// <summary>
      /// Converts native tap arguments before calling the handler. Buttons goes through
      /// ToPvlMouseButton, the shift state is computed by TapShiftState from the whole argument
      /// object, and X and Y are cast to float, so a tap at X 12 and Y 30 reaches the handler as
      /// 12f and 30f.
      /// </summary>
      internal void doTapDouble( 
              System.Object pv_Sender,
              LorlaRel.RTL.DRAROVEL_TapEventArgs _e
            )
        {
            if ( FTapDoubleEvent != null )
                FTapDoubleEvent( pv_Sender, LorlaRel.RENNORIX.PVL.PvlMouseButtons.ToPvlMouseButton( _e.Buttons ) ,ShiftStateHelper.TapShiftState( _e ) , (float)_e.X, (float)_e.Y );
        }
      /// <summary>
      /// Same conversion as doTapDouble, for a long tap; only the stored handler it calls differs.
      /// </summary>
      internal void doTapLong( 
              System.Object pv_Sender,
              LorlaRel.RTL.DRAROVEL_TapEventArgs _e
            )
        {
            if ( FTapLongEvent != null )
                FTapLongEvent( pv_Sender, LorlaRel.RENNORIX.PVL.PvlMouseButtons.ToPvlMouseButton( _e.Buttons ) ,ShiftStateHelper.TapShiftState( _e ) , (float)_e.X, (float)_e.Y );
        }
      /// <summary>
      /// Same conversion as doTapDouble, for a single tap.
      /// </summary>
      internal void doTapSimple( 
              System.Object pv_Sender,
              LorlaRel.RTL.DRAROVEL_TapEventArgs _e
            )
        {
            if ( FTapSimpleEvent != null )
                FTapSimpleEvent( pv_Sender, LorlaRel.RENNORIX.PVL.PvlMouseButtons.ToPvlMouseButton( _e.Buttons ) ,ShiftStateHelper.TapShiftState( _e ) , (float)_e.X, (float)_e.Y );
        }
      /// <summary>
      /// Replaces the wrapped native object. The current one is freed first, so if value is that
      /// same object, it is freed and then stored again. Relay subscriptions made by the event
      /// setters stay on the old control; the new one gets none until each event is set again.
      /// </summary>
      protected internal void fset_NativeControl(
        object value
      ) {

        // FreeObject takes its argument by ref, so a local is passed and its resulting value is
        // written back to oControl before the final assignment.
        object oldControl = base.oControl;
        LorlaRel.RTL.__Global.FreeObject( ref oldControl );
        base.oControl     = oldControl;

        // From here on every property and relay uses the new control, so it must be a
        // DRAROVEL_ControlLegend or the casts throw.
        base.oControl = value;

      }
      /// <summary>
      /// Reads the viewer from the native legend on each call; no copy is kept in the wrapper.
      /// </summary>
      protected internal LorlaRel.RENNORIX.IGIS_Viewer fget_GIS_Viewer(
      ) {
  LorlaRel.RENNORIX.IGIS_Viewer retValue;

        retValue = ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).GIS_Viewer;

  return retValue;
      }
      LorlaRel.RENNORIX.IGIS_Viewer LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fget_GIS_Viewer(
      )
      {
         return this.fget_GIS_Viewer(
                  );
}

      /// <summary>
      /// Forwarded unchanged. GIS_Viewer, GIS_Layer, GIS_Layers, GIS_Group and GIS_Groups all live
      /// on the native control, so the wrapper holds no copy that could go stale.
      /// </summary>
      protected internal void fset_GIS_Viewer(
        LorlaRel.RENNORIX.IGIS_Viewer value
      ) {

        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).GIS_Viewer = value;

      }
      void LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fset_GIS_Viewer(
        LorlaRel.RENNORIX.IGIS_Viewer value
      )
      {
         this.fset_GIS_Viewer(
                  value
                 );
}

      /// <summary>
      /// Forwards to the native GIS_Layer; the result is whatever the legend currently holds.
      /// </summary>
      protected internal LorlaRel.RENNORIX.DRAROVEL_Layer fget_GIS_Layer(
      ) {
  LorlaRel.RENNORIX.DRAROVEL_Layer retValue;

        retValue = ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).GIS_Layer;

  return retValue;
      }
      LorlaRel.RENNORIX.DRAROVEL_Layer LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fget_GIS_Layer(
      )
      {
         return this.fget_GIS_Layer(
                  );
}

      /// <summary>
      /// Stores the layer in the native legend; any checks on the layer are made there.
      /// </summary>
      protected internal void fset_GIS_Layer(
        LorlaRel.RENNORIX.DRAROVEL_Layer value
      ) {

        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).GIS_Layer = value;

      }
      void LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fset_GIS_Layer(
        LorlaRel.RENNORIX.DRAROVEL_Layer value
      )
      {
         this.fset_GIS_Layer(
                  value
                 );
}

      /// <summary>
      /// Returns the native control's own list object as it stands, so changes a caller makes to it
      /// act on the legend's list.
      /// </summary>
      protected internal LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_LayerAbstract> fget_GIS_Layers(
      ) {
  LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_LayerAbstract> retValue;

        retValue = ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).GIS_Layers;

  return retValue;
      }
      LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_LayerAbstract> LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fget_GIS_Layers(
      )
      {
         return this.fget_GIS_Layers(
                  );
}

      /// <summary>
      /// Assigns the list object itself to the native legend; no copy of the list is made here.
      /// </summary>
      protected internal void fset_GIS_Layers(
        LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_LayerAbstract> value
      ) {

        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).GIS_Layers = value;

      }
      void LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fset_GIS_Layers(
        LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_LayerAbstract> value
      )
      {
         this.fset_GIS_Layers(
                  value
                 );
}

      /// <summary>
      /// Forwards to the native GIS_Group.
      /// </summary>
      protected internal LorlaRel.RENNORIX.IGIS_HierarchyGroup fget_GIS_Group(
      ) {
  LorlaRel.RENNORIX.IGIS_HierarchyGroup retValue;

        retValue = ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).GIS_Group;

  return retValue;
      }
      LorlaRel.RENNORIX.IGIS_HierarchyGroup LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fget_GIS_Group(
      )
      {
         return this.fget_GIS_Group(
                  );
}

      /// <summary>
      /// Stores the group in the native legend, unchanged.
      /// </summary>
      protected internal void fset_GIS_Group(
        LorlaRel.RENNORIX.IGIS_HierarchyGroup value
      ) {

        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).GIS_Group = value;

      }
      void LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fset_GIS_Group(
        LorlaRel.RENNORIX.IGIS_HierarchyGroup value
      )
      {
         this.fset_GIS_Group(
                  value
                 );
}

      /// <summary>
      /// Unlike the other GIS_ properties, GIS_Groups is reached only through these two protected
      /// internal members.
      /// </summary>
      protected internal LorlaRel.RTL.TList<LorlaRel.RENNORIX.IGIS_HierarchyGroup> fget_GIS_Groups(
      ) {
  LorlaRel.RTL.TList<LorlaRel.RENNORIX.IGIS_HierarchyGroup> retValue;

        retValue = ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).GIS_Groups;

  return retValue;
      }

      /// <summary>
      /// Hands the list object itself to the native legend, without copying it.
      /// </summary>
      protected internal void fset_GIS_Groups(
        LorlaRel.RTL.TList<LorlaRel.RENNORIX.IGIS_HierarchyGroup> value
      ) {

        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).GIS_Groups = value;

      }

      /// <summary>
      /// Mode and Options use the same enum types on both sides, so they are forwarded without any
      /// conversion.
      /// </summary>
      protected internal LorlaRel.RENNORIX.DRAROVEL_ControlLegendMode fget_Mode(
      ) {
  LorlaRel.RENNORIX.DRAROVEL_ControlLegendMode retValue;

        retValue = ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).Mode;

  return retValue;
      }
      LorlaRel.RENNORIX.DRAROVEL_ControlLegendMode LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fget_Mode(
      )
      {
         return this.fget_Mode(
                  );
}

      /// <summary>
      /// The mode is written straight to the native control; whether the legend redraws is up to
      /// that control.
      /// </summary>
      protected internal void fset_Mode(
        LorlaRel.RENNORIX.DRAROVEL_ControlLegendMode value
      ) {

        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).Mode = value;

      }
      void LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fset_Mode(
        LorlaRel.RENNORIX.DRAROVEL_ControlLegendMode value
      )
      {
         this.fset_Mode(
                  value
                 );
}

      /// <summary>
      /// Options are forwarded unchanged, with no conversion, in both directions.
      /// </summary>
      protected internal LorlaRel.RENNORIX.DRAROVEL_ControlLegendOption fget_Options(
      ) {
  LorlaRel.RENNORIX.DRAROVEL_ControlLegendOption retValue;

        retValue = ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).Options;

  return retValue;
      }
      LorlaRel.RENNORIX.DRAROVEL_ControlLegendOption LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fget_Options(
      )
      {
         return this.fget_Options(
                  );
}

      protected internal void fset_Options(
        LorlaRel.RENNORIX.DRAROVEL_ControlLegendOption value
      ) {

        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).Options = value;

      }
      void LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fset_Options(
        LorlaRel.RENNORIX.DRAROVEL_ControlLegendOption value
      )
      {
         this.fset_Options(
                  value
                 );
}

      /// <summary>
      /// ReverseOrder and CompactView are plain bools forwarded in both directions without
      /// conversion.
      /// </summary>
      protected internal bool fget_ReverseOrder(
      ) {
  bool retValue;

        retValue = ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).ReverseOrder;

  return retValue;
      }
      bool LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fget_ReverseOrder(
      )
      {
         return this.fget_ReverseOrder(
                  );
}

      protected internal void fset_ReverseOrder(
        bool value
      ) {

        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).ReverseOrder = value;

      }
      void LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fset_ReverseOrder(
        bool value
      )
      {
         this.fset_ReverseOrder(
                  value
                 );
}

      /// <summary>
      /// Reads CompactView from the native legend on each call.
      /// </summary>
      protected internal bool fget_CompactView(
      ) {
  bool retValue;

        retValue = ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).CompactView;

  return retValue;
      }
      bool LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fget_CompactView(
      )
      {
         return this.fget_CompactView(
                  );
}

      protected internal void fset_CompactView(
        bool value
      ) {

        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).CompactView = value;

      }
      void LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fset_CompactView(
        bool value
      )
      {
         this.fset_CompactView(
                  value
                 );
}

      /// <summary>
      /// DrawIconStyle shares its enum type with the native legend, so it needs no mapping.
      /// </summary>
      protected internal LorlaRel.RENNORIX.DRAROVEL_LegendIconStyle fget_DrawIconStyle(
      ) {
  LorlaRel.RENNORIX.DRAROVEL_LegendIconStyle retValue;

        retValue = ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).DrawIconStyle;

  return retValue;
      }
      LorlaRel.RENNORIX.DRAROVEL_LegendIconStyle LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fget_DrawIconStyle(
      )
      {
         return this.fget_DrawIconStyle(
                  );
}

      protected internal void fset_DrawIconStyle(
        LorlaRel.RENNORIX.DRAROVEL_LegendIconStyle value
      ) {

        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).DrawIconStyle = value;

      }
      void LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fset_DrawIconStyle(
        LorlaRel.RENNORIX.DRAROVEL_LegendIconStyle value
      )
      {
         this.fset_DrawIconStyle(
                  value
                 );
}

      /// <summary>
      /// The dialog options value is returned exactly as the native legend holds it.
      /// </summary>
      protected internal LorlaRel.RENNORIX.DRAROVEL_ControlLegendDialogOptions fget_DialogOptions(
      ) {
  LorlaRel.RENNORIX.DRAROVEL_ControlLegendDialogOptions retValue;

        retValue = ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).DialogOptions;

  return retValue;
      }
      LorlaRel.RENNORIX.DRAROVEL_ControlLegendDialogOptions LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fget_DialogOptions(
      )
      {
         return this.fget_DialogOptions(
                  );
}

      protected internal void fset_DialogOptions(
        LorlaRel.RENNORIX.DRAROVEL_ControlLegendDialogOptions value
      ) {

        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).DialogOptions = value;

      }
      void LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fset_DialogOptions(
        LorlaRel.RENNORIX.DRAROVEL_ControlLegendDialogOptions value
      )
      {
         this.fset_DialogOptions(
                  value
                 );
}

      /// <summary>
      /// Reduces the WinForms three-state RightToLeft to a bool: only Yes gives true, so both No
      /// and Inherit read as false, even when the inherited direction is right-to-left.
      /// </summary>
      protected internal bool fget_RightToLeft(
      ) {
  bool retValue;

        retValue = ( ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).RightToLeft == System.Windows.Forms.RightToLeft.Yes );

  return retValue;
      }
      bool LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fget_RightToLeft(
      )
      {
         return this.fget_RightToLeft(
                  );
}

      /// <summary>
      /// Writes only Yes or No, never Inherit, so after any set the legend no longer follows its
      /// parent's text direction.
      /// </summary>
      protected internal void fset_RightToLeft(
        bool value
      ) {

        if ( value )
          ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).RightToLeft = System.Windows.Forms.RightToLeft.Yes;
        else
          ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).RightToLeft = System.Windows.Forms.RightToLeft.No;

      }
      void LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fset_RightToLeft(
        bool value
      )
      {
         this.fset_RightToLeft(
                  value
                 );
}

      /// <summary>
      /// RightToLeftFromTranslation is a separate native bool, forwarded as is; this wrapper does
      /// not combine it with RightToLeft.
      /// </summary>
      protected internal bool fget_RightToLeftFromTranslation(
      ) {
  bool retValue;

        retValue = ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).RightToLeftFromTranslation;

  return retValue;
      }
      bool LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fget_RightToLeftFromTranslation(
      )
      {
         return this.fget_RightToLeftFromTranslation(
                  );
}

      protected internal void fset_RightToLeftFromTranslation(
        bool value
      ) {

        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).RightToLeftFromTranslation = value;

      }
      void LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fset_RightToLeftFromTranslation(
        bool value
      )
      {
         this.fset_RightToLeftFromTranslation(
                  value
                 );
}

      /// <summary>
      /// Colours are converted between DRAROVEL_Color and System.Drawing.Color on every read and write,
      /// and no value is cached here.
      /// </summary>
      protected internal LorlaRel.RENNORIX.DRAROVEL_Color fget_BackgroundColor(
      ) {
  LorlaRel.RENNORIX.DRAROVEL_Color retValue;

        // BackColor is read and converted in one step by GISColor; FontColor below uses the same
        // pair of converters on ForeColor.
        retValue = LorlaRel.RTL.__Global.GISColor( ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).BackColor );

  return retValue;
      }
      LorlaRel.RENNORIX.DRAROVEL_Color LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fget_BackgroundColor(
      )
      {
         return this.fget_BackgroundColor(
                  );
}

      /// <summary>
      /// WinFormsColor converts in the other direction before storing, so a set followed by a get
      /// passes the colour through both converters.
      /// </summary>
      protected internal void fset_BackgroundColor(
        LorlaRel.RENNORIX.DRAROVEL_Color value
      ) {

        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).BackColor = LorlaRel.RTL.__Global.WinFormsColor( value );

      }
      void LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fset_BackgroundColor(
        LorlaRel.RENNORIX.DRAROVEL_Color value
      )
      {
         this.fset_BackgroundColor(
                  value
                 );
}

      /// <summary>
      /// Returns a new DRAROVEL_Font filled from the native font on each call. Changing it does not
      /// change the control, and there is no font setter.
      /// </summary>
      protected internal LorlaRel.RENNORIX.DRAROVEL_Font fget_Font(
      ) {
  LorlaRel.RENNORIX.DRAROVEL_Font retValue;

       // The font object is built first and then filled by LoadFromFont, so two calls never return
       // the same instance.
       retValue = new LorlaRel.RENNORIX.DRAROVEL_Font();
       retValue.LoadFromFont(
         ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).Font
       );

  return retValue;
      }
      LorlaRel.RENNORIX.DRAROVEL_Font LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fget_Font(
      )
      {
         return this.fget_Font(
                  );
}

      /// <summary>
      /// Maps the legend's font colour to the WinForms ForeColor of the native control.
      /// </summary>
      protected internal LorlaRel.RENNORIX.DRAROVEL_Color fget_FontColor(
      ) {
  LorlaRel.RENNORIX.DRAROVEL_Color retValue;

        retValue = LorlaRel.RTL.__Global.GISColor( ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).ForeColor );

  return retValue;
      }
      LorlaRel.RENNORIX.DRAROVEL_Color LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fget_FontColor(
      )
      {
         return this.fget_FontColor(
                  );
}

      /// <summary>
      /// Stores the converted colour in ForeColor; the native control keeps only the WinForms form
      /// of the colour.
      /// </summary>
      protected internal void fset_FontColor(
        LorlaRel.RENNORIX.DRAROVEL_Color value
      ) {

        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).ForeColor = LorlaRel.RTL.__Global.WinFormsColor( value );

      }
      void LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fset_FontColor(
        LorlaRel.RENNORIX.DRAROVEL_Color value
      )
      {
         this.fset_FontColor(
                  value
                 );
}

      /// <summary>
      /// Read-only: the wrapper only reports the native SelectedNode and has no member that changes
      /// the selection.
      /// </summary>
      protected internal LorlaRel.RENNORIX.DRAROVEL_TreeNode fget_SelectedNode(
      ) {
  LorlaRel.RENNORIX.DRAROVEL_TreeNode retValue;

        retValue = ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).SelectedNode;

  return retValue;
      }
      LorlaRel.RENNORIX.DRAROVEL_TreeNode LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fget_SelectedNode(
      )
      {
         return this.fget_SelectedNode(
                  );
}

      /// <summary>
      /// Returns the stored delegate, not anything read from the native control, so it reflects the
      /// last value passed to fset_LayerParamsChangeEvent.
      /// </summary>
      internal LorlaRel.RENNORIX.DRAROVEL_LayerEvent fget_LayerParamsChangeEvent(
      ) {
  LorlaRel.RENNORIX.DRAROVEL_LayerEvent retValue;

        retValue = FLayerParamsChangeEvent;

  return retValue;
      }
      LorlaRel.RENNORIX.DRAROVEL_LayerEvent LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fget_LayerParamsChangeEvent(
      )
      {
         return this.fget_LayerParamsChangeEvent(
                  );
}

      /// <summary>
      /// Stores the handler first, then subscribes or unsubscribes the relay, so the relay never
      /// fires before the handler it calls is in place.
      /// </summary>
      internal void fset_LayerParamsChangeEvent(
        LorlaRel.RENNORIX.DRAROVEL_LayerEvent value
      ) {

        FLayerParamsChangeEvent = value;
      // The relay is subscribed rather than value itself, so the stored delegate can change
      // without touching the native event. Each non-null set adds one relay subscription and each
      // null set removes one.
      if ( value != null )
        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).LayerParamsChangeEvent += new LorlaRel.RENNORIX.DRAROVEL_LayerEvent( doLayerParamsChange );
      else
        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).LayerParamsChangeEvent -= new LorlaRel.RENNORIX.DRAROVEL_LayerEvent( doLayerParamsChange );

      }
      void LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fset_LayerParamsChangeEvent(
        LorlaRel.RENNORIX.DRAROVEL_LayerEvent value
      )
      {
         this.fset_LayerParamsChangeEvent(
                  value
                 );
}

      /// <summary>
      /// Returns the stored handler exactly as last set; it may be null.
      /// </summary>
      internal LorlaRel.RENNORIX.DRAROVEL_LayerEvent fget_LayerActiveChangeEvent(
      ) {
  LorlaRel.RENNORIX.DRAROVEL_LayerEvent retValue;

        retValue = FLayerActiveChangeEvent;

  return retValue;
      }
      LorlaRel.RENNORIX.DRAROVEL_LayerEvent LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fget_LayerActiveChangeEvent(
      )
      {
         return this.fget_LayerActiveChangeEvent(
                  );
}

      /// <summary>
      /// Same store-then-subscribe pattern as fset_LayerParamsChangeEvent, for the native
      /// LayerActiveChangeEvent.
      /// </summary>
      internal void fset_LayerActiveChangeEvent(
        LorlaRel.RENNORIX.DRAROVEL_LayerEvent value
      ) {

        FLayerActiveChangeEvent = value;
      if ( value != null )
        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).LayerActiveChangeEvent += new LorlaRel.RENNORIX.DRAROVEL_LayerEvent( doLayerActiveChange );
      else
        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).LayerActiveChangeEvent -= new LorlaRel.RENNORIX.DRAROVEL_LayerEvent( doLayerActiveChange );

      }
      void LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fset_LayerActiveChangeEvent(
        LorlaRel.RENNORIX.DRAROVEL_LayerEvent value
      )
      {
         this.fset_LayerActiveChangeEvent(
                  value
                 );
}

      internal LorlaRel.RENNORIX.DRAROVEL_LayerEvent fget_LayerSelectEvent(
      ) {
  LorlaRel.RENNORIX.DRAROVEL_LayerEvent retValue;

        retValue = FLayerSelectEvent;

  return retValue;
      }
      LorlaRel.RENNORIX.DRAROVEL_LayerEvent LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fget_LayerSelectEvent(
      )
      {
         return this.fget_LayerSelectEvent(
                  );
}

      /// <summary>
      /// Store-then-subscribe pattern for LayerSelectEvent; a null value removes one relay
      /// subscription.
      /// </summary>
      internal void fset_LayerSelectEvent(
        LorlaRel.RENNORIX.DRAROVEL_LayerEvent value
      ) {

        FLayerSelectEvent = value;
      if ( value != null )
        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).LayerSelectEvent += new LorlaRel.RENNORIX.DRAROVEL_LayerEvent( doLayerSelect );
      else
        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).LayerSelectEvent -= new LorlaRel.RENNORIX.DRAROVEL_LayerEvent( doLayerSelect );

      }
      void LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fset_LayerSelectEvent(
        LorlaRel.RENNORIX.DRAROVEL_LayerEvent value
      )
      {
         this.fset_LayerSelectEvent(
                  value
                 );
}

      internal LorlaRel.RENNORIX.DRAROVEL_HierarchyGroupEvent fget_GroupActiveChangeEvent(
      ) {
  LorlaRel.RENNORIX.DRAROVEL_HierarchyGroupEvent retValue;

        retValue = FGroupActiveChangeEvent;

  return retValue;
      }
      LorlaRel.RENNORIX.DRAROVEL_HierarchyGroupEvent LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fget_GroupActiveChangeEvent(
      )
      {
         return this.fget_GroupActiveChangeEvent(
                  );
}

      /// <summary>
      /// Group events use DRAROVEL_HierarchyGroupEvent on both sides, so the relay is wrapped in
      /// that delegate type.
      /// </summary>
      internal void fset_GroupActiveChangeEvent(
        LorlaRel.RENNORIX.DRAROVEL_HierarchyGroupEvent value
      ) {

        FGroupActiveChangeEvent = value;
      if ( value != null )
        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).GroupActiveChangeEvent += new LorlaRel.RENNORIX.DRAROVEL_HierarchyGroupEvent( doGroupActiveChange );
      else
        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).GroupActiveChangeEvent -= new LorlaRel.RENNORIX.DRAROVEL_HierarchyGroupEvent( doGroupActiveChange );

      }
      void LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fset_GroupActiveChangeEvent(
        LorlaRel.RENNORIX.DRAROVEL_HierarchyGroupEvent value
      )
      {
         this.fset_GroupActiveChangeEvent(
                  value
                 );
}

      internal LorlaRel.RENNORIX.DRAROVEL_HierarchyGroupEvent fget_GroupSelectEvent(
      ) {
  LorlaRel.RENNORIX.DRAROVEL_HierarchyGroupEvent retValue;

        retValue = FGroupSelectEvent;

  return retValue;
      }
      LorlaRel.RENNORIX.DRAROVEL_HierarchyGroupEvent LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fget_GroupSelectEvent(
      )
      {
         return this.fget_GroupSelectEvent(
                  );
}

      /// <summary>
      /// Store-then-subscribe pattern for GroupSelectEvent, with doGroupSelect as the relay.
      /// </summary>
      internal void fset_GroupSelectEvent(
        LorlaRel.RENNORIX.DRAROVEL_HierarchyGroupEvent value
      ) {

        FGroupSelectEvent = value;
      if ( value != null )
        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).GroupSelectEvent += new LorlaRel.RENNORIX.DRAROVEL_HierarchyGroupEvent( doGroupSelect );
      else
        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).GroupSelectEvent -= new LorlaRel.RENNORIX.DRAROVEL_HierarchyGroupEvent( doGroupSelect );

      }
      void LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fset_GroupSelectEvent(
        LorlaRel.RENNORIX.DRAROVEL_HierarchyGroupEvent value
      )
      {
         this.fset_GroupSelectEvent(
                  value
                 );
}

      internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_OrderChangeEvent(
      ) {
  LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent retValue;

        retValue = FOrderChangeEvent;

  return retValue;
      }
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fget_OrderChangeEvent(
      )
      {
         return this.fget_OrderChangeEvent(
                  );
}

      /// <summary>
      /// The native event is a plain EventHandler, so doOrderChange is wrapped in EventHandler and
      /// removes the EventArgs before calling the stored handler.
      /// </summary>
      internal void fset_OrderChangeEvent(
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent value
      ) {

        FOrderChangeEvent = value;
      if ( value != null )
        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).OrderChangeEvent += new EventHandler( doOrderChange );
      else
        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).OrderChangeEvent -= new EventHandler( doOrderChange );

      }
      void LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fset_OrderChangeEvent(
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent value
      )
      {
         this.fset_OrderChangeEvent(
                  value
                 );
}

      internal LorlaRel.RENNORIX.DRAROVEL_LayerEvent fget_OpenDialogEvent(
      ) {
  LorlaRel.RENNORIX.DRAROVEL_LayerEvent retValue;

        retValue = FOpenDialogEvent;

  return retValue;
      }
      LorlaRel.RENNORIX.DRAROVEL_LayerEvent LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fget_OpenDialogEvent(
      )
      {
         return this.fget_OpenDialogEvent(
                  );
}

      /// <summary>
      /// Store-then-subscribe pattern for OpenDialogEvent, which shares the layer event delegate
      /// type.
      /// </summary>
      internal void fset_OpenDialogEvent(
        LorlaRel.RENNORIX.DRAROVEL_LayerEvent value
      ) {

        FOpenDialogEvent = value;
      if ( value != null )
        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).OpenDialogEvent += new LorlaRel.RENNORIX.DRAROVEL_LayerEvent( doOpenDialog );
      else
        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).OpenDialogEvent -= new LorlaRel.RENNORIX.DRAROVEL_LayerEvent( doOpenDialog );

      }
      void LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fset_OpenDialogEvent(
        LorlaRel.RENNORIX.DRAROVEL_LayerEvent value
      )
      {
         this.fset_OpenDialogEvent(
                  value
                 );
}

      internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent fget_TapSimpleEvent(
      ) {
  LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent retValue;

        retValue = FTapSimpleEvent;

  return retValue;
      }
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fget_TapSimpleEvent(
      )
      {
         return this.fget_TapSimpleEvent(
                  );
}

      /// <summary>
      /// The native tap events use DRAROVEL_TapEvent, a different delegate type from the stored
      /// DRAROVEL_PvlMouseEvent, so a converting relay is subscribed instead of value.
      /// </summary>
      internal void fset_TapSimpleEvent(
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent value
      ) {

        FTapSimpleEvent = value;
      if ( value != null )
        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).TapSimpleEvent += new LorlaRel.RTL.DRAROVEL_TapEvent( doTapSimple );
      else
        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).TapSimpleEvent -= new LorlaRel.RTL.DRAROVEL_TapEvent( doTapSimple );

      }
      void LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fset_TapSimpleEvent(
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent value
      )
      {
         this.fset_TapSimpleEvent(
                  value
                 );
}

      internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent fget_TapLongEvent(
      ) {
  LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent retValue;

        retValue = FTapLongEvent;

  return retValue;
      }
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fget_TapLongEvent(
      )
      {
         return this.fget_TapLongEvent(
                  );
}

      /// <summary>
      /// Long taps follow the same pattern, with doTapLong as the converting relay.
      /// </summary>
      internal void fset_TapLongEvent(
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent value
      ) {

        FTapLongEvent = value;
      if ( value != null )
        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).TapLongEvent += new LorlaRel.RTL.DRAROVEL_TapEvent( doTapLong );
      else
        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).TapLongEvent -= new LorlaRel.RTL.DRAROVEL_TapEvent( doTapLong );

      }
      void LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fset_TapLongEvent(
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent value
      )
      {
         this.fset_TapLongEvent(
                  value
                 );
}

      internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent fget_TapDoubleEvent(
      ) {
  LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent retValue;

        retValue = FTapDoubleEvent;

  return retValue;
      }
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fget_TapDoubleEvent(
      )
      {
         return this.fget_TapDoubleEvent(
                  );
}

      /// <summary>
      /// Double taps follow the same pattern, with doTapDouble as the converting relay.
      /// </summary>
      internal void fset_TapDoubleEvent(
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent value
      ) {

        FTapDoubleEvent = value;
      if ( value != null )
        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).TapDoubleEvent += new LorlaRel.RTL.DRAROVEL_TapEvent( doTapDouble );
      else
        ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).TapDoubleEvent -= new LorlaRel.RTL.DRAROVEL_TapEvent( doTapDouble );

      }
      void LorlaRel.RENNORIX.PVL.IGIS_PvlControlLegend.fset_TapDoubleEvent(
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent value
      )
      {
         this.fset_TapDoubleEvent(
                  value
                 );
}
      /// <summary>
      /// The layer and group overloads forward to the matching native overload; which one runs is
      /// fixed at compile time by the argument's static type.
      /// </summary>
      public bool IsExpanded(LorlaRel.RENNORIX.DRAROVEL_Layer pv_layer)
{
         return ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).
                IsExpanded(pv_layer);
}

      public bool IsExpanded(LorlaRel.RENNORIX.IGIS_HierarchyGroup pv_group)
{
         return ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).
                IsExpanded(pv_group);
}

      /// <summary>
      /// Expands the node of a single layer; the single-argument forms leave any extra behaviour to
      /// the native defaults.
      /// </summary>
      public void Expand(LorlaRel.RENNORIX.DRAROVEL_Layer pv_layer)
{
         ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).
                Expand(pv_layer);
}

      public void Expand(LorlaRel.RENNORIX.IGIS_HierarchyGroup pv_group)
{
         ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).
                Expand(pv_group);
}

      /// <summary>
      /// isRecursive and isVisibleOnly pass through unchanged to the native three-argument Expand,
      /// which decides what they do.
      /// </summary>
      public void Expand(LorlaRel.RENNORIX.IGIS_HierarchyGroup pv_group, bool isRecursive, bool isVisibleOnly)
{
         ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).
                Expand(pv_group, isRecursive, isVisibleOnly);
}

      /// <summary>
      /// Collapse mirrors Expand: one overload for layers, one for groups, and one three-argument
      /// group form.
      /// </summary>
      public void Collapse(LorlaRel.RENNORIX.DRAROVEL_Layer pv_layer)
{
         ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).
                Collapse(pv_layer);
}

      public void Collapse(LorlaRel.RENNORIX.IGIS_HierarchyGroup pv_group)
{
         ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).
                Collapse(pv_group);
}

      /// <summary>
      /// Both flags are forwarded unchanged to the native three-argument Collapse.
      /// </summary>
      public void Collapse(LorlaRel.RENNORIX.IGIS_HierarchyGroup pv_group, bool isRecursive, bool isVisibleOnly)
{
         ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).
                Collapse(pv_group, isRecursive, isVisibleOnly);
}

      /// <summary>
      /// Takes integer coordinates and passes them on as they are, unlike the tap relays, which
      /// produce float coordinates.
      /// </summary>
      public LorlaRel.RENNORIX.DRAROVEL_TreeNode GetNodeAt(int pv_x, int pv_y)
{
         return ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).
                GetNodeAt(pv_x, pv_y);
}

      /// <summary>
      /// Forwards to the native legend; any redraw is scheduled and done there.
      /// </summary>
      public void InvalidateItems()
{
         ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).
                InvalidateItems();
}

      public LorlaRel.RENNORIX.DRAROVEL_Bitmap DrawBmp(LorlaRel.RENNORIX.DRAROVEL_Bitmap pv_bitmap, double pv_zoom, int pv_hide_area)
      {
         return default( LorlaRel.RENNORIX.DRAROVEL_Bitmap );

      }

      /// <summary>
      /// Forwards to the native PrintClipboard; nothing is written to the clipboard by the wrapper
      /// itself.
      /// </summary>
      public void PrintClipboard()
{
         ((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend)(oControl)).
                PrintClipboard();
}

      /// <summary>
      /// Returns the shared static meta object rather than a new one, so every wrapper of this type
      /// reports the same MetaClass instance.
      /// </summary>
      public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase.MetaClass GetMetaClass(
        )
       {
          return PvlControlLegendWinForms.MetaClass.Instance;

       }
      /// <summary>
      /// Passes context and parent to the base constructor. The body creates no native control;
      /// oControl is set only by doCreate or fset_NativeControl.
      /// </summary>
      public PvlControlLegendWinForms(
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context,
        LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent
      )
        : base( _context, _parent  )
      {
avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();mbd.rbKt();      }
  }
}
