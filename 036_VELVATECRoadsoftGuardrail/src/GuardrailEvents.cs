/*
 * Declares the guardrail module's form-load modes, click and edit delegates, and two EventArgs
 * types that each carry one OM.Guardrail object from the raiser to its listeners. The print
 * delegate passes only a guardrail ID, while the internal delegates pass the guardrail object
 * inside the event arguments.
 */
using System;

namespace VELVATEC.Roadsoft.Guardrail
{
    #region Add/Edit Enums

    /// <summary>
    /// Tells a material form which material kind it shows (beam, post or block) and whether it adds
    /// a new record or edits an existing one.
    /// </summary>
    public enum MaterialFormLoad
    {
        BeamAdd,
        BeamEdit,
        PostAdd,
        PostEdit,
        BlockAdd,
        BlockEdit
    };

    /// <summary>
    /// Tells an activity form which activity kind it shows and whether it adds or edits.
    /// </summary>
    public enum ActivityFormLoad
    {
        WorkOrderAdd,
        WorkOrderEdit,
        InspectionAdd,
        InspectionEdit,
        MaintenanceAdd,
        MaintenanceEdit
    };

    #endregion

    /// <summary>
    /// After printing out a filtered report, users can click 
    /// the guardrail ID link to view one guardrail's print screen. 
    /// This event allows the main form to listen for and 
    /// respond to the click.
    /// </summary>
    public delegate void PrintGuardrailRequestedEventHandler(int guardrailID);

    #region Events

    /// <summary>
    /// The sender parameter follows the usual .NET event pattern, while UpdateGuardrailEventHandler
    /// passes only the arguments.
    /// </summary>
    internal delegate void EditGuardrailLocationRequestedEventHandler(Object sender, GuardrailLocationEditEventArgs e);
    internal delegate void UpdateGuardrailEventHandler(UpdateGuardrailEventArgs e);

    internal class GuardrailLocationEditEventArgs : EventArgs
    {
        private OM.Guardrail _Guardrail;

        public GuardrailLocationEditEventArgs(OM.Guardrail guardrail)
        {
            _Guardrail = guardrail;
        }

        public OM.Guardrail Guardrail
        {
            get { return _Guardrail; }
            set
            {
                // Reference comparison, so assigning the same object again does nothing; no change
                // notification is raised either way.
                if (_Guardrail != value)
                {
                    _Guardrail = value;
                }
            }
        }
    }

    internal class UpdateGuardrailEventArgs : EventArgs
    {
        private OM.Guardrail _Guardrail;

        public UpdateGuardrailEventArgs(OM.Guardrail guardrail)
        {
            _Guardrail = guardrail;
        }

        public OM.Guardrail Guardrail
        {
            get { return _Guardrail; }
            set
            {
                if (_Guardrail != value)
                {
                    _Guardrail = value;
                }
            }
        }
    }

    #endregion
}
