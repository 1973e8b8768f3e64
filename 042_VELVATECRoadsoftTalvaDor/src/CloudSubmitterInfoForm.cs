/*
 * Collects the submitter's name, agency, email and, when asked, a note before a cloud upload. The
 * constructor seeds a SubmitterInfo from the passed SubmissionFormSettings, and Form_Shown binds
 * grid rows to that object's properties by name. The upload button checks the values, copies them
 * back into the settings and closes with DialogResult.OK, which callers read as permission to
 * upload; the Cancel button closes with DialogResult.Cancel.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.TalvaDor.Properties;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.TalvaDor
{
    public partial class CloudSubmitterInfoForm : RSLDCBaseForm
    {
        #region Properties

        internal MIREUtils.SubmitterInfo SubmitterInfo { get; private set; }

        #endregion
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public CloudSubmitterInfoForm(SubmissionFormSettings settings, bool includeNote = false)
        {
            InitializeComponent();

            _SubmitButton.Image = Shared.Properties.Resources.accept;
            _CancelButton.Image = Shared.Properties.Resources.cancel;

            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);

            _Settings = settings;

            // The note starts as null; it is shown only when includeNote is true and is never
            // copied back into the settings.
            SubmitterInfo = new MIREUtils.SubmitterInfo(_Settings.SubmitterName, _Settings.SubmitterAgency, 
                    _Settings.SubmitterEmail, null);

            _IncludeNote = includeNote;
        }

        #endregion
        #region Event Handlers

        private void Form_Shown(object sender, EventArgs e)
        {
            try
            {
                #region Create the Submitter information grid
                PropertyEnumerator cat1 = _SmartPropertyGrid.AppendRootCategory(0, @"Data Submission Contact Info:");

                PropertyEnumerator contactName = _SmartPropertyGrid.AppendProperty(cat1, 0, @"Name:", SubmitterInfo,
                    @"Name", @"The Name of the contact that is submitting data [REQUIRED].");

                // Caps the name at 100 characters; agency and email get the same cap, and the note
                // gets 255.
                contactName.Property.Value.Validator = new PropertyValidatorStringLength(100);
                // The yellow background marks the required fields; the optional note has none.
                contactName.Property.BackColor = System.Drawing.Color.LightGoldenrodYellow;

                PropertyEnumerator agencyName = _SmartPropertyGrid.AppendProperty(cat1, 0, @"Agency", SubmitterInfo,
                    @"Agency", @"The name of the submitting agency [REQUIRED].");

                agencyName.Property.Value.Validator = new PropertyValidatorStringLength(100);
                agencyName.Property.BackColor = System.Drawing.Color.LightGoldenrodYellow;

                PropertyEnumerator agencyEmail = _SmartPropertyGrid.AppendProperty(cat1, 0, @"Email", SubmitterInfo,
                     @"Email", @"The contact email of the person submitting data [REQUIRED].");

                agencyEmail.Property.Value.Validator = new PropertyValidatorStringLength(100);
                agencyEmail.Property.BackColor = System.Drawing.Color.LightGoldenrodYellow;

                if (_IncludeNote)
                { 
                    var note = _SmartPropertyGrid.AppendProperty(cat1, 0, @"Note", SubmitterInfo,
                        @"Note", @"Any additional notes [optional].");

                    note.Property.Value.Validator = new PropertyValidatorStringLength(255);
                }

                // Selects and focuses the name row so the user can start typing there.
                _SmartPropertyGrid.SelectAndFocusProperty(contactName, true);

                #endregion
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SubmitButton_Click(object sender, EventArgs e)
        {
            try
            {
                //Check the submitter and note for null or empty string:
                string error = string.Empty;
                // Each failed check adds its own line, so a missing name and a malformed email
                // produce one message listing both; values are trimmed only for checking.
                if (SubmitterInfo.Name.Trim().IsNullOrEmpty()) error += Environment.NewLine + @"* Name is missing";
                if (SubmitterInfo.Agency.Trim().IsNullOrEmpty()) error += Environment.NewLine + @"* Agency Name is missing";

                // The format test runs only when an email is present, so a missing email reports
                // one line, not two.
                if (SubmitterInfo.Email.Trim().IsNullOrEmpty()) error += Environment.NewLine + @"* Email is missing";
                else if (!IsValidEmail(SubmitterInfo.Email.Trim())) error += Environment.NewLine + @"* Email is an invalid format";

                if (!error.IsNullOrEmpty())
                {
                    MessageBox.Show(this, @"Unable to submit without ALL required info:" + error ,
                        @"Missing Required Info", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The untrimmed values are saved, so any leading or trailing spaces stay in the
                // settings.
                _Settings.SubmitterName = SubmitterInfo.Name;
                _Settings.SubmitterAgency = SubmitterInfo.Agency;
                _Settings.SubmitterEmail = SubmitterInfo.Email;

                this.DialogResult = DialogResult.OK; //Allows caller to commence upload
                this.Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        #endregion
        #region Other Methods

        /// <summary>
        /// Set by DomainMapper when the domain cannot be converted, and reset at the start of each
        /// IsValidEmail call; it carries that result out of the Regex.Replace callback.
        /// </summary>
        private bool invalid;
        private SubmissionFormSettings _Settings;
        private bool _IncludeNote;

        //When used by matching the email with Regex.IsMatch, invalid IDN throws
        //"System.ArgumentException" (eg: https://github.com/dotnetcore/WTM/issues/114)
        //fix: https://stackoverflow.com/a/54104237
        private bool IsValidEmail(string strIn)
        {
            invalid = false;

            if (string.IsNullOrEmpty(strIn))
            {
                return false;
            }

            // Use IdnMapping class to convert Unicode domain names. 
            try
            {
                // Passes everything from the first @ onward through DomainMapper, turning a
                // Unicode domain into its ASCII form; the 200 ms limit bounds the match time.
                strIn = Regex.Replace(strIn,
                    @"(@)(.+)$", this.DomainMapper, RegexOptions.None, TimeSpan.FromMilliseconds(200));
            }
            catch (RegexMatchTimeoutException)
            {
                // Return false if regex matching takes too long. 
                return false;
            }

            // Return false if IDN is invalid.
            if (invalid)
            {
                return false;
            }

            // Return true if strIn is in valid e-mail format. 
            try
            {
                return Regex.IsMatch(strIn,
                    @"^(?("")("".+?(?<!\\)""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))" +
                    @"(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$",
                    RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
        }

        private string DomainMapper(Match match)
        {
            // IdnMapping class with default property values.
            IdnMapping idn = new IdnMapping();

            // Group 1 is the @ and group 2 the domain, so the returned text is the @ followed by
            // the ASCII domain.
            string domainName = match.Groups[2].Value;
            try
            {
                domainName = idn.GetAscii(domainName);
            }
            catch (ArgumentException)
            {
                // The domain is left unchanged, and the flag makes IsValidEmail return false after
                // Replace finishes.
                invalid = true;
            }
            return match.Groups[1].Value + domainName;
        }

        #endregion
    }
}
