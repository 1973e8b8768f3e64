/*
 * Keeps the text, subtitle, selected flag and hosted control of a backstage tab shared by several
 * synchronized elements. Each setter stores the new value and pushes it to every element in
 * SyncElements. ApplyState copies all four values onto one element before the base class applies
 * its own state. Every synchronized element is expected to be a BackstageTabElement, or the cast
 * gives null and the assignment throws.
 */
using System;
using System.Windows.Forms;

using C1.Framework;
using C1.Win.Ribbon;

internal class SharedItemState : C1.Win.Ribbon.SharedItem
{
    private string _Text_ = string.Empty;
    /// <summary>
    /// Holds the value shown as each element's Subtitle, set through Mnemonic.
    /// </summary>
    private string _AK_ = string.Empty;
    private bool _Pressed_;
    private Control _IA_;

    internal SharedItemState(BackstageTabElement _RE_) : base(_RE_)
    {
    }

    /// <summary>
    /// Used to bring a single element up to the current shared values.
    /// </summary>
    internal override void ApplyState(XRibbonElement _RE_)
    {
        (_RE_ as BackstageTabElement).IsSelected2 = _Pressed_;
        (_RE_ as BackstageTabElement).Text = _Text_;
        (_RE_ as BackstageTabElement).Subtitle = _AK_;
        (_RE_ as BackstageTabElement).HostedControl = _IA_;
        base.ApplyState(_RE_);
    }

    internal string Text
    {
        get
        {
            return _Text_;
        }
        set
        {
            // Assigning the current value again leaves the synchronized elements untouched.
            if (_Text_ != value)
            {
                _Text_ = value;
                foreach (XRibbonElement _RE_ in SyncElements)
                {
                    (_RE_ as BackstageTabElement).Text = value;
                }
            }
        }
    }

    internal string Mnemonic
    {
        get
        {
            return _AK_;
        }
        set
        {
            // Null becomes an empty string and other values are upper-cased in the current culture
            // before comparing, so "f" and "F" count as the same value.
            if (value != null)
            {
                value = value.ToUpper(
                    System.Globalization.CultureInfo.CurrentCulture);
            }
            else value = string.Empty;
            if (_AK_ != value)
            {
                _AK_ = value;
                foreach (XRibbonElement _RE_ in SyncElements)
                {
                    (_RE_ as BackstageTabElement).Subtitle = value;
                }
            }
        }
    }

    internal bool Checked
    {
        get
        {
            return _Pressed_;
        }
        set
        {
            if (_Pressed_ != value)
            {
                _Pressed_ = value;
                foreach (XRibbonElement _RE_ in SyncElements)
                {
                    (_RE_ as BackstageTabElement).IsSelected2 = value;
                }
            }
        }
    }

    internal Control TargetControl
    {
        get
        {
            return _IA_;
        }
        set
        {
            if (_IA_ != value)
            {
                _IA_ = value;
                foreach (XRibbonElement _RE_ in SyncElements)
                {
                    (_RE_ as BackstageTabElement).HostedControl = _IA_;
                }
            }
        }
    }

    internal event EventHandler Selected;

    internal event EventHandler Deselected;

    /// <summary>
    /// Returns the raw delegate, which is null when nothing is subscribed.
    /// </summary>
    internal EventHandler GetSelectedHandler()
    {
        return Selected;
    }
    internal EventHandler GetDeselectedHandler()
    {
        return Deselected;
    }
}
