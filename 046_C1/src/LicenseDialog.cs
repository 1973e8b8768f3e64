/*
 * Top-most Windows Forms window that shows a licence message built by LicenseResource from a
 * LicenseUser and its LicenseContext. The constructor stores both together with an optional about
 * callback, creates the controls, and then fills them in ApplyLicenseContent; this order is needed
 * because the content step writes to controls that InitializeComponent creates. When the context's
 * v flag is false, the window shows an activation link, an optional web link and, if a callback
 * exists, an About button; otherwise it shows a read-only detail box. Link handlers open a
 * LinkUrls address through the shell and ignore any failure.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

using System.Drawing;
using System.ComponentModel;
using GrapeCity.Common.Resources;

class LicenseDialog<T> : Form
	where T : LicenseUser, new()
{
	#region Fields
	
	private T licenseUser;
	private LicenseContext<T> licenseContext;
	private Action aboutCallback;
	private IContainer components;
	
	#endregion
	
	#region Constructors
	
	public LicenseDialog(T info, LicenseContext<T> appInfo, Action aboutBoxCallback) : base()
	{
		licenseUser = info;
		licenseContext = appInfo;
		this.aboutCallback = aboutBoxCallback;
		// Controls must exist before ApplyLicenseContent writes to them.
		this.InitializeComponent();
		ApplyLicenseContent();
		
		// ApplyLicenseContent repeats this check in the v-false branch and always hides the button
		// in the v-true branch.
		if (this.aboutCallback == null)
		{
			this.AboutButton.Visible = false;
		}
		
		this.TopMost = true;
	}
	
	#endregion
	
	#region Controls
	
	protected Panel HeaderPanel;
	protected Panel FooterPanel;
	protected Button AboutButton;
	protected Button OkButton;
	protected Label HeaderText;
	protected PictureBox HeaderIcon;
	protected FlowLayoutPanel ContentPanel;
	protected Label BodyText;
	protected LinkLabel BodyWebLink;
	protected LinkLabel BodyActivateLink;
	protected Label BodyDetailHeader;
	protected TextBox BodyDetail;
	
	#endregion
	
	#region Overrides
	
	protected override void OnActivated(EventArgs e)
	{
		// Focus goes to OK on each activation, and the OK button is also the accept and cancel
		// button, so Enter and Escape both close the dialog.
		this.OkButton.Focus();
		
		base.OnActivated(e);
	}
	
	#endregion
	
	#region Methods
	
	protected virtual void ApplyLicenseContent()
	{
		var info = this.licenseUser;
		// v selects the branch: false shows the links and the About button, true shows the detail
		// box.
		var isValidLicense = this.licenseContext.v;
		// n is passed to ToIconKind and to every text lookup below, despite the local name.
		var aboutButtonLinkState = licenseContext.n;
		// gd() supplies the grace period used by the header and body texts.
		var gracePeriod = this.licenseContext.gd();
		// IconKind c, b and a select the error, warning and info image.
		switch(LicenseResource.ToIconKind(licenseContext.n))
		{
			case IconKind.c:
				HeaderIcon.Image = new Bitmap(LicenseResource.ErrorIcon);
				break;
			case IconKind.b:
				HeaderIcon.Image = new Bitmap(LicenseResource.WarningIcon);
				break;
			case IconKind.a:
				HeaderIcon.Image = new Bitmap(LicenseResource.InfoIcon);
				break;
		}
		
		// Error and warning share an orange header with black text; info uses green with white
		// text.
		switch(LicenseResource.ToIconKind(licenseContext.n))
		{
			case IconKind.b:
			case IconKind.c:
				HeaderPanel.BackColor = Color.Orange;
				HeaderText.ForeColor = Color.Black;
				break;
			case IconKind.a:
				HeaderPanel.BackColor = Color.Green;
				HeaderText.ForeColor = Color.White;
				break;
		}
		
		this.Icon = new Icon(LicenseResource.LogoIcon);
		this.Text = LicenseResource.GetDialogText();
		
		this.HeaderText.Text = LicenseResource.GetHeaderText(info, isValidLicense, aboutButtonLinkState, gracePeriod);
		// The header font is the default font scaled by 1.25, so 8 pt becomes 10 pt.
		this.HeaderText.Font = new Font(DefaultFont.FontFamily, DefaultFont.Size * 1.25f);
		LinkKind linkState;
		// linkState comes back from the body lookup, so the web link always matches the message.
		this.BodyText.Text = LicenseResource.GetBodyText(info, isValidLicense, aboutButtonLinkState, gracePeriod, out linkState);
		var keyInputMode = !isValidLicense;
		if (keyInputMode)
		{
			this.BodyDetailHeader.Visible = false;
			this.BodyDetail.Visible = false;
			
			this.BodyActivateLink.Visible = true;
			this.BodyActivateLink.Text = LicenseResource.GetActivateLinkText();
			// Handlers are added with +=, so each further call of this method adds another
			// subscription.
			this.BodyActivateLink.LinkClicked += this.OnActivateLinkClicked;
			// LinkKind.a means no web link; any other kind shows the link text and attaches
			// exactly one matching opener.
			if (linkState != LinkKind.a)
			{
				this.BodyWebLink.Visible = true;
				this.BodyWebLink.Text = LicenseResource.GetWebLinkText(linkState);
				switch(linkState)
				{
					case LinkKind.b:
						this.BodyWebLink.LinkClicked += this.OpenFaqLink;
						break;
					case LinkKind.c:
						this.BodyWebLink.LinkClicked += this.OpenActivationLink;
						break;
					case LinkKind.d:
						this.BodyWebLink.LinkClicked += this.OpenShopLink;
						break;
					case LinkKind.e:
						this.BodyWebLink.LinkClicked += this.OpenHowToActivateLink;
						break;
					case LinkKind.f:
						this.BodyWebLink.LinkClicked += this.OpenLicenseRenewalLink;
						break;
				}
			}
			
			this.AboutButton.Text = LicenseResource.GetAboutButtonText();
			if (this.aboutCallback == null)
			{
				this.AboutButton.Visible = false;
			}
			else
			{
				this.AboutButton.Visible = true;
				// The anonymous handler calls the stored callback, which is non-null in this
				// branch.
				this.AboutButton.Click += delegate(object sender, EventArgs e) {
					this.aboutCallback();
				};
			}
		}
		else
		// isValidLicense == true
		{
			// In this branch only the detail header and box are shown, filled from the context's
			// BaseDate, u and t.
			this.BodyDetailHeader.Visible = true;
			this.BodyDetail.Visible = true;
			this.BodyWebLink.Visible = false;
			this.BodyActivateLink.Visible = false;
			this.AboutButton.Visible = false;
			
			this.BodyDetailHeader.Text = LicenseResource.GetRunDetailHeader();
			this.BodyDetail.Text = LicenseResource.GetDetailText(info, isValidLicense, aboutButtonLinkState, this.licenseContext.BaseDate, this.licenseContext.u, this.licenseContext.t);
		}
		
		// The OK text is set in both branches.
		this.OkButton.Text = LicenseResource.GetOkButtonText();
	} // ApplyLicenseContent
	
	protected void OnActivateLinkClicked(object o, LinkLabelLinkClickedEventArgs e)
	{
		LicenseDialogBase<T>.b();
	}
	
	protected void OpenFaqLink(object o, LinkLabelLinkClickedEventArgs e)
	{
		// UseShellExecute hands the address to the system's default handler; any exception is
		// swallowed, so the dialog stays open.
		try
		{
			Process.Start(new ProcessStartInfo {
				FileName = LinkUrls.a,
				UseShellExecute = true
			});
		}
		catch
		{
		}
	}
	
	protected void OpenActivationLink(object o, LinkLabelLinkClickedEventArgs e)
	{
		// Same pattern as the FAQ link; only the LinkUrls member differs, here and in the three
		// openers below.
		try
		{
			Process.Start(new ProcessStartInfo {
				FileName = LinkUrls.b,
				UseShellExecute = true
			});
		}
		catch
		{
		}
	}
	
	protected void OpenShopLink(object o, LinkLabelLinkClickedEventArgs e)
	{
		try
		{
			Process.Start(new ProcessStartInfo {
				FileName = LinkUrls.c,
				UseShellExecute = true
			});
		}
		catch
		{
		}
	}
	
	protected void OpenHowToActivateLink(object o, LinkLabelLinkClickedEventArgs e)
	{
		try
		{
			Process.Start(new ProcessStartInfo {
				FileName = LinkUrls.d,
				UseShellExecute = true
			});
		}
		catch
		{
		}
	}
	
	protected void OpenLicenseRenewalLink(object o, LinkLabelLinkClickedEventArgs e)
	{
		try
		{
			Process.Start(new ProcessStartInfo {
				FileName = LinkUrls.e,
				UseShellExecute = true
			});
		}
		catch
		{
		}
	}
	
	protected override void Dispose(bool disposing)
	{
		// components is checked for null, and is disposed only on an explicit Dispose call, when
		// disposing is true.
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		
		base.Dispose(disposing);
	}
	
	private void InitializeComponent()
	{
		this.HeaderPanel = new Panel();
		this.HeaderText = new Label();
		this.HeaderIcon = new PictureBox();
		this.FooterPanel = new Panel();
		this.AboutButton = new Button();
		this.OkButton = new Button();
		this.ContentPanel = new FlowLayoutPanel();
		this.BodyText = new Label();
		this.BodyWebLink = new LinkLabel();
		this.BodyActivateLink = new LinkLabel();
		this.BodyDetailHeader = new Label();
		this.BodyDetail = new TextBox();
		this.HeaderPanel.SuspendLayout();
		((ISupportInitialize)this.HeaderIcon).BeginInit();
		this.FooterPanel.SuspendLayout();
		this.ContentPanel.SuspendLayout();
		this.SuspendLayout();
		// 
		// headerPanel
		// 
		this.HeaderPanel.AutoSize = true;
		this.HeaderPanel.Controls.Add(this.HeaderText);
		this.HeaderPanel.Controls.Add(this.HeaderIcon);
		this.HeaderPanel.Dock = DockStyle.Top;
		this.HeaderPanel.Location = new Point(0, 0);
		this.HeaderPanel.Name = "headerPanel";
		this.HeaderPanel.Padding = new Padding(2);
		this.HeaderPanel.Size = new Size(400, 50);
		this.HeaderPanel.TabIndex = 0;
		// 
		// headerText
		// 
		this.HeaderText.AutoSize = true;
		this.HeaderText.Location = new Point(48, 7);
		this.HeaderText.Margin = new Padding(0, 5, 5, 5);
		this.HeaderText.MaximumSize = new Size(345, 0);
		this.HeaderText.MinimumSize = new Size(345, 0);
		this.HeaderText.Name = "headerText";
		this.HeaderText.Size = new Size(345, 13);
		this.HeaderText.TabIndex = 0;
		// 
		// headerIcon
		// 
		this.HeaderIcon.Location = new Point(7, 7);
		this.HeaderIcon.Margin = new Padding(5);
		this.HeaderIcon.Name = "headerIcon";
		this.HeaderIcon.Size = new Size(36, 36);
		this.HeaderIcon.SizeMode = PictureBoxSizeMode.StretchImage;
		this.HeaderIcon.TabIndex = 0;
		this.HeaderIcon.TabStop = false;
		// 
		// footerPanel
		// 
		this.FooterPanel.AutoSize = true;
		this.FooterPanel.Controls.Add(this.AboutButton);
		this.FooterPanel.Controls.Add(this.OkButton);
		this.FooterPanel.Dock = DockStyle.Bottom;
		this.FooterPanel.Location = new Point(0, 286);
		this.FooterPanel.Name = "footerPanel";
		this.FooterPanel.Size = new Size(400, 38);
		this.FooterPanel.TabIndex = 2;
		// 
		// aboutButton
		// 
		this.AboutButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		this.AboutButton.AutoSize = true;
		this.AboutButton.Location = new Point(7, 7);
		this.AboutButton.Margin = new Padding(5);
		this.AboutButton.Name = "aboutButton";
		this.AboutButton.Size = new Size(80, 24);
		this.AboutButton.TabIndex = 0;
		this.AboutButton.UseVisualStyleBackColor = true;
		// 
		// okButton
		// 
		this.OkButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.OkButton.AutoSize = true;
		this.OkButton.DialogResult = DialogResult.OK;
		this.OkButton.Location = new Point(313, 7);
		this.OkButton.Margin = new Padding(5);
		this.OkButton.Name = "okButton";
		this.OkButton.Size = new Size(80, 24);
		this.OkButton.TabIndex = 1;
		this.OkButton.UseVisualStyleBackColor = true;
		// 
		// flowLayoutPanel1
		// 
		this.ContentPanel.AutoSize = true;
		this.ContentPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.ContentPanel.Controls.Add(this.BodyText);
		this.ContentPanel.Controls.Add(this.BodyWebLink);
		this.ContentPanel.Controls.Add(this.BodyActivateLink);
		this.ContentPanel.Controls.Add(this.BodyDetailHeader);
		this.ContentPanel.Controls.Add(this.BodyDetail);
		this.ContentPanel.Dock = DockStyle.Fill;
		this.ContentPanel.FlowDirection = FlowDirection.TopDown;
		this.ContentPanel.Location = new Point(0, 50);
		this.ContentPanel.Name = "flowLayoutPanel1";
		this.ContentPanel.Padding = new Padding(2);
		this.ContentPanel.Size = new Size(400, 236);
		this.ContentPanel.TabIndex = 1;
		this.ContentPanel.WrapContents = false;
		// 
		// bodyText
		// 
		this.BodyText.AutoSize = true;
		this.BodyText.Location = new Point(7, 7);
		this.BodyText.Margin = new Padding(5);
		this.BodyText.MaximumSize = new Size(386, 0);
		this.BodyText.MinimumSize = new Size(386, 70);
		this.BodyText.Name = "bodyText";
		this.BodyText.Size = new Size(386, 70);
		this.BodyText.TabIndex = 0;
		// 
		// bodyWebLink
		// 
		this.BodyWebLink.AutoSize = true;
		this.BodyWebLink.Location = new Point(12, 82);
		this.BodyWebLink.Margin = new Padding(10, 0, 10, 0);
		this.BodyWebLink.Name = "bodyWebLink";
		this.BodyWebLink.Size = new Size(0, 13);
		this.BodyWebLink.TabIndex = 1;
		// 
		// bodyActivateLink
		// 
		this.BodyActivateLink.AutoSize = true;
		this.BodyActivateLink.Location = new Point(12, 95);
		this.BodyActivateLink.Margin = new Padding(10, 0, 10, 0);
		this.BodyActivateLink.Name = "bodyActivateLink";
		this.BodyActivateLink.Size = new Size(0, 13);
		this.BodyActivateLink.TabIndex = 2;
		// 
		// bodyDetailHeader
		// 
		this.BodyDetailHeader.AutoSize = true;
		this.BodyDetailHeader.Location = new Point(7, 113);
		this.BodyDetailHeader.Margin = new Padding(5, 5, 5, 0);
		this.BodyDetailHeader.Name = "bodyDetailHeader";
		this.BodyDetailHeader.Size = new Size(0, 13);
		this.BodyDetailHeader.TabIndex = 3;
		// 
		// bodyDetail
		// 
		this.BodyDetail.Location = new Point(7, 131);
		this.BodyDetail.Margin = new Padding(5);
		this.BodyDetail.Multiline = true;
		this.BodyDetail.Name = "bodyDetail";
		this.BodyDetail.ReadOnly = true;
		this.BodyDetail.Size = new Size(386, 100);
		this.BodyDetail.TabIndex = 4;
		this.BodyDetail.WordWrap = false;
		// 
		// LicenseDialog
		// 
		this.AcceptButton = this.OkButton;
		this.CancelButton = this.OkButton;
		this.AutoSize = true;
		this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.BackColor = SystemColors.Window;
		this.ClientSize = new Size(400, 324);
		this.Controls.Add(this.ContentPanel);
		this.Controls.Add(this.FooterPanel);
		this.Controls.Add(this.HeaderPanel);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "LicenseDialog";
		this.StartPosition = FormStartPosition.CenterScreen;
		this.HeaderPanel.ResumeLayout(false);
		this.HeaderPanel.PerformLayout();
		((ISupportInitialize)this.HeaderIcon).EndInit();
		this.FooterPanel.ResumeLayout(false);
		this.FooterPanel.PerformLayout();
		this.ContentPanel.ResumeLayout(false);
		this.ContentPanel.PerformLayout();
		this.ResumeLayout(false);
		this.AutoScaleDimensions = new SizeF(96f, 96f);
		this.AutoScaleMode = AutoScaleMode.Dpi;
		this.PerformLayout();
	}
	
	#endregion
	
}
