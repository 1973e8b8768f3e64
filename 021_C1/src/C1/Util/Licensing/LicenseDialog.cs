/*
 * Builds and fills a modal WinForms dialog that reports a product's license state. The constructor
 * stores the product, the license data and an optional About callback. It then builds the fixed
 * control tree and only after that calls ConfigureContent. ConfigureContent reads the state, the
 * design-time flag and the remaining days, and takes every caption from LicenseResource. At design
 * time it shows a read-only detail box; otherwise it shows an activation link, an optional upgrade
 * link and the About button. The link handlers open fixed targets through the shell and ignore
 * failures.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using GrapeCity.Common.Resources;
#pragma warning disable
namespace C1.Util.Licensing
{
    // LicenseDialog
    class LicenseDialog<T> : Form where T : ProductInfo, new()
    {
        // Member variables
        private T product;
        /// <summary>
        /// Source of the state, the remaining days and the design-time flag, and at design time
        /// also of the base date, machine and licensee shown in the detail box.
        /// </summary>
        private ILicenseData<T> licenseData;
        /// <summary>
        /// Callback behind the About button; null keeps the button hidden.
        /// </summary>
        private Action showAboutBox;
        private System.ComponentModel.IContainer components;

        // GUI controls
        protected Panel HeaderPanel;
        protected Label HeaderText;
        protected PictureBox HeaderIcon;
        protected Panel FooterPanel;
        protected Button AboutButton;
        protected Button OkButton;
        protected FlowLayoutPanel BodyPanel;
        protected Label BodyText;
        protected LinkLabel BodyWebLink;
        protected LinkLabel BodyActivateLink;
        protected Label BodyDetailHeader;
        protected TextBox BodyDetail;

        public LicenseDialog(T product, ILicenseData<T> licenseData, Action showAboutBox)
        {
            this.product = product;
            this.licenseData = licenseData;
            this.showAboutBox = showAboutBox;
            // The controls must exist before ConfigureContent sets their text, colors and
            // handlers, so these two calls cannot swap places.
            InitializeComponent();
            ConfigureContent();
            // the About Box is not available - hide correspondent button
            if (this.showAboutBox == null)
                AboutButton.Visible = false;
            // Keeps the dialog above all non-topmost windows while it is open.
            TopMost = true;
        }

        /// <summary>
        /// Moves focus to OK on every activation, so keyboard input lands on OK each time the
        /// dialog regains focus.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            if (OkButton != null)
                OkButton.Focus();
            base.OnActivated(e);
        }

        /// <summary>
        /// Picks the header look from the style that LicenseResource maps the state to: each of the
        /// three styles sets its own icon and colors, and any other style keeps the default header.
        /// The isDesignTime flag then chooses between two body layouts.
        /// </summary>
        protected virtual void ConfigureContent()
        {
            var currentProduct = product;
            bool isDesignTime = licenseData.IsDesignTime;
            var state = licenseData.State;
            var remainingDays = licenseData.GetRemainingDays();
            LicenseStyle style;
            switch (style = LicenseResource.a(licenseData.State))
            {
                case LicenseStyle.a:
                    {
                        HeaderIcon.Image = new System.Drawing.Bitmap(LicenseResource.az);
                        HeaderPanel.BackColor = System.Drawing.Color.Green;
                        HeaderText.ForeColor = System.Drawing.Color.White;
                        break;
                    }
                case LicenseStyle.b:
                    {
                        HeaderIcon.Image = new System.Drawing.Bitmap(LicenseResource.ba);
                        HeaderPanel.BackColor = System.Drawing.Color.Orange;
                        HeaderText.ForeColor = System.Drawing.Color.Black;
                        break;
                    }
                case LicenseStyle.c:
                    {
                        HeaderIcon.Image = new System.Drawing.Bitmap(LicenseResource.ay);
                        HeaderPanel.BackColor = System.Drawing.Color.Orange;
                        HeaderText.ForeColor = System.Drawing.Color.Black;
                        break;
                    }
                default:
                    break;
            }
            Icon = new System.Drawing.Icon(LicenseResource.bb);
            Text = LicenseResource.b();
            HeaderText.Text = LicenseResource.g(currentProduct, isDesignTime, state, remainingDays);
            HeaderText.Font = new System.Drawing.Font(Control.DefaultFont.FontFamily, Control.DefaultFont.Size * 1.25f);
            LicenseInfo2 upgradeTarget;
            // Besides the body text, this call returns through upgradeTarget which promotion link
            // applies. LicenseInfo2.a means none; each of b to f attaches its own handler, e.g. c
            // wires OpenSecondLink.
            BodyText.Text = LicenseResource.i(currentProduct, isDesignTime, state, remainingDays, out upgradeTarget);
            // Run-time layout: the details are hidden, and the activation link is shown and wired
            // to open the license manager.
            if (!isDesignTime)
            {
                BodyDetailHeader.Visible = false;
                BodyDetail.Visible = false;
                BodyActivateLink.Visible = true;
                BodyActivateLink.Text = LicenseResource.k();
                BodyActivateLink.LinkClicked += ActivateLicense;
                // Upgrade promotion links
                if (upgradeTarget != LicenseInfo2.a)
                {
                    BodyWebLink.Visible = true;
                    BodyWebLink.Text = LicenseResource.l(upgradeTarget);
                    switch (upgradeTarget)
                    {
                        case LicenseInfo2.b:
                            BodyWebLink.LinkClicked += OpenFirstLink;
                            break;
                        case LicenseInfo2.c:
                            BodyWebLink.LinkClicked += OpenSecondLink;
                            break;
                        case LicenseInfo2.d:
                            BodyWebLink.LinkClicked += OpenThirdLink;
                            break;
                        case LicenseInfo2.e:
                            BodyWebLink.LinkClicked += OpenFourthLink;
                            break;
                        case LicenseInfo2.f:
                            BodyWebLink.LinkClicked += OpenFifthLink;
                            break;
                    }
                }
                AboutButton.Text = LicenseResource.d();
                // The About button is shown only when a callback exists; the lambda invokes that
                // callback on each click.
                if (showAboutBox == null)
                {
                    AboutButton.Visible = false;
                }
                else
                {
                    AboutButton.Visible = true;
                    AboutButton.Click += (sender, e) =>
                    {
                        showAboutBox();
                    };
                }
            }
            else
            {
                // Design-time layout: the detail box lists the base date, machine and licensee.
                // The links and About stay hidden, since their handlers are wired only in the
                // run-time branch.
                BodyDetailHeader.Visible = true;
                BodyDetailHeader.Text = LicenseResource.f();
                BodyDetail.Visible = true;
                BodyDetail.Text = LicenseResource.m(currentProduct, isDesignTime, state, licenseData.BaseDate, licenseData.Machine, licenseData.Licensee);
                BodyWebLink.Visible = false;
                BodyActivateLink.Visible = false;
                AboutButton.Visible = false;
            }
            OkButton.Text = LicenseResource.c();
        }

        /// <summary>
        /// Hands activation to the license manager of the provider base class; the dialog does
        /// nothing else here.
        /// </summary>
        protected void ActivateLicense(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LicenseProviderBase<T>.OpenLicenseManager();
        }

        /// <summary>
        /// Opens LicenseLinks.a through the shell. UseShellExecute lets the system choose a handler
        /// for the target instead of starting it as a program. Any failure is swallowed, so a click
        /// never throws.
        /// </summary>
        protected void OpenFirstLink(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start(new ProcessStartInfo { FileName = LicenseLinks.a, UseShellExecute = true });
            }
            catch { }
        }

        /// <summary>
        /// Same pattern as OpenFirstLink with LicenseLinks.b; the next three handlers use c, d and
        /// e.
        /// </summary>
        protected void OpenSecondLink(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start(new ProcessStartInfo { FileName = LicenseLinks.b, UseShellExecute = true });
            }
            catch { }
        }

        protected void OpenThirdLink(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start(new ProcessStartInfo { FileName = LicenseLinks.c, UseShellExecute = true });
            }
            catch { }
        }

        protected void OpenFourthLink(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start(new ProcessStartInfo { FileName = LicenseLinks.d, UseShellExecute = true });
            }
            catch { }
        }

        protected void OpenFifthLink(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start(new ProcessStartInfo { FileName = LicenseLinks.e, UseShellExecute = true });
            }
            catch { }
        }

        /// <summary>
        /// Disposes the designer container when one is present, then lets the base form dispose
        /// itself and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed layout: a header docked top with the icon and wrapping text, a footer
        /// docked bottom with About on the left and OK on the right, and a top-down, non-wrapping
        /// body filling the rest. BodyPanel is added first so it is docked last and takes only the
        /// space the header and footer leave. OK is both AcceptButton and CancelButton, so Enter
        /// and Esc both close the dialog with DialogResult.OK. GrowAndShrink auto-sizing fits the
        /// form to its content.
        /// </summary>
        private void InitializeComponent()
        {
            HeaderPanel = new Panel();
            HeaderText = new Label();
            HeaderIcon = new PictureBox();
            FooterPanel = new Panel();
            AboutButton = new Button();
            OkButton = new Button();
            BodyPanel = new FlowLayoutPanel();
            BodyText = new Label();
            BodyWebLink = new LinkLabel();
            BodyActivateLink = new LinkLabel();
            BodyDetailHeader = new Label();
            BodyDetail = new TextBox();
            HeaderPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(HeaderIcon)).BeginInit();
            FooterPanel.SuspendLayout();
            BodyPanel.SuspendLayout();
            SuspendLayout();
            // headerPanel
            HeaderPanel.AutoSize = true;
            HeaderPanel.Controls.Add(HeaderText);
            HeaderPanel.Controls.Add(HeaderIcon);
            HeaderPanel.Dock = DockStyle.Top;
            HeaderPanel.Location = new System.Drawing.Point(0, 0);
            HeaderPanel.Name = "headerPanel";
            HeaderPanel.Padding = new Padding(2);
            HeaderPanel.Size = new System.Drawing.Size(400, 50);
            HeaderPanel.TabIndex = 0;
            // headerText
            HeaderText.AutoSize = true;
            HeaderText.Location = new System.Drawing.Point(48, 7);
            HeaderText.Margin = new Padding(0, 5, 5, 5);
            HeaderText.MaximumSize = new System.Drawing.Size(345, 0);
            HeaderText.MinimumSize = new System.Drawing.Size(345, 0);
            HeaderText.Name = "headerText";
            HeaderText.Size = new System.Drawing.Size(345, 13);
            HeaderText.TabIndex = 0;
            // headerIcon
            HeaderIcon.Location = new System.Drawing.Point(7, 7);
            HeaderIcon.Margin = new Padding(5);
            HeaderIcon.Name = "headerIcon";
            HeaderIcon.Size = new System.Drawing.Size(36, 36);
            HeaderIcon.SizeMode = PictureBoxSizeMode.StretchImage;
            HeaderIcon.TabIndex = 0;
            HeaderIcon.TabStop = false;
            // footerPanel
            FooterPanel.AutoSize = true;
            FooterPanel.Controls.Add(AboutButton);
            FooterPanel.Controls.Add(OkButton);
            FooterPanel.Dock = DockStyle.Bottom;
            FooterPanel.Location = new System.Drawing.Point(0, 286);
            FooterPanel.Name = "footerPanel";
            FooterPanel.Size = new System.Drawing.Size(400, 38);
            FooterPanel.TabIndex = 2;
            // aboutButton
            AboutButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            AboutButton.AutoSize = true;
            AboutButton.Location = new System.Drawing.Point(7, 7);
            AboutButton.Margin = new Padding(5);
            AboutButton.Name = "aboutButton";
            AboutButton.Size = new System.Drawing.Size(80, 24);
            AboutButton.TabIndex = 0;
            AboutButton.UseVisualStyleBackColor = true;
            // okButton
            OkButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            OkButton.AutoSize = true;
            OkButton.DialogResult = DialogResult.OK;
            OkButton.Location = new System.Drawing.Point(313, 7);
            OkButton.Margin = new Padding(5);
            OkButton.Name = "okButton";
            OkButton.Size = new System.Drawing.Size(80, 24);
            OkButton.TabIndex = 1;
            OkButton.UseVisualStyleBackColor = true;
            // flowLayoutPanel1
            BodyPanel.AutoSize = true;
            BodyPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            BodyPanel.Controls.Add(BodyText);
            BodyPanel.Controls.Add(BodyWebLink);
            BodyPanel.Controls.Add(BodyActivateLink);
            BodyPanel.Controls.Add(BodyDetailHeader);
            BodyPanel.Controls.Add(BodyDetail);
            BodyPanel.Dock = DockStyle.Fill;
            BodyPanel.FlowDirection = FlowDirection.TopDown;
            BodyPanel.Location = new System.Drawing.Point(0, 50);
            BodyPanel.Name = "flowLayoutPanel1";
            BodyPanel.Padding = new Padding(2);
            BodyPanel.Size = new System.Drawing.Size(400, 236);
            BodyPanel.TabIndex = 1;
            BodyPanel.WrapContents = false;
            // bodyText
            BodyText.AutoSize = true;
            BodyText.Location = new System.Drawing.Point(7, 7);
            BodyText.Margin = new Padding(5);
            BodyText.MaximumSize = new System.Drawing.Size(386, 0);
            BodyText.MinimumSize = new System.Drawing.Size(386, 70);
            BodyText.Name = "bodyText";
            BodyText.Size = new System.Drawing.Size(386, 70);
            BodyText.TabIndex = 0;
            // bodyWebLink
            BodyWebLink.AutoSize = true;
            BodyWebLink.Location = new System.Drawing.Point(12, 82);
            BodyWebLink.Margin = new Padding(10, 0, 10, 0);
            BodyWebLink.Name = "bodyWebLink";
            BodyWebLink.Size = new System.Drawing.Size(0, 13);
            BodyWebLink.TabIndex = 1;
            // bodyActivateLink
            BodyActivateLink.AutoSize = true;
            BodyActivateLink.Location = new System.Drawing.Point(12, 95);
            BodyActivateLink.Margin = new Padding(10, 0, 10, 0);
            BodyActivateLink.Name = "bodyActivateLink";
            BodyActivateLink.Size = new System.Drawing.Size(0, 13);
            BodyActivateLink.TabIndex = 2;
            // bodyDetailHeader
            BodyDetailHeader.AutoSize = true;
            BodyDetailHeader.Location = new System.Drawing.Point(7, 113);
            BodyDetailHeader.Margin = new Padding(5, 5, 5, 0);
            BodyDetailHeader.Name = "bodyDetailHeader";
            BodyDetailHeader.Size = new System.Drawing.Size(0, 13);
            BodyDetailHeader.TabIndex = 3;
            // bodyDetail
            BodyDetail.Location = new System.Drawing.Point(7, 131);
            BodyDetail.Margin = new Padding(5);
            BodyDetail.Multiline = true;
            BodyDetail.Name = "bodyDetail";
            BodyDetail.ReadOnly = true;
            BodyDetail.Size = new System.Drawing.Size(386, 100);
            BodyDetail.TabIndex = 4;
            BodyDetail.WordWrap = false;
            // 
            // LicenseDialog
            // 
            AcceptButton = OkButton;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            BackColor = System.Drawing.SystemColors.Window;
            CancelButton = OkButton;
            ClientSize = new System.Drawing.Size(400, 324);
            Controls.Add(BodyPanel);
            Controls.Add(FooterPanel);
            Controls.Add(HeaderPanel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "LicenseDialog";
            StartPosition = FormStartPosition.CenterScreen;
            HeaderPanel.ResumeLayout(false);
            HeaderPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(HeaderIcon)).EndInit();
            FooterPanel.ResumeLayout(false);
            FooterPanel.PerformLayout();
            BodyPanel.ResumeLayout(false);
            BodyPanel.PerformLayout();
            ResumeLayout(false);
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            PerformLayout();
        }
    }
}
