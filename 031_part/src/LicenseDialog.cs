/*
 * Builds and shows a Windows Forms dialog that reports a product's license state, using a
 * LicenseKeyValidator<T> as its data source. The constructor stores the product info, validator
 * and optional contact callback, then builds every control in CreateUI before ApplyDialogContent
 * fills them, since ApplyDialogContent dereferences those controls. ApplyDialogContent picks the
 * header icon and colours from the severity of the validator's license type and takes all text
 * from LicenseResource. Non-trial licenses get an activate link, an optional web link and an
 * optional About button. Trial licenses get a read-only detail box instead. The OK button both
 * accepts and cancels the dialog.
 */
using GrapeCity.Common.Resources;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

internal class LicenseDialog<T> : System.Windows.Forms.Form where T : ProductInfo, new()
{
    /// <summary>
    /// Product description handed to every LicenseResource text builder in ApplyDialogContent.
    /// </summary>
    private T productInfo;
    /// <summary>
    /// Supplies the trial flag, license type, days left and the base date, calendar and timezone
    /// read in ApplyDialogContent.
    /// </summary>
    private LicenseKeyValidator<T> validator;
    /// <summary>
    /// Run by the About button; when null the button is hidden both here and in ApplyDialogContent.
    /// </summary>
    private Action onContactUs;

    /// <summary>
    /// Dispose releases this only when non-null; CreateUI does not assign it.
    /// </summary>
    private System.ComponentModel.IContainer components;
    protected System.Windows.Forms.Panel HeaderPanel;
    protected System.Windows.Forms.Panel FooterPanel;
    protected System.Windows.Forms.Button AboutButton;   
    protected System.Windows.Forms.Button OkButton;       
    protected System.Windows.Forms.Label HeaderText;
    protected System.Windows.Forms.PictureBox HeaderIcon;  
    protected System.Windows.Forms.FlowLayoutPanel BodyPanel;
    protected System.Windows.Forms.Label BodyText;
    protected System.Windows.Forms.LinkLabel BodyWebLink;
    protected System.Windows.Forms.LinkLabel BodyActivateLink;     
    protected System.Windows.Forms.Label BodyDetailHeader;
    protected System.Windows.Forms.TextBox BodyDetail;

    /// <summary>
    /// ApplyDialogContent is virtual and called from this constructor, so an override in a derived
    /// class runs before that class's own constructor body has run.
    /// </summary>
    public LicenseDialog(T productInfo, LicenseKeyValidator<T> validator, Action onContactUs)
    {
        this.productInfo = productInfo;
        this.validator = validator;
        this.onContactUs = onContactUs;
        CreateUI();
        
        ApplyDialogContent();
        // Hides About when no callback was given, regardless of which branch ApplyDialogContent
        // took.
        if (this.onContactUs == null)
        {
            this.AboutButton.Visible = false;
        }
        // Keeps the dialog above other windows so it is not lost behind the application that
        // raised it.
        this.TopMost = true;
    }

    /// <summary>
    /// Focus moves to OK on every activation, so pressing Enter closes the dialog at once.
    /// </summary>
    protected override void OnActivated(System.EventArgs e)
    {
        this.OkButton.Focus();
        base.OnActivated(e);
    }

