/*
 * Shows a modal Windows Forms dialog that reports the license status of a product. The constructor
 * stores the product, the license and an optional About callback, builds the controls in
 * InitializeComponent, then calls ApplyLicenseState to fill them. The header icon and colours come
 * from the outcome mapped from the license state. When the license is not expired, the body shows
 * an activation link, an optional web link and the About button; when it is expired, it shows a
 * read-only detail box instead. The OK button is both the accept and the cancel button, so Enter
 * and Esc both close the dialog.
 */
using GrapeCity.Common;
using GrapeCity.Common.Resources;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Default LicenseDialog.
/// </summary>
/// <typeparam name="T"></typeparam>
internal class LicenseDialog<T> : Form where T : ProductBase, new()
{
    private T product;
    private ILicense<T> license;
    /// <summary>
    /// Null means the caller has no About action, and the About button stays hidden; otherwise it
    /// is invoked by the click handler attached in ApplyLicenseState.
    /// </summary>
    private Action onAboutButtonClick;

    private System.ComponentModel.IContainer components;

    protected Panel headerPanel;
    protected Panel footerPanel;
    protected Button aboutButton;

    protected Button okButton;
    protected Label headerText;
    protected PictureBox headerIcon;
    protected FlowLayoutPanel contentPanel;
    protected Label bodyText;
    protected LinkLabel bodyWebLink;
    protected LinkLabel bodyActivateLink;
    protected Label bodyDetailHeader;
    protected TextBox bodyDetail;

    public LicenseDialog(T p, ILicense<T> l, Action onAboutButtonClick)
    {
        this.product = p;
        this.license = l;
        this.onAboutButtonClick = onAboutButtonClick;

        this.InitializeComponent();
        // Must run after InitializeComponent, because it writes to the controls created there;
        // being virtual, an override runs here before any subclass constructor body.
        this.ApplyLicenseState();

        // Applied after ApplyLicenseState, so the About button is hidden without a callback even
        // if an override of ApplyLicenseState made it visible.
        if (this.onAboutButtonClick == null)
        {
            this.aboutButton.Visible = false;
        }

        this.TopMost = true;
    }

    protected override void OnActivated(System.EventArgs e)
    {
        // Moves focus to OK on every activation, so a key press lands on OK rather than on a link.
        this.okButton.Focus();
        base.OnActivated(e);
    }

