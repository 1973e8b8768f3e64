/*
 * Binds one routine maintenance record to a SmartPropertyGrid. The constructor stores the record,
 * the grid and the read-only flag, hooks the grid's change and in-place editor events, and then
 * calls UpdateData. UpdateData rebuilds every row, and UpdateControls then locks the fields when
 * no activity type exists. Edits go straight into the record's properties, after which
 * propertyGrid_PropertyChanged trims an over-long description and replaces unset dates. Location
 * and source fund lengths are checked while typing through the shared
 * IncrementalValidationHandler, which registers an editor when it appears and removes it when it
 * hides. Hyperlink clicks are handled only between BindPropertyGridEvents and
 * UnBindPropertyGridEvents.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.Common;
using DALRINOR.Common.Utils;
using VisualHint.SmartPropertyGrid;
using System.Diagnostics;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace VELVATEC.Roadsoft.Road
{
    internal class RoutineMaintenancePropertyGridManager
    {
        public VELVATEC.Roadsoft.Road.OM.RoutineMaintenance RoutineMaintenance { get { return _RoutineMaintenance; } }
        private VELVATEC.Roadsoft.Road.OM.RoutineMaintenance _RoutineMaintenance;
        /// <summary>
        /// Ids given to each grid row and hyperlink; the switch handlers and FindProperty look rows
        /// up by these values, so each must stay unique, and CATEGORY_INFORMATION is the single
        /// root category.
        /// </summary>
        public enum PROPERTY_IDS
        {
            CATEGORY_INFORMATION = 0,
            PROPERTY_DESCRIPTION = 1,
            PROPERTY_KIND = 2,
            PROPERTY_STARTDATE = 3,
            PROPERTY_FINISHDATE = 4,
            PROPERTY_LOCATION = 5,
            PROPERTY_SOURCEFUND = 6,
            PROPERTY_STATUS = 7,
            PROPERTY_ESTIMATEDCOSTS = 8,
            PROPERTY_TOTALCOSTS = 9,
            PROPERTY_MEMO = 10,
            HYPERLINK_DELETE = 11,
            HYPERLINK_CREATE_KIND = 12
        }
        public PropertyGrid PropertyGrid { get { return _PropertyGrid; } }
        private PropertyGrid _PropertyGrid;

        /// <summary>
        /// Event when user wants to delete the current routine maintenance from the database
        /// </summary>
        public event EventHandler DeleteRoutineMaintenanceRequest;
        /// <summary>
        /// Raises the delete request only when a listener is attached; with none, confirming the
        /// delete in the dialog has no effect.
        /// </summary>
        protected virtual void FireDeleteRequest(EventArgs e)
        {
            if (null != DeleteRoutineMaintenanceRequest) DeleteRoutineMaintenanceRequest(this, e);
        }

        /// <summary>
        /// Shared registry of TextBoxes validated as the user types; an editor is added when it
        /// becomes visible for location or source fund and removed when it is hidden.
        /// </summary>
        DALRINOR.Common.IncrementalValidationHandler incrementalValidationHandler = new DALRINOR.Common.IncrementalValidationHandler();
        /// <summary>
        /// When true, the whole grid is disabled and the activity-type editor and delete links are
        /// never added.
        /// </summary>
        private bool _ReadOnly;
        public RoutineMaintenancePropertyGridManager(PropertyGrid propertyGrid, VELVATEC.Roadsoft.Road.OM.RoutineMaintenance routineMaintenance, bool readOnly)
        {
            _RoutineMaintenance = routineMaintenance;
            _PropertyGrid = propertyGrid;
            _ReadOnly = readOnly;

            // Change and editor events are wired for the manager's whole lifetime, while hyperlink
            // clicks wait for BindPropertyGridEvents.
            propertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(propertyGrid_PropertyChanged);
            propertyGrid.InPlaceCtrlVisible += new VisualHint.SmartPropertyGrid.PropertyGrid.InPlaceCtrlVisibleEventHandler(propertyGrid_InPlaceCtrlVisible);
            propertyGrid.InPlaceCtrlHidden += new VisualHint.SmartPropertyGrid.PropertyGrid.InPlaceCtrlHiddenEventHandler(propertyGrid_InPlaceCtrlHidden);

            // UpdateData reads the record's ID and Kind.Name, so the record must be fully built
            // before it is passed in.
            UpdateData();
        }

        /// <summary>
        /// Each case corrects the record's own property after an edit; location and source fund
        /// need nothing here because their limits are checked while typing.
        /// </summary>
        private void propertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            switch (e.PropertyEnum.Property.Id)
            {
                case (int)PROPERTY_IDS.PROPERTY_DESCRIPTION:
                    // Keeps only the first 255 characters; for example, a pasted 300-character
                    // text keeps characters 0 to 254.
                    if (_RoutineMaintenance.Description.Length > 255) _RoutineMaintenance.Description = _RoutineMaintenance.Description.Substring(0, 255);
                    break;
                case (int)PROPERTY_IDS.PROPERTY_LOCATION:
                    break;
                case (int)PROPERTY_IDS.PROPERTY_SOURCEFUND:
                    break;
                case (int)PROPERTY_IDS.PROPERTY_STARTDATE:
                    // A date left at DateTime.MinValue would fail IsValid_Date, so it is replaced
                    // with 1 January 1900, the lowest date that check accepts.
                    if (_RoutineMaintenance.StartDate == DateTime.MinValue)
                    {
                        _RoutineMaintenance.StartDate = DateTime.Parse("1/1/1900 12:00:00 AM");
                    }
                    break;
                case (int)PROPERTY_IDS.PROPERTY_FINISHDATE:
                    if (_RoutineMaintenance.FinishDate == DateTime.MinValue)
                    {
                        _RoutineMaintenance.FinishDate = DateTime.Parse("1/1/1900 12:00:00 AM");
                    }
                    break;
            }
        }

        /// <summary>
        /// Unregisters the editor from incremental validation when it hides; a sender that isn't a
        /// TextBox is ignored.
        /// </summary>
        private void propertyGrid_InPlaceCtrlHidden(object sender, VisualHint.SmartPropertyGrid.InPlaceCtrlVisibleEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb == null) return;
            incrementalValidationHandler.Remove(tb);
        }

        /// <summary>
        /// Attaches per-row input checks to the in-place editor as it appears: a key filter for
        /// description and length validators for location and source fund.
        /// </summary>
        private void propertyGrid_InPlaceCtrlVisible(object sender, VisualHint.SmartPropertyGrid.InPlaceCtrlVisibleEventArgs e)
        {
            if (e.PropertyEnum.Property.Id == (int)PROPERTY_IDS.PROPERTY_DESCRIPTION)
            {
                e.InPlaceCtrl.KeyPress += new KeyPressEventHandler(InPlaceControl_KeyPress_description);
            }
            if (e.PropertyEnum.Property.Id == (int)PROPERTY_IDS.PROPERTY_LOCATION)
            {
                incrementalValidationHandler.Add(e.InPlaceCtrl as TextBox, this.IncrementalValidating_location);
            }
            if (e.PropertyEnum.Property.Id == (int)PROPERTY_IDS.PROPERTY_SOURCEFUND)
            {
                incrementalValidationHandler.Add(e.InPlaceCtrl as TextBox, this.IncrementalValidating_sourceFund);
            }
        }

        /// <summary>
        /// Sets Cancel when the text breaks the source-fund limit: 51 characters are rejected and
        /// 50 are kept.
        /// </summary>
        private void IncrementalValidating_sourceFund(object sender, CancelEventArgs cancelEventArgs)
        {
            TextBox tb = sender as TextBox;
            if (tb == null) return;

            bool isValid = IsValid_sourceFund(tb.Text);
            if (!isValid) cancelEventArgs.Cancel = true;
        }

        /// <summary>
        /// Same pattern for location with a 120-character limit: 121 characters are rejected.
        /// </summary>
        private void IncrementalValidating_location(object sender, CancelEventArgs cancelEventArgs)
        {
            TextBox tb = sender as TextBox;
            if (tb == null) return;

            bool isValid = IsValid_location(tb.Text);
            if (!isValid) cancelEventArgs.Cancel = true;
        }


        private bool IsValid_location(string text)
        {
            return text.Length <= 120;  // length restriction
        }

        private bool IsValid_sourceFund(string text)
        {
            return text.Length <= 50;  // length restriction
        }

        /// <summary>
        /// Accepts dates from 1 January 1900 through 6 June 2079, both bounds included;
        /// DateTime.MinValue fails, which is why PropertyChanged replaces it.
        /// </summary>
        private bool IsValid_Date(DateTime date)
        {
            return date >= new DateTime(1900, 1, 1) && date <= new DateTime(2079, 06, 06);
        }

        /// <summary>
        /// Marks every key press as handled once the editor text is already longer than 255
        /// characters; PropertyChanged still trims the stored value.
        /// </summary>
        private void InPlaceControl_KeyPress_description(object sender, KeyPressEventArgs e)
        {
            if (sender is TextBox)
            {
                string text = ((TextBox)sender).Text;
                if (text != null)
                {
                    if (text.Length > 255)
                    {
                        e.Handled = true;
                    }
                }
            }
        }


        /// <summary>
        /// Update data in the property grid to match the routine maintenance
        /// </summary>
        private void UpdateData()
        {
            // Clearing first lets this method run again after activity types change, rebuilding
            // every row from the record's current values.
            _PropertyGrid.Clear();
            // All rows hang under this one root category and are shown in the order they are
            // appended below.
            PropertyEnumerator p = _PropertyGrid.AppendRootCategory((int)PROPERTY_IDS.CATEGORY_INFORMATION, "Routine Maintenance");

            _PropertyGrid.AppendProperty(p,
                        (int)PROPERTY_IDS.PROPERTY_LOCATION,
                        "Location",
                        _RoutineMaintenance,
                        "Location",
                        "Description of location of work"
            );
            _PropertyGrid.AppendProperty(p,
                    (int)PROPERTY_IDS.PROPERTY_KIND,
                    "Activity Type",
                    _RoutineMaintenance,
                    "Kind",
                    "The Activity Type of work to be performed"
            );

            // The link to the activity-type editor is offered only in editable mode and is handled
            // in _PropertyGrid_HyperLinkPropertyClicked.
            if (!_ReadOnly)
            {

                _PropertyGrid.AppendHyperLinkProperty(p,
                (int)PROPERTY_IDS.HYPERLINK_CREATE_KIND,
                "Routine Maintenance Activity Type Editor",
                "Edit/Create Routine Maintenance Activity Type"
                );
            }
            _PropertyGrid.AppendProperty(p,
                    (int)PROPERTY_IDS.PROPERTY_STATUS,
                    "Status",
                    _RoutineMaintenance,
                    "Status",
                    "Status of work"
            );

            PropertyEnumerator prop = _PropertyGrid.AppendProperty(p,
                (int)PROPERTY_IDS.PROPERTY_STARTDATE,
                "Start Date",
                _RoutineMaintenance,
                "StartDate",
                "Scheduled start day of work"
            );
            // Start and finish dates each get their own PropertyValidatorSmallDateOnly instance on
            // the row's value.
            prop.Property.Value.Validator = new PropertyValidatorSmallDateOnly();

            prop = _PropertyGrid.AppendProperty(p,
                (int)PROPERTY_IDS.PROPERTY_FINISHDATE,
                "Finish Date",
                _RoutineMaintenance,
                "FinishDate",
                "Scheduled end day of work"
            );
            prop.Property.Value.Validator = new PropertyValidatorSmallDateOnly();
            
            _PropertyGrid.AppendProperty(p,
                (int)PROPERTY_IDS.PROPERTY_SOURCEFUND,
                "Source Fund",
                _RoutineMaintenance,
                "SourceFund",
                "Source fund for work"
            );
            prop = _PropertyGrid.AppendProperty(p,
                (int)PROPERTY_IDS.PROPERTY_ESTIMATEDCOSTS,
                "Estimated Cost",
                _RoutineMaintenance,
                "EstimatedCosts",
                "Estimated cost to complete work"
            );
            // Both cost rows are limited to 0 through 999999999 by the grid validator.
            prop.Property.Value.Validator = new PropertyValidatorMinMaxEx(0m, 999999999m);
            
            prop = _PropertyGrid.AppendProperty(p,
                (int)PROPERTY_IDS.PROPERTY_TOTALCOSTS,
                "Total Cost",
                _RoutineMaintenance,
                "TotalCosts",
                "Actual cost to complete work"
            );
            prop.Property.Value.Validator = new PropertyValidatorMinMaxEx(0m, 999999999m);
            
            // Description and memo use a TextBoxEditor with a multiline look, and HeightMultiplier
            // makes them two and three rows tall.
            PropertyEnumerator property_description = _PropertyGrid.AppendProperty(p,
                (int)PROPERTY_IDS.PROPERTY_DESCRIPTION,
                "Description",
                _RoutineMaintenance,
                "Description",
                "Additional nformation about the work to be performed",
                new Attribute[] { 
                    new EditorAttribute(
                        typeof(TextBoxEditor),
                        typeof(System.Drawing.Design.UITypeEditor)
                     ),
                 }
            );
            property_description.Property.Look = new PropertyMultilineEditLook();
            property_description.Property.HeightMultiplier = 2;
            
            PropertyEnumerator prop_Memo = _PropertyGrid.AppendProperty(p,
                (int)PROPERTY_IDS.PROPERTY_MEMO,
                "Memo",
                _RoutineMaintenance,
                "Memo",
                "Additional information",
                new Attribute[] { 
                    new EditorAttribute(
                        typeof(TextBoxEditor),
                        typeof(System.Drawing.Design.UITypeEditor)
                     ),
                 }
            );
            prop_Memo.Property.Look = new PropertyMultilineEditLook();
            prop_Memo.Property.HeightMultiplier = 3;  

            // Add the delete property if this is an existing routine maintenance
            if (_ReadOnly)
            {
                // Read-only mode disables the whole control rather than marking single rows
                // read-only, so no edits or link clicks get through.
                _PropertyGrid.Enabled = false;
            }
            else
            {
                //  ID <= 0 is used for new routines which aren't saved into the database yet.
                if (_RoutineMaintenance.ID > 0)
                {
                    // The delete link is appended last, after every data row.
                    _PropertyGrid.AppendHyperLinkProperty(p,
                    (int)PROPERTY_IDS.HYPERLINK_DELETE,
                    "Delete Routine Maintenance",
                    "Delete the Routine Maintenance from the database. This will also remove any Routine Maintenance history on all assigned segments."
                    );
                }
            }

            // This must run after all rows exist, because UpdateControls looks each one up by id
            // with FindProperty.
            UpdateControls();
        }

        /// <summary>
        /// When no activity type is available, all ten data rows are set read-only; otherwise an
        /// empty Kind is filled with the first available type.
        /// </summary>
        private void UpdateControls()
        {
            string message = "";
            bool editable = IsEditable(out message);
            
            if (!editable)
            {
                PropertyGrid.FindProperty((int)PROPERTY_IDS.PROPERTY_KIND).SetPropertyReadOnly();
            }
            if (!editable)
            {
                PropertyGrid.FindProperty((int)PROPERTY_IDS.PROPERTY_DESCRIPTION).SetPropertyReadOnly();
            }
            if (!editable)
            {
                PropertyGrid.FindProperty((int)PROPERTY_IDS.PROPERTY_STARTDATE).SetPropertyReadOnly();
            }
            if (!editable)
            {
                PropertyGrid.FindProperty((int)PROPERTY_IDS.PROPERTY_FINISHDATE).SetPropertyReadOnly();
            }
            if (!editable)
            {
                PropertyGrid.FindProperty((int)PROPERTY_IDS.PROPERTY_LOCATION).SetPropertyReadOnly();
            }
            if (!editable)
            {
                PropertyGrid.FindProperty((int)PROPERTY_IDS.PROPERTY_SOURCEFUND).SetPropertyReadOnly();
            }
            if (!editable)
            {
                PropertyGrid.FindProperty((int)PROPERTY_IDS.PROPERTY_ESTIMATEDCOSTS).SetPropertyReadOnly();
            }
            if (!editable)
            {
                PropertyGrid.FindProperty((int)PROPERTY_IDS.PROPERTY_TOTALCOSTS).SetPropertyReadOnly();
            }
            if (!editable)
            {
                PropertyGrid.FindProperty((int)PROPERTY_IDS.PROPERTY_STATUS).SetPropertyReadOnly();
            }
            if (!editable)
            {
                PropertyGrid.FindProperty((int)PROPERTY_IDS.PROPERTY_MEMO).SetPropertyReadOnly();
            }

            
            // Select the Kind, simplifies UI so that the user doesn't have to actively clear the default kind choice by selecting an activity type.
            if (editable && _RoutineMaintenance.Kind.Name.Length <= 0)
            {
                // This is reached only when editable, and IsEditable allows that only when at
                // least one type exists, so First() has an element to return.
                _RoutineMaintenance.Kind = OM.RoutineMaintenance.GetAvailableTypes().First();
                _PropertyGrid.Focus();
            }
        }

        /// <summary>
        /// Editability depends only on whether any activity type exists; the message gives the
        /// reason when none exists and stays empty otherwise.
        /// </summary>
        public bool IsEditable(out string message)
        {
            message = "";
            if (OM.RoutineMaintenance.GetAvailableTypes().Count() <= 0)
            {
                if (message.Length > 0) message += "\n";
                message += "A Routine Maintinance Activity Type must be created before a Routine Maintenance can be created";
            }

            return (message.Length <= 0);
        }

        /// <summary>
        /// Check that the data is currently valid
        /// </summary>
        public bool IsValid(out string message)
        {
            // An uneditable record fails at once with only that reason. Otherwise each failing
            // rule adds a line; for example, a blank location plus a MinValue finish date gives
            // two lines joined by \n, and the method returns false.
            if (!IsEditable(out message)) return false;

            if (_RoutineMaintenance.Location.Trim().Length <= 0)
            {
                if (message.Length > 0) message += "\n";
                message += "Location field cannot be empty";
            }
            if (!IsValid_Date(_RoutineMaintenance.StartDate))
            {
                if (message.Length > 0) message += "\n";
                message += "Start Date must be after 1/1/1900 and before 6/6/2079";
            }
            if (!IsValid_Date(_RoutineMaintenance.FinishDate))
            {
                if (message.Length > 0) message += "\n";
                message += "Finish Date must be after 1/1/1900 and before 6/6/2079";
            }
            return message.Length <= 0;
        }

        /// <summary>
        /// Hyperlink handling is opt-in because the constructor doesn't subscribe it, so clicks are
        /// ignored until this is called.
        /// </summary>
        public void BindPropertyGridEvents()
        {
            _PropertyGrid.HyperLinkPropertyClicked += new PropertyGrid.HyperLinkPropertyClickedEventHandler(_PropertyGrid_HyperLinkPropertyClicked);
        }
        public void UnBindPropertyGridEvents()
        {
            // A new delegate for the same instance and method compares equal, so this removes the
            // one added by BindPropertyGridEvents.
            _PropertyGrid.HyperLinkPropertyClicked -= new PropertyGrid.HyperLinkPropertyClickedEventHandler(_PropertyGrid_HyperLinkPropertyClicked);
        }

        private void _PropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                switch (e.PropertyEnum.Property.Id)
                {
                    case (int)PROPERTY_IDS.HYPERLINK_DELETE:
                        {
                            try
                            {
                                // The prompt shows how many segments the record has; the deletion
                                // itself is left to DeleteRoutineMaintenanceRequest listeners.
                                DialogResult rc = MessageBox.Show(
                                    "There are " + _RoutineMaintenance.Segments.Count.ToString() + " segment(s) associated with this Routine Maintenance.\n" +
                                    "Delete Routine Maintenance Activity from Database?",
                                    "Delete Routine Maintenance", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                                if (DialogResult.Yes == rc)
                                {
                                    FireDeleteRequest(EventArgs.Empty);
                                }
                            }
                            catch (Exception fe)
                            {
                                // A failure while building the prompt or inside a listener is only
                                // traced, and the grid stays as it is.
                                Trace.WriteLine(fe.ToString());
                            }
                            break;
                        }
                    case (int)PROPERTY_IDS.HYPERLINK_CREATE_KIND:
                        {
                            // The editor is modal, so kinds are reloaded only after it closes and
                            // changes made there are picked up.
                            Forms.RoutineMaintenanceKindForm form = new Forms.RoutineMaintenanceKindForm();
                            form.ShowDialog(Form.ActiveForm);
                            IEnumerable<OM.RoutineMaintenance.KindInformation> kinds = OM.RoutineMaintenance.KindInformation.GetAllKinds();
                            // If the record's kind still exists, its fields are copied into the
                            // existing Kind object; otherwise the record falls back to the first
                            // kind, or to an empty KindInformation when none remain.
                            if (kinds.Select(ID=>ID.ID).Contains(_RoutineMaintenance.Kind.ID))
                            {
                                OM.RoutineMaintenance.KindInformation kind = kinds.Where(ID => ID.ID == _RoutineMaintenance.Kind.ID).First();
                                _RoutineMaintenance.Kind.Copy(kind);
                            }
                            else
                            {
                                _RoutineMaintenance.Kind = kinds.Count() > 0 ? kinds.First() : new OM.RoutineMaintenance.KindInformation();
                            }
                            // Rebuilding shows the refreshed kind and runs UpdateControls again,
                            // which unlocks the fields if the first type was just created.
                            UpdateData();
                            break;
                        }
                } // switch (e.PropertyEnum.Property.Id)
            }
            catch (Exception ex)
            {
                // Any other failure is shown to the user over the active form.
                CommonUtils.DisplayException(ex, Form.ActiveForm);
            }
        }
    }
}
