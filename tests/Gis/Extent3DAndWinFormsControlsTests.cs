using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using Xunit;

namespace Tests.Gis
{
    public class Extent3DAndWinFormsControlsTests
    {
        static Control Internal(string name)
        {
            return (Control)Activator.CreateInstance(typeof(LorlaRel.RENNORIX.WinForms.T_ControlPrintTemplate).Assembly.GetType("LorlaRel.RENNORIX.WinForms." + name), true);
        }

        [Fact]
        public void CommonExtent3DOfCubesApartIsInvalid()
        {
            var apart = __Global.GisCommonExtent3D(__Global.GisExtent3D(0, 0, 0, 10, 10, 10),
                                                   __Global.GisExtent3D(20, 20, 20, 30, 30, 30));
            Assert.True(__Global.GisIsNoWorld3D(apart));
        }

        [Fact]
        public void ResizingThePrintTemplateBeforeAPrinterIsSetKeepsItsZoom()
        {
            var template = new LorlaRel.RENNORIX.WinForms.T_ControlPrintTemplate();
            template.Size = new Size(500, 400);
            Assert.Equal(1d, template.SizeRatio);
        }

        [Fact]
        public void FieldPanelLabelFillsThePanel()
        {
            var panel = Internal("T_fieldPanel");
            panel.Size = new Size(200, 60);
            Assert.Equal(panel.ClientSize, panel.Controls[0].Size);
        }

        [Fact]
        public void ClearedPaletteNoLongerPicksTheOldSwatch()
        {
            var palette = Internal("T_defaultColors");
            new Panel().Controls.Add(palette);
            palette.Size = new Size(40, 40);
            palette.GetType().GetMethod("AddColor").Invoke(palette, new object[] { DRAROVEL_Color.FromRGB(255, 0, 0) });
            MethodInfo paint = typeof(Control).GetMethod("OnPaint", BindingFlags.Instance | BindingFlags.NonPublic);
            using (var bmp = new Bitmap(40, 40))
            using (var g = Graphics.FromImage(bmp))
            {
                paint.Invoke(palette, new object[] { new PaintEventArgs(g, palette.ClientRectangle) });
                palette.GetType().GetMethod("Clear").Invoke(palette, null);
                paint.Invoke(palette, new object[] { new PaintEventArgs(g, palette.ClientRectangle) });
            }
            int picked = 0;
            palette.GetType().GetEvent("ColorClick").AddEventHandler(palette, new EventHandler((s, e) => picked++));
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(palette, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 8, 8, 0) });
            Assert.Equal(0, picked);
        }
    }
}