    /// <summary>
    /// Sets the window title and icon, header and body text, and the visibility and click handlers
    /// of the links and About button. All text comes from LicenseResource, keyed by the product
    /// info, trial flag, license type and days left taken from the validator.
    /// </summary>
    protected virtual void ApplyDialogContent()
    {
        T productInfo = this.productInfo;
        bool isTrial = validator.IsTrial;
        LicenseType licenseType = validator.Type;
        int daysLeft = validator.DaysLeft();
        // A severity outside the three cases below leaves the header with its default colours and
        // no icon.
        LicenseSeverity severity = LicenseResource.GetSeverity(validator.Type);
        switch (severity)
        {
            case LicenseSeverity.Information:
                HeaderIcon.Image = new Bitmap(LicenseResource.InformationIcon);
                HeaderPanel.BackColor = Color.Green;
                HeaderText.ForeColor = System.Drawing.Color.White;
                break;
            // Warning and Error share the orange header with black text and differ only in the
            // icon.
            case LicenseSeverity.Warning:
                HeaderIcon.Image = new Bitmap(LicenseResource.WarningIcon);
                HeaderPanel.BackColor = Color.Orange;
                HeaderText.ForeColor = System.Drawing.Color.Black;
                break;
            case LicenseSeverity.Error:
                HeaderIcon.Image = new Bitmap(LicenseResource.ErrorIcon);
                HeaderPanel.BackColor = System.Drawing.Color.Orange;
                HeaderText.ForeColor = System.Drawing.Color.Black;
                break;
            default:
                break;
        }

        this.Icon = new System.Drawing.Icon(LicenseResource.DialogIcon);
        this.Text = LicenseResource.GetDialogTitle();
        HeaderText.Text = LicenseResource.GetHeaderText(productInfo, isTrial, licenseType, daysLeft);
        // Header font is 1.25 times the default size, so a 9 pt default becomes 11.25 pt.
        HeaderText.Font = new Font(DefaultFont.FontFamily, DefaultFont.Size * 1.25f);
        LinkKind linkKind;
        // Besides the text, GetBodyText reports through linkKind which web page, if any, the body
        // should link to.
        BodyText.Text = LicenseResource.GetBodyText(productInfo, isTrial, licenseType, daysLeft, out linkKind);
        // Non-trial path: hides the detail box and shows the activate link, then the optional web
        // link and About button.
        if (!isTrial)
        {
            this.BodyDetailHeader.Visible = false;
            this.BodyDetail.Visible = false;
            this.BodyActivateLink.Visible = true;
            this.BodyActivateLink.Text = LicenseResource.GetActivateLinkText();
            this.BodyActivateLink.LinkClicked += ActivateLicense;

            // LinkKind.None keeps the web link hidden; each other kind listed below attaches the
            // matching page handler.
            if (linkKind != LinkKind.None)
            {
                this.BodyWebLink.Visible = true;
                this.BodyWebLink.Text = LicenseResource.GetWebLinkText(linkKind);
                switch (linkKind)
                {
                    case LinkKind.HomePage:
                        this.BodyWebLink.LinkClicked += OpenHomePage;
                        break;
                    case LinkKind.Support:
                        this.BodyWebLink.LinkClicked += OpenSupportPage;
                        break;
                    case LinkKind.Documentation:
                        this.BodyWebLink.LinkClicked += OpenDocumentationPage;
                        break;
                    case LinkKind.Forum:
                        this.BodyWebLink.LinkClicked += OpenForumPage;
                        break;
                    case LinkKind.Purchase:
                        this.BodyWebLink.LinkClicked += OpenPurchasePage;
                        break;
                }
            }
            AboutButton.Text = LicenseResource.GetAboutButtonText();
            if (onContactUs == null)
            {
                AboutButton.Visible = false;
            }
            else
            {
                AboutButton.Visible = true;
                // The lambda reads the onContactUs field, which this branch has just checked is
                // non-null.
                AboutButton.Click += (sender, e) =>
                {
                    onContactUs.Invoke();
                };
            }
        }
        else
        {
            // Trial path: shows the detail header and box, and hides both links and the About
            // button.
            this.BodyDetailHeader.Visible = true;
            this.BodyDetail.Visible = true;
            this.BodyWebLink.Visible = false;
            this.BodyActivateLink.Visible = false;
            AboutButton.Visible = false;
            this.BodyDetailHeader.Text = LicenseResource.GetDetailHeaderText();
            // The detail text is the only text that uses the validator's base date, calendar and
            // timezone.
            this.BodyDetail.Text = LicenseResource.GetDetailText(productInfo, isTrial, licenseType, validator.BaseDate, validator.BaseCalendar, validator.BaseTimezone);
        }
        // Set on both paths so the OK button always carries resource text.
        OkButton.Text = LicenseResource.GetOkButtonText();
    }

    /// <summary>
    /// Calls the static activation entry point of LicenseManager&lt;T&gt;; the dialog stays open
    /// afterwards.
    /// </summary>
    protected void ActivateLicense(object s, LinkLabelLinkClickedEventArgs e)
    {
        LicenseManager<T>.Activate();
    }

