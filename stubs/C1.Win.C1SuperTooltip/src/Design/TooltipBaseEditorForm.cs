// Stand-in for the vendor's tooltip editor form (C1.Win.C1SuperTooltip.Design): a dialog that edits a
// tooltip's text in a text box, can add an image that the text names by key, and restores the owner's
// tooltip settings when it is cancelled.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1SuperTooltip.Design
{
    public class TooltipBaseEditorForm : Form
    {
        private readonly TextBox _text = new TextBox { Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };

        /// <summary>The tooltip whose images the text may name.</summary>
        protected C1SuperTooltipBase OwnerTip { get; set; }

        /// <summary>The context of the property being edited.</summary>
        protected ITypeDescriptorContext Context { get; set; }

        /// <summary>The images the text may name.</summary>
        protected ImageCollection Images { get; set; }

        /// <summary>The tooltip text being edited (null clears the box).</summary>
        public object EditValue
        {
            get { return _text.Text; }
            set { _text.Text = value as string ?? string.Empty; }
        }

        /// <summary>Builds the dialog: the text box, a button that adds an image, OK and Cancel; keeps the settings to restore on Cancel.</summary>
        protected void InitializeTooltipForm()
        {
            ClientSize = new Size(420, 260);
            StartPosition = FormStartPosition.CenterParent;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            Button image = new Button { Text = "Image...", AutoSize = true };
            image.Click += delegate
            {
                ImageEntry entry = GetNewImage();
                if (entry != null)
                    _text.SelectedText = "<img src='res://" + entry.Key + "'>";
            };
            buttons.Controls.AddRange(new Control[] { cancel, ok, image });
            Controls.Add(_text);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            SaveTooltipSettings();
            FormClosed += delegate
            {
                if (DialogResult != DialogResult.OK)
                    LoadTooltipSettings();
            };
        }

        /// <summary>Asks for an image to add (null when none was chosen).</summary>
        public virtual ImageEntry GetNewImage()
        {
            return ImageEntry.NewEntry();
        }

        /// <summary>Keeps the owner's tooltip settings before editing.</summary>
        protected virtual void SaveTooltipSettings()
        {
        }

        /// <summary>Puts back the settings kept by <see cref="SaveTooltipSettings"/>.</summary>
        protected virtual void LoadTooltipSettings()
        {
        }
    }
}
