/*
 * Shows a modal restricted-use warning for crash data and reports whether the user accepted it.
 * Because the constructor is private, GetEULAAgreement is the way to open the form. It shows the
 * form over the owner, disposes it afterwards, and returns true only when the dialog ends with OK,
 * which only the accept button sets. Cancel, or closing the window, gives false. The constructor
 * loads the warning into the read-only text box, and a click on its link opens the disclaimer
 * document.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core
{
    public class CrashEULAForm : RSLDCBaseForm
    {
        private IContainer components = null;
        private TableLayoutPanel _TableLayoutPanel;
        private Button _AgreeButton;
        private Button _CancelButton;
        private RichTextBox _EULATextBox;

        public static bool GetEULAAgreement(Form ownerForm)
        {
            bool agree = false;
            using (var form = new CrashEULAForm()) {
                // ShowDialog blocks until the form closes, and the result is read before the using
                // block disposes the form.
                agree = (form.ShowDialog(ownerForm) == DialogResult.OK);
            }
            return agree;
        }

        private CrashEULAForm()
        {
            InitializeComponent();
            _AgreeButton.Image = Shared.Properties.Resources.accept;
            _CancelButton.Image = Shared.Properties.Resources.cancel;

            // Each SelectedText append inserts at the caret with the alignment set just before it.
            // That order is what makes the two heading lines and the blank line centered and all
            // later text left-aligned.
            _EULATextBox.SelectionAlignment = HorizontalAlignment.Center;
            _EULATextBox.SelectedText += "RESTRICTED USE WARNING\n";
            _EULATextBox.SelectedText += "23 USC 409 AND 402 (K)(1)\n";
            _EULATextBox.SelectedText += "\n";
            _EULATextBox.SelectionAlignment = HorizontalAlignment.Left;
            _EULATextBox.SelectedText += "     You are being provided information of which disclosure is restricted by federal law.  Your access is conditioned upon your agreement to comply with the requirements of federal and state law as outlined in the Roadsoft Crash Data Disclaimer document.  In accordance with the laws outlined in the Roadsoft Crash Data Disclaimer document, your acceptance on this screen indicates that you have read and understand the law as explained in the document. This document can be accessed from the following location:\n\n";
            _EULATextBox.SelectedText += "http://disclaimer.example/crash-data-disclaimer";
            _EULATextBox.SelectedText += "\n\n";
            _EULATextBox.SelectedText += "     JALLETEC provides access to this information with the understanding that it will be used strictly for scientific research purposes and/or for governmental purposes by governmental units.  JALLETEC authorizes no other use of this privileged information.  JALLETEC does not waive any privilege based on this limited release of information.\n\n";
            _EULATextBox.SelectedText += "     It is the intent of federal laws that this information not be disclosed, discovered, or admitted into evidence for use in law suits for damages at locations addressed by this information.  Privileged information includes information compiled or collected for the purpose of identifying, evaluating, or planning safety enhancement projects and construction projects, in addition to information contained in computerized safety record keeping systems which correlate traffic crash data with highway features.\n\n";
            _EULATextBox.SelectedText += "     BY CLICKING 'I Accept' ON THE SCREEN YOU ACKNOWLEDGE THE RESTRICTED USE WARNING AND THE PROTECTED NATURE OF THIS INFORMATION AND AGREE TO BE BOUND BY THE RESTRICTIONS.";
        }

        private void _AgreeButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void _CancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Opens the disclaimer document with the system's default handler. Any failure, such as no
        /// handler being registered, is ignored, so the dialog stays open.
        /// </summary>
        private void _EULATextBox_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            try {
                Process.Start("http://disclaimer.example/crash-data-disclaimer");
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Releases the designer component container before the base form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a two-by-two table. The text box spans both columns of the top row, which takes
        /// all spare height. The two buttons sit in the bottom row and are pushed right because the
        /// first column takes all spare width.
        /// </summary>
        private void InitializeComponent()
        {
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._AgreeButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this._EULATextBox = new System.Windows.Forms.RichTextBox();
            this._TableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 2;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._AgreeButton, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._CancelButton, 1, 1);
            this._TableLayoutPanel.Controls.Add(this._EULATextBox, 0, 0);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 2;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(605, 440);
            this._TableLayoutPanel.TabIndex = 0;
            // 
            // _AgreeButton
            // 
            this._AgreeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._AgreeButton.AutoSize = true;
            this._AgreeButton.Location = new System.Drawing.Point(436, 410);
            this._AgreeButton.Name = "_AgreeButton";
            this._AgreeButton.Size = new System.Drawing.Size(81, 27);
            this._AgreeButton.TabIndex = 0;
            this._AgreeButton.Text = "I &Accept";
            this._AgreeButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._AgreeButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._AgreeButton.UseVisualStyleBackColor = true;
            this._AgreeButton.Click += new System.EventHandler(this._AgreeButton_Click);
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._CancelButton.AutoSize = true;
            this._CancelButton.Location = new System.Drawing.Point(523, 410);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(79, 27);
            this._CancelButton.TabIndex = 1;
            this._CancelButton.Text = "&Cancel";
            this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _EULATextBox
            // 
            this._TableLayoutPanel.SetColumnSpan(this._EULATextBox, 2);
            this._EULATextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._EULATextBox.Location = new System.Drawing.Point(3, 3);
            this._EULATextBox.Name = "_EULATextBox";
            this._EULATextBox.ReadOnly = true;
            this._EULATextBox.Size = new System.Drawing.Size(599, 401);
            this._EULATextBox.TabIndex = 2;
            this._EULATextBox.Text = "";
            this._EULATextBox.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this._EULATextBox_LinkClicked);
            // 
            // CrashEULAForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(605, 440);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = Crash.Properties.Resources.warning_icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CrashEULAForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Crash Data Restricted Use Warning";
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

    }
}
