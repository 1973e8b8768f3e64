/*
 * Callback for a filter change that passes Windows Forms item-check arguments.
 */
using System.Windows.Forms;

internal delegate void FilterChangedHandler(object sender, ItemCheckEventArgs e);
