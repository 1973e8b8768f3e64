/*
 * A bordered panel shows one centered label that fills its whole area. The Field property reads
 * and writes that label's text, and a handler keeps the label's enabled state matched to the
 * panel's.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System;
using LorlaRel.RENNORIX;


#pragma warning disable 1591




namespace Internal
{
    /// <summary>
    /// Hidden from the designer toolbox, so instances are only created in code.
    /// </summary>
    [ToolboxItem(false)]
    class FieldLabelPanel : Panel
    {
        /// <summary>
        /// Created in the constructor; the text accessors and the enabled handler all assume it is
        /// already set.
        /// </summary>
        Label fieldLabel;

        internal String GetFieldText(     )
        {
            String text = fieldLabel.Text   ;
            return    text;
        }

        internal void SetFieldText     (String text  )
        {
            fieldLabel.Text    = text;
        }

        /// <summary>
        /// Copies the panel's Enabled value onto the label so its text greys out together with the
        /// panel.
        /// </summary>
        internal void HandleEnabledChanged     ( object sender,EventArgs e  )

        {
            FieldLabelPanel panel=  this;
            fieldLabel     .Enabled     = panel.Enabled;
        }


        public FieldLabelPanel()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3(   );
            mbd   .rbKt();
            Text   = "";
            BorderStyle          = BorderStyle.FixedSingle;
            fieldLabel    = new Label();
            // Layout is suspended while the label is added and docked, then resumed, so the Fill
            // docking takes effect in a single layout pass.
            SuspendLayout();
            Controls  .Add(fieldLabel)    ;
            fieldLabel.Dock  = DockStyle.Fill      ;
            fieldLabel.TextAlign     = ContentAlignment.MiddleCenter  ;
            fieldLabel      	.Text = "";
            EnabledChanged    += HandleEnabledChanged;
            ResumeLayout();
        }

        /// <summary>
        /// Stores nothing on the panel itself; it reads and writes the label's text directly, and
        /// the panel's own Text stays empty.
        /// </summary>
        public String Field
        {
            get {
                FieldLabelPanel panel       =  this;
                return panel.GetFieldText();
            }
            set
            {
                FieldLabelPanel panel     =  this;
                panel        .SetFieldText(value  );
            }
        }


    }

}

#pragma warning restore 1591
