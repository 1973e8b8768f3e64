/*
 * Lets the user register the program: a registration number pasted into the read-only text box is
 * decoded with cgw.RC4 and C.key and split into a name, the registered user and an expiry date. A
 * valid, unexpired number whose user matches txt_nutzer is re-encoded and written to reg.txt in
 * the database folder. Every outcome updates the shared fields C.registriert and
 * C.registrierter_nutzername and the title of the open form named MainForm, and then calls
 * Reg_neu.
 */
using ClassLibGlobal;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace A {
    public sealed partial class W : Form {
        private ClassGlobalWinF cgw = new ClassGlobalWinF("<CLASSLIB_KEY>");

        public W() {
            InitializeComponent();
        }

        /// <summary>
        /// Numbers of 9 characters or fewer are ignored with no message. Any malformed decoded text
        /// (a missing marker character, text too short, an unparsable date) throws inside the
        /// parsing and ends in the catch below.
        /// </summary>
        private void B_registrieren_Click(object sender, EventArgs e) {
            try {
                if (txt_regnr.Text.Length > 9) {
                    string re = cgw.RC4(txt_regnr.Text, C.key);
                    string name = re.Substring(4, re.IndexOf((char)7));
                    re = re.Substring(re.IndexOf((char)7) + 7 + 7);
                    string registriert = re.Substring(7 + 7, re.IndexOf((char)9));
                    re = re.Substring(re.IndexOf((char)9) + 9 + 9);
                    // German culture puts the day before the month when parsing the expiry date.
                    DateTime verfall = Convert.ToDateTime(re, new CultureInfo("de-DE"));
                    // An expiry equal to or earlier than the current time counts as expired.
                    if (verfall > DateTime.Now) {
                        // The comparison is ordinal and case-sensitive, so the user name must
                        // match the decoded one exactly.
                        if (registriert == txt_nutzer.Text) {
                            // The stored record joins name, user and MainForm.VS() with
                            // MainForm.DCOLON, then encodes the result again with the same key.
                            string registriertstring = name + MainForm.DCOLON + registriert + MainForm.DCOLON + MainForm.VS();
                            string registriertstring2 = cgw.RC4(registriertstring, C.key);
                            if (File.Exists(C.pfad_db + @"\" + "reg.txt"))
                                File.Delete(C.pfad_db + @"\" + "reg.txt");
                            StreamWriter re2 = new StreamWriter(C.pfad_db + @"\" + "reg.txt");
                            re2.WriteLine(registriertstring2);
                            re2.Flush();
                            re2.Close();
                            C.registriert = true;
                            C.registrierter_nutzername = registriert;
                            // Needs an open form named MainForm; if none is open, the lookup
                            // returns null, and the exception lands in the catch after reg.txt has
                            // already been written.
                            Application.OpenForms["MainForm"].Text = "Parcoursplaner Pferdesport " + Application.ProductVersion + " - registriert für: " + registriert;
                            Reg_neu();
                        } else {
                            DialogResult d = MessageBox.Show("Die Registriernummer gilt nicht für diesen Nutzer." + Environment.NewLine + "Bitte prüfen Sie den Nutzernamen.",
                                "Registrierung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            C.registriert = false;
                            C.registrierter_nutzername = string.Empty;
                            Application.OpenForms["MainForm"].Text = "Parcoursplaner Pferdesport " + Application.ProductVersion + " - nicht registriert";
                            Reg_neu();
                        }
                    } else {
                        DialogResult d = MessageBox.Show("Die Lizenz ist am " + verfall.ToShortDateString() + " abgelaufen.",
                            "Lizenz abgelaufen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        C.registriert = false;
                        C.registrierter_nutzername = string.Empty;
                        Application.OpenForms["MainForm"].Text = "Parcoursplaner Pferdesport " + Application.ProductVersion + " - nicht registriert";
                        Reg_neu();
                    }
                }
            } catch {
                // Resets registration for every failure in the try block, including file errors,
                // not only decoding errors.
                DialogResult d = MessageBox.Show("Die Registriernummer ist nicht lesbar.", "Registrierung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                C.registriert = false;
                C.registrierter_nutzername = string.Empty;
                Application.OpenForms["MainForm"].Text = "Parcoursplaner Pferdesport " + Application.ProductVersion + " - nicht registriert";
                Reg_neu();
            }
        }

        private void linkLabel_mail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            Process emailClient = System.Diagnostics.Process.Start(linkLabel_mail.Text);
        }

        private void b_Schliessen_Click(object sender, EventArgs e) {
            this.Close();
        }

        /// <summary>
        /// The optional parameters let this method serve as the Load handler and also be called
        /// directly; the licensed label appears only when C.registriert is set and reg.txt exists.
        /// </summary>
        private void Reg_neu(object sender = null, EventArgs e = null) {
            if (C.registriert) {
                if (File.Exists(C.pfad_db + @"\" + "reg.txt")) {
                    lbl_registriert.Text = "Lizenziert für: " + C.registrierter_nutzername;
                    lbl_registriert.Visible = true;
                    group_registrierung.Visible = false;
                } else {
                    lbl_registriert.Visible = false;
                    group_registrierung.Visible = true;
                }
            } else {
                lbl_registriert.Visible = false;
                group_registrierung.Visible = true;
            }
        }

        /// <summary>
        /// txt_regnr is read-only, so this button is how a number gets into it; a clipboard without
        /// text leaves the box unchanged.
        /// </summary>
        private void B_einfuegen_Click(object sender, EventArgs e) {
            if (Clipboard.ContainsText()) {
                txt_regnr.Text = Clipboard.GetText();
            }
        }
    }
}
