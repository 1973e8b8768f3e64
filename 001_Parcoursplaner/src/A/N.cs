/*
 * A small form that shows a caption and a message with a close button. Every layout value comes
 * from the XP constant table and every fixed text comes from the EP string table, both read by
 * offset. The parameterless constructor uses a fallback text, an empty caption and a position
 * computed from a screen rectangle. The other constructor uses the given texts and position when
 * they pass threshold checks.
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
#pragma warning disable CS0164, CS0219, CS0414, CS1030, CS1701, CS1702, CS1717, CS0168, CS0108, CS0109, CS0162, CS0169, CS0251, CS0618, CS1591, CS1658, CS0628, CS0675, CS0105
namespace A
{
    public sealed class N : Form
    {
        private Label lbl_ueberschrift;
        private Label txt_meldung;
        private global::ControlLibWinF.taste_flat b_schliessen;
        private ToolTip toolTip1;
        private IContainer components;
        public N()
        {
            InitializeComponent();
            // The message slot gets the fallback string at EP offset 64231, and the same fallback
            // is used by the other constructor.
            ZK.Y(txt_meldung, EP.Y(64231));
            ZK.Y(lbl_ueberschrift, string.Empty);
            BC.Y(this, (FormStartPosition)XP.Y(51308));
            int left = XP.Y(51312);
            Rectangle workingArea = GWP.Y(BWP.Y());
            // The vertical position is a value read from the working-area rectangle minus the XP
            // constant at 51316. The horizontal position is fixed at the constant at 51312.
            OS.P(this, new Point(left, RWP.Y(ref workingArea) - XP.Y(51316)));
        }
        public N(string caption, string message, int left, int top)
        {
            InitializeComponent();
            // The message is used only when CI.Y of it exceeds the threshold at 51320. Otherwise
            // the same fallback text as the parameterless constructor is used.
            if (CI.Y(message) > XP.Y(51320))
            {
                ZK.Y(txt_meldung, message);
            }
            else
            {
                ZK.Y(txt_meldung, EP.Y(64231));
            }
            if (!XH.Y(caption))
            {
                ZK.Y(lbl_ueberschrift, caption);
            }
            else
            {
                ZK.Y(lbl_ueberschrift, string.Empty);
            }
            // The position is used only when both coordinates exceed their thresholds. In that
            // case the start-position value at 51332 is passed before the explicit point, and the
            // constructor returns early. Otherwise only the start-position value at 51336 is
            // applied.
            if (left > XP.Y(51324) && top > XP.Y(51328))
            {
                BC.Y(this, (FormStartPosition)XP.Y(51332));
                OS.P(this, new Point(left, top));
                return;
            }
            BC.Y(this, (FormStartPosition)XP.Y(51336));
        }
        /// <summary>
        /// The components container is handed to SQ only when disposing and not null. Any exception
        /// from the NS call that follows is caught and discarded.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    SQ.Y(components);
                }
            }
            try
            {
                NS.Y(this, disposing);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Builds the label, the message label, the button and the tooltip from table values. The
        /// children are added to the form's control collection only after each one is configured.
        /// The click, FormClosing and Load handlers are wired at the end.
        /// </summary>
        private void InitializeComponent()
        {
            components = RBP.Y();
            lbl_ueberschrift = PGP.Y();
            txt_meldung = PGP.Y();
            b_schliessen = JWP.Y();
            toolTip1 = UGP.Y(components);
            XW.P(this);
            EC.Y(lbl_ueberschrift, PX.Y());
            JC.Y(lbl_ueberschrift, ZC.Y(EP.Y(29656), XP.bhf(51024), (FontStyle)XP.Y(51028), (GraphicsUnit)XP.Y(51032), (byte)XP.Y(51036)));
            OWP.Y(lbl_ueberschrift, IIP.Y());
            FWP.Y(lbl_ueberschrift, (ContentAlignment)XP.Y(51040));
            AZ.Y(lbl_ueberschrift, new Point(XP.Y(51044), XP.Y(51048)));
            QC.P(lbl_ueberschrift, EP.Y(64117));
            IX.Y(lbl_ueberschrift, new Padding(XP.Y(51052), XP.Y(51056), XP.Y(51060), XP.Y(51064)));
            BE.Y(lbl_ueberschrift, new Size(XP.Y(51068), XP.Y(51072)));
            GE.Y(lbl_ueberschrift, XP.Y(51076));
            ZK.Y(lbl_ueberschrift, EP.Y(64150));
            UE.Y(lbl_ueberschrift, (ContentAlignment)XP.Y(51080));
            EC.Y(txt_meldung, JPP.Y());
            JC.Y(txt_meldung, ZC.Y(EP.Y(29760), XP.bhf(51084), (FontStyle)XP.Y(51088), (GraphicsUnit)XP.Y(51092), (byte)XP.Y(51096)));
            AZ.Y(txt_meldung, new Point(XP.Y(51100), XP.Y(51104)));
            QC.P(txt_meldung, EP.Y(64173));
            IX.Y(txt_meldung, new Padding(XP.Y(51108)));
            BE.Y(txt_meldung, new Size(XP.Y(51112), XP.Y(51116)));
            GE.Y(txt_meldung, XP.Y(51120));
            ZK.Y(txt_meldung, EP.Y(29700));
            EC.Y(b_schliessen, TWP.Y(XP.Y(51124), XP.Y(51128), XP.Y(51132), XP.Y(51136)));
            IK.Y(b_schliessen, TPP.Y());
            KN.Y(PN.Y(b_schliessen), OC.Y(XP.Y(51140), XP.Y(51144), XP.Y(51148)));
            IU.Y(PN.Y(b_schliessen), DN.Y());
            IN.Y(PN.Y(b_schliessen), OC.Y(XP.Y(51152), XP.Y(51156), XP.Y(51160)));
            YN.Y(PN.Y(b_schliessen), OC.Y(XP.Y(51164), XP.Y(51168), XP.Y(51172)));
            AV.Y(b_schliessen, (FlatStyle)XP.Y(51176));
            FC.Y(b_schliessen, OC.Y(XP.Y(51180), XP.Y(51184), XP.Y(51188)));
            GD.Y(b_schliessen, LIP.Y());
            AZ.Y(b_schliessen, new Point(XP.Y(51192), XP.Y(51196)));
            QC.P(b_schliessen, EP.Y(62165));
            BE.Y(b_schliessen, new Size(XP.Y(51200), XP.Y(51204)));
            GE.Y(b_schliessen, XP.Y(51208));
            KD.Y(b_schliessen, (TextImageRelation)XP.Y(51212));
            QYP.Y(toolTip1, b_schliessen, EP.Y(64196));
            AN.Y(b_schliessen, XP.Y(51216) != 0);
            VV.Y(b_schliessen, new EventHandler(b_schliessen_Click));
            LWP.Y(this, new Size(XP.Y(51220), XP.Y(51224)));
            EC.Y(this, XR.Y());
            RN.Y(this, (ImageLayout)XP.Y(51228));
            CC.Y(this, new Size(XP.Y(51232), XP.Y(51236)));
            MWP.Y(this, XP.Y(51240) != 0);
            WC.Y(SC.Y(this), b_schliessen);
            WC.Y(SC.Y(this), txt_meldung);
            WC.Y(SC.Y(this), lbl_ueberschrift);
            JC.Y(this, ZC.Y(EP.Y(29656), XP.bhf(51244), (FontStyle)XP.Y(51248), (GraphicsUnit)XP.Y(51252), (byte)XP.Y(51256)));
            FC.Y(this, BV.Y());
            BLP.Y(this, (FormBorderStyle)XP.Y(51260));
            GLP.Y(this, XP.Y(51264) != 0);
            RLP.Y(this, XP.Y(51268) != 0);
            QC.Y(this, EP.Y(64039));
            HWP.Y(this, XP.Y(51272) != 0);
            FOP.Y(this, XP.Y(51276) != 0);
            BC.Y(this, (FormStartPosition)XP.Y(51280));
            QWP.Y(this, XP.Y(51284) != 0);
            GC.Y(this, new FormClosingEventHandler(N_FormClosing));
            RC.Y(this, new EventHandler(N_Load));
            US.Y(this, XP.Y(51288) != 0);
        }
        /// <summary>
        /// Clicking the button passes this form to SI.
        /// </summary>
        private void b_schliessen_Click(object sender, EventArgs e)
        {
            SI.Y(this);
        }
        private void N_Load(object sender, EventArgs e)
        {
            // This pairs with the call in N_FormClosing, which passes C.cgw and this form's WWP
            // value with a different pair of XP constants.
            ZWP.Y(C.cgw, WWP.Y(this), XP.Y(51292), XP.Y(51296));
            // The boolean returned by YQ.P is kept in a local and never used.
            bool result = YQ.P(this);
        }
        private void N_FormClosing(object sender, FormClosingEventArgs e)
        {
            ZWP.Y(C.cgw, WWP.Y(this), XP.Y(51300), XP.Y(51304));
        }
    }
}
