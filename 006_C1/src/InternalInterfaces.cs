/*
 * Declares interfaces only, with no implementations, for ribbon sizing, key-tip handling,
 * selection, accessibility, element editing, item rendering, window hosting, floatie hosting,
 * ownership and regions. Key tips tie several of them together. IRibbonKeyHandling is itself an
 * IKeyTipContainer and exposes the IKeyTipController that enters, moves through and leaves key-tip
 * mode. Each IKeyTipItem reports its text, where its tip goes and which container holds it.
 * Rendering ties others together: IRibbonKeyHandling exposes an IRibbonRenderer, and an
 * IRibbonVisual is given one through SetRenderer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

internal interface IRibbonSizing
{
    C1.Win.Ribbon.ItemSize PreferredItemSize { get; set; }
    int LargeItemDropDownWidth { get; set; }
}

/// <summary>
/// Extends IDisposable, so a controller can be released with Dispose or a using block.
/// </summary>
internal interface IKeyTipController : IDisposable
{
    bool IsKeyTipMode { get; }
    ItemPlacement Placement { get; set; }
    bool IsAltPressed { get; }
    void HandleDigitKey(int digit);
    void ExitKeyTipMode();
    void EnterKeyTipMode();
    void ShowKeyTips();
    bool TryProcessBackspace();
    void HideKeyTips();
    void ResetKeyTips();
    void MoveToNextTip();
    void MoveToPreviousTip();
    void ActivateFocusedTip();
    void SetKeyTipFlags(bool first, bool second);
    void ProcessKeyChar(char key);
    void CancelKeyTips();
    bool TryInvokeKeyTip(char key);
}

/// <summary>
/// Inheriting IKeyTipContainer gives a key-handling object RegisterKeyTips and ClearKeyTips, so it
/// can be the container that an IKeyTipItem returns.
/// </summary>
internal interface IRibbonKeyHandling : IKeyTipContainer
{
    int AltKeyPressDelay { get; set; }
    bool CaptureF10Key { get; set; }
    bool CaptureAltKeyInTerminalSession { get; set; }
    bool SupportsKeyTips { get; }
    bool NoSysKeyUp { get; set; }
    IKeyTipController KeyTips { get; }
    IRibbonRenderer Renderer { get; }
    C1.Win.Ribbon.RibbonStyle RibbonStyle { get; }
    void CloseAllPopups();
    Form GetHostForm();
}

internal interface IKeyTipItem
{
    string GetKeyTipText();
    /// <summary>
    /// Receives the measured tip size and the item's bounds, and returns a point for the tip.
    /// </summary>
    Point ComputeKeyTipLocation(Size tipSize, Rectangle bounds);
    IKeyTipContainer GetKeyTipContainer();
}

internal interface IKeyTipContainer
{
    void RegisterKeyTips(List<IKeyTipItem> items);
    void ClearKeyTips();
}

internal interface IKeyTipVisibility
{
    bool CanShowKeyTips();
}

internal interface ISelectableItem
{
    bool IsSelected { get; set; }
    bool IsSelectable { get; }
    bool IsFocusable { get; }
    void ClearSelection();
    event EventHandler ItemSelected;
}

internal interface IAccessibleItem
{
    C1.Framework.Element Element { get; }
    AccessibleObject AccessibilityObject { get; }
    AccessibleRole AccessibilityRole { get; }
    string Name { get; }
    string Value { get; set; }
    AccessibleStates AccessibilityStates { get; }
    ArrayList ChildAccessibles { get; }
    string HelpText { get; }
    void Invoke2();
    void Select();
}

internal interface IElementEditor
{
    void BeginEdit();
    void SetElement(C1.Framework.Element element);
    void EndEdit();
    void Reset();
    Control GetHostControl();
}

internal interface IFocusableRibbonItem
{
    bool Focused { get; }
    C1.Win.Ribbon.RibbonItem RibbonItem { get; }
}

internal interface IRibbonRenderer
{
    void DrawBackground();
    void DrawBorder();
    void DrawText();
    void DrawIcon();
    void DrawSeparator();
    void DrawFocus();
    void DrawHighlight();
    void DrawShadow();
    void SetPressed(bool pressed);
    /// <summary>
    /// DrawFrame is the only member here that takes a Graphics and a position; the other Draw
    /// methods take no arguments.
    /// </summary>
    void DrawFrame(Graphics g, int x, int y);
    bool IsHot { get; }
    bool IsChecked { get; }
    bool IsDisabled { get; }
    bool IsSelected { get; }
    int ItemLevel { get; }
    bool Rtl { get; }
    void BeginPaint();
    void EndPaint();
    void Invalidate();
}

internal interface IRibbonWindowHost
{
    bool Visible { get; }
    bool Enabled { get; }
    bool SupportsKeyTips { get; }
    bool CaptureF10Key { get; }
    bool KeepMinimized { get; }
    void ApplyStyle(C1.Win.Ribbon.RibbonStyle style);
    void Refresh();
    void ApplyWindowState(FormWindowState windowState, FormBorderStyle borderStyle, bool flag);
    void AttachToForm(Form form);
    void DetachFromForm();
    void ResizeRibbon(int width, int height);
    void Reset();
}

internal interface IRibbonVisual
{
    bool Visible { get; }
    Rectangle ItemBounds { get; }
    void SetRenderer(IRibbonRenderer renderer);
    void Render();
    void ApplyStyle(C1.Win.Ribbon.RibbonStyle style);
}

internal interface IRibbonToolTipElement : C1.Framework.IToolTipElement
{
    event EventHandler<C1.Win.Ribbon.ElementToolTipEventArgs> ToolTipRequested;
}

internal interface IFloatieHost
{
    Control Control { get; }
    bool ControlSelected { get; }
    Form OwnerForm { get; }
    IDesignerEventService DesignerEventService { get; }
    bool InsideOwner { get; }
    Point Position { get; }
    double Opacity { get; }
    void OnFloatieShowing();
    void OnFloatieHidden();
}

internal interface IOwnerProvider
{
    Control OwnerControl { get; }
    IComponent OwnerComponent { get; }
}

internal interface IRegionProvider
{
    /// <summary>
    /// Region holds an unmanaged GDI+ handle and implements IDisposable, which a receiver of
    /// GetDisposableRegion has to account for.
    /// </summary>
    Region GetDisposableRegion();
    Rectangle[] GetRectangles();
}