    /// <summary>
    /// UseShellExecute hands the URL to the shell so the default browser opens it; any exception is
    /// swallowed, so a failed launch leaves the dialog open and unchanged.
    /// </summary>
    protected void OpenHomePage(object s, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            Process.Start(new ProcessStartInfo { FileName = LicenseUrls.HomePage, UseShellExecute = true });
        }
        catch { }
    }

    /// <summary>
    /// Same shell launch as OpenHomePage, with the support URL.
    /// </summary>
    protected void OpenSupportPage(object s, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            Process.Start(new ProcessStartInfo { FileName = LicenseUrls.Support, UseShellExecute = true });
        }
        catch { }
    }

    /// <summary>
    /// Same shell launch as OpenHomePage, with the documentation URL.
    /// </summary>
    protected void OpenDocumentationPage(object s, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            Process.Start(new ProcessStartInfo { FileName = LicenseUrls.Documentation, UseShellExecute = true });
        }
        catch { }
    }

    /// <summary>
    /// Same shell launch as OpenHomePage, with the forum URL.
    /// </summary>
    protected void OpenForumPage(object s, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            Process.Start(new ProcessStartInfo { FileName = LicenseUrls.Forum, UseShellExecute = true });
        }
        catch { }
    }

    /// <summary>
    /// Same shell launch as OpenHomePage, with the purchase URL.
    /// </summary>
    protected void OpenPurchasePage(object s, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            Process.Start(new ProcessStartInfo { FileName = LicenseUrls.Purchase, UseShellExecute = true });
        }
        catch { }
    }

    /// <summary>
    /// Releases the optional component container first, then lets the Form release its controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates the header (icon and text), the top-down body column and the footer (About and OK).
    /// Layout is suspended while properties are set and resumed at the end. The body is added first
    /// and the header last: docking works from the end of the Controls collection, so the header
    /// and footer claim the top and bottom before the body fills the space left.
    /// </summary>
    void CreateUI()
    {
        this.HeaderPanel = new System.Windows.Forms.Panel();
        this.HeaderText = new System.Windows.Forms.Label();
        this.HeaderIcon = new System.Windows.Forms.PictureBox();
        this.FooterPanel = new System.Windows.Forms.Panel();
        this.AboutButton = new System.Windows.Forms.Button();
        this.OkButton = new System.Windows.Forms.Button();
        this.BodyPanel = new System.Windows.Forms.FlowLayoutPanel();
        this.BodyText = new System.Windows.Forms.Label();
        this.BodyWebLink = new System.Windows.Forms.LinkLabel();
        this.BodyActivateLink = new System.Windows.Forms.LinkLabel();
        this.BodyDetailHeader = new System.Windows.Forms.Label();
        this.BodyDetail = new System.Windows.Forms.TextBox();
        this.HeaderPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.HeaderIcon)).BeginInit();
        this.FooterPanel.SuspendLayout();
        this.BodyPanel.SuspendLayout();
        this.SuspendLayout();
        this.HeaderPanel.AutoSize = true;
        this.HeaderPanel.Controls.Add(this.HeaderText);
        this.HeaderPanel.Controls.Add(this.HeaderIcon);
        this.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.HeaderPanel.Location = new System.Drawing.Point(0, 0);
        this.HeaderPanel.Name = "headerPanel";
        this.HeaderPanel.Padding = new System.Windows.Forms.Padding(2);
        this.HeaderPanel.Size = new System.Drawing.Size(400, 50);
        this.HeaderPanel.TabIndex = 0;
        this.HeaderText.AutoSize = true;
        this.HeaderText.Location = new System.Drawing.Point(48, 7);
        this.HeaderText.Margin = new System.Windows.Forms.Padding(0, 5, 5, 5);
        // Equal minimum and maximum widths of 345 with height 0 fix the width, so long header text
        // wraps and the label grows downward only.
        this.HeaderText.MaximumSize = new System.Drawing.Size(345, 0);
        this.HeaderText.MinimumSize = new System.Drawing.Size(345, 0);
        this.HeaderText.Name = "headerText";
        this.HeaderText.Size = new System.Drawing.Size(345, 13);
        this.HeaderText.TabIndex = 0;
        this.HeaderIcon.Location = new System.Drawing.Point(7, 7);
        this.HeaderIcon.Margin = new System.Windows.Forms.Padding(5);
        this.HeaderIcon.Name = "headerIcon";
        this.HeaderIcon.Size = new System.Drawing.Size(36, 36);
        this.HeaderIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.HeaderIcon.TabIndex = 0;
        this.HeaderIcon.TabStop = false;
        this.FooterPanel.AutoSize = true;
        this.FooterPanel.Controls.Add(this.AboutButton);
        this.FooterPanel.Controls.Add(this.OkButton);
        this.FooterPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.FooterPanel.Location = new System.Drawing.Point(0, 286);
        this.FooterPanel.Name = "footerPanel";
        this.FooterPanel.Size = new System.Drawing.Size(400, 38);
        this.FooterPanel.TabIndex = 2;
        this.AboutButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.AboutButton.AutoSize = true;
        this.AboutButton.Location = new System.Drawing.Point(7, 7);
        this.AboutButton.Margin = new System.Windows.Forms.Padding(5);
        this.AboutButton.Name = "aboutButton";
        this.AboutButton.Size = new System.Drawing.Size(80, 24);
        this.AboutButton.TabIndex = 0;
        this.AboutButton.UseVisualStyleBackColor = true;
        this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.OkButton.AutoSize = true;
        this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.OkButton.Location = new System.Drawing.Point(313, 7);
        this.OkButton.Margin = new System.Windows.Forms.Padding(5);
        this.OkButton.Name = "okButton";
        this.OkButton.Size = new System.Drawing.Size(80, 24);
        this.OkButton.TabIndex = 1;
        this.OkButton.UseVisualStyleBackColor = true;
        this.BodyPanel.AutoSize = true;
        // With GrowAndShrink the body column resizes to fit whichever controls ApplyDialogContent
        // leaves visible.
        this.BodyPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.BodyPanel.Controls.Add(this.BodyText);
        this.BodyPanel.Controls.Add(this.BodyWebLink);
        this.BodyPanel.Controls.Add(this.BodyActivateLink);
        this.BodyPanel.Controls.Add(this.BodyDetailHeader);
        this.BodyPanel.Controls.Add(this.BodyDetail);
        this.BodyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.BodyPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
        this.BodyPanel.Location = new System.Drawing.Point(0, 50);
        this.BodyPanel.Name = "flowLayoutPanel1";
        this.BodyPanel.Padding = new System.Windows.Forms.Padding(2);
        this.BodyPanel.Size = new System.Drawing.Size(400, 236);
        this.BodyPanel.TabIndex = 1;
        // Top-down flow without wrapping keeps every body control in a single column.
        this.BodyPanel.WrapContents = false;
        this.BodyText.AutoSize = true;
        this.BodyText.Location = new System.Drawing.Point(7, 7);
        this.BodyText.Margin = new System.Windows.Forms.Padding(5);
        this.BodyText.MaximumSize = new System.Drawing.Size(386, 0);
        // The minimum height of 70 reserves room for the body text even when it is short.
        this.BodyText.MinimumSize = new System.Drawing.Size(386, 70);
        this.BodyText.Name = "bodyText";
        this.BodyText.Size = new System.Drawing.Size(386, 70);
        this.BodyText.TabIndex = 0;
        this.BodyWebLink.AutoSize = true;
        this.BodyWebLink.Location = new System.Drawing.Point(12, 82);
        this.BodyWebLink.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
        this.BodyWebLink.Name = "bodyWebLink";
        this.BodyWebLink.Size = new System.Drawing.Size(0, 13);
        this.BodyWebLink.TabIndex = 1;
        this.BodyActivateLink.AutoSize = true;
        this.BodyActivateLink.Location = new System.Drawing.Point(12, 95);
        this.BodyActivateLink.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
        this.BodyActivateLink.Name = "bodyActivateLink";
        this.BodyActivateLink.Size = new System.Drawing.Size(0, 13);
        this.BodyActivateLink.TabIndex = 2;
        this.BodyDetailHeader.AutoSize = true;
        this.BodyDetailHeader.Location = new System.Drawing.Point(7, 113);
        this.BodyDetailHeader.Margin = new System.Windows.Forms.Padding(5, 5, 5, 0);
        this.BodyDetailHeader.Name = "bodyDetailHeader";
        this.BodyDetailHeader.Size = new System.Drawing.Size(0, 13);
        this.BodyDetailHeader.TabIndex = 3;
        this.BodyDetail.Location = new System.Drawing.Point(7, 131);
        this.BodyDetail.Margin = new System.Windows.Forms.Padding(5);
        this.BodyDetail.Multiline = true;
        this.BodyDetail.Name = "bodyDetail";
        this.BodyDetail.ReadOnly = true;
        this.BodyDetail.Size = new System.Drawing.Size(386, 100);
        this.BodyDetail.TabIndex = 4;
        // Detail lines are kept unwrapped, so each source line stays on one line in the box.
        this.BodyDetail.WordWrap = false;
        // With OK as both accept and cancel button, Enter and Esc both close the dialog with
        // DialogResult.OK.
        this.AcceptButton = this.OkButton;
        this.CancelButton = this.OkButton;
        this.AutoSize = true;
        this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.BackColor = System.Drawing.SystemColors.Window;
        this.ClientSize = new System.Drawing.Size(400, 324);
        this.Controls.Add(this.BodyPanel);
        this.Controls.Add(this.FooterPanel);
        this.Controls.Add(this.HeaderPanel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "LicenseDialog";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.HeaderPanel.ResumeLayout(false);
        this.HeaderPanel.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.HeaderIcon)).EndInit();
        this.FooterPanel.ResumeLayout(false);
        this.FooterPanel.PerformLayout();
        this.BodyPanel.ResumeLayout(false);
        this.BodyPanel.PerformLayout();
        this.ResumeLayout(false);
        // Coordinates above are written for 96 DPI, and Dpi scaling adjusts them to the screen's
        // actual DPI.
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.PerformLayout();
    }
}
