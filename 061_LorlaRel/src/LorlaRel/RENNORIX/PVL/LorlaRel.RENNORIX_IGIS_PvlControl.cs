using System;
using System.Collections.Generic;
using System.Drawing;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.PVL
{
    #region IGIS_PvlBase

    /// <summary>
    /// IGIS_PvlBase interface.
    /// Base of all PVL objects.
    /// </summary>
    public interface IGIS_PvlBase
    {
        /// <summary>
        /// Get the native control.
        /// </summary>
        /// <returns>native control</returns>
        object fget_NativeControl();
    }

    #endregion

    #region IGIS_PvlButton

    /// <summary>
    /// IGIS_PvlButton interface
    /// Standard Windows PushButton. 
    /// </summary>
    public interface IGIS_PvlButton : IGIS_PvlControl
    {
        #region Properties

        /// <summary>
        /// Button caption. Double ampersand (&amp;&amp;) displays a single ampersand (&amp;).
        /// </summary>
        string fget_Caption();

        /// <summary>
        /// Set button caption.
        /// </summary>
        /// <param name="_value">caption</param>
        void fset_Caption(string _value);

        /// <summary>
        /// If True a button is visible as the default button if form is modal.
        /// </summary>
        bool fget_Default();

        /// <summary>
        /// Set the default button state.
        /// </summary>
        /// <param name="_value">true if default</param>
        void fset_Default(bool _value);

        #endregion

        #region Events
        #endregion
    }

    #endregion

    #region IGIS_PvlCanvas

    /// <summary>
    /// IGIS_PvlCanvas Class declaration.
    /// PVL Canvas is a place where any drawing (ie. windows graphical output) should be made.
    /// </summary>
    public interface IGIS_PvlCanvas : IGIS_PvlControl
    {
        #region Events
        /// <summary>
        /// Occurs when the canvas is rendered.
        /// </summary>
        DRAROVEL_PvlRendererEvent fget_OnRender();

        /// <summary>
        /// Set render event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_OnRender(DRAROVEL_PvlRendererEvent _value);
        #endregion
    }
    #endregion

    #region IGIS_PvlCheckBox

    /// <summary>
    /// IGIS_PvlCheckBox Class declaration.
    /// Standard Windows CheckBox. 
    /// </summary>
    public interface IGIS_PvlCheckBox : IGIS_PvlControl
    {
        #region Properties

        /// <summary>
        /// True if checked.
        /// </summary>
        bool fget_Checked();

        /// <summary>
        /// Set checked state.
        /// </summary>
        /// <param name="_value">true if checked</param>
        void fset_Checked(bool _value);
        #endregion

        #region Events
        /// <summary>
        /// Occurs when the value of a property changes.
        /// </summary>
        DRAROVEL_PvlEvent fget_OnChange();

        /// <summary>
        /// Set change event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_OnChange(DRAROVEL_PvlEvent _value);
        #endregion

        #region Properties

        /// <summary>
        /// Caption.
        /// </summary>
        string fget_Caption();

        /// <summary>
        /// Set caption.
        /// </summary>
        /// <param name="_value">caption</param>
        void fset_Caption(string _value);

        /// <summary>
        /// Font size.
        /// </summary>
        int fget_FontSize();

        /// <summary>
        /// Set font size.
        /// </summary>
        /// <param name="_value">font size</param>
        void fset_FontSize(int _value);

        /// <summary>
        /// Font style.
        /// </summary>
        DRAROVEL_FontStyle fget_FontStyle();

        /// <summary>
        /// Set font style.
        /// </summary>
        /// <param name="_value">font style</param>
        void fset_FontStyle(DRAROVEL_FontStyle _value);

        /// <summary>
        /// Font family.
        /// </summary>
        string fget_FontFamily();

        /// <summary>
        /// Set font family.
        /// </summary>
        /// <param name="_value">font family</param>
        void fset_FontFamily(string _value);
        #endregion
    }
    #endregion

    #region IGIS_PvlColorBar

    /// <summary>
    /// IGIS_PvlColorBar Class declaration.
    /// ColorBar allows setting color and transparency of a vector layer.
    /// </summary>
    public interface IGIS_PvlColorBar : IGIS_PvlControl
    {
        #region Properties
        /// <summary>
        /// Value 0..100
        /// </summary>
        double fget_Value();

        /// <summary>
        /// Set value 0..100
        /// </summary>
        /// <param name="_value">value</param>
        void fset_Value(double _value);

        /// <summary>
        /// Current color.
        /// </summary>
        DRAROVEL_Color fget_Color();

        /// <summary>
        /// Set current color.
        /// </summary>
        /// <param name="_value">color</param>
        void fset_Color(DRAROVEL_Color _value);

        /// <summary>
        /// True if alpha should be visible.
        /// </summary>
        bool fget_Alpha();

        /// <summary>
        /// Set alpha visibility.
        /// </summary>
        /// <param name="_value">true if visible</param>
        void fset_Alpha(bool _value);

        /// <summary>
        /// Occurs when the value of a property changes.
        /// </summary>
        DRAROVEL_PvlEvent fget_OnChange();

        /// <summary>
        /// Set change event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_OnChange(DRAROVEL_PvlEvent _value);
        #endregion
    }

    #endregion

    #region IGIS_PvlColorComboBox

    /// <summary>
    /// IGIS_PvlColorComboBox interface.
    /// ComboBox with colors
    /// </summary>
    public interface IGIS_PvlColorComboBox : IGIS_PvlCustomComboBox 
    {

        #region Methods

        /// <summary>
        /// Initialize internal list with possible values.
        /// <param name="_field">If true initialize list with possible values from DBF file if available</param>
        /// <param name="_renderer">If true initialize list with possible values from selected renderer if available. Just like legend predifined list</param>
        /// </summary>
        void Fill(Boolean _field, Boolean _renderer);

        /// <summary>
        /// Initialize internal list with possible values.
        /// <param name="_field">If true initialize list with possible values from DBF file if available</param>
        /// <param name="_renderer">If true initialize list with possible values from selected renderer if available. Just like legend predifined list</param>
        /// <param name="_values">TList containing list of values. If not null inserted to the list.</param>
        /// </summary>
        void Fill(Boolean _field, Boolean _renderer, TStringList _values);
        #endregion
    }
    #endregion

    #region IGIS_PvlColorPreview

    /// <summary>
    /// IGIS_PvlColorPreview
    /// PVL Color Preview class, usually use to show current color.
    /// </summary>
    public interface IGIS_PvlColorPreview : IGIS_PvlControl
    {

        #region Properties

        /// <summary>
        ///  Current color.
        /// </summary>
        DRAROVEL_Color fget_Color();

        /// <summary>
        /// Set current color.
        /// </summary>
        /// <param name="_value">color</param>
        void fset_Color(DRAROVEL_Color _value);

        /// <summary>
        /// Border visibility.
        /// </summary>
        Boolean fget_Border();

        /// <summary>
        /// Set border visibility.
        /// </summary>
        /// <param name="_value">true if visible</param>
        void fset_Border(Boolean _value);

        #endregion
    }

    #endregion

    #region IGIS_PvlColorRampComboBox

    /// <summary>
    /// IGIS_PvlColorRampComboBox interface.
    /// ComboBox with color ramps
    /// </summary>
    public interface IGIS_PvlColorRampComboBox : IGIS_PvlControl
    {

        #region Properties

        /// <summary>
        /// Specific color map mode.
        /// </summary>
        DRAROVEL_ColorMapMode fget_Mode();

        /// <summary>
        /// Set color map mode.
        /// </summary>
        /// <param name="_value">mode</param>
        void fset_Mode(DRAROVEL_ColorMapMode _value);

        /// <summary>
        /// set combobox Index 
        /// </summary>
        /// <param name="_value">index</param>
        void fset_Index(int _value);

        /// <summary>
        /// get combobox Index 
        /// </summary>
        int fget_Index();

        /// <summary>
        /// get combobox item name
        /// </summary>
        /// <param name="_idx">Index</param>
        /// <returns>
        /// Value
        /// </returns>
        String fget_Item(int _idx);

        /// <summary>
        /// get combobox items count
        /// </summary>
        int fget_ItemCount();

        /// <summary>
        /// Default color map.
        /// </summary>
        DRAROVEL_ColorSchema fget_ColorSchemas();

        /// <summary>
        /// Set default color map.
        /// </summary>
        /// <param name="_value">color schema</param>
        void fset_ColorSchemas(DRAROVEL_ColorSchema _value);

        /// <summary>
        /// Return true if Ramp is reversed.
        /// </summary>
        bool fget_Reverse();

        /// <summary>
        /// Set reversed state.
        /// </summary>
        /// <param name="_value">true if reversed</param>
        void fset_Reverse(bool _value);

        /// <summary>
        /// Return true if names are visible.
        /// </summary>
        Boolean fget_ShowNames();

        /// <summary>
        /// Set names visibility.
        /// </summary>
        /// <param name="_value">true if visible</param>
        void fset_ShowNames(Boolean _value);

        /// <summary>
        /// Occurs when the value of a property changes.
        /// </summary>
        DRAROVEL_PvlEvent fget_OnChange();

        /// <summary>
        /// Set change event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_OnChange(DRAROVEL_PvlEvent _value);
        #endregion
        #region Methods

        /// <summary>
        /// Return a list of color ramps inside a color array compatible with ASCII values.
        /// </summary>
        /// <param name="_subClass">1 for normal list or 2 for safecolors list</param>
        /// <returns>
        /// Color ramp
        /// </returns>
        DRAROVEL_ColorMap[] Value(Int32 _subClass=-1 );

        /// <summary>
        ///  Initialize internal list with possible values.
        ///  This method must be called first after object creation.
        /// </summary>
        void Fill();

        /// <summary>
        /// Put the combo box in state where any potential events (like OnChange) are suppressed.
        /// </summary>
        void Lock();

        /// <summary>
        /// Unlock previously locked combo box.
        /// </summary>
        void Unlock();
        #endregion
    }
    #endregion

    #region IGIS_PvlColorWheel

    /// <summary>
    /// IGIS_PvlColorWheel
    /// PVL Color Wheel class
    /// </summary>
    public interface IGIS_PvlColorWheel : IGIS_PvlControl
    {
        #region Properties

        /// <summary>
        /// Current color.
        /// </summary>
        DRAROVEL_Color fget_Color();

        /// <summary>
        /// Set current color.
        /// </summary>
        /// <param name="_value">color</param>
        void fset_Color(DRAROVEL_Color _value);

        /// <summary>
        /// Occurs when the value of a property changes.
        /// </summary>
        DRAROVEL_PvlEvent fget_OnChange();

        /// <summary>
        /// Set change event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_OnChange(DRAROVEL_PvlEvent _value);
        #endregion

        #region Methods

        /// <summary>
        /// Convert a hue [0..1] to a RGB color.
        /// </summary>
        /// <param name="_hue">hue</param>
        /// <returns>RGB components</returns>
        DRAROVEL_PvlRGBVal HueToRGB(double _hue);

        #endregion
    }
    #endregion

    #region IGIS_PvlComboBox

    /// <summary>
    /// IGIS_PvlComboBox Class declaration.
    /// Standard Windows ComboBox. 
    /// </summary>
    public interface IGIS_PvlComboBox : IGIS_PvlControl
    {
        #region Properties

        /// <summary>
        /// Number of items.
        /// </summary>
        Int32 fget_ItemsCount();

        /// <summary>
        /// get a Specific combobox item
        /// </summary>
        /// <param name="_idx">Index</param>
        /// <returns>
        /// String at index position
        /// </returns>
        String fget_Item(Int32 _idx);

        /// <summary>
        /// Current item index.
        ///  -1 if none is selected.
        /// </summary>
        Int32 fget_ItemIndex();

        /// <summary>
        /// Set current item index.
        /// </summary>
        /// <param name="_value">index</param>
        void fset_ItemIndex(Int32 _value);

        /// <summary>
        /// Content of the edit window that is a part of the combo box.
        /// </summary>
        String fget_Text();

        /// <summary>
        /// Set content of the edit window.
        /// </summary>
        /// <param name="_value">text</param>
        void fset_Text(String _value);

        /// <summary>
        /// Font size.
        /// </summary>
        Int32 fget_FontSize();

        /// <summary>
        /// Set font size.
        /// </summary>
        /// <param name="_value">font size</param>
        void fset_FontSize(Int32 _value);

        /// <summary>
        /// Font style.
        /// </summary>
        DRAROVEL_FontStyle fget_FontStyle();

        /// <summary>
        /// Set font style.
        /// </summary>
        /// <param name="_value">font style</param>
        void fset_FontStyle(DRAROVEL_FontStyle _value);

        /// <summary>
        /// Font family.
        /// </summary>
        String fget_FontFamily();

        /// <summary>
        /// Set font family.
        /// </summary>
        /// <param name="_value">font family</param>
        void fset_FontFamily(String _value);

        /// <summary>
        /// Pointer to a native control.
        /// </summary>
        IntPtr fget_Tag();

        /// <summary>
        /// Set pointer to a native control.
        /// </summary>
        /// <param name="_value">pointer</param>
        void fset_Tag(IntPtr _value);
        
        /// <summary>
        /// Item sorting mode.
        /// </summary>
        Boolean fget_Sorted();

        /// <summary>
        /// Set item sorting mode.
        /// </summary>
        /// <param name="_value">true if sorted</param>
        void fset_Sorted(Boolean _value);

        /// <summary>
        /// Maximum number of items shown in the list.
        /// </summary>
        Int32 fget_DropDownCount();

        /// <summary>
        /// Set maximum number of items shown in the list.
        /// </summary>
        /// <param name="_value">count</param>
        void fset_DropDownCount(Int32 _value);

        /// <summary>
        /// Occurs when the value of a property changes.
        /// </summary>
        DRAROVEL_PvlEvent fget_OnChange();

        /// <summary>
        /// Set change event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_OnChange(DRAROVEL_PvlEvent _value);
        #endregion

        #region Methods

        /// <summary>
        /// Prevent an updates of a list box.
        /// </summary>
        void BeginUpdate();

        /// <summary>
        /// Resume an updates of a list box. It should be called after every BeginUpdate.
        /// </summary>
        void EndUpdate();

        /// <summary>
        /// Remove all items from the list.
        /// </summary>
        void ItemsClear();

        /// <summary>
        /// Insert a single item to the list.
        /// </summary>
        /// <param name="_item">String to store in the list.</param>
        void ItemsAdd(String _item);

        /// <summary>
        /// Search in the list.
        /// </summary>
        /// <param name="_item">String to find.</param>
        /// <returns>
        /// 0-based index of the match if any, or -1 if given text was not found.
        /// </returns>
        Int32 IndexOf(String _item);

        #endregion
    }
    #endregion

    #region IGIS_PvlComboEdit

    /// <summary>
    /// IGIS_PvlComboEdit
    /// </summary>
    public interface IGIS_PvlComboEdit : IGIS_PvlComboBox
    {
        #region Events
        /// <summary>
        /// Occurs when the user presses and releases an ANSI character key.
        /// </summary>
        DRAROVEL_PvlKeyPressEvent fget_OnKeyPress();

        /// <summary>
        /// Set key press event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_OnKeyPress(DRAROVEL_PvlKeyPressEvent _value);
        #endregion

        #region Methods

        /// <summary>
        /// Change current font into alarm color.
        /// </summary>
        void SetFontAlarm();

        /// <summary>
        /// Change current font into default color.
        /// </summary>
        void SetFontDefault();

        /// <summary>
        /// Change current background into alarm color.
        /// </summary>
        void SetBackgroundAlarm();

        /// <summary>
        /// Change current background into default color.
        /// </summary>
        void SetBackgroundDefault();
        #endregion
    }
    #endregion

    #region IGIS_PvlControl

    /// <summary>
    /// IGIS_PvlControl interface.
    /// Base of all PVL controls.
    /// </summary>
    public interface IGIS_PvlControl : IGIS_PvlObject
    {
        #region Events

        /// <summary>
        /// Occurs when the control is clicked.
        /// </summary>
        DRAROVEL_PvlEvent fget_OnClick();

        /// <summary>
        /// Set click event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_OnClick(DRAROVEL_PvlEvent _value);

        /// <summary>
        /// Occurs when the control is double clicked.
        /// </summary>
        DRAROVEL_PvlEvent fget_OnDblClick();

        /// <summary>
        /// Set double click event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_OnDblClick(DRAROVEL_PvlEvent _value);

        /// <summary>
        /// Occurs when a mouse button is pressed.
        /// </summary>
        DRAROVEL_PvlMouseEvent fget_OnMouseDown();

        /// <summary>
        /// Set mouse down event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_OnMouseDown(DRAROVEL_PvlMouseEvent _value);

        /// <summary>
        /// Occurs when a user moves the mouse pointer.
        /// </summary>
        DRAROVEL_PvlMouseMoveEvent fget_OnMouseMove();

        /// <summary>
        /// Set mouse move event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_OnMouseMove(DRAROVEL_PvlMouseMoveEvent _value);

        /// <summary>
        /// Occurs when a mouse button is released.
        /// </summary>
        DRAROVEL_PvlMouseEvent fget_OnMouseUp();

        /// <summary>
        /// Set mouse up event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_OnMouseUp(DRAROVEL_PvlMouseEvent _value);

        /// <summary>
        /// Occurs when the mouse wheel is rotated.
        /// </summary>
        DRAROVEL_PvlMouseWheelEvent fget_OnMouseWheel();

        /// <summary>
        /// Set mouse wheel event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_OnMouseWheel(DRAROVEL_PvlMouseWheelEvent _value);

        /// <summary>
        /// Occurs when the mouse pointer enters the control.
        /// </summary>
        DRAROVEL_PvlEvent fget_OnMouseEnter();

        /// <summary>
        /// Set mouse enter event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_OnMouseEnter(DRAROVEL_PvlEvent _value);

        /// <summary>
        /// Occurs when the mouse pointer leaves the control.
        /// </summary>
        DRAROVEL_PvlEvent fget_OnMouseLeave();

        /// <summary>
        /// Set mouse leave event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_OnMouseLeave(DRAROVEL_PvlEvent _value);

        #endregion

        #region Properties

        /// <summary>
        /// Set the control context.
        /// </summary>
        /// <param name="_value">context</param>
        void fset_Context(DRAROVEL_PvlContext _value);

        /// <summary>
        /// True if the control is styled.
        /// </summary>
        bool fget_IsStyled();

        /// <summary>
        /// Anchors.
        /// </summary>
        int fget_Anchors();

        /// <summary>
        /// Set anchors.
        /// </summary>
        /// <param name="_value">anchors</param>
        void fset_Anchors(int _value);

        /// <summary>
        /// Alignment.
        /// </summary>
        DRAROVEL_PvlAlign fget_Align();

        /// <summary>
        /// Set alignment.
        /// </summary>
        /// <param name="_value">alignment</param>
        void fset_Align(DRAROVEL_PvlAlign _value);

        /// <summary>
        /// True if enabled.
        /// </summary>
        bool fget_Enabled();

        /// <summary>
        /// Set enabled state.
        /// </summary>
        /// <param name="_value">true if enabled</param>
        void fset_Enabled(bool _value);

        /// <summary>
        /// Width in pixels.
        /// </summary>
        int fget_Width();

        /// <summary>
        /// Set width in pixels.
        /// </summary>
        /// <param name="_value">width</param>
        void fset_Width(int _value);

        /// <summary>
        /// Height in pixels.
        /// </summary>
        int fget_Height();

        /// <summary>
        /// Set height in pixels.
        /// </summary>
        /// <param name="_value">height</param>
        void fset_Height(int _value);

        /// <summary>
        /// Left position in pixels.
        /// </summary>
        int fget_Left();

        /// <summary>
        /// Set left position in pixels.
        /// </summary>
        /// <param name="_value">left</param>
        void fset_Left(int _value);

        /// <summary>
        /// Top position in pixels.
        /// </summary>
        int fget_Top();

        /// <summary>
        /// Set top position in pixels.
        /// </summary>
        /// <param name="_value">top</param>
        void fset_Top(int _value);

        /// <summary>
        /// Tab order.
        /// </summary>
        int fget_TabOrder();

        /// <summary>
        /// Set tab order.
        /// </summary>
        /// <param name="_value">tab order</param>
        void fset_TabOrder(int _value);

        /// <summary>
        /// True if visible.
        /// </summary>
        bool fget_Visible();

        /// <summary>
        /// Set visibility.
        /// </summary>
        /// <param name="_value">true if visible</param>
        void fset_Visible(bool _value);

        /// <summary>
        /// Hint.
        /// </summary>
        string fget_Hint();

        /// <summary>
        /// Set hint.
        /// </summary>
        /// <param name="_value">hint</param>
        void fset_Hint(string _value);

        #endregion

        #region Methods

        /// <summary>
        /// Set focus on the control.
        /// </summary>
        void SetFocus();

        /// <summary>
        /// Redraw the control.
        /// </summary>
        void DoRedraw();

        /// <summary>
        /// Process platform events.
        /// </summary>
        void ProcessMessages();

        #endregion
    }
    #endregion

    #region IGIS_PvlControl3D

    /// <summary>
    /// IGIS_PvlControl3D interface.
    /// </summary>
    public interface IGIS_PvlControl3D : IGIS_Subscribe
    {
        /// <summary>
        /// Set attached viewer.
        /// </summary>
        /// <param name="_value">viewer</param>
        void fset_GIS_Viewer(DRAROVEL_PvlViewerWnd _value);

        /// <summary>
        /// Attached viewer.
        /// </summary>
        DRAROVEL_PvlViewerWnd fget_GIS_Viewer();

        /// <summary>
        /// Set extended autosize.
        /// </summary>
        /// <param name="_value">true if autosized</param>
        void fset_AutosizeEx(bool _value);

        /// <summary>
        /// Extended autosize.
        /// </summary>
        bool fget_AutosizeEx();

        /// <summary>
        /// Set 3D mode.
        /// </summary>
        /// <param name="_value">mode</param>
        void fset_Mode(DRAROVEL_Viewer3DMode _value);

        /// <summary>
        /// 3D mode.
        /// </summary>
        DRAROVEL_Viewer3DMode fget_Mode();

        /// <summary>
        /// Set options.
        /// </summary>
        /// <param name="_value">options</param>
        void fset_Options(int _value);

        /// <summary>
        /// Options.
        /// </summary>
        int fget_Options();

        /// <summary>
        /// Set right-to-left from translation.
        /// </summary>
        /// <param name="_value">true if taken from translation</param>
        void fset_RightToLeftFromTranslation(bool _value);

        /// <summary>
        /// True if right-to-left is taken from translation.
        /// </summary>
        bool fget_RightToLeftFromTranslation();

        /// <summary>
        /// Set right-to-left.
        /// </summary>
        /// <param name="_value">true if right-to-left</param>
        void fset_RightToLeft(bool _value);

        /// <summary>
        /// True if right-to-left.
        /// </summary>
        bool fget_RightToLeft();
    }
    #endregion

    #region IGIS_PvlControlAttributes

    /// <summary>
    /// IGIS_PvlControlAttributes interface.
    /// </summary>
    public interface IGIS_PvlControlAttributes : IGIS_Subscribe
    {
        /// <summary>
        /// Width of the field name column.
        /// </summary>
        float fget_FieldNameColumnWidth();

        /// <summary>
        /// Set width of the field name column.
        /// </summary>
        /// <param name="_value">width</param>
        void fset_FieldNameColumnWidth(float _value);

        /// <summary>
        /// Layout type.
        /// </summary>
        DRAROVEL_PvlAttibutesLayoutType fget_LayoutType();

        /// <summary>
        /// Set layout type.
        /// </summary>
        /// <param name="_value">layout type</param>
        void fset_LayoutType(DRAROVEL_PvlAttibutesLayoutType _value);

        /// <summary>
        /// True if right-to-left.
        /// </summary>
        bool fget_RightToLeft();

        /// <summary>
        /// Set right-to-left.
        /// </summary>
        /// <param name="_value">true if right-to-left</param>
        void fset_RightToLeft(bool _value);

        /// <summary>
        /// True if right-to-left is taken from translation.
        /// </summary>
        bool fget_RightToLeftFromTranslation();

        /// <summary>
        /// Set right-to-left from translation.
        /// </summary>
        /// <param name="_value">true if taken from translation</param>
        void fset_RightToLeftFromTranslation(bool _value);

        /// <summary>
        /// True if read only.
        /// </summary>
        bool fget_ReadOnly();

        /// <summary>
        /// Set read only.
        /// </summary>
        /// <param name="_value">true if read only</param>
        void fset_ReadOnly(bool _value);

        /// <summary>
        /// True if Cancel button is visible.
        /// </summary>
        bool fget_ShowBtnCancel();

        /// <summary>
        /// Set Cancel button visibility.
        /// </summary>
        /// <param name="_value">true if visible</param>
        void fset_ShowBtnCancel(bool _value);

        /// <summary>
        /// True if OK button is visible.
        /// </summary>
        bool fget_ShowBtnOk();

        /// <summary>
        /// Set OK button visibility.
        /// </summary>
        /// <param name="_value">true if visible</param>
        void fset_ShowBtnOk(bool _value);

        /// <summary>
        /// Units.
        /// </summary>
        DRAROVEL_CSUnits fget_Units();

        /// <summary>
        /// Set units.
        /// </summary>
        /// <param name="_value">units</param>
        void fset_Units(DRAROVEL_CSUnits _value);

        /// <summary>
        /// Units EPSG code.
        /// </summary>
        int fget_UnitsEPSG();

        /// <summary>
        /// Set units EPSG code.
        /// </summary>
        /// <param name="_value">EPSG code</param>
        void fset_UnitsEPSG(int _value);

        /// <summary>
        /// Font.
        /// </summary>
        DRAROVEL_Font fget_Font();

        /// <summary>
        /// Set font.
        /// </summary>
        /// <param name="_value">font</param>
        void fset_Font(DRAROVEL_Font _value);

        /// <summary>
        /// Clear the content.
        /// </summary>
        void Clear();

        /// <summary>
        /// Invalidate the content.
        /// </summary>
        void Invalidate();

        /// <summary>
        /// Show a new shape.
        /// </summary>
        /// <param name="_shape">shape</param>
        void NewShape(DRAROVEL_Shape _shape);

        /// <summary>
        /// Show a shape.
        /// </summary>
        /// <param name="_shape">shape</param>
        void ShowShape(DRAROVEL_Shape _shape);

        /// <summary>
        /// Show selected shapes of a layer.
        /// </summary>
        /// <param name="_layer">layer</param>
        void ShowSelected(DRAROVEL_LayerVector _layer);

        /// <summary>
        /// Cancel changes.
        /// </summary>
        void CancelChanges();

        /// <summary>
        /// Save changes.
        /// </summary>
        /// <returns>true if saved</returns>
        bool SaveChanges();

        /// <summary>
        /// Copy content to the clipboard.
        /// </summary>
        void CopyToClipboard();

        /// <summary>
        /// Handle subscribed event.
        /// </summary>
        /// <param name="_sender">sender</param>
        /// <param name="_event">event</param>
        /// <param name="_context">context</param>
        void SubscribedEvent(object _sender, int _event, object _context);
    }
    #endregion

    #region IGIS_PvlControlLegend

    /// <summary>
    /// IGIS_PvlControlLegend interface.
    /// </summary>
    public interface IGIS_PvlControlLegend
    {
        /// <summary>
        /// Attached viewer.
        /// </summary>
        IGIS_Viewer fget_GIS_Viewer();

        /// <summary>
        /// Set attached viewer.
        /// </summary>
        /// <param name="_value">viewer</param>
        void fset_GIS_Viewer(IGIS_Viewer _value);

        /// <summary>
        /// Selected layer.
        /// </summary>
        DRAROVEL_Layer fget_GIS_Layer();

        /// <summary>
        /// Set selected layer.
        /// </summary>
        /// <param name="_value">layer</param>
        void fset_GIS_Layer(DRAROVEL_Layer _value);

        /// <summary>
        /// Layers.
        /// </summary>
        TObjectList<DRAROVEL_LayerAbstract> fget_GIS_Layers();

        /// <summary>
        /// Set layers.
        /// </summary>
        /// <param name="_value">layers</param>
        void fset_GIS_Layers(TObjectList<DRAROVEL_LayerAbstract> _value);

        /// <summary>
        /// Selected group.
        /// </summary>
        IGIS_HierarchyGroup fget_GIS_Group();

        /// <summary>
        /// Set selected group.
        /// </summary>
        /// <param name="_value">group</param>
        void fset_GIS_Group(IGIS_HierarchyGroup _value);

        /// <summary>
        /// Legend mode.
        /// </summary>
        DRAROVEL_ControlLegendMode fget_Mode();

        /// <summary>
        /// Set legend mode.
        /// </summary>
        /// <param name="_value">mode</param>
        void fset_Mode(DRAROVEL_ControlLegendMode _value);

        /// <summary>
        /// Legend options.
        /// </summary>
        DRAROVEL_ControlLegendOption fget_Options();

        /// <summary>
        /// Set legend options.
        /// </summary>
        /// <param name="_value">options</param>
        void fset_Options(DRAROVEL_ControlLegendOption _value);

        /// <summary>
        /// True if order is reversed.
        /// </summary>
        bool fget_ReverseOrder();

        /// <summary>
        /// Set reversed order.
        /// </summary>
        /// <param name="_value">true if reversed</param>
        void fset_ReverseOrder(bool _value);

        /// <summary>
        /// True if view is compact.
        /// </summary>
        bool fget_CompactView();

        /// <summary>
        /// Set compact view.
        /// </summary>
        /// <param name="_value">true if compact</param>
        void fset_CompactView(bool _value);

        /// <summary>
        /// Icon style.
        /// </summary>
        DRAROVEL_LegendIconStyle fget_DrawIconStyle();

        /// <summary>
        /// Set icon style.
        /// </summary>
        /// <param name="_value">icon style</param>
        void fset_DrawIconStyle(DRAROVEL_LegendIconStyle _value);

        /// <summary>
        /// Dialog options.
        /// </summary>
        DRAROVEL_ControlLegendDialogOptions fget_DialogOptions();

        /// <summary>
        /// Set dialog options.
        /// </summary>
        /// <param name="_value">dialog options</param>
        void fset_DialogOptions(DRAROVEL_ControlLegendDialogOptions _value);

        /// <summary>
        /// True if right-to-left.
        /// </summary>
        bool fget_RightToLeft();

        /// <summary>
        /// Set right-to-left.
        /// </summary>
        /// <param name="_value">true if right-to-left</param>
        void fset_RightToLeft(bool _value);

        /// <summary>
        /// True if right-to-left is taken from translation.
        /// </summary>
        bool fget_RightToLeftFromTranslation();

        /// <summary>
        /// Set right-to-left from translation.
        /// </summary>
        /// <param name="_value">true if taken from translation</param>
        void fset_RightToLeftFromTranslation(bool _value);

        /// <summary>
        /// Background color.
        /// </summary>
        DRAROVEL_Color fget_BackgroundColor();

        /// <summary>
        /// Set background color.
        /// </summary>
        /// <param name="_value">color</param>
        void fset_BackgroundColor(DRAROVEL_Color _value);

        /// <summary>
        /// Font.
        /// </summary>
        DRAROVEL_Font fget_Font();

        /// <summary>
        /// Font color.
        /// </summary>
        DRAROVEL_Color fget_FontColor();

        /// <summary>
        /// Set font color.
        /// </summary>
        /// <param name="_value">color</param>
        void fset_FontColor(DRAROVEL_Color _value);

        /// <summary>
        /// Selected node.
        /// </summary>
        DRAROVEL_TreeNode fget_SelectedNode();

        /// <summary>
        /// Layer parameters change event.
        /// </summary>
        DRAROVEL_LayerEvent fget_LayerParamsChangeEvent();

        /// <summary>
        /// Set layer parameters change event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_LayerParamsChangeEvent(DRAROVEL_LayerEvent _value);

        /// <summary>
        /// Layer active change event.
        /// </summary>
        DRAROVEL_LayerEvent fget_LayerActiveChangeEvent();

        /// <summary>
        /// Set layer active change event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_LayerActiveChangeEvent(DRAROVEL_LayerEvent _value);

        /// <summary>
        /// Layer select event.
        /// </summary>
        DRAROVEL_LayerEvent fget_LayerSelectEvent();

        /// <summary>
        /// Set layer select event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_LayerSelectEvent(DRAROVEL_LayerEvent _value);

        /// <summary>
        /// Group active change event.
        /// </summary>
        DRAROVEL_HierarchyGroupEvent fget_GroupActiveChangeEvent();

        /// <summary>
        /// Set group active change event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_GroupActiveChangeEvent(DRAROVEL_HierarchyGroupEvent _value);

        /// <summary>
        /// Group select event.
        /// </summary>
        DRAROVEL_HierarchyGroupEvent fget_GroupSelectEvent();

        /// <summary>
        /// Set group select event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_GroupSelectEvent(DRAROVEL_HierarchyGroupEvent _value);

        /// <summary>
        /// Order change event.
        /// </summary>
        DRAROVEL_PvlEvent fget_OrderChangeEvent();

        /// <summary>
        /// Set order change event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_OrderChangeEvent(DRAROVEL_PvlEvent _value);

        /// <summary>
        /// Open dialog event.
        /// </summary>
        DRAROVEL_LayerEvent fget_OpenDialogEvent();

        /// <summary>
        /// Set open dialog event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_OpenDialogEvent(DRAROVEL_LayerEvent _value);

        /// <summary>
        /// Simple tap event.
        /// </summary>
        DRAROVEL_PvlMouseEvent fget_TapSimpleEvent();

        /// <summary>
        /// Set simple tap event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_TapSimpleEvent(DRAROVEL_PvlMouseEvent _value);

        /// <summary>
        /// Long tap event.
        /// </summary>
        DRAROVEL_PvlMouseEvent fget_TapLongEvent();

        /// <summary>
        /// Set long tap event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_TapLongEvent(DRAROVEL_PvlMouseEvent _value);

        /// <summary>
        /// Double tap event.
        /// </summary>
        DRAROVEL_PvlMouseEvent fget_TapDoubleEvent();

        /// <summary>
        /// Set double tap event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_TapDoubleEvent(DRAROVEL_PvlMouseEvent _value);

        /// <summary>
        /// Check if a layer node is expanded.
        /// </summary>
        /// <param name="_layer">layer</param>
        /// <returns>true if expanded</returns>
        bool IsExpanded(DRAROVEL_Layer _layer);

        /// <summary>
        /// Check if a group node is expanded.
        /// </summary>
        /// <param name="_group">group</param>
        /// <returns>true if expanded</returns>
        bool IsExpanded(IGIS_HierarchyGroup _group);

        /// <summary>
        /// Expand a layer node.
        /// </summary>
        /// <param name="_layer">layer</param>
        void Expand(DRAROVEL_Layer _layer);

        /// <summary>
        /// Expand a group node.
        /// </summary>
        /// <param name="_group">group</param>
        void Expand(IGIS_HierarchyGroup _group);

        /// <summary>
        /// Expand a group node.
        /// </summary>
        /// <param name="_group">group</param>
        /// <param name="_deep">if true then subgroups are expanded too</param>
        /// <param name="_layers">if true then layers are expanded too</param>
        void Expand(IGIS_HierarchyGroup _group, bool _deep, bool _layers);

        /// <summary>
        /// Collapse a layer node.
        /// </summary>
        /// <param name="_layer">layer</param>
        void Collapse(DRAROVEL_Layer _layer);

        /// <summary>
        /// Collapse a group node.
        /// </summary>
        /// <param name="_group">group</param>
        void Collapse(IGIS_HierarchyGroup _group);

        /// <summary>
        /// Collapse a group node.
        /// </summary>
        /// <param name="_group">group</param>
        /// <param name="_deep">if true then subgroups are collapsed too</param>
        /// <param name="_layers">if true then layers are collapsed too</param>
        void Collapse(IGIS_HierarchyGroup _group, bool _deep, bool _layers);

        /// <summary>
        /// Get node at a position.
        /// </summary>
        /// <param name="_x">X coordinate</param>
        /// <param name="_y">Y coordinate</param>
        /// <returns>node</returns>
        DRAROVEL_TreeNode GetNodeAt(int _x, int _y);

        /// <summary>
        /// Invalidate all items.
        /// </summary>
        void InvalidateItems();

        /// <summary>
        /// Draw the legend to a bitmap.
        /// </summary>
        /// <param name="_bitmap">bitmap</param>
        /// <param name="_scale">scale</param>
        /// <param name="_ppi">PPI</param>
        /// <returns>bitmap</returns>
        DRAROVEL_Bitmap DrawBmp(DRAROVEL_Bitmap _bitmap, double _scale, int _ppi);

        /// <summary>
        /// Print the legend to the clipboard.
        /// </summary>
        void PrintClipboard();
    }
    #endregion

    #region IGIS_PvlControlNorthArrow

    /// <summary>
    /// IGIS_PvlControlNorthArrow interface.
    /// </summary>
    public interface IGIS_PvlControlNorthArrow : IGIS_Subscribe
    {
        /// <summary>
        /// Set attached viewer.
        /// </summary>
        /// <param name="_value">viewer</param>
        void fset_GIS_Viewer(DRAROVEL_PvlViewerWnd _value);

        /// <summary>
        /// Attached viewer.
        /// </summary>
        DRAROVEL_PvlViewerWnd fget_GIS_Viewer();

        /// <summary>
        /// Set glow.
        /// </summary>
        /// <param name="_value">true if glowing</param>
        void fset_Glow(bool _value);

        /// <summary>
        /// Glow.
        /// </summary>
        bool fget_Glow();

        /// <summary>
        /// Set first color.
        /// </summary>
        /// <param name="_value">color</param>
        void fset_Color1(DRAROVEL_Color _value);

        /// <summary>
        /// First color.
        /// </summary>
        DRAROVEL_Color fget_Color1();

        /// <summary>
        /// Set second color.
        /// </summary>
        /// <param name="_value">color</param>
        void fset_Color2(DRAROVEL_Color _value);

        /// <summary>
        /// Second color.
        /// </summary>
        DRAROVEL_Color fget_Color2();

        /// <summary>
        /// Set symbol path.
        /// </summary>
        /// <param name="_value">path</param>
        void fset_Path(string _value);

        /// <summary>
        /// Symbol path.
        /// </summary>
        string fget_Path();

        /// <summary>
        /// Set style.
        /// </summary>
        /// <param name="_value">style</param>
        void fset_Style(DRAROVEL_ControlNorthArrowStyle _value);

        /// <summary>
        /// Style.
        /// </summary>
        DRAROVEL_ControlNorthArrowStyle fget_Style();
    }
    #endregion

    #region IGIS_PvlControlPrintPreview

    /// <summary>
    /// IGIS_PvlControlPrintPreview interface.
    /// </summary>
    public interface IGIS_PvlControlPrintPreview : IGIS_Subscribe
    {
        /// <summary>
        /// Preview a page.
        /// </summary>
        /// <param name="_pageNumber">page number</param>
        /// <param name="_printer">printer</param>
        /// <param name="_printManager">print manager</param>
        /// <returns>preview result</returns>
        string Preview(int _pageNumber, object _printer, DRAROVEL_PrintManagerAbstract _printManager);

        /// <summary>
        /// Preview a page at a scale.
        /// </summary>
        /// <param name="_pageNumber">page number</param>
        /// <param name="_printer">printer</param>
        /// <param name="_printManager">print manager</param>
        /// <param name="_scale">preview scale; the scale used is written back</param>
        /// <returns>preview result</returns>
        string Preview(int _pageNumber, object _printer, DRAROVEL_PrintManagerAbstract _printManager, ref double _scale);

        /// <summary>
        /// Preview a page of a custom page template at a scale.
        /// </summary>
        /// <param name="_pageNumber">page number</param>
        /// <param name="_printer">printer</param>
        /// <param name="_printManager">print manager</param>
        /// <param name="_customPage">custom page template</param>
        /// <param name="_scale">preview scale; the scale used is written back</param>
        /// <returns>preview result</returns>
        string Preview(int _pageNumber, object _printer, DRAROVEL_PrintManagerAbstract _printManager, string _customPage, ref double _scale);

        /// <summary>
        /// Print on a printer.
        /// </summary>
        /// <param name="_printer">printer</param>
        void Print(object _printer);

        /// <summary>
        /// Print.
        /// </summary>
        void Print();

        /// <summary>
        /// True if printer is available.
        /// </summary>
        bool fget_IsPrinter();

        /// <summary>
        /// True if last page.
        /// </summary>
        bool fget_IsLast();

        /// <summary>
        /// Set attached viewer.
        /// </summary>
        /// <param name="_viewer">viewer</param>
        void fset_GIS_Viewer(DRAROVEL_PvlViewerWnd _viewer);

        /// <summary>
        /// Attached viewer.
        /// </summary>
        DRAROVEL_PvlViewerWnd fget_GIS_Viewer();

        /// <summary>
        /// Handle subscribed event.
        /// </summary>
        /// <param name="_sender">sender</param>
        /// <param name="_event">event</param>
        /// <param name="_context">context</param>
        void SubscribedEvent(object _sender, int _event, object _context);
    }
    #endregion

    #region IGIS_PvlControlScale

    /// <summary>
    /// IGIS_PvlControlScale interface.
    /// </summary>
    public interface IGIS_PvlControlScale : IGIS_Subscribe
    {
        /// <summary>
        /// Set attached viewer.
        /// </summary>
        /// <param name="_value">viewer</param>
        void fset_GIS_Viewer(DRAROVEL_PvlViewerWnd _value);

        /// <summary>
        /// Attached viewer.
        /// </summary>
        DRAROVEL_PvlViewerWnd fget_GIS_Viewer();

        /// <summary>
        /// Set font.
        /// </summary>
        /// <param name="_value">font</param>
        void fset_Font(DRAROVEL_Font _value);

        /// <summary>
        /// Font.
        /// </summary>
        DRAROVEL_Font fget_Font();

        /// <summary>
        /// Set glow.
        /// </summary>
        /// <param name="_value">true if glowing</param>
        void fset_Glow(bool _value);

        /// <summary>
        /// Glow.
        /// </summary>
        bool fget_Glow();

        /// <summary>
        /// Set text color.
        /// </summary>
        /// <param name="_value">color</param>
        void fset_TextColor(DRAROVEL_Color _value);

        /// <summary>
        /// Text color.
        /// </summary>
        DRAROVEL_Color fget_TextColor();

        /// <summary>
        /// Set number of dividers.
        /// </summary>
        /// <param name="_value">number of dividers</param>
        void fset_Dividers(int _value);

        /// <summary>
        /// Number of dividers.
        /// </summary>
        int fget_Dividers();

        /// <summary>
        /// Set first divider color.
        /// </summary>
        /// <param name="_value">color</param>
        void fset_DividerColor1(DRAROVEL_Color _value);

        /// <summary>
        /// First divider color.
        /// </summary>
        DRAROVEL_Color fget_DividerColor1();

        /// <summary>
        /// Set second divider color.
        /// </summary>
        /// <param name="_value">color</param>
        void fset_DividerColor2(DRAROVEL_Color _value);

        /// <summary>
        /// Second divider color.
        /// </summary>
        DRAROVEL_Color fget_DividerColor2();

        /// <summary>
        /// Set shadow color.
        /// </summary>
        /// <param name="_value">color</param>
        void fset_ShadowColor(DRAROVEL_Color _value);

        /// <summary>
        /// Shadow color.
        /// </summary>
        DRAROVEL_Color fget_ShadowColor();

        /// <summary>
        /// Units.
        /// </summary>
        DRAROVEL_CSUnits fget_Units();

        /// <summary>
        /// Set units.
        /// </summary>
        /// <param name="_value">units</param>
        void fset_Units(DRAROVEL_CSUnits _value);

        /// <summary>
        /// Prepare event.
        /// </summary>
        LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScalePrepareEvent fget_PrepareEvent();

        /// <summary>
        /// Set prepare event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_PrepareEvent(LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScalePrepareEvent _value);

        /// <summary>
        /// Units EPSG code.
        /// </summary>
        int fget_UnitsEPSG();

        /// <summary>
        /// Set units EPSG code.
        /// </summary>
        /// <param name="_value">EPSG code</param>
        void fset_UnitsEPSG(int _value);
    }
    #endregion

    #region IGIS_PvlCustomBitmapComboBox

    /// <summary>
    /// IGIS_PvlCustomBitmapComboBox interface.
    /// </summary>
    public interface IGIS_PvlCustomBitmapComboBox : IGIS_PvlCustomComboBox
    {
        #region Properties

        /// <summary>
        /// Type of the DRAROVEL_PvlCustomBitmapComboBox.
        /// </summary>
        DRAROVEL_PvlCustomBitmapType fget_Type();

        /// <summary>
        /// Draw a bitmap event
        /// </summary>
        DRAROVEL_PvlComboBoxHelperGetBitmapEvent fget_GetBitmapEvent();

        /// <summary>
        /// Set draw a bitmap event
        /// </summary>
        /// <param name="_value">event</param>
        void fset_GetBitmapEvent(DRAROVEL_PvlComboBoxHelperGetBitmapEvent _value);
        #endregion

        #region Methods

        /// <summary>
        /// Prepare a bitmaps for a Fill List of a style
        /// </summary>
        /// <param name="_hasSymbol">Does layer have a symbol list?.</param>
        void FillStyle(Boolean _hasSymbol);

        /// <summary>
        /// Prepare a bitmaps for a Fill List of a pattern
        /// </summary>
        /// <param name="_hasSymbol">Does layer have a symbol list?.</param>
        void FillPattern(Boolean _hasSymbol);

        /// <summary>
        /// Prepare a bitmaps for a Fill List of a marker
        /// </summary>
        /// <param name="_hasSymbol">Does layer have a symbol list?.</param>
        void FillMarker(Boolean _hasSymbol);

        /// <summary>
        /// Prepare a bitmaps for a Fill List of a bitmap shield
        /// </summary>
        void FillShield();
        #endregion
    }

    #endregion

    #region IGIS_PvlCustomComboBox

    /// <summary>
    /// IGIS_PvlCustomComboBox interface.
    /// ComboBox with a list of fields from the layer
    /// </summary>
    public interface IGIS_PvlCustomComboBox : IGIS_PvlControl
    {
        #region Properties

        /// <summary>
        /// Value in form of string with the separator.
        /// </summary>
        String fget_Value();

        /// <summary>
        /// Set value in form of string with the separator.
        /// </summary>
        /// <param name="_value">value</param>
        void fset_Value(String _value);

        /// <summary>
        /// Internal list of fields from layer 
        /// </summary>
        TStringList fget_Fields();

        /// <summary>
        /// Set internal list of fields from layer 
        /// </summary>
        /// <param name="_value">fields</param>
        void fset_Fields(TStringList _value);

        /// <summary>
        /// Occurs when the value of a property changes.
        /// </summary>
        DRAROVEL_PvlEvent fget_OnChange();

        /// <summary>
        /// Set change event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_OnChange(DRAROVEL_PvlEvent _value);
        #endregion
    }
    #endregion

    #region IGIS_PvlEdit

    /// <summary>
    /// IGIS_PvlEdit Class declaration.
    /// Standard Windows Edit box. 
    /// </summary>
    public interface IGIS_PvlEdit : IGIS_PvlControl
    {
        #region Properties

        /// <summary>
        /// Edit content.
        /// </summary>
        String fget_Text();

        /// <summary>
        /// Set edit content.
        /// </summary>
        /// <param name="_value">text</param>
        void fset_Text(String _value);
        
        /// <summary>
        /// Font size.
        /// </summary>
        Int32 fget_FontSize();

        /// <summary>
        /// Set font size.
        /// </summary>
        /// <param name="_value">font size</param>
        void fset_FontSize(Int32 _value);

        /// <summary>
        /// Font style.
        /// </summary>
        DRAROVEL_FontStyle fget_FontStyle();

        /// <summary>
        /// Set font style.
        /// </summary>
        /// <param name="_value">font style</param>
        void fset_FontStyle(DRAROVEL_FontStyle _value);

        /// <summary>
        /// Font family.
        /// </summary>
        String fget_FontFamily();

        /// <summary>
        /// Set font family.
        /// </summary>
        /// <param name="_value">font family</param>
        void fset_FontFamily(String _value);

        /// <summary>
        /// True if line is editable.
        /// </summary>
        Boolean fget_Editable();

        /// <summary>
        /// Set editable state.
        /// </summary>
        /// <param name="_value">true if editable</param>
        void fset_Editable(Boolean _value);
        /// <summary>
        /// Start position of text selection in an edit control.
        /// </summary>
        Int32 fget_SelectionStart();
        /// <summary>
        /// Set start position of text selection in an edit control.
        /// </summary>
        /// <param name="_value">position</param>
        void fset_SelectionStart(Int32 _value);
        /// <summary>
        /// Length of text selection in an edit control.
        /// </summary>
        Int32 fget_SelectionLength();
        /// <summary>
        /// Set length of text selection in an edit control.
        /// </summary>
        /// <param name="_value">length</param>
        void fset_SelectionLength(Int32 _value);
        /// <summary>
        /// Currently selected text in an edit control.
        /// </summary>
        String fget_SelectedText();
        #endregion

        #region Events
        /// <summary>
        /// Occurs when the value of a property changes.
        /// </summary>
        DRAROVEL_PvlEvent fget_OnChange();

        /// <summary>
        /// Set change event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_OnChange(DRAROVEL_PvlEvent _value);

        /// <summary>
        /// Occurs when a key is pressed while the edit box has input focus.
        /// </summary>
        DRAROVEL_PvlKeyEvent fget_OnKeyDown();

        /// <summary>
        /// Set key down event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_OnKeyDown(DRAROVEL_PvlKeyEvent _value);
        
        /// <summary>
        /// Occurs when the user presses and releases an ANSI character key.
        /// </summary>
        DRAROVEL_PvlKeyPressEvent fget_OnKeyPress();

        /// <summary>
        /// Set key press event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_OnKeyPress(DRAROVEL_PvlKeyPressEvent _value);
        #endregion

        #region Methods

        /// <summary>
        /// Change current font into alarm color.
        /// </summary>
        void SetFontAlarm();

        /// <summary>
        /// Change current font into default color.
        /// </summary>
        void SetFontDefault();

        /// <summary>
        /// Change current background into alarm color.
        /// </summary>
        void SetBackgroundAlarm();

        /// <summary>
        /// Change current background into default color.
        /// </summary>
        void SetBackgroundDefault();
        #endregion
    }
    #endregion

    #region IGIS_PvlGrid

    /// <summary>
    /// IGIS_PvlGrid Class declaration.
    /// Standard Windows Grid.
    /// </summary>
    public interface IGIS_PvlGrid : IGIS_PvlControl
    {
        #region Properties

        /// <summary>
        /// Client area width in pixels.
        /// </summary>
        int fget_ClientWidth();
        /// <summary>
        /// Client area height in pixels.
        /// </summary>
        int fget_ClientHeight();

        #endregion

        #region Methods

        /// <summary>
        /// Measure a text and return its dimentions in pixels.
        /// </summary>
        /// <param name="_txt">text to be measured</param>
        /// <returns>Dimension of the string</returns>
		Point MeasureText( String _txt );

        /// <summary>
        /// Draw a single cell.
        /// </summary>
        /// <param name="_col">column index</param>
        /// <param name="_row">row index</param>
        /// <param name="_txt">a string to be drawn</param>
        /// <param name="_canvas">draw context</param>
		void DrawCell( int _col, int _row, String _txt, object _canvas );
        /// <summary>
        /// Draw whole observable area using Canvas.
        /// </summary>
        /// <param name="_canvas">draw context</param>
		void DrawAll(object _canvas);

        /// <summary>
        /// Trigger Control Invalidate method.
        /// </summary>
        void InvalidateControl();

        /// <summary>
        /// Trigger initial resize event.
        /// Can be used after all structures had been reassigned
        /// and preprocessed to start visual redraw.
        /// </summary>
        void RealignControl();
        
        /// <summary>
        /// Initialize an editing mode.
        /// </summary>
        /// <param name="_txt">a string to be used to initialize edit box, but DataSet is not changed yet</param>
        /// <param name="_char">an event that should be passed to edit box after it is activated for editing</param>
		void BeginEdit( String _txt, char _char );

        /// <summary>
        /// Finalize an editing mode.
        /// </summary>
        /// <param name="_commit">if true then data will be commited, rollback otherwise</param>
        void EndEdit(Boolean _commit);
        #endregion

        #region Properties

        /// <summary>
        /// DataSet to be displayed.
        /// </summary>
        Object  fget_DataSet();

        /// <summary>
        /// Set DataSet to be displayed.
        /// </summary>
        /// <param name="_value">data set</param>
        void fset_DataSet(Object _value);
        #endregion

        /// <summary>
        /// Move to a first record in a DataSet.
        /// It invokes DataSet First function.
        /// </summary>
         void First();
        
        /// <summary>
        /// Move to a specific record in a DataSet.
        /// It changes DataPointer internally.
        /// </summary>
        /// <param name="_dist">move returned by GetMove</param>
        void MoveBy(int _dist);
    }
    #endregion

    #region  IGIS_PvlGroupBox

    /// <summary>
    /// IGIS_PvlGroupBox
    /// </summary>
    public interface IGIS_PvlGroupBox : IGIS_PvlControl
    {
        #region Properties

        /// <summary>
        /// Caption.
        /// </summary>
        String fget_Caption();

        /// <summary>
        /// Set caption.
        /// </summary>
        /// <param name="_value">caption</param>
        void fset_Caption(String _value);
        #endregion

        #region Events
        #endregion
    }
    #endregion

    #region IGIS_PvlIconButton

    /// <summary>
    /// IGIS_PvlIconButton interface.
    /// BitButton (like PushButton with Bitmap over it) or simple SpeedButton.
    /// </summary>
    public interface IGIS_PvlIconButton : IGIS_PvlControl
    {
        #region Properties

        /// <summary>
        /// True if pushed.
        /// </summary>
        Boolean fget_Pushed();

        /// <summary>
        /// Set pushed state.
        /// </summary>
        /// <param name="_value">true if pushed</param>
        void fset_Pushed(Boolean _value);
        #endregion

        #region Events
        #endregion
    }
    #endregion

    #region IGIS_PvlLabel

    /// <summary>
    /// IGIS_PvlLabel Class declaration.
    /// Standard Windows Label.
    /// </summary>
    public interface IGIS_PvlLabel : IGIS_PvlControl
    {
        #region Properties

        /// <summary>
        /// Label caption.
        /// </summary>
        String fget_Caption();

        /// <summary>
        /// Set label caption.
        /// </summary>
        /// <param name="_value">caption</param>
        void fset_Caption(String _value);

        /// <summary>
        /// FocusControl.
        /// </summary>
        DRAROVEL_PvlControl fget_FocusControl();

        /// <summary>
        /// Set FocusControl.
        /// </summary>
        /// <param name="_value">control</param>
        void fset_FocusControl(DRAROVEL_PvlControl _value);

        /// <summary>
        /// Font size.
        /// </summary>
        Int32 fget_FontSize();

        /// <summary>
        /// Set font size.
        /// </summary>
        /// <param name="_value">font size</param>
        void fset_FontSize(Int32 _value);

        /// <summary>
        /// Font style.
        /// </summary>
        DRAROVEL_FontStyle fget_FontStyle();

        /// <summary>
        /// Set font style.
        /// </summary>
        /// <param name="_value">font style</param>
        void fset_FontStyle(DRAROVEL_FontStyle _value);

        /// <summary>
        /// Font family.
        /// </summary>
        String fget_FontFamily();

        /// <summary>
        /// Set font family.
        /// </summary>
        /// <param name="_value">font family</param>
        void fset_FontFamily(String _value);

        /// <summary>
        /// Text color.
        /// </summary>
        DRAROVEL_Color fget_FontColor();

        /// <summary>
        /// Set text color.
        /// </summary>
        /// <param name="_value">color</param>
        void fset_FontColor(DRAROVEL_Color _value);

        /// <summary>
        /// Text alignment.
        /// </summary>
        DRAROVEL_PvlLabelTextAlignment fget_Alignment();

        /// <summary>
        /// Set text alignment.
        /// </summary>
        /// <param name="_value">alignment</param>
        void fset_Alignment(DRAROVEL_PvlLabelTextAlignment _value);
        #endregion
    }
    #endregion

    #region IGIS_PvlListBox

    /// <summary>
    /// IGIS_PvlListBox Class declaration.
    /// Standard Windows ListBox. 
    /// </summary>
    public interface IGIS_PvlListBox : IGIS_PvlControl
    {
        #region Properties

        /// <summary>
        /// Items list.
        /// </summary>
        TList<String> fget_ItemList();

        /// <summary>
        /// Number of items.
        /// </summary>
        Int32 fget_ItemsCount();

        /// <summary>
        /// Get specific item.
        /// </summary>
        /// <param name="_idx">Index</param>
        /// <returns>
        /// Value
        /// </returns>
        String fget_Item(Int32 _idx);

        /// <summary>
        /// Get current item index.
        ///  -1 if none is selected.
        /// Not working in Multiselect mode.
        /// </summary>
        Int32 fget_ItemIndex();

        /// <summary>
        /// Set current item index.
        /// </summary>
        /// <param name="_value">index</param>
        void fset_ItemIndex(Int32 _value);

        /// <summary>
        /// Multi select ability.
        /// </summary>
        Boolean fget_Multiselect();

        /// <summary>
        /// Set multi select ability.
        /// </summary>
        /// <param name="_value">true if multi select</param>
        void fset_Multiselect(Boolean _value);

        /// <summary>
        /// List of currently selected items.
        /// </summary>
        TList<String> fget_SelectedItems();

        /// <summary>
        ///  Get a state of the specific item in multiselect modes.
        ///  Always false in singleselect ones.
        /// </summary>
        /// <param name="_index">Index</param>
        /// <returns>
        /// Specific index
        /// </returns>
        Boolean fget_Selected(Int32 _index);

        /// <summary>
        ///  Set a state of the specific item in multiselect modes.
        /// </summary>
        /// <param name="_index">Index</param>
        /// <param name="_value">true if selected</param>
        void fset_Selected(Int32 _index, Boolean _value);
        #endregion

        #region Methods

        /// <summary>
        /// Prevent an updates of a list box.
        /// </summary>
        void BeginUpdate();

        /// <summary>
        /// Resume an updates of a list box. It should be called after every BeginUpdate.
        /// </summary>
        void EndUpdate();

        /// <summary>
        /// Remove all items from the list.
        /// </summary>
        void ItemsClear();

        /// <summary>
        /// Insert a single item to the list.
        /// </summary>
        /// <param name="_item">String to store in the list.</param>
        void ItemsAdd(String _item);

        #endregion
    }
    #endregion

    #region IGIS_PvlMemo
    /// <summary>
    /// IGIS_PvlMemo Class declaration.
    /// GIS Memo class - multilines edit box. 
    /// </summary>
    public interface IGIS_PvlMemo : IGIS_PvlControl
    {
        #region Properties

        /// <summary>
        /// Cursor position.
        /// </summary>
        Point fget_CursorPos();

        /// <summary>
        /// Set cursor position.
        /// </summary>
        /// <param name="_value">position</param>
        void fset_CursorPos(Point _value);
        
        /// <summary>
        /// Memo lines.
        /// </summary>
        String fget_Text();

        /// <summary>
        /// Set memo lines.
        /// </summary>
        /// <param name="_value">text</param>
        void fset_Text(String _value);

        /// <summary>
        /// Font size.
        /// </summary>
        Int32 fget_FontSize();

        /// <summary>
        /// Set font size.
        /// </summary>
        /// <param name="_value">font size</param>
        void fset_FontSize(Int32 _value);

        /// <summary>
        /// Font style.
        /// </summary>
        DRAROVEL_FontStyle fget_FontStyle();

        /// <summary>
        /// Set font style.
        /// </summary>
        /// <param name="_value">font style</param>
        void fset_FontStyle(DRAROVEL_FontStyle _value);

        /// <summary>
        /// Font family.
        /// </summary>
        String fget_FontFamily();

        /// <summary>
        /// Set font family.
        /// </summary>
        /// <param name="_value">font family</param>
        void fset_FontFamily(String _value);

        /// <summary>
        /// Start position of text selection in an Memo control.
        /// </summary>
        Int32 fget_SelectionStart();
        /// <summary>
        /// Set start position of text selection in an Memo control.
        /// </summary>
        /// <param name="_value">position</param>
        void fset_SelectionStart(Int32 _value);
        /// <summary>
        /// Length of text selection in an Memo control.
        /// </summary>
        Int32 fget_SelectionLength();
        /// <summary>
        /// Set length of text selection in an Memo control.
        /// </summary>
        /// <param name="_value">length</param>
        void fset_SelectionLength(Int32 _value);
        /// <summary>
        /// Currently selected text in an Memo control.
        /// </summary>
        String fget_SelectedText();
        
        /// <summary>
        ///  WordWrap state
        /// </summary>
        Boolean fget_WordWrap();

        /// <summary>
        ///  Set WordWrap state
        /// </summary>
        /// <param name="_value">true if wrapped</param>
        void fset_WordWrap(Boolean _value);

        /// <summary>
        ///  True if text is editable.
        /// </summary>
        Boolean fget_Editable();

        /// <summary>
        ///  Set editable state.
        /// </summary>
        /// <param name="_value">true if editable</param>
        void fset_Editable(Boolean _value);
        #endregion

        #region Events
        /// <summary>
        /// Occurs when the value of a property changes.
        /// </summary>
        DRAROVEL_PvlEvent fget_OnChange();

        /// <summary>
        /// Set change event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_OnChange(DRAROVEL_PvlEvent _value);

        /// <summary>
        /// Occurs when a key is pressed while the edit box has input focus.
        /// </summary>
        DRAROVEL_PvlKeyEvent fget_OnKeyDown();

        /// <summary>
        /// Set key down event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_OnKeyDown(DRAROVEL_PvlKeyEvent _value);

        /// <summary>
        /// Occurs when the user presses and releases an ANSI character key.
        /// </summary>
        DRAROVEL_PvlKeyPressEvent fget_OnKeyPress();

        /// <summary>
        /// Set key press event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_OnKeyPress(DRAROVEL_PvlKeyPressEvent _value);
        #endregion

        #region Methods

        /// <summary>
        /// Change current font into alarm color.
        /// </summary>
        void SetFontAlarm();

        /// <summary>
        /// Change current font into default color.
        /// </summary>
        void SetFontDefault();

        /// <summary>
        /// Clear the content.
        /// </summary>
        void Clear();

        /// <summary>
        /// Append new text to the end of memo
        /// </summary>
        /// <param name="_value">string to insert</param>
        void AppendText(String _value);

        /// <summary>
        /// Append new text and new line char to the end of memo.
        /// </summary>
        /// <param name="_value">string to insert</param>
        void AppendLine(String _value);
        #endregion
    }

    #endregion

    #region IGIS_PvlPanel

    /// <summary>
    /// IGIS_PvlPanel Class declaration.
    /// Standard Windows Panel.
    /// </summary>
    public interface IGIS_PvlPanel : IGIS_PvlControl
        {
        #region Properties

        /// <summary>
        /// True if panel is scrollable.
        /// </summary>
        Boolean fget_Scrollable();

        /// <summary>
        /// Set scrollable state.
        /// </summary>
        /// <param name="_value">true if scrollable</param>
        void fset_Scrollable(Boolean _value);

        /// <summary>
        /// True if border is visible.
        /// </summary>
        Boolean fget_Border();

        /// <summary>
        /// Set border visibility.
        /// </summary>
        /// <param name="_value">true if visible</param>
        void fset_Border(Boolean _value);
        #endregion

        #region Methods

        /// <summary>
        /// Remove all components.
        /// </summary>
        void RemoveAllComponents ();
        #endregion
    }
    #endregion

    #region IGIS_PvlPreviewPanel

    /// <summary>
    /// IGIS_PvlPreviewPanel interface.
    /// Standard Windows Label or Bitmap depending on a implementation.
    /// </summary>
    public interface IGIS_PvlPreviewPanel : IGIS_PvlControl
    {   
        #region Properties

        /// <summary>
        /// Caption.
        /// </summary>
        String fget_Caption();

        /// <summary>
        /// Set caption.
        /// </summary>
        /// <param name="_value">caption</param>
        void fset_Caption(String _value);

        /// <summary>
        /// Font size.
        /// </summary>
        Int32 fget_FontSize();

        /// <summary>
        /// Set font size.
        /// </summary>
        /// <param name="_value">font size</param>
        void fset_FontSize(Int32 _value);

        /// <summary>
        /// Font style.
        /// </summary>
        DRAROVEL_FontStyle fget_FontStyle();

        /// <summary>
        /// Set font style.
        /// </summary>
        /// <param name="_value">font style</param>
        void fset_FontStyle(DRAROVEL_FontStyle _value);

        /// <summary>
        /// Font family.
        /// </summary>
        String fget_FontFamily();

        /// <summary>
        /// Set font family.
        /// </summary>
        /// <param name="_value">font family</param>
        void fset_FontFamily(String _value);

        /// <summary>
        /// True if border is visible.
        /// </summary>
        Boolean fget_Border();

        /// <summary>
        /// Set border visibility.
        /// </summary>
        /// <param name="_value">true if visible</param>
        void fset_Border(Boolean _value);

        /// <summary>
        /// Bitmap.
        /// </summary>
        DRAROVEL_Bitmap fget_Bitmap();

        /// <summary>
        /// Set bitmap.
        /// </summary>
        /// <param name="_value">bitmap</param>
        void fset_Bitmap(DRAROVEL_Bitmap _value);

        /// <summary>
        /// Color.
        /// </summary>
        DRAROVEL_Color fget_Color();

        /// <summary>
        /// Set color.
        /// </summary>
        /// <param name="_value">color</param>
        void fset_Color(DRAROVEL_Color _value);

        /// <summary>
        /// Style Color.
        /// </summary>
        DRAROVEL_Color fget_StyledAreaColor();

        #endregion

        /// <summary>
        /// Trigger platform specific invalidate.
        /// </summary>
        void Invalidate();
    }
    #endregion

    #region IGIS_PvlRadioButton

    /// <summary>
    /// IGIS_PvlRadioButton Class declaration.
    /// Standard Windows RadioButton.
    /// </summary>
    public interface IGIS_PvlRadioButton : IGIS_PvlCheckBox
    {
        #region Properties

        /// <summary>
        /// Group name.
        /// </summary>
        String fget_Group();

        /// <summary>
        /// Set group name.
        /// </summary>
        /// <param name="_value">group name</param>
        void fset_Group(String _value);
        #endregion

        #region Methods

        /// <summary>
        /// Uncheck all buttons in group.
        /// </summary>
        /// <param name="_button">Button</param>
        void UncheckGroup(DRAROVEL_PvlRadioButton _button);
        #endregion

        #region Events
        #endregion
    }
    #endregion
}
