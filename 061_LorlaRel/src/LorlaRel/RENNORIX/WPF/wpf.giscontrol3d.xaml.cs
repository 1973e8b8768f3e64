namespace LorlaRel.RENNORIX.WPF
{
    /// <summary>
    /// The part that wpf.giscontrol3d.xaml describes: the control's content is one
    /// WindowsFormsHost named Host, which carries the WinForms 3D control.
    /// </summary>
    public partial class DRAROVEL_Control3D
    {
        internal System.Windows.Forms.Integration.WindowsFormsHost Host;
        private bool contentLoaded;

        /// <summary>
        /// Builds the content described by the XAML.
        /// </summary>
        public void InitializeComponent()
        {
            if (contentLoaded)
                return;
            contentLoaded = true;
            Host = new System.Windows.Forms.Integration.WindowsFormsHost();
            this.Content = Host;
        }
    }
}
