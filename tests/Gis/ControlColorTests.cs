using System;
using System.Reflection;
using System.Windows.Forms;
using LorlaRel.RENNORIX.PVL;
using Xunit;

namespace Tests.Gis
{
    public class ControlColorTests
    {
        static DRAROVEL_PvlEdit Edit(object form, string name)
        {
            return (DRAROVEL_PvlEdit)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        // The colour dialog in the notation of the given index (1 HSL, 2 HSV), opaque.
        static DRAROVEL_ControlColor ColorDialogIn(int notation)
        {
            var form = new DRAROVEL_ControlColor(new Form());
            Edit(form, "edtColorAlpha").Text = "255";
            var type = (DRAROVEL_PvlComboBox)typeof(DRAROVEL_ControlColor).GetField("cmbColorType", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            type.ItemIndex = notation;
            return form;
        }

        static string Rgb(DRAROVEL_ControlColor form)
        {
            return Edit(form, "edtColorRGB_R").Text + "," + Edit(form, "edtColorRGB_G").Text + "," + Edit(form, "edtColorRGB_B").Text;
        }

        [Fact]
        public void HsvWithNoSaturationIsGrey()
        {
            var form = ColorDialogIn(2);
            Edit(form, "edtColorHSL_H").Text = "0";
            Edit(form, "edtColorHSL_S").Text = "0";
            Edit(form, "edtColorHSV_V").Text = "100";
            Assert.Equal("255,255,255", Rgb(form));
        }

        [Fact]
        public void AHueTypedInHsvModeConvertsThroughHsv()
        {
            var form = ColorDialogIn(2);
            Edit(form, "edtColorHSL_S").Text = "100";
            Edit(form, "edtColorHSV_V").Text = "100";
            Edit(form, "edtColorHSL_H").Text = "120";
            Assert.Equal("0,255,0", Rgb(form));
        }

        [Fact]
        public void AnRgbColourTypedInHslModeShowsItsHslSaturation()
        {
            var form = ColorDialogIn(1);
            Edit(form, "edtColorRGB_R").Text = "255";
            Edit(form, "edtColorRGB_G").Text = "128";
            Edit(form, "edtColorRGB_B").Text = "128";
            Assert.Equal("100", Edit(form, "edtColorHSL_S").Text);
        }

        [Fact]
        public void ExecuteInAPercentNotationShowsAlphaAsAPercent()
        {
            var form = ColorDialogIn(1);
            // Closes the dialog once Execute has shown it.
            EventHandler close = (sender, e) => { foreach (Form f in Application.OpenForms) if (f.Modal) { f.Close(); break; } };
            Application.Idle += close;
            try
            {
                form.Execute(LorlaRel.RENNORIX.DRAROVEL_Color.FromARGB(255, 10, 20, 30));
            }
            finally
            {
                Application.Idle -= close;
            }
            Assert.Equal("100", Edit(form, "edtColorAlpha").Text);
        }
    }
}
