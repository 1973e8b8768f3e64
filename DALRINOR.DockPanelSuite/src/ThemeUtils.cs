using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace DALRINOR.DockPanelSuite
{
    /// <summary>The colour schemes the user picks for all docking windows.</summary>
    public enum DockTheme
    {
        Light,
        Dark,
        Blue
    }

    /// <summary>
    /// The application-wide dock theme: the user's choice is kept in DockPanelTheme and put on every
    /// DockPanel of a form by SetDockPanelGlobalTheme.
    /// </summary>
    public static class ThemeUtils
    {
        public static DockTheme DockPanelTheme { get; set; } = DockTheme.Light;

        /// <summary>A new theme object for the current DockPanelTheme (a DockPanel needs its own).</summary>
        public static ThemeBase CreateTheme() => new RoadsoftDockPanelTheme(DockPanelTheme);

        /// <summary>Puts the current theme on each DockPanel within the control (the control itself included).</summary>
        public static void SetDockPanelGlobalTheme(Control control)
        {
            if (control == null)
            {
                return;
            }

            if (control is DockPanel panel)
            {
                panel.Theme = CreateTheme();
            }

            foreach (Control child in control.Controls)
            {
                SetDockPanelGlobalTheme(child);
            }
        }
    }

    /// <summary>
    /// The dock theme in the Light, Dark and Blue colours. DockPanelSuite 3.1.1 ships its drawing parts only
    /// with its built-in theme (the VS20xx themes are separate packages), so this theme takes those parts
    /// and sets its own colours.
    /// </summary>
    public class RoadsoftDockPanelTheme : ThemeBase
    {
        public RoadsoftDockPanelTheme(DockTheme scheme)
        {
            Scheme = scheme;
            var builtIn = (ThemeBase)Activator.CreateInstance(typeof(ThemeBase).Assembly.GetType("WeifenLuo.WinFormsUI.Docking.DefaultTheme"), true);
            foreach (var property in typeof(DockPanelExtender).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.CanWrite)
                {
                    property.SetValue(Extender, property.GetValue(builtIn.Extender));
                }
            }

            ColorPalette = new DockPanelColorPalette(new SchemePalette(scheme));
        }

        public DockTheme Scheme { get; }
    }

    /// <summary>Fills a dock colour palette with the colours of a DockTheme.</summary>
    internal sealed class SchemePalette : IPaletteFactory
    {
        private readonly DockTheme _Scheme;

        public SchemePalette(DockTheme scheme)
        {
            _Scheme = scheme;
        }

        public void Initialize(DockPanelColorPalette palette)
        {
            Color back, tab, text;
            switch (_Scheme)
            {
                case DockTheme.Dark:
                    back = Color.FromArgb(45, 45, 48); tab = Color.FromArgb(0, 122, 204); text = Color.White;
                    break;
                case DockTheme.Blue:
                    back = Color.FromArgb(41, 57, 85); tab = Color.FromArgb(255, 242, 157); text = Color.Black;
                    break;
                default:
                    back = Color.FromArgb(238, 238, 242); tab = Color.FromArgb(0, 122, 204); text = Color.White;
                    break;
            }

            palette.MainWindowActive.Background = back;
            palette.TabSelectedActive.Background = tab;
            palette.TabSelectedActive.Text = text;
            palette.ToolWindowCaptionActive.Background = tab;
            palette.ToolWindowCaptionActive.Text = text;
        }
    }
}
