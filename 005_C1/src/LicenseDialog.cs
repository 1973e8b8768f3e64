/*
 * Shows an always-on-top WinForms dialog that reports a component's license state. The constructor
 * builds the controls in InitializeComponents; then LoadLicenseContent reads the license source,
 * asks LicenseResource for severity, texts and link kind, and fills, shows or hides controls to
 * match. A not-valid license gets an activation link, an optional web link and an optional About
 * button, while a valid one gets a read-only detail box instead. Link handlers open fixed
 * addresses through the shell and ignore any failure.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using GrapeCity.Common.Resources;
using System.ComponentModel;

internal class LicenseDialog<T> : Form where T : BrandingComponent, new()
{
    /// <summary>
    /// Component the texts describe; its type supplies the assembly named in the details.
    /// </summary>
    private T brandingComponent;
    /// <summary>
    /// Source of license state, days left and detail values.
    /// </summary>
    private ILicenseSource<T> brandingLicenser;
    /// <summary>
    /// Invoked by the About button; when null, the button is hidden.
    /// </summary>
    private Action showAboutAction;
    /// <summary>
    /// Container disposed in Dispose when set.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Protected, so a subclass that overrides LoadLicenseContent can reach the controls.
    /// </summary>
    protected Panel HeaderPanel;
    protected Panel FooterPanel;
    protected Button AboutButton;

    protected Button OkButton;
    protected Label HeaderText;
    protected PictureBox HeaderIcon;
    protected FlowLayoutPanel BodyPanel;
    protected Label BodyText;
    protected LinkLabel BodyWebLink;
    protected LinkLabel BodyActivateLink;
    protected Label BodyDetailHeader;
    protected TextBox BodyDetail;

    #region constructors and disposal

    /// <summary>
    /// Order matters here: the controls must exist before LoadLicenseContent sets their text and
    /// visibility. LoadLicenseContent is virtual and runs inside this constructor, so an override
    /// runs before a derived constructor's body.
    /// </summary>
    public LicenseDialog(T brandingComponent, ILicenseSource<T> brandingLicenser, Action showAboutAction)
    {
        this.brandingComponent = brandingComponent;
        this.brandingLicenser = brandingLicenser;
        this.showAboutAction = showAboutAction;

        InitializeComponents();
        LoadLicenseContent();

        // With a null action, the button stays hidden whatever LoadLicenseContent decided.
        if (this.showAboutAction == null)
        {
            AboutButton.Visible = false;
        }

        // Keeps the dialog above all windows that are not topmost.
        this.TopMost = true;
    }

    /// <summary>
    /// Runs on every activation, so focus returns to OK each time the dialog regains focus.
    /// </summary>
    protected override void OnActivated(EventArgs e)
    {
        // 'this' -> okButton is accept button
        this.OkButton.Focus();

        base.OnActivated(e);
    }

    /// <summary>
    /// Reads the license source once and maps the state to a severity; the same state also selects
    /// the header, body and link texts.
    /// </summary>
    protected virtual void LoadLicenseContent()
    {
        // Components
        var b = this.brandingComponent;
        // IsLicensed chooses the layout below and the key set used in LicenseResource.
        var valid = this.brandingLicenser.IsLicensed;
        var designType = this.brandingLicenser.DesignType;
        // Days left feed the unexpired-trial header and the three-day shop rule in the body.
        var days = this.brandingLicenser.DaysRemained();
        // Info gives a green header with white text. Warning and Error share orange with black
        // text and differ only in the icon.
        var resourceType = LicenseResource.MapStateToSeverity(this.brandingLicenser.DesignType);
        switch (resourceType)
        {
            case MessageSeverity.Info:
                // GDI+ may read the bitmap from its stream later, so the resource stream must stay
                // open while the image is in use; it is not disposed here.
                this.HeaderIcon.Image = new Bitmap(LicenseResource.InfoImage);
                this.HeaderPanel.BackColor = System.Drawing.Color.Green;
                this.HeaderText.ForeColor = System.Drawing.Color.White;
                break;
            case MessageSeverity.Warning:
                this.HeaderIcon.Image = new Bitmap(LicenseResource.WarningImage);
                this.HeaderPanel.BackColor = System.Drawing.Color.Orange;
                this.HeaderText.ForeColor = System.Drawing.Color.Black;
                break;
            case MessageSeverity.Error:
                this.HeaderIcon.Image = new Bitmap(LicenseResource.ErrorImage);
                this.HeaderPanel.BackColor = System.Drawing.Color.Orange;
                this.HeaderText.ForeColor = System.Drawing.Color.Black;
                break;
        }

        // Common
        this.Icon = new Icon(LicenseResource.LogoImage);
        this.Text = LicenseResource.GetDialogTitle();

        // Header
        this.HeaderText.Text = LicenseResource.GetHeaderText(b, valid, designType, days);
        // The header font is a quarter larger than the form default; for example, a default of 8
        // pt gives 10 pt.
        this.HeaderText.Font = new Font(DefaultFont.FontFamily, DefaultFont.Size * 1.25f);
        
        // Body
        LinkKind resourceType_bodyLink;
        // The out value names the web link, if any, that goes with this body; only the not-valid
        // path below uses it.
        this.BodyText.Text = LicenseResource.GetBodyText(b, valid, designType, days, out resourceType_bodyLink);

        // Not valid: hide the detail block and offer activation, an optional web link and About.
        if (valid == false)
        {
            this.BodyDetailHeader.Visible = false;
            this.BodyDetail.Visible = false;
            this.BodyActivateLink.Visible = true;

            // Activation Link
            this.BodyActivateLink.Text = LicenseResource.GetActivateToolLinkText();
            // Handlers are added, not replaced, so this method must run only once per dialog, or
            // each click would fire the handler several times.
            this.BodyActivateLink.LinkClicked += this.OnActivateLinkClicked;

            // Web Link
            if (resourceType_bodyLink != LinkKind.None)
            {
                // Reached only for a real link kind, since GetLinkText throws for None.
                this.BodyWebLink.Visible = true;

                this.BodyWebLink.Text = LicenseResource.GetLinkText(resourceType_bodyLink);

                // Each kind attaches the handler that opens its own address; this switch mirrors
                // GetLinkText, so the link text and its target stay paired.
                switch (resourceType_bodyLink)
                {
                    case LinkKind.Faq:
                        this.BodyWebLink.LinkClicked += this.OpenFaqLink;
                        break;
                    case LinkKind.Activation:
                        this.BodyWebLink.LinkClicked += this.OpenActivationLink;
                        break;
                    case LinkKind.Shop:
                        this.BodyWebLink.LinkClicked += this.OpenShopLink;
                        break;
                    case LinkKind.HowToActivate:
                        this.BodyWebLink.LinkClicked += this.OpenHowToActivateLink;
                        break;
                    case LinkKind.Renewal:
                        this.BodyWebLink.LinkClicked += this.OpenRenewalLink;
                        break;
                }
            }

            // The button text carries an '&' mnemonic from LicenseResource.
            this.AboutButton.Text = LicenseResource.GetAboutButtonText();

            if (this.showAboutAction == null)
            {
                this.AboutButton.Visible = false;
            }
            else
            {
                this.AboutButton.Visible = true;
                // The lambda reads the field when the button is clicked, not when the handler is
                // attached.
                this.AboutButton.Click += (sender, e) =>
                {
                    this.showAboutAction();
                };
            }
        }
        else
        {
            // Valid: show the read-only details and hide both links and About, whatever action was
            // passed.
            this.BodyDetailHeader.Visible = true;
            this.BodyDetail.Visible = true;

            this.BodyWebLink.Visible = false;
            this.BodyActivateLink.Visible = false;

            this.AboutButton.Visible = false;

            // Details
            this.BodyDetailHeader.Text = LicenseResource.GetBodyDetailHeader();
            // BaseDate is shown as the build date and BuildMachine fills the machine line; the
            // detail builder skips empty values and a MinValue date.
            this.BodyDetail.Text = LicenseResource.GetDetailText(b, valid, designType, this.brandingLicenser.BaseDate, this.brandingLicenser.BuildMachine, this.brandingLicenser.ProductKey);
        }

        this.OkButton.Text = LicenseResource.GetOkButtonText();
    }

    /// <summary>
    /// Delegates to the static RunActivateTool of BrandingLicenser for the same component type.
    /// </summary>
    protected void OnActivateLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        BrandingLicenser<T>.RunActivateTool();
    }
    /// <summary>
    /// UseShellExecute lets the shell open the address in the default browser; on .NET Core and
    /// later it defaults to false, and a URL would not start. Any exception is swallowed, so a
    /// failure leaves the dialog open and unchanged.
    /// </summary>
    protected void OpenFaqLink(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            Process.Start(new ProcessStartInfo
            {
                FileName = LicenseLinks.FaqUrl,
                UseShellExecute = true
            });
        }
        catch
        {
        }
    }
    /// <summary>
    /// Same pattern as OpenFaqLink, with the online activation address.
    /// </summary>
    protected void OpenActivationLink(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            Process.Start(new ProcessStartInfo
            {
                FileName = LicenseLinks.OnlineActivationUrl,
                UseShellExecute = true
            });
        }
        catch
        {
        }
    }
    /// <summary>
    /// Same pattern as OpenFaqLink, with the reorder address.
    /// </summary>
    protected void OpenShopLink(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            Process.Start(new ProcessStartInfo
            {
                FileName = LicenseLinks.ReorderUrl,
                UseShellExecute = true
            });
        }
        catch
        {
        }
    }
    /// <summary>
    /// Same pattern as OpenFaqLink, with the how-to-activate address.
    /// </summary>
    protected void OpenHowToActivateLink(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            Process.Start(new ProcessStartInfo
            {
                FileName = LicenseLinks.HowToActivateUrl,
                UseShellExecute = true
            });
        }
        catch
        {
        }
    }
    /// <summary>
    /// Same pattern as OpenFaqLink, with the renewal address.
    /// </summary>
    protected void OpenRenewalLink(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            Process.Start(new ProcessStartInfo
            {
                FileName = LicenseLinks.LicenseRenewalUrl,
                UseShellExecute = true
            });
        }
        catch
        {
        }
    }

    /// <summary>
    /// Disposes the optional container, then lets the base form release its own controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #endregion

    #region Component Designer generated code

    /// <summary>
    /// Layout is suspended while properties are set and resumed at the end, so the panels lay out
    /// once instead of after every change.
    /// </summary>
    private void InitializeComponents()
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
        // 
        // headerPanel
        // 
        this.HeaderPanel.AutoSize = true;
        // The header holds the icon at the left and the wrapping text beside it.
        this.HeaderPanel.Controls.Add(this.HeaderText);
        this.HeaderPanel.Controls.Add(this.HeaderIcon);
        this.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.HeaderPanel.Location = new System.Drawing.Point(0, 0);
        this.HeaderPanel.Name = "headerPanel";
        this.HeaderPanel.Padding = new System.Windows.Forms.Padding(2);
        this.HeaderPanel.Size = new System.Drawing.Size(400, 50);
        this.HeaderPanel.TabIndex = 0;
        // 
        // headerText
        // 
        this.HeaderText.AutoSize = true;
        this.HeaderText.Location = new System.Drawing.Point(48, 7);
        this.HeaderText.Margin = new System.Windows.Forms.Padding(0, 5, 5, 5);
        // Equal minimum and maximum widths with zero height fix the width at 345, while AutoSize
        // grows the height as the text wraps.
        this.HeaderText.MaximumSize = new System.Drawing.Size(345, 0);
        this.HeaderText.MinimumSize = new System.Drawing.Size(345, 0);
        this.HeaderText.Name = "headerText";
        this.HeaderText.Size = new System.Drawing.Size(345, 13);
        this.HeaderText.TabIndex = 0;
        // 
        // headerIcon
        // 
        this.HeaderIcon.Location = new System.Drawing.Point(7, 7);
        this.HeaderIcon.Margin = new System.Windows.Forms.Padding(5);
        this.HeaderIcon.Name = "headerIcon";
        this.HeaderIcon.Size = new System.Drawing.Size(36, 36);
        // Stretches the icon, whatever its size in the resource, to 36 by 36.
        this.HeaderIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.HeaderIcon.TabIndex = 0;
        this.HeaderIcon.TabStop = false;
        // 
        // footerPanel
        // 
        this.FooterPanel.AutoSize = true;
        this.FooterPanel.Controls.Add(this.AboutButton);
        this.FooterPanel.Controls.Add(this.OkButton);
        // The footer docks to the bottom; About anchors bottom-left and OK bottom-right.
        this.FooterPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.FooterPanel.Location = new System.Drawing.Point(0, 286);
        this.FooterPanel.Name = "footerPanel";
        this.FooterPanel.Size = new System.Drawing.Size(400, 38);
        this.FooterPanel.TabIndex = 2;
        // 
        // aboutButton
        // 
        this.AboutButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.AboutButton.AutoSize = true;
        this.AboutButton.Location = new System.Drawing.Point(7, 7);
        this.AboutButton.Margin = new System.Windows.Forms.Padding(5);
        this.AboutButton.Name = "aboutButton";
        this.AboutButton.Size = new System.Drawing.Size(80, 24);
        this.AboutButton.TabIndex = 0;
        this.AboutButton.UseVisualStyleBackColor = true;
        // 
        // okButton
        // 
        this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.OkButton.AutoSize = true;
        // In a dialog shown with ShowDialog, clicking OK closes it and returns OK.
        this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.OkButton.Location = new System.Drawing.Point(313, 7);
        this.OkButton.Margin = new System.Windows.Forms.Padding(5);
        this.OkButton.Name = "okButton";
        this.OkButton.Size = new System.Drawing.Size(80, 24);
        this.OkButton.TabIndex = 1;
        this.OkButton.UseVisualStyleBackColor = true;
        // 
        // flowLayoutPanel1
        // 
        this.BodyPanel.AutoSize = true;
        // The panel grows and shrinks with its content, so the form's auto size follows the
        // visible controls.
        this.BodyPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.BodyPanel.Controls.Add(this.BodyText);
        this.BodyPanel.Controls.Add(this.BodyWebLink);
        this.BodyPanel.Controls.Add(this.BodyActivateLink);
        this.BodyPanel.Controls.Add(this.BodyDetailHeader);
        this.BodyPanel.Controls.Add(this.BodyDetail);
        this.BodyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        // Top-down flow without wrapping stacks the body controls in one column, in the order they
        // were added.
        this.BodyPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
        this.BodyPanel.Location = new System.Drawing.Point(0, 50);
        this.BodyPanel.Name = "flowLayoutPanel1";
        this.BodyPanel.Padding = new System.Windows.Forms.Padding(2);
        this.BodyPanel.Size = new System.Drawing.Size(400, 236);
        this.BodyPanel.TabIndex = 1;
        this.BodyPanel.WrapContents = false;
        // 
        // bodyText
        // 
        this.BodyText.AutoSize = true;
        this.BodyText.Location = new System.Drawing.Point(7, 7);
        this.BodyText.Margin = new System.Windows.Forms.Padding(5);
        this.BodyText.MaximumSize = new System.Drawing.Size(386, 0);
        // The body text keeps at least 70 pixels of height and at most 386 pixels of width, so
        // long text wraps.
        this.BodyText.MinimumSize = new System.Drawing.Size(386, 70);
        this.BodyText.Name = "bodyText";
        this.BodyText.Size = new System.Drawing.Size(386, 70);
        this.BodyText.TabIndex = 0;
        // 
        // bodyWebLink
        // 
        this.BodyWebLink.AutoSize = true;
        this.BodyWebLink.Location = new System.Drawing.Point(12, 82);
        // Links are indented 10 pixels on each side with no vertical gap, so they sit directly
        // under the body text.
        this.BodyWebLink.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
        this.BodyWebLink.Name = "bodyWebLink";
        this.BodyWebLink.Size = new System.Drawing.Size(0, 13);
        this.BodyWebLink.TabIndex = 1;
        // 
        // bodyActivateLink
        // 
        this.BodyActivateLink.AutoSize = true;
        this.BodyActivateLink.Location = new System.Drawing.Point(12, 95);
        this.BodyActivateLink.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
        this.BodyActivateLink.Name = "bodyActivateLink";
        this.BodyActivateLink.Size = new System.Drawing.Size(0, 13);
        this.BodyActivateLink.TabIndex = 2;
        // 
        // bodyDetailHeader
        // 
        this.BodyDetailHeader.AutoSize = true;
        this.BodyDetailHeader.Location = new System.Drawing.Point(7, 113);
        this.BodyDetailHeader.Margin = new System.Windows.Forms.Padding(5, 5, 5, 0);
        this.BodyDetailHeader.Name = "bodyDetailHeader";
        this.BodyDetailHeader.Size = new System.Drawing.Size(0, 13);
        this.BodyDetailHeader.TabIndex = 3;
        // 
        // bodyDetail
        // 
        this.BodyDetail.Location = new System.Drawing.Point(7, 131);
        this.BodyDetail.Margin = new System.Windows.Forms.Padding(5);
        // Multiline, read-only and without word wrap, so each detail line stays on one row and can
        // still be selected and copied.
        this.BodyDetail.Multiline = true;
        this.BodyDetail.Name = "bodyDetail";
        this.BodyDetail.ReadOnly = true;
        this.BodyDetail.Size = new System.Drawing.Size(386, 100);
        this.BodyDetail.TabIndex = 4;
        this.BodyDetail.WordWrap = false;
        // 
        // LicenseDialog
        // 
        this.AcceptButton = this.OkButton;
        this.AutoSize = true;
        this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.BackColor = System.Drawing.SystemColors.Window;
        this.CancelButton = this.OkButton;
        this.ClientSize = new System.Drawing.Size(400, 324);
        // Docking runs from the last added control backwards, so the header and footer take the
        // top and bottom edges first and the Fill body takes the space left.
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
        // DPI scaling against a 96 base rescales sizes by the system DPI; for example, at 144 DPI
        // they grow by 1.5.
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.PerformLayout();
    }
    #endregion
}
