using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Text;
using System.Windows.Forms;

using C1.Framework;
using System.Globalization;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// Contains utilities used by the controls in the <see cref="T:C1.Win.MellaRa"/> library.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class RibbonUtil
    {
        private static Version _version;

        internal static object SyncLock = new object();
        internal static ElementList EmptyElementList = new ElementList(null);
        internal static MellaRaForm OwnerForm = null;
        internal static bool IsSuspended;

        static RibbonUtil()
        {
            _version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
        }

        internal static void ReserveSpaceTop(int _Key_)
        {
        }

        internal static void ReserveSpaceBottom(int _Key_)
        {
        }

        internal static void ReserveSpaceLeft(int _Key_)
        {
        }

        internal static Corners CreateCornersLeftRight(int _BC_)
        {
            return new Corners(_BC_, 0, _BC_, 0);
        }

        internal static Corners CreateCornersTopBottom(int _BC_)
        {
            return new Corners(0, _BC_, 0, _BC_);
        }

        internal static Corners CreateCornersTopBottomPair(int _BCt_, int _BCb_)
        {
            return new Corners(0, _BCt_, 0, _BCb_);
        }

        internal static Corners CreateCornersTopLeft(int _BC_)
        {
            return new Corners(_BC_, _BC_, 0, 0);
        }

        internal static Corners CreateCornersBottomRight(int _BC_)
        {
            return new Corners(0, 0, _BC_, _BC_);
        }

        /// <summary>
        /// The result is "Name [Type]", with the text label used when there is no name. It is
        /// "[Type]" when both are empty, and an empty string for null.
        /// </summary>
        internal static string GetItemDisplayName(IRibbonItem _I_)
        {
            string _R_ = string.Empty;
            if (_I_ != null)
            {
                string _Name_ = _I_.Name;
                if (string.IsNullOrEmpty(_Name_)) _Name_ = _I_.TextLabel;
                if (string.IsNullOrEmpty(_Name_))
                {
                    _R_ = string.Format("[{0}]",
                            _I_.GetType().Name);
                }
                else
                {
                    _R_ = string.Format("{0} [{1}]",
                            _Name_, _I_.GetType().Name);
                }
            }
            return _R_;
        }

        internal static void CollectVisibleElements(ArrayList _Items_, ElementList _ExtraItems_)
        {
            if (_ExtraItems_ != null)
            {
                foreach (Element _CI_ in _ExtraItems_)
                {
                    XRibbonElement _XCI_ = _CI_ as XRibbonElement;
                    if (_XCI_ != null)
                    {
                        // Groups are flattened into their children, and separators are never
                        // collected.
                        if ((_XCI_ is ToolBarGroup) ||
                            (_XCI_ is CollapsibleGroup))
                        {
                            CollectVisibleElements(_Items_, _CI_.Children);
                            continue;
                        }
                        if (_XCI_ is RibbonSeparator2)
                            continue;
                        // Temporarily hidden items are still collected, so they count as visible
                        // here.
                        if (_XCI_.Visible || _XCI_.IsTemporarilyHidden)
                        {
                            _Items_.Add(_XCI_);
                        }
                    }
                    else if ((_CI_ is XRibbonGroup) && _CI_.Visible)
                    {
                        _Items_.Add(_CI_);
                    }
                }
            }
        }

        internal static void CollectVisibleButtons(List<IKeyTipItem> _Items_, ElementList _ExtraItems_)
        {
            if (_ExtraItems_ != null)
            {
                ScrollablePanel _SP_ = null;
                Rectangle _R_ = Rectangle.Empty;
                if (_ExtraItems_.Owner != null)
                {
                    _SP_ = _ExtraItems_.Owner.GetParentOfType(typeof(ScrollablePanel)) as ScrollablePanel;
                    if (_SP_ != null)
                    {
                        _R_ = _SP_.ContentBounds;
                    }
                }
                foreach (Element _CI_ in _ExtraItems_)
                {
                    IKeyTipItem _G_ = _CI_ as IKeyTipItem;
                    if ((_G_ != null) && _CI_.Visible)
                    {
                        if (_SP_ != null)
                        {
                            Rectangle _GR_ = _CI_.GetBounds(_SP_);
                            // A button is left out unless at least 12 pixels of it lie inside the
                            // visible content of the scrolling panel.
                            if ((_GR_.Top + 12 > _R_.Bottom) ||
                                (_GR_.Bottom - 12 < _R_.Top))
                                continue;
                        }
                        _Items_.Add(_G_);
                    }
                    else
                    {
                        // Toolbar and collapsible groups have no key tip of their own, so their
                        // children are searched instead.
                        if ((_CI_ is ToolBarGroup) ||
                            (_CI_ is CollapsibleGroup))
                        {
                            CollectVisibleButtons(_Items_, _CI_.Children);
                        }
                    }
                }
            }
        }

        internal static bool IsCursorOverElement(Element _E_)
        {
            bool _R_ = false;
            XView _XV_ = _E_.HostControl as XView;
            // A disposed or missing host, or a hidden or disabled element, counts as not under the
            // cursor. The same holds when the form is invisible.
            if ((_XV_ != null) && !_XV_.IsDisposed &&
                _E_.IsVisible && _E_.IsEnabled)
            {
                if (UiHelpers.IsMouseOverWindow(_XV_.Handle))
                {
                    Form _F_ = _XV_.FindForm();
                    if ((_F_ == null) || _F_.Visible)
                    {
                        Point _PP_ = Cursor.Position;
                        _PP_ = _XV_.PointToClient(_PP_);
                        Rectangle _BR_ = _XV_.GetBounds(_E_);
                        // The margins are removed, so the cursor must be over the content area.
                        _BR_ = _E_.RenderStyle.MarginsRtl.Deflate(_BR_);
                        _R_ = _BR_.Contains(_PP_);
                    }
                }
            }
            return _R_;
        }

        internal static void MarkDirtyRecursive(Element _RE_)
        {
            // The walk up stops at the first ancestor that is already dirty, since its own
            // ancestors were marked when it was.
            for (Element _P_ = _RE_.Parent;
                (_P_ != null) && (!_P_.IsDirty); _P_ = _P_.Parent)
            {
                _P_.SetFlags(Element.ElementFlags.InvalidPerformLayout, true);
            }
            _RE_.SetFlags(Element.ElementFlags.InvalidPerformLayout, true);
            if (_RE_.HasChildren)
            {
                foreach (Element _CE_ in _RE_.Children)
                {
                    MarkDirtyRecursive(_CE_);
                }
            }
            // The drop-down part is a separate tree, so it is marked as well.
            if (_RE_ is XRibbonDropDownBase)
                MarkDirtyRecursive((_RE_ as XRibbonDropDownBase).DropDownPane);
        }

        internal static Element GetEnabledParent(Element _E_)
        {
            Element _P_ = _E_.Parent;
            // Disabled ancestors are skipped, but the search never goes past a popup. Reaching a
            // popup returns null.
            while ((_P_ != null) && !_P_.IsEnabled)
            {
                if (_P_.GetFlags(Element.ElementFlags.Popup))
                {
                    return null;
                }
                _P_ = _P_.Parent;
            }
            return _P_;
        }

        internal static bool HasHotEnabledParent(Element _E_)
        {
            Element _P_ = _E_.Parent;
            // This succeeds only for an ancestor that is both enabled and hot, found below any
            // popup boundary.
            while ((_P_ != null) && (
                    !_P_.IsEnabled || !_P_.IsHot))
            {
                if (_P_.GetFlags(Element.ElementFlags.Popup))
                {
                    return false;
                }
                _P_ = _P_.Parent;
            }
            return (_P_ != null);
        }

        internal static bool IsHostChainEnabled(XRibbonElement _XRE_)
        {
            bool _R_ = false;
            if (_XRE_.IsEnabled && _XRE_.IsVisible)
            {
                Control _E_ = _XRE_.HostControl;
                if (_E_ != null)
                {
                    _R_ = true;
                    // Every control up to the top level must be enabled and visible. A missing
                    // host control yields false.
                    while (_E_ != null)
                    {
                        if (!_E_.Enabled || !_E_.Visible)
                        {
                            _R_ = false;
                            break;
                        }
                        _E_ = _E_.Parent;
                    }
                }
            }
            return _R_;
        }

        /// <summary>
        /// Gets a font from a specified <see cref="IRibbonItem"/>.
        /// </summary>
        /// <param name="item">ribbon item from which the font is retrieved.</param>
        /// <returns>font from the specified <see cref="IRibbonItem"/>.</returns>
        public static Font GetFont(IRibbonItem item)
        {
            // The search starts at the owner, not the item itself. It returns the first ribbon or
            // status bar font found, or the system message box font.
            while (item != null)
            {
                item = item.Owner;
                MellaRa _OR_ = item as MellaRa;
                if ((_OR_ != null) && (_OR_.Font != null)) return _OR_.Font;
                C1StatusBar _OSB_ = item as C1StatusBar;
                if ((_OSB_ != null) && (_OSB_.Font != null)) return _OSB_.Font;
            }
            return SystemFonts.MessageBoxFont;
        }

        /// <summary>
        /// Styles are tried in order Regular, Italic, Bold. Null is returned when the family has
        /// none of them.
        /// </summary>
        internal static Font CreateFontWithAvailableStyle(FontFamily _FF_, float _S_)
        {
            if (_FF_.IsStyleAvailable(FontStyle.Regular))
                return new Font(_FF_, _S_, FontStyle.Regular);
            if (_FF_.IsStyleAvailable(FontStyle.Italic))
                return new Font(_FF_, _S_, FontStyle.Italic);
            if (_FF_.IsStyleAvailable(FontStyle.Bold))
                return new Font(_FF_, _S_, FontStyle.Bold);
            return null;
        }

        /// <summary>
        /// Removes the items in the <see cref="RibbonContextualTabGroup"/> from the specified
        /// <see cref="RibbonQat"/>.
        /// </summary>
        /// <param name="qat"><see cref="RibbonQat"/> from which to remove the items.</param>
        /// <param name="tabGroup"><see cref="RibbonContextualTabGroup"/> to remove from
        /// the <see cref="RibbonQat"/>.</param>
        public static void RemoveFromQat(RibbonQat qat,
            RibbonContextualTabGroup tabGroup)
        {
            foreach (RibbonTab _RT_ in tabGroup.Tabs)
            {
                RemoveFromQat(qat, _RT_);
            }
        }

        /// <summary>
        /// Removes the items in the <see cref="RibbonTab"/> from the specified
        /// <see cref="RibbonQat"/>.
        /// </summary>
        /// <param name="qat"><see cref="RibbonQat"/> from which to remove the items.</param>
        /// <param name="tab"><see cref="RibbonTab"/> to remove from
        /// the <see cref="RibbonQat"/>.</param>
        public static void RemoveFromQat(RibbonQat qat, RibbonTab tab)
        {
            RibbonGroupCollection _RGC_ = tab.Groups;
            foreach (RibbonGroup _RG_ in _RGC_)
            {
                _RGC_.RemoveGroupFromQat(_RG_);
            }
        }

        internal static void DetachGroupFromQat(RibbonQat _Qa_, RibbonGroup _RG_)
        {
            RibbonItemCollection _RIC_ = _RG_.Items;
            // The child items are taken off the quick-access toolbar first, then the group's own
            // entry.
            foreach (RibbonItem _RI_ in _RIC_)
            {
                _RIC_.RemoveItemFromQat(_RI_);
            }
            RibbonQatItemCollection _QC_ = _Qa_.Items;
            int _R_ = _QC_.IndexOf(_RG_);
            if (_R_ >= 0)
            {
                RibbonItem _I_ = _QC_[_R_];
                // The entry is detached before it is removed and disposed, so disposing it does
                // not affect the source group.
                _I_.Detach();
                _QC_.RemoveAt(_R_);
                _I_.Dispose();
            }
            // A group can appear in both the toolbar and its menu, so both lists are cleared.
            _QC_ = _Qa_.MenuItems;
            _R_ = _QC_.IndexOf(_RG_);
            if (_R_ >= 0)
            {
                RibbonItem _I_ = _QC_[_R_];
                _I_.Detach();
                _QC_.RemoveAt(_R_);
                _I_.Dispose();
            }
        }

        internal static void DetachItemFromQat(RibbonQat _Qa_, RibbonItem _RI_)
        {
            // All three child lists are cleared before the item's own toolbar and menu entries are
            // removed.
            RibbonItemCollectionBase _RIC_ = _RI_.GetItems(ItemListType.Items);
            if (_RIC_ != null)
            {
                foreach (RibbonItem _I_ in _RIC_)
                {
                    _RIC_.RemoveItemFromQat(_I_);
                }
            }
            _RIC_ = _RI_.GetItems(ItemListType.RightPaneItems);
            if (_RIC_ != null)
            {
                foreach (RibbonItem _I_ in _RIC_)
                {
                    _RIC_.RemoveItemFromQat(_I_);
                }
            }
            _RIC_ = _RI_.GetItems(ItemListType.ExtraItems);
            if (_RIC_ != null)
            {
                foreach (RibbonItem _I_ in _RIC_)
                {
                    _RIC_.RemoveItemFromQat(_I_);
                }
            }
            RibbonQatItemCollection _QC_ = _Qa_.Items;
            int _R_ = ((RibbonItemCollectionBase)_QC_).IndexOf(_RI_);
            if (_R_ >= 0)
            {
                RibbonItem _I_ = _QC_[_R_];
                _I_.Detach();
                _QC_.RemoveAt(_R_);
                _I_.Dispose();
            }
            _QC_ = _Qa_.MenuItems;
            _R_ = ((RibbonItemCollectionBase)_QC_).IndexOf(_RI_);
            if (_R_ >= 0)
            {
                RibbonItem _I_ = _QC_[_R_];
                _I_.Detach();
                _QC_.RemoveAt(_R_);
                _I_.Dispose();
            }
        }

        internal static bool FindItemByName(string _N_,
            RibbonItemCollectionBase _O_, ref System.ComponentModel.Component _C_)
        {
            ArrayList _L_ = _O_.GetInnerList();
            // Each level is checked in full before any child list is searched. The first match
            // wins, looking in Items, then RightPaneItems, then ExtraItems.
            for (int _I_ = 0; _I_ < _L_.Count; _I_++)
            {
                if (_N_.Equals(((RibbonItem)_L_[_I_]).Name))
                {
                    _C_ = (System.ComponentModel.Component)_L_[_I_];
                    return true;
                }
            }
            for (int _I_ = 0; _I_ < _L_.Count; _I_++)
            {
                IRibbonItem _RI_ = (IRibbonItem)_L_[_I_];
                _O_ = _RI_.GetItems(ItemListType.Items);
                if ((_O_ != null) &&
                    FindItemByName(_N_, _O_, ref _C_))
                {
                    return true;
                }
                _O_ = _RI_.GetItems(ItemListType.RightPaneItems);
                if ((_O_ != null) &&
                    FindItemByName(_N_, _O_, ref _C_))
                {
                    return true;
                }
                _O_ = _RI_.GetItems(ItemListType.ExtraItems);
                if ((_O_ != null) &&
                    FindItemByName(_N_, _O_, ref _C_))
                {
                    return true;
                }
            }
            return false;
        }

        internal static string GetMnemonicKey(string _T_)
        {
            var sb = new StringBuilder();
            if (_T_ != null)
            {
                int _I_ = -1;
                while (++_I_ < _T_.Length)
                {
                    char _C_ = _T_[_I_];
                    // An ampersand marks the next character as the key. "&&" is a literal
                    // ampersand and a trailing '&' is ignored. Every marked character is added, so
                    // "&File" gives "F" and "A&&B" gives "".
                    if (_C_ == '&')
                    {
                        _I_++;
                        if (_I_ < _T_.Length)
                        {
                            _C_ = _T_[_I_];
                            if (_C_ != '&')
                            {
                                sb.Append(_T_.Substring(_I_, 1).ToUpper(CultureInfo.CurrentCulture));
                            }
                        }
                    }
                }
            }
            return sb.ToString();
        }

        internal static string GetQatShortcutLabel(IRibbonItem _IT_)
        {
            int _CO_ = 1;
            RibbonQatItemCollection _PC_ = (_IT_.Owner as RibbonQat).Items;
            for (int _I_ = 0; _I_ < _PC_.Count; _I_++)
            {
                RibbonItem _CI_ = _PC_[_I_];
                // Only items before this one are counted, so hidden or non-key-tip items do not
                // use up a number.
                if ((object)_CI_ == (object)_IT_) break;
                XRibbonElement _XCI_ = _CI_.XRibbonElement;
                if ((_XCI_ is IKeyTipItem) &&
                    _XCI_.Visible)
                {
                    _CO_++;
                }
            }
            string _R_;
            // Labels follow the position among visible key-tip items. Items 1 to 9 get "1" to "9".
            // Items 10 to 18 count down from "09" to "01". Items 19 to 44 get "0A" to "0Z". Later
            // items get an empty label.
            if (_CO_ <= 9)
            {
                _R_ = _CO_.ToString();
            }
            else if (_CO_ <= 18)
            {
                _R_ = (19 - _CO_).ToString("00");
            }
            else if (_CO_ <= 44)
            {
                _R_ = "0" + ((char)(0x41 + (_CO_ - 19))).ToString();
            }
            else
            {
                _R_ = string.Empty;
            }
            return _R_;
        }

        internal static bool IsControlObjectVisible(object _O_)
        {
            Control _C_ = _O_ as Control;
            return (_C_ != null) && IsEffectivelyVisible(_C_);
        }

        internal static bool IsEffectivelyVisible(Control _C_)
        {
            if (!_C_.Enabled ||
                !_C_.Visible)
                return false;
            return (_C_.Parent == null) ? true : IsEffectivelyVisible(_C_.Parent);
        }

        internal static IEnumerable<IMnemonicElement> FindMnemonicElements(Element _E_, char _C_)
        {
            // Hidden or disabled elements and all their descendants are skipped. A match yields
            // the nearest mnemonic ancestor, not the content element itself.
            if (_E_.IsVisible && _E_.IsEnabled)
            {
                ContentElement _CE_ = _E_ as ContentElement;
                if ((_CE_ != null) &&
                    (_CE_.RenderStyle.HotkeyPrefix != System.Drawing.Text.HotkeyPrefix.None) &&
                    ((_CE_.GetValue() as string) is string _MT_) &&
                    Control.IsMnemonic(_C_, _MT_) &&
                    ((_CE_.GetParentOfType(typeof(IMnemonicElement))) is IMnemonicElement _MP_))
                {
                    yield return _MP_;
                }
                if (_E_.HasChildren)
                {
                    foreach (Element _CCE_ in _E_.Children)
                    {
                        foreach (IMnemonicElement _CCMP_ in FindMnemonicElements(_CCE_, _C_))
                        {
                            yield return _CCMP_;
                        }
                    }
                }
            }
        }

        internal static void DrawRoundedShadow(Style _S_, Graphics _G_, Rectangle _R_, Color _H_)
        {
            using (
                GraphicsPath _BC_ = CreateRoundedPath(_S_, _R_)
            )
            {
                // Four layers are drawn, each one pixel lower, with alpha 110, 80, 50 and 20. The
                // shadow fades with distance.
                for (int _OC_ = 1; _OC_ <= 4; _OC_++)
                {
                    Rectangle _TR_ = _R_;
                    _TR_.Offset(0, _OC_);
                    using (GraphicsPath _CC_ = CreateRoundedPath(_S_, _TR_))
                    {
                        using (Region _OR_ = new Region(_CC_))
                        {
                            using (Brush _B_ = new SolidBrush(
                                 Color.FromArgb(140 - (30 * _OC_), _H_)))
                            {
                                // Cutting out the unshifted shape leaves only the strip below it,
                                // so the shadow never covers the element itself.
                                _OR_.Exclude(_BC_);
                                _G_.FillRegion(_B_, _OR_);
                            }
                        }
                    }
                }
            }
        }

        private static GraphicsPath CreateRoundedPath(Style _S_, Rectangle _R_)
        {
            // With no corner rounding, a plain rectangle is used.
            if (!_S_.Corners.IsEmpty)
            {
                GraphicsPath _GP_ = new GraphicsPath();
                AddRoundedPath(_S_, _GP_, _R_, Thickness.Empty);
                return _GP_;
            }
            else
            {
                GraphicsPath _GP_ = new GraphicsPath();
                _GP_.AddRectangle(_R_);
                return _GP_;
            }
        }

        private static void AddRoundedPath(Style _S_, GraphicsPath _GP_, Rectangle _BR_, Thickness _W_)
        {
            Corners _BC_ = _S_.Corners;
            if (_S_.RightToLeft)
            {
                _BC_ = _BC_.SwapLeftRight();
            }
            Rectangle _BCT_ = GetCornerRect(_BR_,
                        _BC_.LeftTop - _W_.Left,
                        _BC_.LeftTop - _W_.Top);
            Rectangle _BCB_ = GetCornerRect(_BR_,
                        _BC_.RightTop - _W_.Right,
                        _BC_.RightTop - _W_.Top);
            Rectangle _IC_ = GetCornerRect(_BR_,
                        _BC_.LeftBottom - _W_.Left,
                        _BC_.LeftBottom - _W_.Bottom);
            Rectangle _OR_ = GetCornerRect(_BR_,
                        _BC_.RightBottom - _W_.Right,
                        _BC_.RightBottom - _W_.Bottom);
            // The corner boxes start at the top-left, so the right and bottom ones are moved flush
            // to the far edges.
            _BCB_.X = _BR_.Right - _BCB_.Width;
            _OR_.X = _BR_.Right - _OR_.Width;
            _IC_.Y = _BR_.Bottom - _IC_.Height;
            _OR_.Y = _BR_.Bottom - _OR_.Height;
            _GP_.AddLine(
                _BCT_.X + (_BCT_.Width / 2),
                _BCT_.Y,
                _BCB_.X + (_BCB_.Width / 2),
                _BCB_.Y);
            // An arc is added only when its box has size, so a zero radius gives a square corner.
            // The one-pixel width and height trims keep the right and bottom arcs inside the
            // bounds.
            if ((_BCB_.Width > 1) && (_BCB_.Height > 0))
                _GP_.AddArc(
                    _BCB_.X, _BCB_.Y,
                    _BCB_.Width - 1, _BCB_.Height,
                    270, 90);
            _GP_.AddLine(
                _BCB_.Right,
                _BCB_.Y + (_BCB_.Height / 2),
                _OR_.Right,
                _OR_.Bottom - (_OR_.Height / 2));
            if ((_OR_.Width > 1) && (_OR_.Height > 1))
                _GP_.AddArc(
                    _OR_.X, _OR_.Y,
                    _OR_.Width - 1, _OR_.Height - 1,
                    0, 90);
            _GP_.AddLine(
                _OR_.Right - (_OR_.Width / 2),
                _OR_.Bottom,
                _IC_.X + (_IC_.Width / 2),
                _IC_.Bottom);
            if ((_IC_.Width > 0) && (_IC_.Height > 1))
                _GP_.AddArc(
                    _IC_.X, _IC_.Y,
                    _IC_.Width, _IC_.Height - 1,
                    90, 90);
            _GP_.AddLine(
                _IC_.X,
                _IC_.Bottom - (_IC_.Height / 2),
                _BCT_.X,
                _BCT_.Y + (_BCT_.Height / 2));
            if ((_BCT_.Width > 0) && (_BCT_.Height > 0))
                _GP_.AddArc(
                    _BCT_.X, _BCT_.Y,
                    _BCT_.Width, _BCT_.Height,
                    180, 90);
        }

        /// <summary>
        /// Each corner box is twice the radius, capped at half the bounds and never negative.
        /// Example: width 40 and radius 6 give min(20, 12) = 12.
        /// </summary>
        private static Rectangle GetCornerRect(Rectangle _R_, int _W_, int _H_)
        {
            _R_.Width = Math.Max(
                    0, Math.Min(_R_.Width / 2, 2 * _W_));
            _R_.Height = Math.Max(
                    0, Math.Min(_R_.Height / 2, 2 * _H_));
            return _R_;
        }
    }
}
