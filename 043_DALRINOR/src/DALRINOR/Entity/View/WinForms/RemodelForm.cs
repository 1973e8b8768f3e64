/*
 * Opens a fixed tool window around a RemodelControl that works on clones of the given items. It
 * copies Index and Visible back to the originals only when the user saves; cancelling leaves them
 * untouched.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DALRINOR.Common;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;

namespace DALRINOR.Entity.View.WinForms
{
    /// <summary>
    ///     Remodel Form class.  Used to modify the ordering of properties in the view and set visibilities.
    /// </summary>
    public sealed class RemodelForm : Form
    {
        private List<IRemodelable> UpdatedItems { get; set; }

        private List<IRemodelable> OriginalItems { get; set; }

        /// <summary>
        ///     Initializes the RemodelForm
        /// </summary>
        /// <param name="items">
        ///     The IRemodelable items.
        /// </param>
        public RemodelForm(IEnumerable<IRemodelable> items)
        {
            var remodelControl = new RemodelControl();
            // The originals are kept in a list so that Save can reach each one by position.
            this.OriginalItems = new List<IRemodelable>(items);
            this.UpdatedItems = new List<IRemodelable>();
            foreach (var item in items)
            {
                // Edits go to the clones, so closing without saving changes nothing on the
                // originals.
                this.UpdatedItems.Add(item.Clone());
            }

            remodelControl.Initialize(this.UpdatedItems);
            remodelControl.Saved += Save_Click;
            remodelControl.Canceled += Cancel_Click;
            remodelControl.Dock = DockStyle.Fill;
            this.Controls.Add(remodelControl);

            this.Width = 450;
            this.Height = 450;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.BindingContextChanged += (sender, args) =>
            {
            };
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }

        private void Save_Click(object sender, EventArgs e)
        {
            try
            {
                // Pairs are matched by position, which holds while UpdatedItems keeps the order in
                // which the clones were added; only Index and Visible are copied.
                for (var i = 0; i < this.OriginalItems.Count; i++)
                {
                    this.OriginalItems[i].Index = this.UpdatedItems[i].Index;
                    this.OriginalItems[i].Visible = this.UpdatedItems[i].Visible;
                }

                // Yes marks a save, while the cancel path sets Cancel, so callers can tell the two
                // apart.
                this.DialogResult = DialogResult.Yes;
                this.Close();
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Name = "RemodelForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
