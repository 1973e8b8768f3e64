using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DALRINOR.Common
{
    /// <summary>
    /// Validates the text of text boxes as it is typed: after each change the box's handler runs, and a
    /// change that the handler cancels is undone (the text goes back to its last accepted value).
    /// </summary>
    public class IncrementalValidationHandler
    {
        private readonly Dictionary<TextBox, Watch> _Watches = new Dictionary<TextBox, Watch>();

        /// <summary>Starts validating the box with the handler; a box already watched gets the new handler.</summary>
        public void Add(TextBox textBox, CancelEventHandler validating)
        {
            if (textBox == null || validating == null) return;
            Remove(textBox);
            var watch = new Watch(textBox, validating);
            _Watches.Add(textBox, watch);
        }

        /// <summary>Stops validating the box.</summary>
        public void Remove(TextBox textBox)
        {
            Watch watch;
            if (textBox != null && _Watches.TryGetValue(textBox, out watch))
            {
                watch.Detach();
                _Watches.Remove(textBox);
            }
        }

        private sealed class Watch
        {
            private readonly TextBox _TextBox;
            private readonly CancelEventHandler _Validating;
            private string _AcceptedText;
            private int _AcceptedSelection;
            private bool _Restoring;

            public Watch(TextBox textBox, CancelEventHandler validating)
            {
                _TextBox = textBox;
                _Validating = validating;
                _AcceptedText = textBox.Text;
                _AcceptedSelection = textBox.SelectionStart;
                _TextBox.TextChanged += TextBox_TextChanged;
            }

            public void Detach()
            {
                _TextBox.TextChanged -= TextBox_TextChanged;
            }

            private void TextBox_TextChanged(object sender, EventArgs e)
            {
                if (_Restoring) return;
                var args = new CancelEventArgs();
                _Validating(_TextBox, args);
                if (args.Cancel)
                {
                    _Restoring = true;
                    try
                    {
                        _TextBox.Text = _AcceptedText;
                        _TextBox.SelectionStart = Math.Min(_AcceptedSelection, _AcceptedText.Length);
                    }
                    finally
                    {
                        _Restoring = false;
                    }
                }
                else
                {
                    _AcceptedText = _TextBox.Text;
                    _AcceptedSelection = _TextBox.SelectionStart;
                }
            }
        }
    }
}
