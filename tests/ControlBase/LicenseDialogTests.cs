using System;
using System.Drawing;
using Xunit;

namespace Tests.ControlBase
{
    [Collection("ControlBase WinForms")]
    public class LicenseDialogTests
    {
        /// <summary>
        /// A minimal product that gives the dialog and validator a concrete type argument. It
        /// supplies only an identity and a display name.
        /// </summary>
        internal sealed class Product : ProductInfo
        {
            public override Guid ProductId => new Guid("0b5e3c1e-7d0a-4c53-9a57-3f5b0f6a8c11");
            public override string ProductName => "Test product";
        }

        /// <summary>
        /// Exposes the protected header controls so the test can check what the dialog shows for
        /// the validator it was given.
        /// </summary>
        private sealed class Probe : LicenseDialog<Product>
        {
            public Probe(LicenseKeyValidator<Product> v) : base(new Product(), v, null) { }
            public string Header => HeaderText.Text;
            public Color HeaderColor => HeaderPanel.BackColor;
        }

        [Theory]
        [InlineData(null)]
        [InlineData("abc;def")]
        public void EmptyOrWrongKeyIsReportedInvalid(string key)
        {
            // A null key and a key in the wrong shape must both leave the validator invalid before
            // the dialog is built.
            var validator = new LicenseKeyValidator<Product>(new LicenseInfo<Product>(key, true, DateTime.MinValue));
            Assert.False(validator.IsValid);
            using (var dialog = new Probe(validator))
            {
                Assert.Contains("invalid", dialog.Header);
                Assert.Equal(Color.Orange, dialog.HeaderColor);
            }
        }
    }
}
