using LorlaRel.RENNORIX.PVL;
using Xunit;

namespace Tests.Gis
{
    public class ValueValidatorTests
    {
        /// <summary>
        /// Keeps the text in a field and records whether the alarm or default font was last set.
        /// </summary>
        private class EditValidator : DRAROVEL_ValueValidator
        {
            public string Text = "";
            public bool Alarm;

            // As an edit control: setting the text raises its change event.
            protected override void setText(string _text) { Text = _text; doChangeValue(); }
            protected override string getText() { return Text; }
            protected override void setFontAlarm() { Alarm = true; }
            protected override void setFontDefault() { Alarm = false; }

            /// <summary>
            /// Writes the text directly and raises the change, the way typing would, instead of
            /// going through Value.
            /// </summary>
            public void Type(string _text) { Text = _text; doChangeValue(); }
        }

        [Fact]
        public void TypedTextIsCheckedForRangeAndDecimals()
        {
            // MaxVal 10 with one decimal: 12 is out of range, 3.25 has two decimals, and 7 passes.
            var v = new EditValidator { MaxVal = 10, Precision = 1 };
            v.Value = 2.5;
            Assert.Equal("2.5", v.Text);
            Assert.True(v.Valid());

            v.Type("12");
            Assert.True(v.Alarm);
            Assert.False(v.Valid());

            v.Type("3.25");
            Assert.True(v.Alarm);

            v.Type("7");
            Assert.False(v.Alarm);
            // Value follows the last valid text.
            Assert.Equal(7.0, v.Value);
        }
    }
}

namespace Tests.Gis
{
    public class ValueValidatorEditHelperTests
    {
        [Fact]
        public void TextBoxEditsAreValidatedAsTheyAreTyped()
        {
            using (var box = new System.Windows.Forms.TextBox())
            {
                var helper = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ValueValidatorEditHelper(box) { MaxVal = 10 };
                box.Text = "12";
                // Setting Text raises the change, so the check runs without a key press, and 12 is
                // above MaxVal.
                Assert.Equal(System.Drawing.Color.Red, box.ForeColor);
                box.Text = "5";
                Assert.NotEqual(System.Drawing.Color.Red, box.ForeColor);
                Assert.Equal(5.0, helper.Value);
            }
        }
    }
}