    protected virtual void ApplyLicenseState()
    {
        var p = this.product;
        // Holds IsExpired; true selects the detail-box layout below, and false selects the
        // links-and-About layout.
        var evaluation = this.license.IsExpired;
        var type = this.license.LicenseState;
        var days = this.license.GetLicenseInfo();

        // Only the three outcomes below set an icon and colours; any other value keeps the
        // designer defaults.
        LicenseOutcome style = LicenseResource.GetOutcome(license.LicenseState);

        switch (style)
        {
            case LicenseOutcome.Granted:
                {
                    // thanks
                    headerIcon.Image = new Bitmap(LicenseResource.InfoImage);
                    headerPanel.BackColor = Color.Green;
                    headerText.ForeColor = Color.White;
                    break;
                }
            case LicenseOutcome.Denied:
                {
                    // alert
                    headerIcon.Image = new Bitmap(LicenseResource.WarningImage);
                    headerPanel.BackColor = Color.Orange;
                    headerText.ForeColor = Color.Black;
                    break;
                }
            case LicenseOutcome.Unknown:
                {
                    // error
                    headerIcon.Image = new Bitmap(LicenseResource.ErrorImage);
                    headerPanel.BackColor = Color.Orange;
                    headerText.ForeColor = Color.Black;
                    break;
                }
        }

        this.Icon = new Icon(LicenseResource.LogomarkImage);
        this.Text = LicenseResource.GetDialogText();
        this.headerText.Text = LicenseResource.GetDefaultHeaderMessage(p, evaluation, type, days);
        // Scales the default font size by 1.25; for example, an 8.25 pt default gives a 10.3125 pt
        // header.
        this.headerText.Font = new Font(Control.DefaultFont.FontFamily, Control.DefaultFont.Size * 1.25f);

        var webLink = LinkKind.None;
        // The out value chooses which URL handler, if any, the web link gets in the switch below.
        this.bodyText.Text = LicenseResource.GetDefaultBodyMessage(p, evaluation, type, days, out webLink);

        if (!evaluation)
        {
            this.bodyDetailHeader.Visible = false;
            this.bodyDetail.Visible = false;
            this.bodyActivateLink.Visible = true;
            this.bodyActivateLink.Text = LicenseResource.GetRunActivateToolText();
            this.bodyActivateLink.LinkClicked += this.OnActivateLinkClicked;

            // With LinkKind.None, the web link stays at its designer state with no text and no
            // handler.
            if (webLink != LinkKind.None)
            {
                this.bodyWebLink.Visible = true;
                this.bodyWebLink.Text = LicenseResource.GetLinkText(webLink);
                // Each kind attaches exactly one of the OpenLink handlers; a kind with no case
                // leaves the link visible but wired to nothing.
                switch (webLink)
                {
                    case LinkKind.Faq:
                        this.bodyWebLink.LinkClicked += this.OpenLinkOne;
                        break;
                    case LinkKind.Activation:
                        this.bodyWebLink.LinkClicked += this.OpenLinkTwo;
                        break;
                    case LinkKind.Shop:
                        this.bodyWebLink.LinkClicked += this.OpenLinkThree;
                        break;
                    case LinkKind.HowToActivate:
                        this.bodyWebLink.LinkClicked += this.OpenLinkFour;
                        break;
                    case LinkKind.LicenseRenewal:
                        this.bodyWebLink.LinkClicked += this.OpenLinkFive;
                        break;
                }
            }

            this.aboutButton.Text = LicenseResource.GetDefaultAboutButtonText();

            if (this.onAboutButtonClick == null)
            {
                this.aboutButton.Visible = false;
            }
            else
            {
                this.aboutButton.Visible = true;
                // The lambda calls the stored field, so clicking runs whatever action was passed
                // to the constructor.
                this.aboutButton.Click += (object sender, EventArgs e) =>
                {
                    this.onAboutButtonClick();
                };
            }
        }
        else
        {
            // The expired layout hides every link and the About button, and shows a header plus a
            // multi-line detail box built from the base date and the shop and help URLs.
            this.bodyDetailHeader.Visible = true;
            this.bodyDetail.Visible = true;
            this.bodyWebLink.Visible = false;
            this.bodyActivateLink.Visible = false;
            this.aboutButton.Visible = false;

            this.bodyDetailHeader.Text = LicenseResource.GetRunBodyDetailHeader();
            this.bodyDetail.Text = LicenseResource.GetRunDetails(p, evaluation, type, this.license.BaseDate, this.license.ShopUrl, this.license.HelpUrl);
        }

        this.okButton.Text = LicenseResource.GetOkButtonText();
    }

