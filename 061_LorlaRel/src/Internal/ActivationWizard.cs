/*
 * Runs a five-page modal activation wizard. The constructor stores app id, mode, license type,
 * days left and a build date in the shared Globals, and DoInitControls adds the pages in the order
 * P1, P3_1, P4, P5, P6, which the page switches below treat as numbers 0 to 4. The first page
 * offers choices that depend on the operation mode, and btnNextClick rewires the pages' Next and
 * Previous links: buy and trial go through the link page, while entering a serial jumps straight
 * to the serial page. From the serial page CheckSerial tries online activation and on success
 * skips to the final page; otherwise the user gets a web address built from the serial and
 * HardwareId and pastes an activation code. Both success paths end in TestSerial, which saves
 * serial and code to the registry and writes C# and VB license source files into the license
 * folder.
 */
#pragma warning disable 1591

namespace Internal
{
    using System;
    using System.IO;
    using System.Management;
    using System.Net;
    using System.Globalization;
    using System.Text.RegularExpressions;
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
    using LorlaRel.RENNORIX.PVL;
    using static LorlaRel.RTL.__Global;
    using static LorlaRel.RENNORIX.__Global;
    using Globals = LorlaRel.RENNORIX.PVL.__Global;

    internal partial class DRAROVEL_PvlActivationWizard : DRAROVEL_PvlModalWizard
    {
        /// <summary>
        /// First page, page number 0; InitA0 builds its radio buttons according to the operation
        /// mode.
        /// </summary>
        internal DRAROVEL_PvlPage P1;
        internal DRAROVEL_PvlLabel lblActivationInfo;
        internal DRAROVEL_PvlRadioButton rdbRegisterSerial_Buy;
        internal DRAROVEL_PvlRadioButton rdbRegisterSerial_Trial;
        internal DRAROVEL_PvlRadioButton rdbRegisterSerial_Serial;
        internal DRAROVEL_PvlRadioButton rdbActivationInit_Preview;
        internal DRAROVEL_PvlRadioButton rdbActivationInit_Continue;
        internal DRAROVEL_PvlGroupBox rdbGroupBox;
        /// <summary>
        /// Created only in the expires-soon mode, so it stays null in every other mode and
        /// FormDoClose checks for that.
        /// </summary>
        internal DRAROVEL_PvlCheckBox chbDoNotRemind;
        /// <summary>
        /// Link page, page number 1; btnNextClick sets its captions and click handlers for the buy
        /// or trial choice before it is shown.
        /// </summary>
        internal DRAROVEL_PvlPage P3_1;
        internal DRAROVEL_PvlLabel lblRegisterSerial_Trial;
        internal DRAROVEL_PvlLabel lblLink;
        internal DRAROVEL_PvlEdit edtLink;
        internal DRAROVEL_PvlButton btnCopy;
        internal DRAROVEL_PvlLabel lblSerial;
        /// <summary>
        /// Serial entry page, page number 2.
        /// </summary>
        internal DRAROVEL_PvlPage P4;
        internal DRAROVEL_PvlLabel lblTypeHere;
        internal DRAROVEL_PvlLabel lblValidSerial;
        internal DRAROVEL_PvlMemo mmoSerial;
        internal DRAROVEL_PvlLabel lblExampleSerial;
        /// <summary>
        /// Manual web activation page, page number 3, reached only when online activation on the
        /// serial page did not succeed.
        /// </summary>
        internal DRAROVEL_PvlPage P5;
        internal DRAROVEL_PvlLabel lblWebActivation;
        internal DRAROVEL_PvlLabel lblOutMessage;
        internal DRAROVEL_PvlLabel lblWebLink;
        internal DRAROVEL_PvlButton btnWebSource;
        internal DRAROVEL_PvlMemo mmoActCode;
        /// <summary>
        /// Final page, page number 4, which shows the written license file paths in mmoCode.
        /// </summary>
        internal DRAROVEL_PvlPage P6;
        internal DRAROVEL_PvlLabel lblActivated;
        internal DRAROVEL_PvlMemo mmoCode;
        internal DRAROVEL_PvlLabel lblLicenseFile;
        internal DRAROVEL_PvlLabel lblDaysLeft;
        internal DRAROVEL_PvlLabel lblClickFinish;
        internal DRAROVEL_PvlButton btnOpenWeb;
        internal DRAROVEL_PvlButton btnOpenHelp;
        internal DRAROVEL_PvlLabel lblHelpLink;
        /// <summary>
        /// Values compared with Globals.operationMode; InitA0 also handles a fourth value, 3, which
        /// has no constant here.
        /// </summary>
        internal const int ACTIVATIONWIZARD_OPERATIONMODE_FIRSTRUN = 0;
        internal const int ACTIVATIONWIZARD_OPERATIONMODE_EXPIRED = 1;
        internal const int ACTIVATIONWIZARD_OPERATIONMODE_EXPIRESSOON = 2;
        /// <summary>
        /// Placeholder shown in mmoSerial; while it is shown, _resetTextOnFirstSerialcharacter is
        /// true and the first key press clears it.
        /// </summary>
        internal const string TEXT_INDICATION_BEFORE_SERIAL = "Paste serial number here...";
        internal const int PAGEVALID_BEGIN = 3;
        /// <summary>
        /// Placeholder for mmoActCode; mmoActCodeOnChange and OnPageActivate compare the text
        /// against it and keep Next disabled while it is shown.
        /// </summary>
        internal const string TEXT_INDICATION_BEFORE_ACTIVATIONCODE = "Paste activation code here...";
        internal const int PAGEVALID_END = 4;

        /// <include file='LorlaRel.RENNORIX.EventsNodoc.xml' path='EventsNodoc/member[@name="OnNextClick"]/*' />
        protected internal override void btnNextClick(object _sender)
        {
            // Each case prepares the page being left; base.btnNextClick runs afterwards with the
            // links and labels as set here.
            switch (Pages.GetActivePageNumber())
            {
                case 0:
                    {
                        // Buy and trial share the link page P3_1, so its caption, link text and
                        // both click handlers are swapped to match the choice before it is shown.
                        if (rdbRegisterSerial_Buy.Checked)
                        {
                            lblRegisterSerial_Trial.Caption = Format(_rsrc(GIS_RS_ACTIVATIONWIZARD_LBLREGISTERSERIAL_BUY), Globals._activationProductName);

                            // The two EDT5 appId values select one set of addresses and every
                            // other appId gets the other set; the same test recurs throughout the
                            // class.
                            if ((Globals.appId == "EDT5.Internal") || (Globals.appId == "EDT5"))
                            {
                                lblLink.Caption = "https://www.vendor.example/Landing/EDT/BUY";
                            }
                            else
                            {
                                lblLink.Caption = "https://www.vendor.example/Landing/DK/BUY";
                            }

                            lblSerial.Caption = Format(_rsrc(GIS_RS_ACTIVATIONWIZARD_LBLSERIALEMAIL_BUY), Globals._activationProductName);
                            btnCopy.OnClick = btnCopyBuyClick;
                            lblLink.OnClick = lblLinkBuyClick;

                            // Restores the path through P3_1, which an earlier pass with the
                            // serial option may have bypassed when the user went back and changed
                            // the choice.
                            P1.Next = P3_1;
                            P3_1.Next = P4;
                            P4.Previous = P3_1;
                            P3_1.Previous = P1;
                        }
                        else if (rdbRegisterSerial_Trial.Checked)
                        {
                            lblRegisterSerial_Trial.Caption = Format(_rsrc(GIS_RS_ACTIVATIONWIZARD_LBLREGISTERSERIAL_TRIAL), Globals._activationProductName);

                            if ((Globals.appId == "EDT5.Internal") || (Globals.appId == "EDT5"))
                            {
                                lblLink.Caption = "https://www.vendor.example/Landing/EDT/REQUESTTRIAL";
                            }
                            else
                            {
                                lblLink.Caption = "https://www.vendor.example/Landing/DK/REQUESTTRIAL";
                            }
                            lblSerial.Caption = Format(_rsrc(GIS_RS_ACTIVATIONWIZARD_LBLSERIALEMAIL_TRIAL), Globals._activationProductName);
                            btnCopy.OnClick = btnCopyTrialClick;
                            lblLink.OnClick = lblLinkTrialClick;

                            P1.Next = P3_1;
                            P3_1.Next = P4;
                            P4.Previous = P3_1;
                            P3_1.Previous = P1;
                        }
                        else if (rdbRegisterSerial_Serial.Checked)
                        {
                            // Entering an existing serial skips P3_1, and going back from P4
                            // returns straight to P1.
                            P1.Next = P4;
                            P4.Previous = P1;
                        }
                        break;
                    }
                // Serial page: CheckSerial activates online with the whitespace-stripped serial
                // and this machine's HardwareId, and on success it has already written the license
                // files and put their paths into mmoCode.
                case 2:
                    {
                        if (CheckSerial(EscapeCode(mmoSerial.Text), HardwareId()))
                        {
                            // Days left and type are reread from the new license, so the final
                            // page shows them instead of the values passed to the constructor.
                            Globals.daysLeft = LicenseDaysLeft();
                            Globals.LLicenseType = LicenseType2String(LicenseType());

                            // A count over 366 hides the label; a count of 30, for example, fills
                            // the LBLCAPTION1 text with the type name and 30.
                            if (Globals.daysLeft > 366)
                                lblDaysLeft.Visible = false;
                            else
                                lblDaysLeft.Caption = Format(_rsrc(GIS_RS_ACTIVATIONWIZARD_LBLCAPTION1), Globals.LLicenseType, IntToStr(Globals.daysLeft));

                            BtnOK.Enabled = true;
                            // Skips the web activation page P5. On failure P4.Next stays P5, as
                            // set by InitWizardEnd, so Next leads to manual activation.
                            P4.Next = P6;
                        }
                        break;
                    }
                // Web activation page: Next is enabled here only after ValidateActivationCode
                // accepted mmoActCode, and TestSerial saves the code and returns the two written
                // file paths for the final page.
                case 3:
                    {
                        mmoCode.Text = TestSerial(mmoSerial.Text, mmoActCode.Text);

                        Globals.daysLeft = LicenseDaysLeft();
                        Globals.LLicenseType = LicenseType2String(LicenseType());

                        if (Globals.daysLeft > 366)
                            lblDaysLeft.Visible = false;
                        else
                            lblDaysLeft.Caption = Format(_rsrc(GIS_RS_ACTIVATIONWIZARD_LBLCAPTION1), Globals.LLicenseType, IntToStr(Globals.daysLeft));

                        BtnOK.Enabled = true;
                        break;
                    }
            }

            // Called for every page, including the ones that have no case here.
            base.btnNextClick(_sender);
        }

