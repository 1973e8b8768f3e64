/*
 * Extension methods that give a WinForms button a fixed look: it sizes to its content, floats
 * without docking or anchoring, keeps a 60-pixel minimum height and places its image before its
 * text.
 */
using System.Windows.Forms;

namespace DALRINOR.Entity.View.WinForms
{
    public static class FormExtensionMethods
    {
        public static void Default(this Button button)
        {
            button.AutoSize = true;
            button.Dock = DockStyle.None;
            button.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            button.Anchor = AnchorStyles.None;
            button.Margin = new Padding(3, 1, 3, 1);
            // Width 0 leaves the width to AutoSize and only sets a minimum height.
            button.MinimumSize = new System.Drawing.Size(0, 60);
            button.TextImageRelation = TextImageRelation.ImageBeforeText;
            button.UseVisualStyleBackColor = true;
        }
        public static void Default(this TableLayoutPanel tlb)
        {
        }
    }
}
