// Stand-in for the vendor's C1.Win.C1Input assembly: its button, label, picture box and text editors on the
// WinForms controls. Only the members that the parts call; written from those callers.
using System;
using System.Globalization;
using System.Windows.Forms;

namespace C1.Win.C1Input
{
    public class C1Button : Button { }

    public class C1Label : Label { }

    public class C1PictureBox : PictureBox { }

    /// <summary>A text box whose Value is its text as an object; an empty text is DBNull.</summary>
    public class C1TextBox : TextBox
    {
        public virtual object Value
        {
            get => Text.Length == 0 ? (object)DBNull.Value : Text;
            set => Text = value == null || value == DBNull.Value ? "" : Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }

    /// <summary>A text box for numbers: Value is the text read as a decimal, DBNull while it is empty or no number.</summary>
    public class C1NumericEdit : C1TextBox
    {
        public C1NumericEdit() { TextAlign = HorizontalAlignment.Right; }
        public override object Value
        {
            get => decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out var d) ? (object)d : DBNull.Value;
            set => base.Value = value;
        }
    }
}
