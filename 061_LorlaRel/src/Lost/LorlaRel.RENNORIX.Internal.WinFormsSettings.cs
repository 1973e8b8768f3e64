namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Settings of the WinForms print template designer (LorlaRel.RENNORIX.WinForms.__Global.Settings),
  /// written from its callers: the snap of the layout (DTSI), the open designer form (MTSx), the
  /// mark that an update is running (QTSf), the paint and printer-simulation switches of the
  /// resize handles, the RENNORIX look of the template control, and the form and control that
  /// T_SettingsFocus moves the focus between. A record, so the static field needs no creation.
  /// </summary>
  internal struct WinFormsSettings
  {
    public LorlaRel.RENNORIX.DRAROVEL_PrintLayoutSnap DTSI ;
    public LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintTemplateDesignerForm MTSx ;
    public bool QTSf ;
    public bool PaintDisabled ;
    public bool PrinterSimulation ;
    public bool RENNORIXStyle ;
    public System.Windows.Forms.ContainerControl Source ;
    public System.Windows.Forms.Control Utils ;
  }
}