    protected void OnActivateLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        // Hands activation to the provider's static launcher; the dialog itself stays open.
        LicenseProviderBase<T>.LaunchLicenseManager();
    }

    protected void OpenLinkOne(object sender, LinkLabelLinkClickedEventArgs e)
    {
        // UseShellExecute lets the OS open the URL with its default handler; launch failures are
        // swallowed, so a click that fails simply does nothing.
        try
        {
            Process.Start(new ProcessStartInfo()
            {
                FileName = VelteNorLinks.GetStartedUrl,
                UseShellExecute = true,
            });
        }
        catch
        {
        }
    }

    protected void OpenLinkTwo(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            Process.Start(new ProcessStartInfo()
            {
                FileName = VelteNorLinks.GetStartedUrlAlternate,
                UseShellExecute = true,
            });
        }
        catch
        {
        }
    }

    protected void OpenLinkThree(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            Process.Start(new ProcessStartInfo()
            {
                FileName = VelteNorLinks.PricingUrl,
                UseShellExecute = true,
            });
        }
        catch
        {
        }
    }

    protected void OpenLinkFour(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            Process.Start(new ProcessStartInfo()
            {
                FileName = VelteNorLinks.OnlineLicenseUrl,
                UseShellExecute = true,
            });
        }
        catch
        {
        }
    }

    protected void OpenLinkFive(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            Process.Start(new ProcessStartInfo()
            {
                FileName = VelteNorLinks.FaqUrl,
                UseShellExecute = true,
            });
        }
        catch
        {
        }
    }
    #region Controls Framework Gnerated

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        // The components container is disposed only when present and only on explicit disposal,
        // not from the finalizer path.
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.headerPanel = new Panel();
        this.headerText = new Label();
        this.headerIcon = new PictureBox();
        this.footerPanel = new Panel();
        this.aboutButton = new Button();
        this.okButton = new Button();
        this.contentPanel = new FlowLayoutPanel();
        this.bodyText = new Label();
        this.bodyWebLink = new LinkLabel();
        this.bodyActivateLink = new LinkLabel();
        this.bodyDetailHeader = new Label();
        this.bodyDetail = new TextBox();
        headerPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)this.headerIcon).BeginInit();
        footerPanel.SuspendLayout();
        this.contentPanel.SuspendLayout();
        this.SuspendLayout();

        // 
        // headerPanel
        // 
        headerPanel.AutoSize = true;
        headerPanel.Controls.Add(this.headerText);
        headerPanel.Controls.Add(this.headerIcon);
        headerPanel.Dock = DockStyle.Top;
        headerPanel.Location = new Point(0, 0);
        headerPanel.Name = "headerPanel";
        headerPanel.Padding = new Padding(2);
        headerPanel.Size = new Size(400, 50);
        headerPanel.TabIndex = 0;
        // 
        // headerText
        // 
        this.headerText.AutoSize = true;
        this.headerText.Location = new Point(48, 7);
        this.headerText.Margin = new Padding(0, 5, 5, 5);
        this.headerText.MaximumSize = new Size(345, 0);
        this.headerText.MinimumSize = new Size(345, 0);
        this.headerText.Name = "headerText";
        this.headerText.Size = new Size(345, 13);
        this.headerText.TabIndex = 0;
        // 
        // headerIcon
        // 
        this.headerIcon.Location = new Point(7, 7);
        this.headerIcon.Margin = new Padding(5);
        this.headerIcon.Name = "headerIcon";
        this.headerIcon.Size = new Size(36, 36);
        this.headerIcon.SizeMode = PictureBoxSizeMode.StretchImage;
        this.headerIcon.TabIndex = 0;
        this.headerIcon.TabStop = false;

        // 
        // footerPanel
        // 
        footerPanel.AutoSize = true;
        footerPanel.Controls.Add(this.aboutButton);
        footerPanel.Controls.Add(this.okButton);
        footerPanel.Dock = DockStyle.Bottom;
        footerPanel.Location = new Point(0, 324 - 38);
        footerPanel.Name = "footerPanel";
        footerPanel.Size = new Size(400, 38);
        footerPanel.TabIndex = 2;
        // 
        // aboutButton
        // 
        this.aboutButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
        this.aboutButton.AutoSize = true;
        this.aboutButton.Location = new Point(7, 7);
        this.aboutButton.Margin = new Padding(5, 5, 5, 5);
        this.aboutButton.Name = "aboutButton";
        this.aboutButton.Size = new Size(80, 24);
        this.aboutButton.TabIndex = 0;
        this.aboutButton.UseVisualStyleBackColor = true;
        // 
        // okButton
        // 
        this.okButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
        this.okButton.AutoSize = true;
        this.okButton.DialogResult = DialogResult.OK;
        this.okButton.Location = new Point(313, 7);
        this.okButton.Margin = new Padding(5, 5, 5, 5);
        this.okButton.Name = "okButton";
        this.okButton.Size = new Size(80, 24);
        this.okButton.TabIndex = 1;
        this.okButton.UseVisualStyleBackColor = true;
        // 
        // contentPanel
        // 
        this.contentPanel.AutoSize = true;
        this.contentPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.contentPanel.Controls.Add(this.bodyText);
        this.contentPanel.Controls.Add(this.bodyWebLink);
        this.contentPanel.Controls.Add(this.bodyActivateLink);
        this.contentPanel.Controls.Add(this.bodyDetailHeader);
        this.contentPanel.Controls.Add(this.bodyDetail);
        this.contentPanel.Dock = DockStyle.Fill;
        this.contentPanel.FlowDirection = FlowDirection.TopDown;
        this.contentPanel.Location = new Point(0, 50);
        this.contentPanel.Name = "flowLayoutPanel1";
        this.contentPanel.Padding = new Padding(2);
        this.contentPanel.Size = new Size(400, 236);
        this.contentPanel.TabIndex = 1;
        this.contentPanel.WrapContents = false;
        // 
        // bodyText
        // 
        this.bodyText.AutoSize = true;
        this.bodyText.Location = new Point(7, 7);
        this.bodyText.Margin = new Padding(5);
        this.bodyText.MaximumSize = new Size(386, 0);
        this.bodyText.MinimumSize = new Size(386, 70);
        this.bodyText.Name = "bodyText";
        this.bodyText.Size = new Size(386, 70);
        this.bodyText.TabIndex = 0;
        // 
        // bodyWebLink
        // 
        this.bodyWebLink.AutoSize = true;
        this.bodyWebLink.Location = new Point(12, 82);
        this.bodyWebLink.Margin = new Padding(10, 0, 10, 0);
        this.bodyWebLink.Name = "bodyWebLink";
        this.bodyWebLink.Size = new Size(0, 13);
        this.bodyWebLink.TabIndex = 1;
        // 
        // bodyActivateLink
        // 
        this.bodyActivateLink.AutoSize = true;
        this.bodyActivateLink.Location = new Point(12, 95);
        this.bodyActivateLink.Margin = new Padding(10, 0, 10, 0);
        this.bodyActivateLink.Name = "bodyActivateLink";
        this.bodyActivateLink.Size = new Size(0, 13);
        this.bodyActivateLink.TabIndex = 2;
        // 
        // bodyDetailHeader
        // 
        this.bodyDetailHeader.AutoSize = true;
        this.bodyDetailHeader.Location = new Point(7, 113);
        this.bodyDetailHeader.Margin = new Padding(5, 5, 5, 0);
        this.bodyDetailHeader.Name = "bodyDetailHeader";
        this.bodyDetailHeader.Size = new Size(0, 13);
        this.bodyDetailHeader.TabIndex = 3;
        // 
        // bodyDetail
        // 
        this.bodyDetail.Location = new Point(7, 131);
        this.bodyDetail.Margin = new Padding(5);
        this.bodyDetail.Multiline = true;
        this.bodyDetail.Name = "bodyDetail";
        this.bodyDetail.ReadOnly = true;
        this.bodyDetail.Size = new Size(386, 100);
        this.bodyDetail.TabIndex = 4;
        this.bodyDetail.WordWrap = false;
        // 
        // LicenseDialog
        // 
        this.AcceptButton = this.okButton;
        this.CancelButton = this.okButton;
        this.AutoSize = true;
        this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.BackColor = System.Drawing.SystemColors.Window;
        this.ClientSize = new Size(400, 324);
        this.Controls.Add(this.contentPanel);
        this.Controls.Add(footerPanel);
        this.Controls.Add(headerPanel);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "LicenseDialog";
        this.StartPosition = FormStartPosition.CenterScreen;
        headerPanel.ResumeLayout(false);
        headerPanel.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)this.headerIcon).EndInit();
        footerPanel.ResumeLayout(false);
        footerPanel.PerformLayout();
        this.contentPanel.ResumeLayout(false);
        this.contentPanel.PerformLayout();
        this.ResumeLayout(false);
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.PerformLayout();

    }

    #endregion
}
