/*
 * Drives ribbon key tips: small popup labels that show the access keys of ribbon items, plus an
 * overlay control that holds keyboard focus while the labels are visible. KeyTipController keeps a
 * stack of key-tip containers, a reusable pool of KeyTipLabel windows and the characters typed so
 * far. A non-empty stack means key tip mode. The host calls the public methods from its Alt-key
 * handling, a timer can show the first level after a delay, and typed characters either narrow the
 * visible labels or select one, whose target's container becomes the next level. KeyTipOverlay
 * forwards its key events back to the controller, and KeyTipLabel measures, positions and paints
 * each label as a click-through topmost popup.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Globalization;
using C1.Util.Win;
using System.Drawing;
using C1.Win.Ribbon;
using C1.Framework;

/// <summary>
/// Owns the timer, the overlay and every label it creates. Labels are pooled: only the first
/// m_NumberOfUsedKeyTips entries of m_KeyTips are in use at a time, and the rest stay allocated for
/// reuse.
/// </summary>
internal class KeyTipController : IKeyTipController, IDisposable
{
    public KeyTipController(IRibbonKeyHandling host)
    {
        m_Host = host;
    }

    /// <summary>
    /// Stops the timer before disposing it so no Tick runs afterwards, then disposes the overlay
    /// and every pooled label. It does not hide tips or restore focus first.
    /// </summary>
    public void Dispose()
    {
        if (m_Timer != null)
        {
            m_Timer.Enabled = false;
            m_Timer.Dispose();
            m_Timer = null;
        }
        if (m_FocusControl != null)
        {
            m_FocusControl.Dispose();
            m_FocusControl = null;
        }
        for (int i = 0; i < m_KeyTips.Count; i++)
        {
            m_KeyTips[i].Dispose();
        }
        m_KeyTips.Clear();
        m_NumberOfUsedKeyTips = 0;
    }

    /// <summary>
    /// Each level shown pushes one container, so the mode lasts until every level has been popped
    /// or cleared.
    /// </summary>
    public bool IsKeyTipMode
    {
        get
        {
            return m_ActiveKeyTipHosts.Count > 0;
        }
    }

    public ItemPlacement Placement
    {
        get { return m_Mode; }
        set { m_Mode = value; }
    }

    /// <summary>
    /// True only while HideRibbonTips is handing focus back. KeyTipOverlay.OnLostFocus reads it so
    /// that losing focus during that hand-off does not re-enter SetKeyTipFlags.
    /// </summary>
    public bool IsAltPressed
    {
        get { return m_KeyTipVisible; }
        private set { m_KeyTipVisible = value; }
    }

    /// <summary>
    /// A positive value becomes the new delay of an already created timer. Zero or less stops a
    /// pending tick. With no timer yet, nothing happens.
    /// </summary>
    public void HandleDigitKey(int millisecond)
    {
        if (m_Timer != null)
        {
            if (millisecond > 0)
            {
                m_Timer.Interval = millisecond;
            }
            else
            {
                m_Timer.Enabled = false;
            }
        }
    }

    /// <summary>
    /// Unlike SetKeyTipFlags, this also disposes every pooled label, so the next level shown builds
    /// new ones.
    /// </summary>
    public void ExitKeyTipMode()
    {
        if (IsKeyTipMode)
        {
            HideRibbonTips(true);
            m_ActiveKeyTipHosts.Clear();
        }
        foreach (var item in m_KeyTips)
        {
            item.Dispose();
        }
        m_KeyTips.Clear();
    }

    /// <summary>
    /// Only sets the mouse flag. CheckActiveKeyTip and Timer_Tick then refuse to show tips until
    /// ShowKeyTips or MoveToNextTip clears it.
    /// </summary>
    public void EnterKeyTipMode()
    {
        m_IsMouseDown = true;
    }

    /// <summary>
    /// Handles the release of the Alt key. If the host reports NoSysKeyUp, only the flags are
    /// reset. If no press was recorded, any open key tips are closed. Otherwise the first level is
    /// shown when there is no delay, or when the delay timer is still pending, so an early release
    /// shows tips at once.
    /// </summary>
    public void ShowKeyTips()
    {
        if (m_Host.NoSysKeyUp == false)
        {
            m_Mode = ItemPlacement.Leading;
            if (!m_VisibleAtKeyDown)
            {
                SetKeyTipFlags(true, true);
            }
            else
            {
                // A tick that has already fired has shown the tips itself, so the timer being
                // disabled here means there is nothing left to do.
                if (m_ActivateTimeout == 0)
                {
                    CheckActiveKeyTip();
                }
                else
                {
                    if (m_Timer != null && m_Timer.Enabled)
                    {
                        m_Timer.Enabled = false;
                        CheckActiveKeyTip();
                    }
                }
            }
        }
        // Both flags are cleared on every release, so the next press starts a fresh sequence.
        m_IsMouseDown = false;
        m_VisibleAtKeyDown = false;
    }

    /// <summary>
    /// Despite its name, this handles a key press that may start key tip mode. It returns true only
    /// on the NoSysKeyUp path. It records the press in m_VisibleAtKeyDown and, outside key tip
    /// mode, either shows tips at once or arms the delay timer.
    /// </summary>
    public bool TryProcessBackspace()
    {
        if (m_VisibleAtKeyDown)
        {
            return false;
        }

        // A held mouse button marks the press as belonging to a mouse gesture, which stops the
        // timer from being armed below.
        m_IsMouseDown = (Control.MouseButtons != MouseButtons.None);
        // With NoSysKeyUp no release will arrive, so this press toggles the mode directly: it
        // shows the first level when tips are off and exits when they are on.
        if (m_Host.NoSysKeyUp)
        {
            if (!IsKeyTipMode)
            {
                m_VisibleAtKeyDown = true;
                m_Mode = ItemPlacement.Leading;
                CheckActiveKeyTip();
            }
            else
            {
                if (!m_VisibleAtKeyDown)
                {
                    SetKeyTipFlags(true, true);
                }
            }
            return true;
        }

        // Popups are closed before the delay starts, so the tips shown on tick do not compete with
        // an open popup.
        if ((!IsKeyTipMode) && RibbonUtil.IsControlObjectVisible(m_Host))
        {
            m_Host.CloseAllPopups();
            m_VisibleAtKeyDown = true;
            // The timer is created lazily once and reused. Each later press just re-enables it
            // with the stored 800 ms interval, unless HandleDigitKey changed that interval.
            if (m_ActivateTimeout > 0 && !m_IsMouseDown)
            {
                if (m_Timer == null)
                {
                    m_Timer = new Timer();
                    m_Timer.Interval = m_ActivateTimeout;
                    m_Timer.Tick += new EventHandler(Timer_Tick);
                }
                m_Timer.Enabled = true;
            }
        }
        return false;
    }

    public void HideKeyTips()
    {
        m_VisibleAtKeyDown = false;
        ActivateFocusedTip();
    }

    public void ResetKeyTips()
    {
        m_Mode = ItemPlacement.Leading;
    }

    /// <summary>
    /// Switches the placement to Centered and shows the first level, or leaves an open key tip
    /// mode. On the non-NoSysKeyUp path, repeated calls after the first do nothing until the
    /// placement changes.
    /// </summary>
    public void MoveToNextTip()
    {
        m_IsMouseDown = false;
        if (m_Host.NoSysKeyUp)
        {
            if (!IsKeyTipMode)
            {
                m_Mode = ItemPlacement.Centered;
                CheckActiveKeyTip();
            }
            else
            {
                if (m_Mode != ItemPlacement.Centered)
                {
                    SetKeyTipFlags(true, true);
                }
            }
        }
        else
        {
            if (m_Mode != ItemPlacement.Centered)
            {
                m_Mode = ItemPlacement.Centered;
                if (!IsKeyTipMode)
                {
                    CheckActiveKeyTip();
                }
                else
                {
                    SetKeyTipFlags(true, true);
                }
            }
        }
    }

    /// <summary>
    /// Closes all levels but does not restore focus. Moves and resizes of the MDI parent are routed
    /// here.
    /// </summary>
    public void MoveToPreviousTip()
    {
        if (IsKeyTipMode)
        {
            HideRibbonTips(false);
            m_ActiveKeyTipHosts.Clear();
        }
    }

    public void ActivateFocusedTip()
    {
        if (m_Timer != null)
        {
            m_Timer.Enabled = false;
        }
    }

    /// <summary>
    /// Central exit path: it hides the labels and overlay, empties the container stack, and
    /// optionally reactivates the current container form. Outside key tip mode it does nothing.
    /// </summary>
    public void SetKeyTipFlags(bool changeFocus, bool activateForm)
    {
        if (IsKeyTipMode)
        {
            HideRibbonTips(changeFocus);
            m_ActiveKeyTipHosts.Clear();
            if (activateForm && ContainerStateData.Current != null)
            {
                ContainerStateData.Current.Activate();
            }
        }
    }

    /// <summary>
    /// Interprets one typed character while the overlay has focus. Letters and digits extend
    /// m_ActiveText and are matched against the labels. Code 27 steps back one level, and code 8
    /// removes the last typed character. Other characters are ignored.
    /// </summary>
    public void ProcessKeyChar(char keyChar)
    {
        int code = keyChar;
        // Pops the current level, then pops the level below and tries to redisplay it.
        // ShowKeyTipHost pushes it again on success. A level that cannot be shown is cleared and
        // the loop goes one level further down, so an empty stack ends key tip mode.
        if (code == 27)
        {
            HideRibbonTips(true);
            IKeyTipContainer keyTipHost = PopKeyTipHost();
            while (keyTipHost != null)
            {
                keyTipHost.ClearKeyTips();
                keyTipHost = PopKeyTipHost();
                if (keyTipHost != null && ShowKeyTipHost(keyTipHost))
                {
                    return;
                }
            }
        }
        else if (char.IsLetterOrDigit(keyChar))
        {
            // Example: with labels "FA" and "FB", typing "F" matches neither exactly, so the
            // result is Center, m_ActiveText becomes "F" and both labels stay visible. Typing "A"
            // then gives "FA", which matches exactly.
            string text = m_ActiveText + new string(keyChar, 1);
            KeyTipLabel matchedKeyTip = null;
            TextAlignMode result = FindMatch(text, ref matchedKeyTip);
            // Exactly one exact match selects that label. Its target's container, if any, is shown
            // as a new level on top of the stack. Without one, or if it has no key tips, the whole
            // mode ends.
            if (result == TextAlignMode.Right)
            {
                HideRibbonTips(true);
                IKeyTipContainer container = matchedKeyTip.Target.GetKeyTipContainer();
                if (container == null || !ShowKeyTipHost(container))
                {
                    m_ActiveKeyTipHosts.Clear();
                    m_VisibleAtKeyDown = false;
                }
            }
            else if (result == TextAlignMode.Center)
            {
                // The prefix is only kept when at least one enabled label starts with it. A
                // character that matches nothing (Left) leaves the typed text unchanged.
                m_ActiveText = text;
                FilterKeyTips();
            }
        }
        else if (code == 8 && m_ActiveText.Length > 0)
        {
            // Removing the last character shows every label of the level again instead of
            // filtering on an empty prefix.
            m_ActiveText = m_ActiveText.Substring(0, m_ActiveText.Length - 1);
            if (m_ActiveText.Length == 0)
            {
                ShowUsedKeyTips();
            }
            else
            {
                FilterKeyTips();
            }
        }
    }

    public void CancelKeyTips()
    {
        m_FocusControl = null;
    }

    /// <summary>
    /// Handles Alt plus a letter or digit typed before any tips are visible, so a known key tip
    /// works without waiting for the timer. It returns true when the character was consumed.
    /// </summary>
    public bool TryInvokeKeyTip(char keyChar)
    {
        if (m_Host.SupportsKeyTips && (Control.ModifierKeys & Keys.Alt) != 0 && RibbonUtil.IsControlObjectVisible(m_Host) && char.IsLetterOrDigit(keyChar))
        {
            // Tips are already open, so the overlay will process the key. This only marks the
            // placement and press state.
            if (m_ActiveKeyTipHosts.Count > 0)
            {
                m_Mode = ItemPlacement.Trailing;
                m_VisibleAtKeyDown = true;
                return true;
            }
            // Only a press recorded by TryProcessBackspace can start key tips this way.
            if (!m_VisibleAtKeyDown)
            {
                return false;
            }
            m_NumberOfUsedKeyTips = 0;
            m_Mode = ItemPlacement.Trailing;
            m_KeyTipHosts.Clear();
            // Builds the first level's labels without showing them, so the character can be
            // matched before anything appears on screen.
            m_Host.RegisterKeyTips(m_KeyTipHosts);
            AppendKeyTips();
            if (m_NumberOfUsedKeyTips > 0)
            {
                string text = new string(keyChar, 1);
                KeyTipLabel matchedKeyTip = null;
                TextAlignMode result = FindMatch(text, ref matchedKeyTip);
                // No enabled label starts with the character. The configured labels are dropped
                // from use and the character is left for normal processing.
                if (result == TextAlignMode.Left)
                {
                    m_NumberOfUsedKeyTips = 0;
                    return false;
                }
                // The host is pushed before any branch, so HideRibbonTips below sees a non-empty
                // stack and resets the label count.
                m_ActiveKeyTipHosts.Add(m_Host);
                if (result == TextAlignMode.Right)
                {
                    HideRibbonTips(true);
                    IKeyTipContainer container = matchedKeyTip.Target.GetKeyTipContainer();
                    if (container == null || !ShowKeyTipHost(container))
                    {
                        m_ActiveKeyTipHosts.Clear();
                        m_VisibleAtKeyDown = false;
                    }
                }
                else if (result == TextAlignMode.Center)
                {
                    ShowRibbonTips();
                    m_ActiveText = text;
                    FilterKeyTips();
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The timer is one-shot: it disables itself first. Tips appear only if the key is still down
    /// and no mouse gesture started. A button pressed since the key went down turns this into mouse
    /// mode instead.
    /// </summary>
    private void Timer_Tick(object sender, System.EventArgs e)
    {
        m_Timer.Enabled = false;
        if (m_VisibleAtKeyDown && !m_IsMouseDown)
        {
            m_Mode = ItemPlacement.Trailing;
            if (Control.MouseButtons != MouseButtons.None)
            {
                EnterKeyTipMode();
                return;
            }
            CheckActiveKeyTip();
        }
    }

    /// <summary>
    /// Any move or resize of the MDI parent closes the tips, because the label positions are fixed
    /// screen coordinates.
    /// </summary>
    private void FormLocationChanged(object sender, System.EventArgs e)
    {
        MoveToPreviousTip();
    }

    /// <summary>
    /// Shows the host's first level only when no level is open, no mouse gesture is active and the
    /// host is visible. The label count is reset because ShowKeyTipHost only builds labels when
    /// none are in use.
    /// </summary>
    private void CheckActiveKeyTip()
    {
        if ((m_ActiveKeyTipHosts.Count == 0) && (!m_IsMouseDown) && RibbonUtil.IsControlObjectVisible(m_Host) && (Control.MouseButtons == MouseButtons.None))
        {
            m_Host.CloseAllPopups();
            m_NumberOfUsedKeyTips = 0;
            ShowKeyTipHost(m_Host);
        }
    }

    /// <summary>
    /// Returns the chain of active controls from the host form down through nested containers. For
    /// example, form → panel → textbox gives three entries. It returns null when the form has no
    /// active control, so no focus is restored later.
    /// </summary>
    private List<Control> GetFocusControls()
    {
        Control activeControl = null;
        Form form = m_Host.GetHostForm();
        if (form != null)
        {
            activeControl = form.ActiveControl;
        }
        if (activeControl == null)
        {
            return null;
        }

        List<Control> newFocusControl = new List<Control>();
        newFocusControl.Add(activeControl);
        // The walk stops at the first control that is not a container or that has no active child.
        while (activeControl is IContainerControl)
        {
            activeControl = ((IContainerControl)activeControl).ActiveControl;
            if (activeControl != null)
            {
                newFocusControl.Add(activeControl);
            }
            else
            {
                break;
            }
        }
        return newFocusControl;
    }

    /// <summary>
    /// Builds and shows one level of labels for the container. It does nothing and returns false if
    /// labels are already in use or if none of the container's items produced a label. On success
    /// the container is pushed and the typed text is cleared.
    /// </summary>
    private bool ShowKeyTipHost(IKeyTipContainer keyTipHost)
    {
        if (m_NumberOfUsedKeyTips == 0)
        {
            m_ActiveText = string.Empty;
            m_KeyTipHosts.Clear();
            keyTipHost.RegisterKeyTips(m_KeyTipHosts);
            AppendKeyTips();
            if (m_NumberOfUsedKeyTips > 0)
            {
                m_ActiveKeyTipHosts.Add(keyTipHost);
                ShowRibbonTips();
                ShowUsedKeyTips();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Saves the current focus chain, then moves focus to the overlay so all keys reach the
    /// controller. It requires at least one used label, because the overlay is placed in the first
    /// label's host control.
    /// </summary>
    private void ShowRibbonTips()
    {
        m_FocusControls = GetFocusControls();
        Control parent = ((Element)m_KeyTips[0].Target).HostControl;
        if (m_FocusControl == null)
        {
            m_FocusControl = new KeyTipOverlay(m_Host);
        }
        else
        {
            // The overlay is created once and reused. It is detached from its previous parent
            // before being added to this level's host control.
            m_FocusControl.Parent = null;
        }
        parent.Controls.Add(m_FocusControl);

        m_FocusControl.Show();
        m_FocusControl.IsFocusOwner = true;
        m_FocusControl.Focus();
        // For an MDI child inside this host type, the MDI parent's move and resize events are
        // hooked. HideRibbonTips unhooks them.
        if (parent is MellaRa)
        {
            MellaRaForm form = parent.FindForm() as MellaRaForm;
            if ((form != null) && form.IsMdiChild)
            {
                m_mdiParent = form.MdiParent;
                if (m_mdiParent != null)
                {
                    m_mdiParent.Move += new EventHandler(FormLocationChanged);
                    m_mdiParent.Resize += new EventHandler(FormLocationChanged);
                }
            }
        }
    }

    /// <summary>
    /// Only acts while a level is open. It unhooks the MDI events, hands focus back, hides the
    /// overlay and labels, and resets the used count. The container stack is left to the caller, so
    /// ProcessKeyChar can push a deeper level on top.
    /// </summary>
    private void HideRibbonTips(bool changeFocus)
    {
        if (m_ActiveKeyTipHosts.Count > 0)
        {
            if (m_mdiParent != null)
            {
                m_mdiParent.Move -= new EventHandler(FormLocationChanged);
                m_mdiParent.Resize -= new EventHandler(FormLocationChanged);
                m_mdiParent = null;
            }

            Control changedControl = null;
            if ((m_FocusControl != null) && (m_FocusControl.Visible))
            {
                bool gotBackControlFocus = false;
                // Raised during the hand-off so the overlay's lost-focus handler does not treat it
                // as leaving key tip mode.
                IsAltPressed = true;

                if (m_FocusControls != null)
                {
                    Form form = m_Host.GetHostForm();
                    if ((form != null) && form.Visible && (!form.IsDisposed) && UiHelpers.IsOwnedByForegroundThread(form.Handle))
                    {
                        gotBackControlFocus = true;
                        IContainerControl parent = form;
                        // Re-applies the saved chain level by level from the form. If any saved
                        // control is no longer inside its expected parent, restoration stops and
                        // focus falls back to the overlay's parent control.
                        for (int i = 0; i < m_FocusControls.Count; i++)
                        {
                            Control control = m_FocusControls[i];
                            if ((parent is Control) && ((Control)parent).Contains(control))
                            {
                                parent.ActiveControl = control;
                                parent = control as IContainerControl;
                            }
                            else
                            {
                                gotBackControlFocus = false;
                                break;
                            }
                        }
                    }
                    m_FocusControls = null;
                }
                // The fallback control is only focused when changeFocus is true.
                if (!gotBackControlFocus)
                {
                    changedControl = m_FocusControl.Parent;
                }
                m_FocusControl.IsFocusOwner = false;
                m_FocusControl.Hide();
                IsAltPressed = false;
            }

            if (changeFocus)
            {
                if (changedControl != null)
                {
                    changedControl.Focus();
                }

                if (ContainerStateData.Current != null)
                {
                    ContainerStateData.Current.Activate();
                }
                else if (m_Host.Renderer != null)
                {
                    // Assumes the renderer is a Form. An MDI child activates its parent first, so
                    // both end up active.
                    Form form = ((Form)m_Host.Renderer);
                    if (form.MdiParent != null)
                    {
                        form.MdiParent.Activate();
                    }
                    form.Activate();
                }
            }

            // Labels are only hidden, not disposed, so the next level reuses the same windows.
            for (int i = m_NumberOfUsedKeyTips - 1; i >= 0; i--)
            {
                m_KeyTips[i].Hide();
            }
            m_NumberOfUsedKeyTips = 0;
        }
    }

    /// <summary>
    /// Treats m_ActiveKeyTipHosts as a stack: it removes and returns the top container, or returns
    /// null when the stack is empty.
    /// </summary>
    private IKeyTipContainer PopKeyTipHost()
    {
        IKeyTipContainer item = null;
        int count = m_ActiveKeyTipHosts.Count;
        if (count > 0)
        {
            item = m_ActiveKeyTipHosts[count - 1];
            m_ActiveKeyTipHosts.RemoveAt(count - 1);
        }
        return item;
    }

    private void ShowUsedKeyTips()
    {
        for (int index = 0; index < m_NumberOfUsedKeyTips; index++)
        {
            m_KeyTips[index].ShowTopmost();
        }
    }

    /// <summary>
    /// Turns the registered items into labels. Items with empty key-tip text are skipped. Each kept
    /// item takes the next pooled label or a newly created one.
    /// </summary>
    private void AppendKeyTips()
    {
        for (int i = 0; i < m_KeyTipHosts.Count; i++)
        {
            IKeyTipItem keyTipHost = m_KeyTipHosts[i];
            string keyTip = keyTipHost.GetKeyTipText();
            if (keyTip.Length != 0)
            {
                KeyTipLabel item;
                // A label whose Configure returns false is not counted, so the next item reuses
                // the same slot and the used labels stay contiguous.
                if (m_NumberOfUsedKeyTips < m_KeyTips.Count)
                {
                    item = m_KeyTips[m_NumberOfUsedKeyTips];
                }
                else
                {
                    item = new KeyTipLabel(m_Host);
                    m_KeyTips.Add(item);
                }
                // Assumes every registered item is also an Element.
                if (item.Configure(keyTipHost, keyTip, ((Element)keyTipHost).IsEnabled))
                {
                    m_NumberOfUsedKeyTips++;
                }
            }
        }
    }

    /// <summary>
    /// Classifies the typed text against enabled used labels, comparing case-insensitively in the
    /// current culture. Left means no label starts with it, Center means some start with it without
    /// a single exact match, and Right means exactly one exact match, returned in matchedKeyTip.
    /// </summary>
    private TextAlignMode FindMatch(string text, ref KeyTipLabel matchedKeyTip)
    {
        TextAlignMode result = TextAlignMode.Left;
        CompareInfo compareInfo = CultureInfo.CurrentCulture.CompareInfo;
        for (int i = 0; i < m_NumberOfUsedKeyTips; i++)
        {
            KeyTipLabel keyTip = m_KeyTips[i];
            if (keyTip.IsTargetEnabled && compareInfo.IsPrefix(keyTip.LabelText, text, CompareOptions.IgnoreCase))
            {
                // An exact match wins over earlier partial matches. A second exact match makes the
                // result ambiguous (Center) and ends the search. Example: labels "H", "HA" with
                // text "H" give Right, while two labels "H" give Center.
                if (compareInfo.Compare(keyTip.LabelText, text, CompareOptions.IgnoreCase) == 0)
                {
                    if (result != TextAlignMode.Right)
                    {
                        result = TextAlignMode.Right;
                        matchedKeyTip = keyTip;
                        continue;
                    }
                    result = TextAlignMode.Center;
                    break;
                }
                // A longer label starting with the text only counts when nothing has matched yet,
                // so it never overrides an exact match.
                if (result == TextAlignMode.Left)
                {
                    result = TextAlignMode.Center;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Shows each used label whose text begins with m_ActiveText and hides the rest. Unlike
    /// FindMatch, it does not skip disabled targets.
    /// </summary>
    private void FilterKeyTips()
    {
        CompareInfo compareInfo = CultureInfo.CurrentCulture.CompareInfo;
        for (int i = 0; i < m_NumberOfUsedKeyTips; i++)
        {
            KeyTipLabel keyTip = m_KeyTips[i];
            if (!compareInfo.IsPrefix(keyTip.LabelText, m_ActiveText, CompareOptions.IgnoreCase))
            {
                keyTip.Hide();
            }
            else
            {
                keyTip.ShowTopmost();
            }
        }
    }

    /// <summary>
    /// Delay in milliseconds before a held key shows the first level, copied into
    /// m_ActivateTimeout.
    /// </summary>
    private static readonly int s_MaximumUserTime = 800;

    private Timer m_Timer;

    private readonly IRibbonKeyHandling m_Host;

    private bool m_IsMouseDown = false;

    private bool m_VisibleAtKeyDown = false;

    private List<Control> m_FocusControls;

    private string m_ActiveText = string.Empty;

    /// <summary>
    /// Scratch list filled by RegisterKeyTips each time a level is built.
    /// </summary>
    private readonly List<IKeyTipItem> m_KeyTipHosts = new List<IKeyTipItem>();

    /// <summary>
    /// Stack of shown levels. The top entry is the level whose labels are on screen.
    /// </summary>
    private readonly List<IKeyTipContainer> m_ActiveKeyTipHosts = new List<IKeyTipContainer>();

    /// <summary>
    /// Label pool. Entries beyond m_NumberOfUsedKeyTips stay hidden for reuse.
    /// </summary>
    private readonly List<KeyTipLabel> m_KeyTips = new List<KeyTipLabel>();

    private int m_NumberOfUsedKeyTips = 0;

    /// <summary>
    /// The overlay that holds focus during key tip mode. It is created in ShowRibbonTips and
    /// dropped by CancelKeyTips when it is disposed.
    /// </summary>
    private KeyTipOverlay m_FocusControl;

    private readonly int m_ActivateTimeout = s_MaximumUserTime;

    private ItemPlacement m_Mode;

    private Form m_mdiParent;

    private bool m_KeyTipVisible = false;
}

/// <summary>
/// Invisible focus holder parented into the ribbon's host control. Every key it receives is
/// forwarded to the host's key-tip controller and marked handled.
/// </summary>
internal class KeyTipOverlay : Control
{
    private const int WM_SYSCOMMAND = 0x0112;
    private const int SC_CLOSE = 0xF060;
    private const int MAPVK_VK_TO_CHAR = 2;

    private readonly IRibbonKeyHandling m_Host;
    private bool m_IsFocusOwner = false;

    public KeyTipOverlay(IRibbonKeyHandling host)
    {
        m_Host = host;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // An overlay disposed while still holding focus first ends key tip mode. Both paths
            // then clear the controller's reference so it builds a new overlay next time.
            if (IsFocusOwner)
            {
                m_Host.KeyTips.SetKeyTipFlags(false, !Element.ApplicationHasFocus(false));
            }
            m_Host.KeyTips.CancelKeyTips();
        }
        base.Dispose(disposing);
    }

    internal bool IsFocusOwner
    {
        get
        {
            return m_IsFocusOwner;
        }
        set
        {
            m_IsFocusOwner = value;
        }
    }

    /// <summary>
    /// Arrow and page keys end key tip mode and restore focus without activating the form.
    /// Returning true keeps them as input keys, so they still raise key events here.
    /// </summary>
    protected override bool IsInputKey(Keys keyData)
    {
        switch (keyData)
        {
            case Keys.Up:
            case Keys.Down:
            case Keys.PageUp:
            case Keys.PageDown:
            case Keys.Left:
            case Keys.Right:
                m_Host.KeyTips.SetKeyTipFlags(true, false);
                return true;
        }
        return base.IsInputKey(keyData);
    }

    /// <summary>
    /// Characters are always consumed, so nothing typed during key tip mode reaches other controls.
    /// </summary>
    protected override void OnKeyPress(KeyPressEventArgs e)
    {
        m_Host.KeyTips.ProcessKeyChar(e.KeyChar);
        e.Handled = true;
    }

    /// <summary>
    /// Alt alone resets the placement to Leading, which lets OnKeyUp tell a bare Alt tap from Alt
    /// plus a character.
    /// </summary>
    protected override void OnKeyDown(KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Menu)
        {
            m_Host.KeyTips.Placement = ItemPlacement.Leading;
        }
        else if (e.Alt)
        {
            if (e.KeyCode == Keys.F4)
            {
                m_Host.KeyTips.SetKeyTipFlags(false, true);
                Form form = m_Host.Renderer as Form;
                if (form != null && form.IsHandleCreated)
                {
                    // The close request is posted rather than sent, so the form closes after this
                    // handler and the key-tip exit have finished.
                    Win32.PostMessage(form.Handle, WM_SYSCOMMAND, new IntPtr(SC_CLOSE), IntPtr.Zero);
                }
            }
            else
            {
                // Alt combinations raise no KeyPress, so the virtual key is mapped to a character
                // and fed to ProcessKeyChar. A zero result means the key has no character and is
                // ignored.
                int mappedCharacters = Win32.MapVirtualKey(e.KeyValue, MAPVK_VK_TO_CHAR);
                if (mappedCharacters > 0)
                {
                    m_Host.KeyTips.Placement = ItemPlacement.Trailing;
                    m_Host.KeyTips.ProcessKeyChar((char)mappedCharacters);
                }
            }
        }
        e.Handled = true;
    }

    protected override void OnKeyUp(KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Menu)
        {
            ItemPlacement placement = m_Host.KeyTips.Placement;
            m_Host.KeyTips.Placement = ItemPlacement.Leading;
            // Releasing Alt leaves key tip mode only when no Alt plus character was processed
            // since it went down, because that combination set the placement to Trailing.
            if (placement != ItemPlacement.Trailing)
            {
                m_Host.KeyTips.SetKeyTipFlags(true, true);
            }
        }
        e.Handled = true;
    }

    /// <summary>
    /// Losing focus while the overlay is visible ends key tip mode, except when the controller is
    /// moving focus itself. The form is reactivated only when ApplicationHasFocus(false) returns
    /// false.
    /// </summary>
    protected override void OnLostFocus(EventArgs e)
    {
        base.OnLostFocus(e);
        if (!m_Host.KeyTips.IsAltPressed)
        {
            if (Visible)
            {
                m_Host.KeyTips.SetKeyTipFlags(false, !Element.ApplicationHasFocus(false));
            }
        }
    }
}

/// <summary>
/// One key-tip label as its own topmost popup window that does not activate and lets mouse hits
/// pass through. Under a composition theme it is layered, which gives disabled targets their
/// translucency.
/// </summary>
internal class KeyTipLabel : Control
{
    private const int TransparentColorKey = -65281;
    private const byte AlphaOpaque = 255;
    private const byte AlphaTranslucent = 117;
    private const int LWA_COLORKEY = 0x1;
    private const int LWA_ALPHA = 0x2;
    private const int SW_SHOWNA = 4;
    private const int HWND_TOPMOST = -1;
    private const uint SWP_NOSIZE = 0x1;
    private const uint SWP_NOMOVE = 0x2;
    private const uint SWP_NOACTIVATE = 0x10;
    private const uint SWP_SHOWWINDOW = 0x200;
    private const int WS_POPUP = unchecked((int)0x80000000);
    private const int WS_EX_TOPMOST = 0x8;
    private const int WS_EX_TOOLWINDOW = 0x80;
    private const int WS_EX_NOACTIVATE = 0x08000000;
    private const int WS_EX_LAYERED = 0x80000;
    private const int WM_NCHITTEST = 0x84;
    private const int HTTRANSPARENT = -1;

    private readonly IRibbonKeyHandling m_Host;

    private bool m_IsLayered = false;
    private IKeyTipItem m_Target;
    private string m_LabelText;
    private bool m_IsTargetEnabled;

    /// <summary>
    /// Opaque user painting with no background erase: OnPaint clears the whole client area itself.
    /// </summary>
    public KeyTipLabel(IRibbonKeyHandling host)
    {
        m_Host = host;
        SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        SetStyle(ControlStyles.Opaque, true);
        SetStyle(ControlStyles.UserPaint, true);
        Font = SystemFonts.MessageBoxFont;
    }

    internal IKeyTipItem Target
    {
        get
        {
            return m_Target;
        }
        private set
        {
            m_Target = value;
        }
    }

    internal string LabelText
    {
        get
        {
            return m_LabelText;
        }
        private set
        {
            m_LabelText = value;
        }
    }

    internal bool IsTargetEnabled
    {
        get
        {
            return m_IsTargetEnabled;
        }
        private set
        {
            m_IsTargetEnabled = value;
        }
    }

    /// <summary>
    /// Stores the target, text and enabled state, then sizes and positions the label. It returns
    /// false, leaving the label unused, when the target element has no host control. The position
    /// comes from the target's ComputeKeyTipLocation, given the label size and the element's screen
    /// bounds.
    /// </summary>
    internal bool Configure(IKeyTipItem keyTipHost, string action, bool isEnabled)
    {
        this.Target = keyTipHost;
        this.LabelText = action;
        this.IsTargetEnabled = isEnabled;

        Size size = Size.Empty;
        // CreateGraphics forces the window handle to exist, so CreateParams has already run and
        // set m_IsLayered before it is checked below.
        using (Graphics graphics = CreateGraphics())
        {
            size = TextRenderer.MeasureText(graphics, LabelText, Font, new Size(int.MaxValue, 0), TextFormatFlags.Default);
            // The size of "O" is a minimum, so narrow labels such as "I" still get a box at least
            // that large.
            Size size2 = TextRenderer.MeasureText(graphics, "O", Font, new Size(int.MaxValue, 0), TextFormatFlags.Default);
            if (size.Width < size2.Width)
            {
                size.Width = size2.Width;
            }

            if (size.Height < size2.Height)
            {
                size.Height = size2.Height;
            }
        }

        // Layered labels use a color key plus alpha: fully opaque for enabled targets and
        // translucent for disabled ones.
        if (m_IsLayered)
        {
            Win32.SetLayeredWindowAttributes(Handle, TransparentColorKey, IsTargetEnabled ? AlphaOpaque : AlphaTranslucent, LWA_COLORKEY | LWA_ALPHA);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        // Adds room for the one-pixel text offset used in OnPaint.
        size.Width += 1;
        size.Height += 2;
        Element keyTipElement = (Element)Target;
        XView keyTipXView = (XView)keyTipElement.HostControl;
        if (keyTipXView == null)
            return false;

        Rectangle keyTipBounds = keyTipXView.GetBounds(keyTipElement);
        keyTipBounds = ((Control)keyTipXView).RectangleToScreen(keyTipBounds);
        Location = Target.ComputeKeyTipLocation(size, keyTipBounds);
        ClientSize = size;

        return true;
    }

    // after call Configure
    internal void ShowTopmost()
    {
        // SW_SHOWNA shows the window without activating it, so focus stays on the overlay.
        // SetWindowPos then raises it to the topmost band without moving or resizing it.
        Win32.ShowWindow(Handle, SW_SHOWNA);
        Win32.SetWindowPos(Handle, new IntPtr(HWND_TOPMOST), Left, Top, Width, Height, SWP_NOMOVE | SWP_NOSIZE | SWP_NOACTIVATE | SWP_SHOWWINDOW);
    }

    protected override CreateParams CreateParams
    {
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        get
        {
            CreateParams createParams = base.CreateParams;
            createParams.Style = WS_POPUP;
            createParams.ExStyle = WS_EX_TOPMOST | WS_EX_TOOLWINDOW | WS_EX_NOACTIVATE;
            // The layered flag is decided when the handle is created and is never reset
            // afterwards.
            if (RibbonRegions.IsCompositionTheme)
            {
                createParams.ExStyle |= WS_EX_LAYERED;
                m_IsLayered = true;
            }
            return createParams;
        }
    }

    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    protected override void WndProc(ref Message m)
    {
        // Reporting transparent for every hit test sends mouse input to whatever window lies
        // underneath.
        if (m.Msg == WM_NCHITTEST)
        {
            m.Result = new IntPtr(HTTRANSPARENT);
            return;
        }
        base.WndProc(ref m);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        Rectangle rectangle = ClientRectangle;
        Color foreColor;
        Graphics graphics = e.Graphics;
        RibbonStyle renderer = m_Host.RibbonStyle;

        // Layered labels always paint in the normal colors, because their disabled look comes from
        // the alpha set in Configure. Non-layered disabled labels get disabled colors and a
        // one-pixel border.
        if (IsTargetEnabled || m_IsLayered)
        {
            foreColor = renderer.ColorSet[StyleColor.KeyTipText];
            graphics.Clear(UiHelpers.EnsureOpaque(renderer.ColorSet[StyleColor.KeyTipBackground]));
        }
        else
        {
            foreColor = renderer.ColorSet[StyleColor.BoxDisabledText];
            graphics.Clear(renderer.ColorSet[StyleColor.BoxDisabledBackground]);
            using (Pen borderPen = new Pen(renderer.ColorSet[StyleColor.BoxDisabledBorder]))
            {
                graphics.DrawRectangle(borderPen, new Rectangle(rectangle.X, rectangle.Y, rectangle.Width - 1, rectangle.Height - 1));
            }
        }
        // Text is drawn one pixel in from the top-left and centered horizontally within the padded
        // size chosen in Configure.
        rectangle = new Rectangle(rectangle.X + 1, rectangle.Y + 1, rectangle.Width - 1, rectangle.Height - 1);
        TextRenderer.DrawText(e.Graphics, LabelText, Font, rectangle, foreColor, TextFormatFlags.HorizontalCenter);
    }
}
