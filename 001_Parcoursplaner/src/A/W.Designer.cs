namespace A {
    partial class W {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(A.W));
            this.lbl_lizenz = new System.Windows.Forms.Label();
            this.lbl_registriert = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.linkLabel_mail = new System.Windows.Forms.LinkLabel();
            this.txt_nutzer = new System.Windows.Forms.TextBox();
            this.group_registrierung = new System.Windows.Forms.GroupBox();
            this.b_einfuegen = new System.Windows.Forms.Button();
            this.b_registrieren = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.txt_regnr = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.b_schliessen = new System.Windows.Forms.Button();
            this.lbl_registrierung = new System.Windows.Forms.Label();
            this.group_registrierung.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbl_lizenz
            // 
            this.lbl_lizenz.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_lizenz.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbl_lizenz.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_lizenz.Location = new System.Drawing.Point(14, 85);
            this.lbl_lizenz.Name = "lbl_lizenz";
            this.lbl_lizenz.Size = new System.Drawing.Size(653, 226);
            this.lbl_lizenz.TabIndex = 0;
            this.lbl_lizenz.Text = resources.GetString("lbl_lizenz.Text");
            // 
            // lbl_registriert
            // 
            this.lbl_registriert.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.lbl_registriert.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_registriert.Location = new System.Drawing.Point(12, 9);
            this.lbl_registriert.Name = "lbl_registriert";
            this.lbl_registriert.Size = new System.Drawing.Size(658, 54);
            this.lbl_registriert.TabIndex = 4;
            this.lbl_registriert.Text = "licensed to: \"\"\"\"   ersetzt man im Lizenzformular durch Registrieren, um eine (wenige" +
    "r lästige) Fassung ohne Ausleihbescheinigungsdialog u.Ä. zu erhalten.";
            this.lbl_registriert.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 320);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(536, 34);
            this.label1.TabIndex = 6;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // linkLabel_mail
            // 
            this.linkLabel_mail.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.linkLabel_mail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabel_mail.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.linkLabel_mail.LinkColor = System.Drawing.Color.Blue;
            this.linkLabel_mail.Location = new System.Drawing.Point(12, 354);
            this.linkLabel_mail.Name = "linkLabel_mail";
            this.linkLabel_mail.Size = new System.Drawing.Size(536, 34);
            this.linkLabel_mail.TabIndex = 7;
            this.linkLabel_mail.TabStop = true;
            this.linkLabel_mail.Text = "kontakt@parcoursplaner.example";
            this.linkLabel_mail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_mail_LinkClicked);
            // 
            // txt_nutzer
            // 
            this.txt_nutzer.BackColor = System.Drawing.SystemColors.Window;
            this.txt_nutzer.Location = new System.Drawing.Point(142, 25);
            this.txt_nutzer.Name = "txt_nutzer";
            this.txt_nutzer.Size = new System.Drawing.Size(424, 20);
            this.txt_nutzer.TabIndex = 12;
            // 
            // group_registrierung
            // 
            this.group_registrierung.Controls.Add(this.b_einfuegen);
            this.group_registrierung.Controls.Add(this.b_registrieren);
            this.group_registrierung.Controls.Add(this.label3);
            this.group_registrierung.Controls.Add(this.txt_regnr);
            this.group_registrierung.Controls.Add(this.label2);
            this.group_registrierung.Controls.Add(this.txt_nutzer);
            this.group_registrierung.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.group_registrierung.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.group_registrierung.Location = new System.Drawing.Point(11, 68);
            this.group_registrierung.Name = "group_registrierung";
            this.group_registrierung.Size = new System.Drawing.Size(573, 99);
            this.group_registrierung.TabIndex = 8;
            this.group_registrierung.TabStop = false;
            this.group_registrierung.Text = "Registrieren";
            // 
            // b_einfuegen
            // 
            this.b_einfuegen.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.b_einfuegen.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.b_einfuegen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.b_einfuegen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this.b_einfuegen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.b_einfuegen.Image = global::A.Parcoursplaner_Pferdesport_Properties.Resources.loadC;
            this.b_einfuegen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.b_einfuegen.Location = new System.Drawing.Point(11, 19);
            this.b_einfuegen.Name = "b_einfuegen";
            this.b_einfuegen.Size = new System.Drawing.Size(125, 30);
            this.b_einfuegen.TabIndex = 18;
            this.b_einfuegen.TabStop = false;
            this.b_einfuegen.Text = "Einfügen";
            this.b_einfuegen.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.b_einfuegen.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.toolTip1.SetToolTip(this.b_einfuegen, "Aus Zwischenablage kopieren um Pausen zu vermeiden");
            this.b_einfuegen.UseVisualStyleBackColor = false;
            this.b_einfuegen.Click += new System.EventHandler(this.B_einfuegen_Click);
            // 
            // b_registrieren
            // 
            this.b_registrieren.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.b_registrieren.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.b_registrieren.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.b_registrieren.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this.b_registrieren.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.b_registrieren.Image = global::A.Parcoursplaner_Pferdesport_Properties.Resources.Undock;
            this.b_registrieren.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.b_registrieren.Location = new System.Drawing.Point(11, 55);
            this.b_registrieren.Name = "b_registrieren";
            this.b_registrieren.Size = new System.Drawing.Size(125, 30);
            this.b_registrieren.TabIndex = 19;
            this.b_registrieren.Text = "Registrieren";
            this.b_registrieren.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.b_registrieren.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.b_registrieren.UseVisualStyleBackColor = false;
            this.b_registrieren.Click += new System.EventHandler(this.B_registrieren_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(133, 20);
            this.label3.TabIndex = 17;
            this.label3.Text = "Registriernummer";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txt_regnr
            // 
            this.txt_regnr.BackColor = System.Drawing.SystemColors.Window;
            this.txt_regnr.Location = new System.Drawing.Point(142, 25);
            this.txt_regnr.ReadOnly = true;
            this.txt_regnr.Name = "txt_regnr";
            this.txt_regnr.Size = new System.Drawing.Size(424, 20);
            this.txt_regnr.TabIndex = 16;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(133, 20);
            this.label2.TabIndex = 13;
            this.label2.Text = "registriert für";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(14, 388);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(536, 20);
            this.label4.TabIndex = 14;
            this.label4.Text = "Parcoursplaner Pferdesport Copyright © 2019.";
            // 
            // b_schliessen
            // 
            this.b_schliessen.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.b_schliessen.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.b_schliessen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.b_schliessen.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.b_schliessen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.b_schliessen.Image = global::A.Parcoursplaner_Pferdesport_Properties.Resources.Ende;
            this.b_schliessen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.b_schliessen.Location = new System.Drawing.Point(553, 430);
            this.b_schliessen.Name = "b_schliessen";
            this.b_schliessen.Size = new System.Drawing.Size(114, 27);
            this.b_schliessen.TabIndex = 0;
            this.b_schliessen.Text = "Schliessen";
            this.b_schliessen.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.b_schliessen.UseVisualStyleBackColor = false;
            this.b_schliessen.Click += new System.EventHandler(this.b_Schliessen_Click);
            // 
            // lbl_registrierung
            // 
            this.lbl_registrierung.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_registrierung.Location = new System.Drawing.Point(14, 409);
            this.lbl_registrierung.Name = "lbl_registrierung";
            this.lbl_registrierung.Size = new System.Drawing.Size(536, 18);
            this.lbl_registrierung.TabIndex = 20;
            this.lbl_registrierung.Text = resources.GetString("lbl_registrierung.Text");
            // 
            // W
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.ClientSize = new System.Drawing.Size(682, 471);
            this.Controls.Add(this.b_schliessen);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.group_registrierung);
            this.Controls.Add(this.linkLabel_mail);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbl_registrierung);
            this.Controls.Add(this.lbl_registriert);
            this.Controls.Add(this.lbl_lizenz);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "W";
            this.ShowIcon = false;
            this.Text = "Lizenzeinstellungen";
            this.Load += new System.EventHandler(this.Reg_neu);
            this.group_registrierung.ResumeLayout(false);
            this.group_registrierung.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lbl_lizenz;
        private System.Windows.Forms.Label lbl_registriert;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel linkLabel_mail;
        private System.Windows.Forms.TextBox txt_nutzer;
        private System.Windows.Forms.GroupBox group_registrierung;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txt_regnr;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button b_registrieren;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button b_einfuegen;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button b_schliessen;
        private System.Windows.Forms.Label lbl_registrierung;
    }
}
