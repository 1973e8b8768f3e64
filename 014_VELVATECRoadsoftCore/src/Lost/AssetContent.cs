using System;
using System.Windows.Forms;
using DALRINOR.Common.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared.Forms;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>
    /// The content window of a module's current asset: the entity content, editable only for users with
    /// read/write access to the module, with a button that asks the module to add a reminder for the asset.
    /// </summary>
    public class AssetContent : EntityContent
    {
        private ModulePermissions _Permissions;
        private readonly Button _ReminderButton;

        /// <summary>
        /// Raised when the reminder button is clicked, so that the hosting module can add a reminder for the asset.
        /// </summary>
        public event EventHandler AddReminderRequested;

        public AssetContent(ICTTSettings settings, ModulePermissions permissions) : base(settings)
        {
            this._ReminderButton = new Button()
            {
                Name = "Reminder",
                Text = "Reminder",
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                AutoSize = true,
                Margin = new Padding(3),
                Padding = new Padding(2)
            };
            this._ReminderButton.Click += (sender, args) => this.AddReminderRequested?.Invoke(this, EventArgs.Empty);
            this.ButtonsPanel.Controls.Add(this._ReminderButton);
            this.Permissions = permissions;
        }

        /// <summary>
        /// The user's access to the module: only read/write access lets the asset be edited or reminders added.
        /// </summary>
        public ModulePermissions Permissions
        {
            get { return this._Permissions; }
            set
            {
                this._Permissions = value;
                this.IsEditable = value == ModulePermissions.ReadWrite;
                this._ReminderButton.Enabled = this.IsEditable;
            }
        }
    }
}
