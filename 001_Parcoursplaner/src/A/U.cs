/*
 * A progress form that shows a caption, a message, a progress bar and a percentage label. When the
 * constructor's maximum exceeds a threshold, it fills the bar and the label and records a start
 * time; otherwise it passes both to AJ. X.I creates one instance and then calls P on it for later
 * updates, so P assumes the constructor has already run InitializeComponent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1Command;
using C1.Win.C1Input;
using C1.Win.GaldaTia;
#pragma warning disable CS0164, CS0219, CS0414, CS0108, CS0109, CS0169, CS0251, CS1030, CS1570, CS1658, CS1717, CS1701, CS1702, CS1574, CS1587, CS1717, CS0105, CS0436
namespace A
{
    public sealed class U : Form
    {
        /// <summary>
        /// Set from WQ.Y() only in the branch that shows the progress bar.
        /// </summary>
        private DateTime startzeit;
        private Label lbl_ueberschrift;
        private Label txt_meldung;
        private global::ControlLibWinF.taste_flat b_schliessen;
        private ProgressBar progressBar1;
        private Label lbl_prozent;
        private Label lbl_restzeit;
        private IContainer components;
        public U(string caption, string message, int left, int top, long value, long maximum)
        {
            InitializeComponent();
            ZK.Y(txt_meldung, message);
            ZK.Y(lbl_ueberschrift, caption);
            // Only a maximum above the constant at 51772 shows the bar. Otherwise the bar and the
            // percentage label both go to AJ.
            if (maximum >XP.Y(51772))
            {
                XWP.Y(progressBar1, (int) maximum);
                EWP.Y(progressBar1, XP.Y(51776));
                CWP.Y(progressBar1, (int) value);
                MB.Y(progressBar1);
                Label percentLabel = lbl_prozent;
                // The multiplication comes before the division and is done in long. Dividing first
                // would give 0 for every value below the maximum.
                long percent = value * XP.Y(51780) / maximum;
                ZK.Y(percentLabel, QI.Y(SWP.Y(ref percent, EP.Y(42845)), EP.Y(64379)));
                startzeit = WQ.Y();
            }
            else
            {
                AJ.Y(progressBar1);
                AJ.Y(lbl_prozent);
            }
            // The remaining-time label is passed to AJ in both branches.
            AJ.Y(lbl_restzeit);
            // Same position rule as N: both coordinates must pass their thresholds for the
            // explicit point to be used.
            if (left >XP.Y(51784) && top >XP.Y(51788))
            {
                BC.Y(this, (FormStartPosition) XP.Y(51792));
                Point point4 = new Point(left, top);
                OS.P(this, point4);
                return;
            }
            BC.Y(this, (FormStartPosition) XP.Y(51796));
        }
        /// <summary>
        /// Unlike N, the NS call is not wrapped in try/catch, so its exceptions propagate to the
        /// caller.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                SQ.Y(components);
            }
            NS.Y(this, disposing);
        }
        /// <summary>
        /// The same table-driven layout as N, with a progress bar, a percentage label and a
        /// remaining-time label added. Six children are added in order, and the form then wires
        /// FormClosing and Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbl_ueberschrift = PGP.Y();
            this.txt_meldung = PGP.Y();
            this.b_schliessen = JWP.Y();
            this.progressBar1 = NWP.Y();
            this.lbl_prozent = PGP.Y();
            this.lbl_restzeit = PGP.Y();
            XW.P(this);
            EC.Y(this.lbl_ueberschrift, PX.Y());
            JC.Y(this.lbl_ueberschrift, ZC.Y(EP.Y(29760), XP.bhf(51340), (FontStyle) XP.Y(51344), (GraphicsUnit) XP.Y(51348), (byte) XP.Y(51352)));
            OWP.Y(this.lbl_ueberschrift, IIP.Y());
            FWP.Y(this.lbl_ueberschrift, (ContentAlignment) XP.Y(51356));
            AZ.Y(this.lbl_ueberschrift, new Point(XP.Y(51360), XP.Y(51364)));
            QC.P(this.lbl_ueberschrift, EP.Y(64117));
            IX.Y(this.lbl_ueberschrift, new Padding(XP.Y(51368), XP.Y(51372), XP.Y(51376), XP.Y(51380)));
            BE.Y(this.lbl_ueberschrift, new Size(XP.Y(51384), XP.Y(51388)));
            GE.Y(this.lbl_ueberschrift, XP.Y(51392));
            ZK.Y(this.lbl_ueberschrift, EP.Y(64150));
            UE.Y(this.lbl_ueberschrift, (ContentAlignment) XP.Y(51396));
            EC.Y(this.txt_meldung, JPP.Y());
            JC.Y(this.txt_meldung, ZC.Y(EP.Y(29656), XP.bhf(51400), (FontStyle) XP.Y(51404), (GraphicsUnit) XP.Y(51408), (byte) XP.Y(51412)));
            AZ.Y(this.txt_meldung, new Point(XP.Y(51416), XP.Y(51420)));
            QC.P(this.txt_meldung, EP.Y(64173));
            IX.Y(this.txt_meldung, new Padding(XP.Y(51424), XP.Y(51428), XP.Y(51432), XP.Y(51436)));
            BE.Y(this.txt_meldung, new Size(XP.Y(51440), XP.Y(51444)));
            GE.Y(this.txt_meldung, XP.Y(51448));
            ZK.Y(this.txt_meldung, EP.Y(29700));
            EC.Y(this.b_schliessen, TWP.Y(XP.Y(51452), XP.Y(51456), XP.Y(51460), XP.Y(51464)));
            IK.Y(this.b_schliessen, TPP.Y());
            KN.Y(PN.Y(this.b_schliessen), OC.Y(XP.Y(51468), XP.Y(51472), XP.Y(51476)));
            IU.Y(PN.Y(this.b_schliessen), DN.Y());
            IN.Y(PN.Y(this.b_schliessen), OC.Y(XP.Y(51480), XP.Y(51484), XP.Y(51488)));
            YN.Y(PN.Y(this.b_schliessen), OC.Y(XP.Y(51492), XP.Y(51496), XP.Y(51500)));
            AV.Y(this.b_schliessen, (FlatStyle) XP.Y(51504));
            FC.Y(this.b_schliessen, OC.Y(XP.Y(51508), XP.Y(51512), XP.Y(51516)));
            GD.Y(this.b_schliessen, LIP.Y());
            AZ.Y(this.b_schliessen, new Point(XP.Y(51520), XP.Y(51524)));
            QC.P(this.b_schliessen, EP.Y(62165));
            BE.Y(this.b_schliessen, new Size(XP.Y(51528), XP.Y(51532)));
            GE.Y(this.b_schliessen, XP.Y(51536));
            KD.Y(this.b_schliessen, (TextImageRelation) XP.Y(51540));
            AN.Y(this.b_schliessen, XP.Y(51544) != 0);
            RW.Y(this.b_schliessen, XP.Y(51548) != 0);
            VV.Y(this.b_schliessen, new EventHandler(this.b_schliessen_Click));
            AZ.Y(this.progressBar1, new Point(XP.Y(51552), XP.Y(51556)));
            QC.P(this.progressBar1, EP.Y(64258));
            BE.Y(this.progressBar1, new Size(XP.Y(51560), XP.Y(51564)));
            VWP.Y(this.progressBar1, (ProgressBarStyle) XP.Y(51568));
            GE.Y(this.progressBar1, XP.Y(51572));
            EC.Y(this.lbl_prozent, PX.Y());
            JC.Y(this.lbl_prozent, ZC.Y(EP.Y(29656), XP.bhf(51576), (FontStyle) XP.Y(51580), (GraphicsUnit) XP.Y(51584), (byte) XP.Y(51588)));
            AZ.Y(this.lbl_prozent, new Point(XP.Y(51592), XP.Y(51596)));
            QC.P(this.lbl_prozent, EP.Y(64283));
            IX.Y(this.lbl_prozent, new Padding(XP.Y(51600), XP.Y(51604), XP.Y(51608), XP.Y(51612)));
            BE.Y(this.lbl_prozent, new Size(XP.Y(51616), XP.Y(51620)));
            GE.Y(this.lbl_prozent, XP.Y(51624));
            ZK.Y(this.lbl_prozent, EP.Y(64306));
            UE.Y(this.lbl_prozent, (ContentAlignment) XP.Y(51628));
            EC.Y(this.lbl_restzeit, PX.Y());
            JC.Y(this.lbl_restzeit, ZC.Y(EP.Y(29656), XP.bhf(51632), (FontStyle) XP.Y(51636), (GraphicsUnit) XP.Y(51640), (byte) XP.Y(51644)));
            AZ.Y(this.lbl_restzeit, new Point(XP.Y(51648), XP.Y(51652)));
            QC.P(this.lbl_restzeit, EP.Y(64317));
            IX.Y(this.lbl_restzeit, new Padding(XP.Y(51656), XP.Y(51660), XP.Y(51664), XP.Y(51668)));
            BE.Y(this.lbl_restzeit, new Size(XP.Y(51672), XP.Y(51676)));
            GE.Y(this.lbl_restzeit, XP.Y(51680));
            ZK.Y(this.lbl_restzeit, EP.Y(64342));
            LWP.Y(this, new Size(XP.Y(51684), XP.Y(51688)));
            EC.Y(this, XR.Y());
            RN.Y(this, (ImageLayout) XP.Y(51692));
            CC.Y(this, new Size(XP.Y(51696), XP.Y(51700)));
            MWP.Y(this, XP.Y(51704) != 0);
            WC.Y(SC.Y(this), this.progressBar1);
            WC.Y(SC.Y(this), this.b_schliessen);
            WC.Y(SC.Y(this), this.lbl_restzeit);
            WC.Y(SC.Y(this), this.lbl_prozent);
            WC.Y(SC.Y(this), this.txt_meldung);
            WC.Y(SC.Y(this), this.lbl_ueberschrift);
            JC.Y(this, ZC.Y(EP.Y(29656), XP.bhf(51708), (FontStyle) XP.Y(51712), (GraphicsUnit) XP.Y(51716), (byte) XP.Y(51720)));
            FC.Y(this, BV.Y());
            BLP.Y(this, (FormBorderStyle) XP.Y(51724));
            GLP.Y(this, XP.Y(51728) != 0);
            RLP.Y(this, XP.Y(51732) != 0);
            QC.Y(this, EP.Y(64066));
            FOP.Y(this, XP.Y(51736) != 0);
            BC.Y(this, (FormStartPosition) XP.Y(51740));
            QWP.Y(this, XP.Y(51744) != 0);
            GC.Y(this, new FormClosingEventHandler(this.U_FormClosing));
            RC.Y(this, new EventHandler(this.U_Load));
            US.Y(this, XP.Y(51748) != 0);
        }
        private void U_Load(object sender, EventArgs e)
        {
            // This pairs with U_FormClosing, which passes C.cgw and this form's WWP value with
            // other constants.
            ZWP.Y(C.cgw, WWP.Y(this), XP.Y(51752), XP.Y(51756));
        }
        private void U_FormClosing(object sender, FormClosingEventArgs e)
        {
            ZWP.Y(C.cgw, WWP.Y(this), XP.Y(51760), XP.Y(51764));
        }
        private void b_schliessen_Click(object sender, EventArgs e)
        {
            SI.Y(this);
        }
        /// <summary>
        /// Does nothing unless BW.Y returns true for the bar. The percentage is divided by the bar
        /// value that UWP reads back, not by the maximum argument. MB.Y(this) runs after the label
        /// update.
        /// </summary>
        internal void P(long value, long maximum)
        {
            if (BW.Y(this.progressBar1))
            {
                XWP.Y(this.progressBar1, (int) maximum);
                CWP.Y(this.progressBar1, (int) value);
                MB.Y(this.progressBar1);
                Label percentLabel = this.lbl_prozent;
                long percent = value * XP.Y(51768) / UWP.Y(this.progressBar1);
                ZK.Y(percentLabel, QI.Y(SWP.Y(ref percent, EP.Y(42845)), EP.Y(64379)));
                MB.Y(this);
            }
        }
    }
}