        internal void InitWizardEnd()
        {
            // Default chain through all five pages with matching back links; btnNextClick shortens
            // it on pages 0 and 2. It must run after every Init method has created its page.
            P1.Next = P3_1;
            P3_1.Next = P4;
            P4.Next = P5;
            P5.Next = P6;
            P6.Previous = P5;
            P5.Previous = P4;
            P4.Previous = P3_1;
            P3_1.Previous = P1;
        }

        internal void OnPageActivate(object _sender)
        {
            // Sets up buttons and texts each time a page becomes active, chosen by the active page
            // number.
            switch (Pages.GetActivePageNumber())
            {
                case 0:
                    {
                        // Preview and Continue finish the wizard from the first page, so OK
                        // replaces Next. rdbL0_1OnChange applies the same rule, but it is wired
                        // only in modes 0 and 2, so this also covers modes 1 and 3.
                        if (rdbActivationInit_Continue.Checked || rdbActivationInit_Preview.Checked)
                        {
                            BtnNext.Visible = false;
                            BtnNext.Enabled = false;
                            BtnOK.Visible = true;
                            BtnOK.Enabled = true;
                        }
                        else
                        {
                            BtnNext.Visible = true;
                            BtnNext.Enabled = true;
                            BtnOK.Visible = false;
                            BtnOK.Enabled = false;
                        }
                        break;
                    }
                // The link page always continues to the serial page, so Next is shown and OK
                // hidden.
                case 1:
                    {
                        BtnNext.Visible = true;
                        BtnNext.Enabled = true;
                        BtnOK.Visible = false;
                        break;
                    }
                case 2:
                    {
                        // Empty text, for example after going back and clearing the memo, gets the
                        // placeholder and the flag that clears it on the first key.
                        if (mmoSerial.Text == "")
                        {
                            mmoSerial.Text = TEXT_INDICATION_BEFORE_SERIAL;
                            Globals._resetTextOnFirstSerialcharacter = true;
                            BtnNext.Enabled = false;
                            lblValidSerial.Caption = "";
                        }
                        else
                            if (ValidateSerial(mmoSerial.Text))
                        {
                            // Reached when the text passes ValidateSerial, which also refreshes
                            // lblValidSerial; otherwise Next stays disabled.
                            BtnNext.Enabled = true;
                            BtnNext.SetFocus();
                        }
                        else
                            BtnNext.Enabled = false;

                        break;
                    }
                case 3:
                    {
                        // The serial and HardwareId are percent-encoded by UrlEncode. The address
                        // is rebuilt on every visit, so it matches the current serial, and
                        // lblWebLinkClick and btnWebSourceClick use this stored value.
                        Globals._activationWebUrl = "https://www.vendor.example/MyAccount/Activation?product_code=" + UrlEncode(mmoSerial.Text) +
                                    "&hardware_id=" + UrlEncode(HardwareId());
                        lblWebLink.Caption = Globals._activationWebUrl;

                        BtnNext.Visible = true;
                        BtnOK.Visible = false;

                        // Empty text gets the placeholder. Text equal to the placeholder keeps
                        // Next off and clears the message. Any other text is checked with
                        // ValidateActivationCode, which also sets lblOutMessage.
                        if (mmoActCode.Text == "")
                        {
                            mmoActCode.Text = TEXT_INDICATION_BEFORE_ACTIVATIONCODE;
                            Globals.fResetTextOnFirstActivationCodecharacter = true;
                            BtnNext.Enabled = false;
                            lblOutMessage.Caption = "";
                        }
                        else
                        if (mmoActCode.Text == TEXT_INDICATION_BEFORE_ACTIVATIONCODE)
                        {
                            BtnNext.Enabled = false;
                            lblOutMessage.Caption = "";
                        }
                        else
                        if (ValidateActivationCode(mmoActCode.Text))
                        {
                            BtnNext.Enabled = true;
                            BtnNext.SetFocus();
                        }
                        else
                            BtnNext.Enabled = false;

                        break;
                    }
                case 4:
                    {
                        // Final page: only OK remains, and both Cancel and the way back are turned
                        // off.
                        BtnNext.Visible = false;
                        BtnOK.Visible = true;
                        BtnCancel.Enabled = false;
                        BtnPrevious.Visible = false;

                        // When there are no file paths to show, the path memo, its label and the
                        // open button are hidden, and the remaining labels and help controls are
                        // placed higher.
                        if (mmoCode.Text == "")
                        {
                            mmoCode.Visible = false;
                            lblLicenseFile.Visible = false;
                            btnOpenWeb.Visible = false;

                            lblActivated.Place(440, 30, null, 20, null, 50);
                            lblDaysLeft.Place(440, 20, null, 20, null, 75);
                            lblClickFinish.Place(440, 20, null, 20, null, 100);
                            btnOpenHelp.Place(45, 20, null, 420, null, 120);
                            lblHelpLink.Place(390, 20, null, 20, null, 120);
                        }
                        break;
                    }
            }
        }

