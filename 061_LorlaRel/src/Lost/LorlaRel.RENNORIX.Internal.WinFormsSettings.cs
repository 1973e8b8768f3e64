namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Settings of the WinForms print template designer (LorlaRel.RENNORIX.WinForms.__Global.Settings),
  /// written from its callers: the snap of the layout (DTSI), the open designer form (MTSx), the
  /// mark that an update is running (QTSf), the switch that holds the painting of the resize
  /// handles while the designer builds its viewers (PaintDisabled), the wireframe switch of the
  /// designer (PrinterSimulation), the RENNORIX look of the template control, and the form and
  /// control that T_SettingsFocus moves the focus between (the designer form and its page
  /// control). A record, so the static field needs no creation.
  /// </summary>
  internal struct WinFormsSettings
  {
    public LorlaRel.RENNORIX.DRAROVEL_PrintLayoutSnap DTSI ;
    public LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintTemplateDesignerForm MTSx ;
    public bool QTSf ;
    public bool PaintDisabled ;
    public bool PrinterSimulation ;
    public bool RENNORIXStyle ;
    public System.Windows.Forms.Control Utils ;

    /// <summary>
    /// The designer form, in which T_SettingsFocus moves the focus.
    /// </summary>
    public System.Windows.Forms.ContainerControl Source { get { return MTSx ; } }
  }
}