        internal string TestSerial(string serial, string activationCode)
        {
            // Whitespace is stripped from both values before they are saved under the registry
            // names Code and License and written into the files.
            serial = EscapeCode(serial);
            activationCode = EscapeCode(activationCode);

            SaveSerialNumber(serial);
            SaveLicense(activationCode);

            var configDir = GetFolderLicense();
            // Creates the license folder if needed; an existing folder is left as it is.
            Directory.CreateDirectory(configDir);

            var list = new TStringList();
            try
            {
                var pathCSharp = Path.Combine(configDir, "GisLicense.cs");
                // Format fills the two %s markers in order with the serial and the activation
                // code. A doubled quote in a verbatim string is a literal quote, so the code ends
                // up as a quoted string argument to SetLicense.
                list.Text = Format(
@"//Serial Number: %s
namespace LorlaRel.RENNORIX
{
  class GisLicense
  {
    public static void Initialize()
    {
      DRAROVEL_Utils.SetLicense(
        ""%s""
      );
    }
  }
}
", serial, activationCode);
                list.SaveToFile(pathCSharp);

                var pathVBase = Path.Combine(configDir, "GisLicense.vb");
                // Same content written as a VB class, reusing the same list.
                list.Text = Format(
@"'Serial Number: %s
Namespace LorlaRel.RENNORIX
  Class GisLicense
    Public Shared Sub Initialize()
      DRAROVEL_Utils.SetLicense(
        ""%s""
      )
     End Sub
  End Class
End Namespace
", serial, activationCode);
                list.SaveToFile(pathVBase);

                // The two paths, one per line, are what the final page shows in mmoCode.
                return string.Format("{0}" + Environment.NewLine + "{1}", pathCSharp, pathVBase);
            }
            finally
            {
                list = null;
            }
        }

        internal void FormDoShow(object _sender)
        {
            // Focuses whichever of OK or Next the first page made visible.
            if (BtnOK.Visible == true)
                BtnOK.SetFocus();
            else
                if (BtnNext.Visible == true)
                BtnNext.SetFocus();
        }

        internal void FormDoClose(object _sender)
        {
            // chbDoNotRemind exists only in the expires-soon mode; when it is ticked the flag is
            // saved, and TestTime returns false from then on.
            if ((chbDoNotRemind != null) && (chbDoNotRemind.Checked))
                DoNotRemind();
        }

        internal void InitA0()
        {
            // Builds the first page: an info label and a group with all five radio buttons, which
            // are created hidden and then shown, captioned and placed according to
            // Globals.operationMode. In each of the four handled modes the first visible button is
            // checked.
            P1 = Pages.AddPage();
            rdbGroupBox = new DRAROVEL_PvlGroupBox(P1.Context);
            rdbGroupBox.Caption = _rsrc(GIS_RS_ACTIVATIONWIZARD_RDBGROUPBOX);

            lblActivationInfo = new DRAROVEL_PvlLabel(P1.Context);
            lblActivationInfo.FontSize = AdjustFontSize(16);
            lblActivationInfo.Place(440, 20, null, 25, null, 20);
            lblActivationInfo.FontColor = DRAROVEL_Color.Red;
            lblActivationInfo.Alignment = DRAROVEL_PvlLabelTextAlignment.Center;

            // All five buttons exist in every mode, so btnNextClick and rdbL0_1OnChange can read
            // Checked without null checks.
            rdbRegisterSerial_Buy = new DRAROVEL_PvlRadioButton(rdbGroupBox.Context);
            rdbRegisterSerial_Buy.Visible = false;
            rdbRegisterSerial_Trial = new DRAROVEL_PvlRadioButton(rdbGroupBox.Context);
            rdbRegisterSerial_Trial.Visible = false;
            rdbRegisterSerial_Serial = new DRAROVEL_PvlRadioButton(rdbGroupBox.Context);
            rdbRegisterSerial_Serial.Visible = false;
            rdbActivationInit_Preview = new DRAROVEL_PvlRadioButton(rdbGroupBox.Context);
            rdbActivationInit_Preview.Visible = false;
            rdbActivationInit_Continue = new DRAROVEL_PvlRadioButton(rdbGroupBox.Context);
            rdbActivationInit_Continue.Visible = false;

            // First run: Preview, Buy, Trial and Serial are shown, with Preview checked.
            if (Globals.operationMode == ACTIVATIONWIZARD_OPERATIONMODE_FIRSTRUN)
            {
                lblActivationInfo.Caption = Format(_rsrc(GIS_RS_ACTIVATIONWIZARD_LBLACTIVATIONINIT_NOTFOUND), Globals._activationProductName);

                rdbGroupBox.Place(440, 130, null, 20, null, 60);

                rdbActivationInit_Preview.Visible = true;
                rdbActivationInit_Preview.Caption = _rsrc(GIS_RS_ACTIVATIONWIZARD_RDBPREVIEW);
                rdbActivationInit_Preview.FontSize = AdjustFontSize(12);
                rdbActivationInit_Preview.Place(400, 30, null, 10, null, 15);
                rdbActivationInit_Preview.Group = "activationGroup";
                rdbActivationInit_Preview.TabOrder = 0;
                rdbActivationInit_Preview.Checked = true;

                rdbRegisterSerial_Buy.Visible = true;
                rdbRegisterSerial_Buy.Caption = _rsrc(GIS_RS_ACTIVATIONWIZARD_RDBBUY);
                rdbRegisterSerial_Buy.FontSize = AdjustFontSize(12);
                rdbRegisterSerial_Buy.Place(273, 30, null, 10, null, 40);
                rdbRegisterSerial_Buy.Group = "activationGroup";
                rdbRegisterSerial_Buy.TabOrder = 1;

                rdbRegisterSerial_Trial.Visible = true;
                rdbRegisterSerial_Trial.Caption = _rsrc(GIS_RS_ACTIVATIONWIZARD_RDBTRIAL);
                rdbRegisterSerial_Trial.FontSize = AdjustFontSize(12);
                rdbRegisterSerial_Trial.Place(273, 30, null, 10, null, 65);
                rdbRegisterSerial_Trial.Group = "activationGroup";
                rdbRegisterSerial_Trial.TabOrder = 2;

                rdbRegisterSerial_Serial.Visible = true;
                rdbRegisterSerial_Serial.Caption = _rsrc(GIS_RS_ACTIVATIONWIZARD_RDBSERIAL);
                rdbRegisterSerial_Serial.FontSize = AdjustFontSize(12);
                rdbRegisterSerial_Serial.Place(273, 30, null, 10, null, 90);
                rdbRegisterSerial_Serial.Group = "activationGroup";
                rdbRegisterSerial_Serial.TabOrder = 3;

                // A change of choice must swap Next and OK only in the modes that show Preview or
                // Continue, so the handler is wired here and in the expires-soon branch.
                rdbActivationInit_Preview.OnChange = rdbL0_1OnChange;
                rdbRegisterSerial_Buy.OnChange = rdbL0_1OnChange;
                rdbRegisterSerial_Trial.OnChange = rdbL0_1OnChange;
                rdbRegisterSerial_Serial.OnChange = rdbL0_1OnChange;
            }
            else
                if (Globals.operationMode == ACTIVATIONWIZARD_OPERATIONMODE_EXPIRED)
            {
                // Expired: only Buy and Serial are shown, with Buy checked. No OnChange is wired,
                // since Next stays the only way on.
                lblActivationInfo.Caption = Format(_rsrc(GIS_RS_ACTIVATIONWIZARD_LBLACTIVATIONINIT_EXPIRED), Globals._activationProductName, Globals.LLicenseType);

                rdbGroupBox.Place(440, 80, null, 20, null, 80);

                rdbRegisterSerial_Buy.Visible = true;
                rdbRegisterSerial_Buy.Caption = _rsrc(GIS_RS_ACTIVATIONWIZARD_RDBBUY);
                rdbRegisterSerial_Buy.FontSize = AdjustFontSize(12);
                rdbRegisterSerial_Buy.Place(273, 30, null, 10, null, 15);
                rdbRegisterSerial_Buy.Group = "activationGroup";
                rdbRegisterSerial_Buy.TabOrder = 0;
                rdbRegisterSerial_Buy.Checked = true;

                rdbRegisterSerial_Serial.Visible = true;
                rdbRegisterSerial_Serial.Caption = _rsrc(GIS_RS_ACTIVATIONWIZARD_RDBSERIAL);
                rdbRegisterSerial_Serial.FontSize = AdjustFontSize(12);
                rdbRegisterSerial_Serial.Place(273, 30, null, 10, null, 40);
                rdbRegisterSerial_Serial.Group = "activationGroup";
                rdbRegisterSerial_Serial.TabOrder = 1;
            }
            else
                    if (Globals.operationMode == ACTIVATIONWIZARD_OPERATIONMODE_EXPIRESSOON)
            {
                // Expires soon: the message includes the days left and is drawn in dark yellow
                // instead of red.
                lblActivationInfo.Caption = Format(_rsrc(GIS_RS_ACTIVATIONWIZARD_LBLACTIVATIONINIT_EXPIRESSOON), Globals._activationProductName, Globals.LLicenseType, IntToStr(Globals.daysLeft));
                lblActivationInfo.FontColor = DRAROVEL_Color.FromRGB(139, 128, 0); // darkyellow

                rdbGroupBox.Place(440, 105, null, 20, null, 70);

                rdbActivationInit_Continue.Visible = true;
                rdbActivationInit_Continue.Caption = _rsrc(GIS_RS_ACTIVATIONWIZARD_RDBCONTINUE);
                rdbActivationInit_Continue.FontSize = AdjustFontSize(12);
                rdbActivationInit_Continue.Place(273, 30, null, 10, null, 15);
                rdbActivationInit_Continue.Group = "activationGroup";
                rdbActivationInit_Continue.TabOrder = 0;
                rdbActivationInit_Continue.Checked = true;

                rdbRegisterSerial_Buy.Visible = true;
                rdbRegisterSerial_Buy.Caption = _rsrc(GIS_RS_ACTIVATIONWIZARD_RDBBUY);
                rdbRegisterSerial_Buy.FontSize = AdjustFontSize(12);
                rdbRegisterSerial_Buy.Place(273, 30, null, 10, null, 40);
                rdbRegisterSerial_Buy.Group = "activationGroup";
                rdbRegisterSerial_Buy.TabOrder = 1;

                rdbRegisterSerial_Serial.Visible = true;
                rdbRegisterSerial_Serial.Caption = _rsrc(GIS_RS_ACTIVATIONWIZARD_RDBSERIAL);
                rdbRegisterSerial_Serial.FontSize = AdjustFontSize(12);
                rdbRegisterSerial_Serial.Place(273, 30, null, 10, null, 65);
                rdbRegisterSerial_Serial.Group = "activationGroup";
                rdbRegisterSerial_Serial.TabOrder = 2;

                // Only this mode creates the do-not-remind box.
                chbDoNotRemind = new DRAROVEL_PvlCheckBox(P1.Context);
                chbDoNotRemind.Visible = true;
                chbDoNotRemind.Caption = _rsrc(GIS_RS_ACTIVATIONWIZARD_DONOTREMIND);
                chbDoNotRemind.FontSize = AdjustFontSize(12);
                chbDoNotRemind.Place(180, 30, null, 30, null, 175);
                chbDoNotRemind.TabOrder = 3;

                rdbActivationInit_Continue.OnChange = rdbL0_1OnChange;
                rdbRegisterSerial_Buy.OnChange = rdbL0_1OnChange;
                rdbRegisterSerial_Serial.OnChange = rdbL0_1OnChange;
            }
            else
                        if (Globals.operationMode == 3)
            {
                // Mode 3: with an activationDate, the message shows it and BuildDate(), both
                // passed through BuildDateFormat; without one, a different resource message is
                // used.
                if (Globals.activationDate != "")
                    lblActivationInfo.Caption = Format(_rsrc(GIS_RS_ACTIVATIONWIZARD_LBLACTIVATIONINIT_OUTDATED), Globals._activationProductName, Globals.LLicenseType, BuildDateFormat(Globals.activationDate), BuildDateFormat(BuildDate()));
                else
                    lblActivationInfo.Caption = Format(_rsrc(GIS_RS_ACTIVATIONWIZARD_LBLACTIVATIONINIT_HDWCHANGE), Globals._activationProductName, Globals.LLicenseType);

                // The longer message gets a taller label placed higher, and the group moves down
                // to fit below it.
                lblActivationInfo.Place(440, 90, null, 25, null, 5);

                rdbGroupBox.Place(440, 80, null, 20, null, 100);

                rdbRegisterSerial_Buy.Visible = true;
                rdbRegisterSerial_Buy.Caption = _rsrc(GIS_RS_ACTIVATIONWIZARD_RDBBUY);
                rdbRegisterSerial_Buy.FontSize = AdjustFontSize(12);
                rdbRegisterSerial_Buy.Place(273, 30, null, 10, null, 15);
                rdbRegisterSerial_Buy.Group = "activationGroup";
                rdbRegisterSerial_Buy.TabOrder = 0;
                rdbRegisterSerial_Buy.Checked = true;

                rdbRegisterSerial_Serial.Visible = true;
                // With an activationDate, the Serial option uses the REACTIVATE caption.
                if (Globals.activationDate != "")
                    rdbRegisterSerial_Serial.Caption = _rsrc(GIS_RS_ACTIVATIONWIZARD_RDBSERIAL_REACTIVATE);
                else
                    rdbRegisterSerial_Serial.Caption = _rsrc(GIS_RS_ACTIVATIONWIZARD_RDBSERIAL);
                rdbRegisterSerial_Serial.FontSize = AdjustFontSize(12);
                rdbRegisterSerial_Serial.Place(400, 30, null, 10, null, 40);
                rdbRegisterSerial_Serial.Group = "activationGroup";
                rdbRegisterSerial_Serial.TabOrder = 1;
            }
        }

        internal void rdbL0_1OnChange(object _sender)
        {
            // Preview or Continue end the wizard right away, so OK replaces Next; any other choice
            // shows Next and hides OK.
            if ((rdbActivationInit_Continue.Checked == true) || (rdbActivationInit_Preview.Checked == true))
            {
                BtnNext.Visible = false;
                BtnNext.Enabled = false;
                BtnOK.Visible = true;
                BtnOK.Enabled = true;
            }
            else
            {
                BtnNext.Visible = true;
                BtnNext.Enabled = true;
                BtnOK.Visible = false;
                BtnOK.Enabled = false;
            }
        }

        internal void InitA2()
        {
            // Builds the link page P3_1. The trial texts and handlers set here are defaults that
            // btnNextClick overwrites, and lblSerial gets its caption only there.
            P3_1 = Pages.AddPage();
            lblRegisterSerial_Trial = new DRAROVEL_PvlLabel(P3_1.Context);
            lblRegisterSerial_Trial.Caption = Format(_rsrc(GIS_RS_ACTIVATIONWIZARD_LBLREGISTERSERIAL_TRIAL), Globals._activationProductName);
            lblRegisterSerial_Trial.FontSize = AdjustFontSize(12);
            lblRegisterSerial_Trial.Place(440, 20, null, 20, null, 45);

            lblLink = new DRAROVEL_PvlLabel(P3_1.Context);
            if ((Globals.appId == "EDT5.Internal") || (Globals.appId == "EDT5"))
            {
                lblLink.Caption = "www.vendor.example/Landing/EDT/REQUESTTRIAL";
            }
            else
            {
                lblLink.Caption = "www.vendor.example/Landing/DK/REQUESTTRIAL";
            }

            lblLink.Place(390, 20, null, 20, null, 75);
            lblLink.FontColor = DRAROVEL_Color.Blue;
            lblLink.Visible = true;
            lblLink.FontStyle = DRAROVEL_FontStyle.Underline;
            lblLink.OnClick = lblLinkTrialClick;

            btnCopy = new DRAROVEL_PvlButton(P3_1.Context);
            btnCopy.Caption = _rsrc(GIS_RS_ACTIVATIONWIZARD_BUTTONCOPY);
            btnCopy.OnClick = lblLinkTrialClick;
            btnCopy.Place(45, 20, null, 420, null, 75);

            lblSerial = new DRAROVEL_PvlLabel(P3_1.Context);
            lblSerial.FontSize = AdjustFontSize(12);

            lblSerial.Place(440, 80, null, 20, null, 105);
        }

        internal void InitA3()
        {
            // Builds the serial page. A serial stored earlier under the registry name Code is
            // prefilled; otherwise the placeholder is shown and flagged to be cleared on the first
            // key.
            P4 = Pages.AddPage();
            lblTypeHere = new DRAROVEL_PvlLabel(P4.Context);
            lblTypeHere.Caption = _rsrc(GIS_RS_ACTIVATIONWIZARD_LBLSERIAL);
            lblTypeHere.FontSize = AdjustFontSize(12);
            lblTypeHere.Place(440, 20, null, 20, null, 35);

            mmoSerial = new DRAROVEL_PvlMemo(P4.Context);
            mmoSerial.Place(440, 40, null, 20, null, 65);
            mmoSerial.Top = 65;
            mmoSerial.TabOrder = 0;

            string serial = GetSerial();
            if (serial != "")
            {
                mmoSerial.Text = serial;
                Globals._resetTextOnFirstSerialcharacter = false;
            }
            else
            {
                mmoSerial.Text = TEXT_INDICATION_BEFORE_SERIAL;
                Globals._resetTextOnFirstSerialcharacter = true;
            }

            mmoSerial.OnChange = mmoSerialOnChange;
            mmoSerial.OnKeyDown = mmoSerialKeyDown;
            mmoSerial.OnKeyPress = mmoSerialKeyPress;

            lblValidSerial = new DRAROVEL_PvlLabel(P4.Context);
            lblValidSerial.Caption = "";
            lblValidSerial.FontSize = AdjustFontSize(12);
            lblValidSerial.Place(440, 20, null, 20, null, 125);

            lblExampleSerial = new DRAROVEL_PvlLabel(P4.Context);
            // The sample serial has four dash-separated parts, one of the part counts
            // ValidateSerial accepts.
            lblExampleSerial.Caption = Format(_rsrc(GIS_RS_ACTIVATIONWIZARD_LBLSERIALEXAMPLE), "NAME.LASTNAME#VENDOR.EXAMPLE-123456-QWERT123-QWERT123");
            lblExampleSerial.FontSize = AdjustFontSize(11);
            lblExampleSerial.Place(440, 20, null, 20, null, 155);
        }

        internal void mmoSerialOnChange(object _sender)
        {
            // Ignores changes while the serial page, number 2, is not active.
            if (Pages.GetActivePageNumber() != 2)
                return;

            // Every edit revalidates, which updates lblValidSerial and enables Next only when the
            // last part matches the checksum.
            if (ValidateSerial(mmoSerial.Text))
            {
                BtnNext.Enabled = true;
                BtnNext.SetFocus();
            }
            else
                BtnNext.Enabled = false;
        }


        internal void mmoSerialKeyDown(
          object _sender,
          ref ushort _key0
        )
        {
            // Key code 13 is Enter: the text is stripped of whitespace and, if it already passed
            // validation, Next is triggered directly.
            if (_key0 == 13)
            {
                mmoSerial.Text = EscapeCode(mmoSerial.Text);
                if (BtnNext.Enabled == true)
                    btnNextClick(null);
            }

            // Runs after the Enter check, so the first key of any kind clears the placeholder and
            // resets the flag.
            if (Globals._resetTextOnFirstSerialcharacter)
            {
                mmoSerial.Clear();
                Globals._resetTextOnFirstSerialcharacter = false;
            }
        }


        internal bool ValidateSerial(string _serial)
        {
            // Checks the serial's built-in checksum offline. The trimmed, upper-cased serial is
            // split at dashes into 3, 4 or 5 parts, and every part but the last forms the code.
            string serial;
            TStringList list;
            string code = null;
            string checkBase;
            string crc = null;
            bool result = false;

            list = new TStringList();
            try
            {
                serial = UpperCase(Trim(_serial));
                list.Delimiter = '-';
                list.DelimitedText = serial;

                // With 3 parts the intermediate CRC is written as 8 hex digits, and with 4 or 5
                // parts as plain hex: a CRC of 0x0000ABCD gives 0000ABCD in the first case and
                // ABCD in the others.
                if (list.Count == 3)
                {
                    code = list[0] + "-" + list[1];
                    crc = calc_crc32(code).ToString("X8");
                }
                else if (list.Count == 4)
                {
                    code = list[0] + "-" + list[1] + "-" + list[2];
                    crc = calc_crc32(code).ToString("X");
                }
                else if (list.Count == 5)
                {
                    code = list[0] + "-" + list[1] + "-" + list[2] + "-" + list[3];
                    crc = calc_crc32(code).ToString("X");
                }

                // The expected last part is the plain-hex CRC-32 of code, a dash and that
                // intermediate CRC. For a 3-part serial X-Y-Z, Z must equal the CRC of
                // X-Y-<8-digit CRC of X-Y>; the intermediate CRC never appears in the serial
                // itself.
                checkBase = code + "-" + crc;
                crc = calc_crc32(checkBase).ToString("X");
                code = code + "-" + crc;
                // Both sides are trimmed and upper-cased, so lower-case input and surrounding
                // spaces still match.
                result = UpperCase(Trim(code)) == serial;
            }
            finally
            {
                list = null;
            }

            // The label is updated on every call, including calls from OnPageActivate and
            // mmoSerialOnChange.
            if (result)
            {
                lblValidSerial.Caption = _rsrc(GIS_RS_ACTIVATIONWIZARD_LBLSERIALERROR_VALID);
                lblValidSerial.FontColor = DRAROVEL_Color.Green;
            }
            else
            {
                lblValidSerial.Caption = _rsrc(GIS_RS_ACTIVATIONWIZARD_LBLSERIALERROR_NOTVALID);
                lblValidSerial.FontColor = DRAROVEL_Color.Red;
            }

            return result;
        }

        internal void InitA4()
        {
            // Builds the web activation page P5. lblWebLink's caption is a default that
            // OnPageActivate replaces with the full address, and the memo starts with the
            // activation-code placeholder.
            P5 = Pages.AddPage();
            lblWebActivation = new DRAROVEL_PvlLabel(P5.Context);
            lblWebActivation.Caption = Format(_rsrc(GIS_RS_ACTIVATIONWIZARD_LBLWEBACTIVATION), Globals._activationProductName);
            lblWebActivation.FontSize = AdjustFontSize(12);
            lblWebActivation.Place(440, 40, null, 20, null, 0);

            lblWebLink = new DRAROVEL_PvlLabel(P5.Context);
            lblWebLink.Caption = "https://www.vendor.example/MyAccount/Activation";
            lblWebLink.Place(390, 20, null, 20, null, 45);
            lblWebLink.TabOrder = 0;
            lblWebLink.FontColor = DRAROVEL_Color.Blue;
            lblWebLink.FontStyle = DRAROVEL_FontStyle.Underline;
            lblWebLink.OnClick = lblWebLinkClick;

            btnWebSource = new DRAROVEL_PvlButton(P5.Context);
            btnWebSource.Caption = _rsrc(GIS_RS_ACTIVATIONWIZARD_BUTTONCOPY);
            btnWebSource.OnClick = btnWebSourceClick;
            btnWebSource.Place(45, 20, null, 420, null, 45);

            mmoActCode = new DRAROVEL_PvlMemo(P5.Context);
            mmoActCode.Place(440, 90, null, 20, null, 80);
            mmoActCode.Top = 80;
            mmoActCode.TabOrder = 1;

            mmoActCode.Text = TEXT_INDICATION_BEFORE_ACTIVATIONCODE;
            Globals.fResetTextOnFirstActivationCodecharacter = true;

            mmoActCode.OnChange = mmoActCodeOnChange;
            mmoActCode.OnKeyDown = mmoActCodeKeyDown;
            mmoActCode.OnKeyPress = mmoActCodeKeyPress;

            lblOutMessage = new DRAROVEL_PvlLabel(P5.Context);
            lblOutMessage.Caption = "";
            lblOutMessage.FontSize = AdjustFontSize(12);
            lblOutMessage.FontColor = DRAROVEL_Color.Red;
            lblOutMessage.Place(440, 40, null, 20, null, 170);
        }

        internal void mmoActCodeOnChange(object _sender)
        {
            // Acts only while page 3 is active. Empty text or the untouched placeholder disables
            // Next without calling ValidateActivationCode, so lblOutMessage keeps its last text.
            if (Pages.GetActivePageNumber() != 3)
                return;

            if (mmoActCode.Text == "")
            {
                BtnNext.Enabled = false;
                return;
            }
            else
                if (mmoActCode.Text == TEXT_INDICATION_BEFORE_ACTIVATIONCODE)
            {
                BtnNext.Enabled = false;
                return;
            }
            else
              if (ValidateActivationCode(mmoActCode.Text))
            {
                BtnNext.Enabled = true;
                BtnNext.SetFocus();
            }
            else
                BtnNext.Enabled = false;
        }


        internal void mmoActCodeKeyDown(
          object _sender,
          ref ushort _key0
        )
        {
            // Enter strips whitespace and advances if the code already passed. Afterwards the
            // first key clears the placeholder, as in mmoSerialKeyDown.
            if (_key0 == 13)
            {
                mmoActCode.Text = EscapeCode(mmoActCode.Text);
                if (BtnNext.Enabled == true)
                    btnNextClick(null);
            }

            if (Globals.fResetTextOnFirstActivationCodecharacter)
            {
                mmoActCode.Clear();
                Globals.fResetTextOnFirstActivationCodecharacter = false;
            }
        }

        internal bool ValidateActivationCode(string _activationCode)
        {
            // TestLicense returns an empty string for a usable code and a status text otherwise;
            // the status text is mapped to a localized message shown in red.
            string escapedCode = EscapeCode(_activationCode);
            string testCode = TestLicense(escapedCode);
            bool result;
            if (testCode == "")
            {
                lblOutMessage.Caption = _rsrc(GIS_RS_ACTIVATIONWIZARD_LBLWEBACTIVATIONERROR_VALID);
                lblOutMessage.FontColor = DRAROVEL_Color.Green;
                result = true;
            }
            else
            {
                // Both spellings of the expired status map to the same message. An unlisted status
                // text leaves the caption as it was, but still turns it red and returns false.
                if (testCode == "LICENSE NOT VALID")
                    lblOutMessage.Caption = _rsrc(GIS_RS_ACTIVATIONWIZARD_LBLWEBACTIVATIONERROR_NOTVALID);
                else
                  if (testCode == "LICENSE NOT VALID FOR THIS VERSION")
                    lblOutMessage.Caption = _rsrc(GIS_RS_ACTIVATIONWIZARD_LBLWEBACTIVATIONERROR_NOTVALIDVER);
                else
                    if (testCode == "LICENSE NOT VALID FOR THIS COMPUTER")
                    lblOutMessage.Caption = _rsrc(GIS_RS_ACTIVATIONWIZARD_LBLWEBACTIVATIONERROR_NOTVALIDPC);
                else
                      if (testCode == "LICENSE EXIPRED")
                    lblOutMessage.Caption = _rsrc(GIS_RS_ACTIVATIONWIZARD_LBLWEBACTIVATIONERROR_EXPIRED);
                else
                  if (testCode == "LICENSE EXPIRED")
                    lblOutMessage.Caption = _rsrc(GIS_RS_ACTIVATIONWIZARD_LBLWEBACTIVATIONERROR_EXPIRED);
                lblOutMessage.FontColor = DRAROVEL_Color.Red;
                result = false;
            }

            return result;
        }

        internal void InitA6()
        {
            // Builds the final page P6. lblDaysLeft starts from the constructor's values and
            // btnNextClick refreshes it after activation; mmoCode is read-only and receives the
            // file paths.
            P6 = Pages.AddPage();
            lblActivated = new DRAROVEL_PvlLabel(P6.Context);
            lblActivated.Caption = Format(_rsrc(GIS_RS_ACTIVATIONWIZARD_LBLACTIVATED), Globals._activationProductName);
            lblActivated.FontSize = AdjustFontSize(16);
            lblActivated.FontColor = DRAROVEL_Color.Green;
            lblActivated.Alignment = DRAROVEL_PvlLabelTextAlignment.Center;
            lblActivated.Place(440, 30, null, 20, null, 0);

            lblDaysLeft = new DRAROVEL_PvlLabel(P6.Context);
            if (Globals.daysLeft > 366)
                lblDaysLeft.Visible = false;
            else
                lblDaysLeft.Caption = Format(_rsrc(GIS_RS_ACTIVATIONWIZARD_LBLCAPTION1), Globals.LLicenseType, IntToStr(Globals.daysLeft));
            lblDaysLeft.FontSize = AdjustFontSize(12);
            lblDaysLeft.Alignment = DRAROVEL_PvlLabelTextAlignment.Center;
            lblDaysLeft.Place(440, 20, null, 20, null, 25);

            lblLicenseFile = new DRAROVEL_PvlLabel(P6.Context);
            lblLicenseFile.Caption = _rsrc(GIS_RS_ACTIVATIONWIZARD_LBLCAPTION2);
            lblLicenseFile.FontSize = AdjustFontSize(12);
            lblLicenseFile.Place(440, 20, null, 20, null, 55);

            mmoCode = new DRAROVEL_PvlMemo(P6.Context);
            mmoCode.Editable = false;
            mmoCode.Place(390, 60, null, 20, null, 75);
            mmoCode.Top = 75;

            btnOpenWeb = new DRAROVEL_PvlButton(P6.Context);
            btnOpenWeb.Caption = _rsrc(GIS_RS_ACTIVATIONWIZARD_BUTTONOPEN);
            btnOpenWeb.OnClick = btnOpenWebClick;
            btnOpenWeb.Place(45, 20, null, 420, null, 95);

            lblClickFinish = new DRAROVEL_PvlLabel(P6.Context);
            lblClickFinish.Caption = _rsrc(GIS_RS_ACTIVATIONWIZARD_LBLCAPTION3);
            lblClickFinish.FontSize = AdjustFontSize(12);
            lblClickFinish.Place(440, 20, null, 20, null, 150);

            lblHelpLink = new DRAROVEL_PvlLabel(P6.Context);
            if ((Globals.appId == "EDT5.Internal") || (Globals.appId == "EDT5"))
            {
                lblHelpLink.Caption = "https://docs.vendor.example/EDT5/guide:help:intro";
            }
            else
            {
                lblHelpLink.Caption = "https://docs.vendor.example/DK11/guides:setup";
            }

            lblHelpLink.Place(390, 20, null, 20, null, 170);
            lblHelpLink.TabOrder = 0;
            lblHelpLink.FontColor = DRAROVEL_Color.Blue;
            lblHelpLink.FontStyle = DRAROVEL_FontStyle.Underline;
            lblHelpLink.OnClick = lblLinkOnHelpClick;

            btnOpenHelp = new DRAROVEL_PvlButton(P6.Context);
            btnOpenHelp.Caption = _rsrc(GIS_RS_ACTIVATIONWIZARD_BUTTONCOPY);
            btnOpenHelp.OnClick = btnOpenHelpClick;
            btnOpenHelp.Place(45, 20, null, 420, null, 170);

            BtnOK.TabOrder = 0;
        }

        /// <summary>
        /// Opens the trial request page chosen by appId; btnCopyTrialClick copies the same address
        /// to the clipboard instead.
        /// </summary>
        internal void lblLinkTrialClick(object _sender)
        {
            if ((Globals.appId == "EDT5.Internal") || (Globals.appId == "EDT5"))
            {
                OpenLink("https://www.vendor.example/Landing/EDT/REQUESTTRIAL");
            }
            else
            {
                OpenLink("https://www.vendor.example/Landing/DK/REQUESTTRIAL");
            }
        }

        internal void btnCopyTrialClick(object _sender)
        {
            if ((Globals.appId == "EDT5.Internal") || (Globals.appId == "EDT5"))
            {
                LLCopyToClipboard("https://www.vendor.example/Landing/EDT/REQUESTTRIAL");
            }
            else
            {
                LLCopyToClipboard("https://www.vendor.example/Landing/DK/REQUESTTRIAL");
            }
        }

        /// <summary>
        /// Opens the buy page chosen by appId; btnCopyBuyClick copies the same address to the
        /// clipboard.
        /// </summary>
        internal void lblLinkBuyClick(object _sender)
        {
            if ((Globals.appId == "EDT5.Internal") || (Globals.appId == "EDT5"))
            {
                OpenLink("https://www.vendor.example/Landing/EDT/BUY");
            }
            else
            {
                OpenLink("https://www.vendor.example/Landing/DK/BUY");
            }
        }

        internal void btnCopyBuyClick(object _sender)
        {

            if ((Globals.appId == "EDT5.Internal") || (Globals.appId == "EDT5"))
            {
                LLCopyToClipboard("https://www.vendor.example/Landing/EDT/BUY");
            }
            else
            {
                LLCopyToClipboard("https://www.vendor.example/Landing/DK/BUY");
            }
        }

        internal void lblWebLinkClick(object _sender)
        {
            // Uses the address built by OnPageActivate for page 3, so it matches the current
            // serial.
            OpenLink(Globals._activationWebUrl);
        }

        internal void btnWebSourceClick(object _sender)
        {
            LLCopyToClipboard(Globals._activationWebUrl);
        }

        /// <summary>
        /// Opens the help page chosen by appId; btnOpenHelpClick copies the same address to the
        /// clipboard.
        /// </summary>
        internal void lblLinkOnHelpClick(object _sender)
        {
            if ((Globals.appId == "EDT5.Internal") || (Globals.appId == "EDT5"))
            {
                OpenLink("https://docs.vendor.example/EDT5/guide:help:intro");
            }
            else
            {
                OpenLink("https://docs.vendor.example/DK11/guides:setup");
            }
        }

        internal void btnOpenHelpClick(object _sender)
        {
            if ((Globals.appId == "EDT5.Internal") || (Globals.appId == "EDT5"))
            {
                LLCopyToClipboard("https://docs.vendor.example/EDT5/guide:help:intro");
            }
            else
            {
                LLCopyToClipboard("https://docs.vendor.example/DK11/guides:setup");
            }
        }

        internal void btnOpenWebClick(object _sender)
        {
            // Opens the license folder from GetFolderLicense in the shell; that is where
            // TestSerial wrote the files.
            OpenLink(GetFolderLicense());
        }


        internal void OpenLink(string _link)
        {
            System.Diagnostics.ProcessStartInfo sInfo = new System.Diagnostics.ProcessStartInfo();
            // UseShellExecute lets the shell open an address or a folder with its default handler;
            // without it, Process.Start would try to run the string as a program.
            sInfo.UseShellExecute = true;
            sInfo.FileName = _link;
            System.Diagnostics.Process.Start(sInfo);
        }


        internal string UrlEncode(string _string)
        {
            // Percent-encodes every character except ASCII letters, digits and - . _ ~; space
            // (code 32) becomes %20 and # becomes %23. An empty string gives an empty result,
            // because the do-while is entered only when the last index is at least 0, and a null
            // string throws when Length is read.
            int i;
            string result = "";
            char tmp;
            int _loop0_endp = ((int)_string.Length) - 1;
            i = 0;
            if (i <= _loop0_endp)
            {
                _loop0_endp++;
                do
                {
                    tmp = _string[i];
                    char _case0 = tmp;
                    // 65-90, 97-122 and 48-57 are the ASCII ranges A-Z, a-z and 0-9.
                    if ((_case0 >= 65 && _case0 <= 90) || (_case0 >= 97 && _case0 <= 122) ||
                        (_case0 >= 48 && _case0 <= 57) || (_case0 == '-') || (_case0 == '.') ||
                        (_case0 == '_') || (_case0 == '~'))
                        result += new String(tmp, 1);
                    else
                        result = result + "%" + Format("%2.2X", (ushort)tmp);
                    i++;
                } while (i != _loop0_endp);
            }

            return result;
        }

        internal string LicenseType2String(int _value)
        {
            // Maps 0, 1 and 2 to STANDARD, TRIAL and EDU; any other value gives null. The
            // constructor applies the same mapping inline.
            string result = default;
            int _switchVal0 = _value;
            switch (_switchVal0)
            {
                case 0:
                    result = "STANDARD";
                    break;
                case 1:
                    result = "TRIAL";
                    break;
                case 2:
                    result = "EDU";
                    break;
            }

            return result;
        }

        /// <summary>
        /// A stored EDT_SRC or DK_SRC value is used as the folder as-is. Otherwise the folder is
        /// LocalApplicationData\LorlaRel\&lt;appId&gt;, or the Personal folder if that lookup
        /// throws.
        /// </summary>
        internal string GetFolderConfig()
        {
            // GetFolderLicense appends License to this result; TestSerial writes there and
            // btnOpenWebClick opens it.
            string appdataDir;
            string result;
            if ((Globals.appId == "EDT5.Internal") || (Globals.appId == "EDT5"))
                appdataDir = RegReadStr("EDT_SRC");
            else
                appdataDir = RegReadStr("DK_SRC");
            if (appdataDir == "")
            {
                try
                {
                    appdataDir = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LorlaRel");
                }
                catch (Exception)
                {
                    appdataDir = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "LorlaRel");
                }
                result = System.IO.Path.Combine(appdataDir, Globals.appId);
            }
            else
                result = appdataDir;

            return result;
        }

        internal string GetFolderLicense()
        {
            string result;
            string appdata = GetFolderConfig();
            result = System.IO.Path.Combine(appdata, "License");
            return result;
        }

        internal void SaveSerialNumber(string _value)
        {
            // Stored under Code, which GetSerial reads back to prefill the serial page.
            RegSave("Code", _value);
        }

        internal string GetLicense()
        {
            return RegReadStr("License");
        }

        internal void SaveLicense(string _value)
        {
            // Stored under License, where GetLicense reads it.
            RegSave("License", _value);
        }

        internal string GetLastWizardShow()
        {
            // Read by TestTime, which expects the form dd/MM/yyyy HH:mm:ss.
            return RegReadStr("LastWizardShow");
        }

        internal void DoNotRemind()
        {
            // The exact text true is what TestIfRemind compares against.
            RegSave("ActivationWizard_DoNotRemind", "true");
        }

        internal bool TestIfRemind()
        {
            // Returns true when the do-not-remind flag is stored, which makes TestTime return
            // false; a missing or other value gives false.
            bool result;
            if (RegReadStr("ActivationWizard_DoNotRemind") == "true")
                result = true;
            else
                result = false;

            return result;
        }

        /// <summary>
        /// Reads a setting first from the file
        /// &lt;UserProfile&gt;\.LorlaRel\&lt;appId&gt;\&lt;key&gt;, taking its first line trimmed.
        /// It then falls back to the HKCU\SOFTWARE\LorlaRel\&lt;appId&gt; value. Read errors and
        /// missing entries give "". RegSave writes only to the registry, so a non-empty file always
        /// shadows what was saved.
        /// </summary>
        internal string RegReadStr(string _key)
        {
            // First try to read from .LorlaRel
            Microsoft.Win32.RegistryKey rKeyLocalMachine = null;
            TStringList list;
            // The file path uses the same appId subfolder as the registry key, so each app has its
            // own settings.
            var configDir = Path.Combine(".LorlaRel", Globals.appId);
            var rRegSubKeyPathHCU = "SOFTWARE\\LorlaRel\\" + Globals.appId;

            var homeDir = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            homeDir = Path.Combine(homeDir, configDir);
            var homeFile = Path.Combine(homeDir, _key);
            var fileExists = File.Exists(homeFile);

            string result = "";

            if (fileExists)
            {
                try
                {
                    list = new TStringList();
                    try
                    {
                        list.LoadFromFile(homeFile);

                        // Only the first line counts; an empty file leaves the result empty, and
                        // the registry is then consulted.
                        if (list.Text != "")
                        {
                            result = Trim(list[0]);
                        }
                    }
                    catch (Exception)
                    {
                        //hide error - not found
                    }
                }
                finally
                {
                    list = null;
                }
            }

            if (result == "")
            {
                try
                {
                    rKeyLocalMachine = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(rRegSubKeyPathHCU, false);
                    // A missing key or value returns an empty string; the finally block still runs
                    // and closes any key that was opened.
                    if (rKeyLocalMachine == null)
                    {
                        result = "";
                        return result;
                    }

                    object value = rKeyLocalMachine.GetValue(_key);
                    if (value == null)
                    {
                        result = "";
                        return result;
                    }

                    // Non-string values are converted with ToString and trimmed.
                    result = Trim(value.ToString());
                }
                catch (Exception)
                {
                    result = "";
                }
                finally
                {
                    if (rKeyLocalMachine != null)
                        rKeyLocalMachine.Close();
                };
            }

            return result;
        }

        internal void RegSave(string _key, string _value)
        {
            Microsoft.Win32.RegistryKey rKeyLocalMachine;
            var configDir = Path.Combine(".LorlaRel", Globals.appId);
            var rRegSubKeyPathHCU = "SOFTWARE\\LorlaRel\\" + Globals.appId;

            // Opens the per-app HKCU key for writing and creates it if absent. Unlike RegReadStr,
            // nothing here catches errors, so they reach the caller.
            rKeyLocalMachine = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(rRegSubKeyPathHCU, true);
            if (rKeyLocalMachine == null)
            {
                rKeyLocalMachine = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(rRegSubKeyPathHCU);
            }

            if (rKeyLocalMachine != null)
            {
                try
                {
                    rKeyLocalMachine.SetValue(_key, _value);
                }
                finally
                {
                    rKeyLocalMachine.Close();
                }
            }
        }



        internal int AdjustFontSize(int _value)
        {
            // Scales a size by 0.75: 16 gives 12, 12 gives 9, and 11 gives 8.25, rounded to 8.
            // Math.Round sends halves to the even number, so 10 gives 7.5 and then 8, and 14 gives
            // 10.5 and then 10.
            int result = Convert.ToInt32(Math.Round(_value * 0.75));
            return result;
        }


        internal void LLCopyToClipboard(string _value)
        {
            // Clipboard.SetText throws on a null or empty string and needs a single-threaded
            // apartment thread.
            System.Windows.Forms.Clipboard.SetText(_value);
        }

        internal string BuildDateFormat(string _date)
        {
            // Inserts dashes into an 8-character value, so 12345678 becomes 1234-56-78; other
            // lengths come back unchanged, and null stays null because of the ?. check.
            string result = _date;
            if (_date?.Length == 8)
            {
                result = _date.Substring(0, 4) + "-" + _date.Substring(4, 2) + "-" + _date.Substring(6, 2);
            }
            return result;
        }

        internal UInt32 calc_crc32(string _value)
        {

            // Standard CRC-32 over the UTF-8 bytes of the string, with the reflected polynomial
            // 0xEDB88320 and 0xFFFFFFFF as both initial value and final XOR. The 256-entry table
            // is rebuilt on every call. For example, 123456789 gives CBF43926, and an empty string
            // gives 0.
            UInt32[] crc32Table = new UInt32[256];
            int crc32;
            UInt32 i, binary;
            byte[] messageBuffer;
            int _loop0_endp = 255;
            i = 0;
            // The pre-checked do-while with its end bound raised by one runs i from 0 to 255
            // inclusive; the inner loop does eight shift steps per entry in the same way.
            if (i <= _loop0_endp)
            {
                _loop0_endp++;
                do
                {
                    binary = i;
                    int _loop1_endp = 7;
                    crc32 = 0;
                    if (crc32 <= _loop1_endp)
                    {
                        _loop1_endp++;
                        do
                        {
                            if ((binary & 1) > 0)
                                binary = (binary >> 1) ^ 0xEDB88320;
                            else
                                binary >>= 1;
                            crc32++;
                        } while (crc32 != _loop1_endp);
                    }
                    crc32Table[i] = binary;
                    i++;
                } while (i != _loop0_endp);
            }

            messageBuffer = System.Text.Encoding.UTF8.GetBytes(_value);
            uint val = 0xffffffff;
            if (messageBuffer != null)
            {
                i = 0;
                for (; i < messageBuffer.Length; i++)
                {
                    // Each byte selects a table entry by the low 8 bits of the running value XOR
                    // the byte, and the running value shifts right by 8.
                    val = (val >> 8) ^ crc32Table[(val ^ messageBuffer[i]) & 0xff];
                }
            }

            var result = val ^ 0xffffffff;

            return result;
        }


        public DRAROVEL_PvlActivationWizard(
           System.ComponentModel.Component _owner,
           string _appId,
           int _operationMode,
           int _licenseType,
           int _daysLeft,
           string _buildDate
        ) : base(_owner)
        {
            // Every argument goes into the static Globals, which the Init methods and handlers
            // read, so all instances share them. appId also picks the product name used in
            // captions. A licenseType outside 0-2 leaves Globals.LLicenseType unchanged, and
            // _buildDate becomes Globals.activationDate, which InitA0 tests in mode 3.
            Globals.appId = _appId;
            if ((Globals.appId == "EDT5.Internal") || (Globals.appId == "EDT5"))
            {
                Globals._activationProductName = "Editor";
            }
            else
                Globals._activationProductName = "Developer Kernel";

            Globals.operationMode = _operationMode;
            int _switchVal0 = _licenseType;
            switch (_switchVal0)
            {
                case 0:
                    Globals.LLicenseType = "STANDARD";
                    break;
                case 1:
                    Globals.LLicenseType = "TRIAL";
                    break;
                case 2:
                    Globals.LLicenseType = "EDU";
                    break;
            }

            Globals.daysLeft = _daysLeft;
            Globals.activationDate = _buildDate;

            OnShow = FormDoShow;
            OnClose = FormDoClose;
        }

        protected internal override void DoInitForm()
        {
            // Titles the window with the product name picked in the constructor and fixes the
            // client area at 500 by 250.
            Caption = Format(_rsrc(GIS_RS_ACTIVATIONWIZARD_CAPTION), Globals._activationProductName);

            ClientHeight = 250;
            ClientWidth = 500;

            Name = "DRAROVEL_PvlActivationWizard";
            StayOnTop = true;
        }

        /// <include file='LorlaRel.RENNORIX.EventsNodoc.xml' path='EventsNodoc/member[@name="OnInitControls"]/*' />
        protected internal override void DoInitControls()
        {
            // Order matters: pages are added as numbers 0 to 4 in this sequence, matching
            // btnNextClick and OnPageActivate, and InitWizardEnd needs every page to exist.
            InitA0();
            InitA2();
            InitA3();
            InitA4();
            InitA6();

            InitWizardEnd();

            // OnPageActivate is attached before page 0 is activated, so it can configure the first
            // page's buttons.
            Pages.OnPageChange = OnPageActivate;
            BtnHelp.Visible = false;
            Pages.Activate(0, this);
        }


        /// <summary>
        /// Reset the activation remind time with the _date value.
        /// <br/> <b>WARNING:</b> the method is still under development. Use it on your own risk.
        /// </summary>
        /// <param name="_date">
        /// date to remind
        /// </param>
        public void SetLastWizardShow(string _date)
        {
            // TestTime parses this value as dd/MM/yyyy HH:mm:ss in the invariant culture; a value
            // in another form fails there, and the wizard is then shown.
            RegSave("LastWizardShow", _date);
        }


        /// <summary>
        /// Test the time between the current time and last wizard show stored in the registry
        /// <br/> <b>WARNING:</b> the method is still under development. Use it on your own risk.
        /// </summary>
        /// <returns>True if the activation wizard should be shown</returns>
        public bool TestTime()
        {
            var readWizardShowTime = "";

            var result = true;
            // A stored do-not-remind flag overrides any stored time.
            if (TestIfRemind())
            {
                result = false;
                return result;
            }

            readWizardShowTime = GetLastWizardShow();
            // No stored time means the wizard is shown.
            if (readWizardShowTime == "")
                return result;

            // A value that ParseExact rejects is caught, and the initial true is returned.
            try
            {
                var dTime = DateTime.ParseExact(
                        readWizardShowTime,
                        "dd/MM/yyyy HH:mm:ss",
                        CultureInfo.InvariantCulture);

                var currentTime = DateTime.Now;
                // More than 24 hours since the stored time gives true: a time stored 30 hours ago
                // gives true, and one stored 5 hours ago gives false. The comparison uses local
                // DateTime.Now.
                if ((currentTime - dTime).TotalHours > 24)
                    result = true;
                else
                    result = false;
            }
            catch (Exception)
            {
            }

            return result;
        }


        /// <summary>
        /// Activate provided serial online for the given hardware id
        /// </summary>
        /// <returns>False if activation failed</returns>
        public bool CheckSerial(string _serial, string _hardwareID)
        {
            // oResult starts at 0, so a reply without a Status entry counts as status 0;
            // strLicense stays null when there is no Key entry.
            int oResult = 0;
            string strLicense = null;
            try
            {
                var link = "https://www.vendor.example/activate/auto2.aspx?cd=" + UrlEncode(_serial) + "&hw=" + UrlEncode(_hardwareID);
                WebClient wc = new WebClient();
                var wcresult = wc.DownloadString(link);
                // Lookbehinds take the digits after Status= and the non-whitespace run after Key=
                // anywhere in the reply text.
                Match matchObj = Regex.Match(wcresult, @"(?<=\bStatus=)\d*");
                if (matchObj.Success)
                    oResult = int.Parse(matchObj.Value);
                matchObj = Regex.Match(wcresult, @"(?<=\bKey=)\S*");
                if (matchObj.Success)
                    strLicense = matchObj.Value.ToString();

                // Success needs both a zero status and an empty TestLicense result. TestSerial
                // then writes the files from mmoSerial's text, not from _serial, together with the
                // downloaded key, and the returned paths go into mmoCode.
                if ((TestLicense(strLicense) == "") && (oResult == 0))
                {
                    mmoCode.Text = TestSerial(mmoSerial.Text, strLicense);
                    return true;
                }
                else
                    return false;
            }
            catch (Exception)
            {
                // Any error, such as a network failure or an int.Parse overflow on a very long
                // status, returns false, so btnNextClick leaves P4.Next on the web activation
                // page.
                return false;
            }
        }

        /// <summary>
        /// Test check last activation withe provided serial
        /// </summary>
        /// <returns>Last serial code input</returns>
        public string GetSerial()
        {
            string storedSerialCode;
            // Returns the last serial saved by SaveSerialNumber, or an empty string.
            storedSerialCode = RegReadStr("Code");
            return storedSerialCode;
        }


        public string EscapeCode(string _string)
        {
            // Removes spaces, tabs, line feeds and carriage returns anywhere in the text, so "
            // AB-\r\nCD " becomes AB-CD; a null argument throws.
            _string = _string.Replace(new string(' ', 1), "");
            _string = _string.Replace(new string('\t', 1), "");
            _string = _string.Replace(new string('\n', 1), "");
            _string = _string.Replace(new string('\r', 1), "");
            _string = _string.Replace(new string(' ', 1), "");
            var result = _string;
            return result;
        }

        public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
            // Returns the shared MetaClass singleton.
            return MetaClass.Instance;
        }

        public class MetaClass : DRAROVEL_PvlModalWizard.MetaClass
        {
            public static readonly MetaClass Instance;
            protected internal MetaClass()
            {
            }

            static MetaClass()
            {
                Instance = new MetaClass();
            }

            public override System.Type ActualType() { return typeof(DRAROVEL_PvlActivationWizard); }

            public object @new(System.ComponentModel.Component AOwner, string _appId, int _operationMode, int _licenseType, int _daysLeft, string _buildDate)
            {
                return new DRAROVEL_PvlActivationWizard(AOwner, _appId, _operationMode, _licenseType, _daysLeft, _buildDate);
            }
        }
    }
}
