namespace LorlaRel.RENNORIX.PVL
{
  /// <summary>
  ///   Attaches a numeric validator (Internal.TValueValidator) to a PVL edit; callers set its
  ///   Precision, MinValue and MaxValue.
  /// </summary>
  internal static class DRAROVEL_PvlEditHelper
  {
    /// <summary>
    ///   Value validator of _edit.
    /// </summary>
    public static IGIS_ValueValidator se( DRAROVEL_PvlEdit _edit )
    {
      return new global::Internal.TValueValidator(
               new global::Internal.TEditValidatorControl( _edit )
             ) ;
    }

    /// <summary>
    ///   Value validator of _edit (the same validator as se).
    /// </summary>
    public static IGIS_ValueValidator zz( DRAROVEL_PvlEdit _edit )
    {
      return se( _edit ) ;
    }
  }
}

namespace Internal
{
  using System;

  /// <summary>
  ///   A PVL edit as its validator sees it; like TComboEditValidatorControl for combo edits.
  /// </summary>
  internal class TEditValidatorControl : TValidatorControl
  {
    protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit Edit
    {
      get { return Control as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit ; }
    }

    protected internal override void fset_OnChange( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent value )
    {
      Edit.OnChange = value ;
    }

    protected internal override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_OnChange()
    {
      return Edit.OnChange ;
    }

    protected internal override void fset_OnKeyPress( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent value )
    {
      Edit.OnKeyPress = value ;
    }

    protected internal override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent fget_OnKeyPress()
    {
      return Edit.OnKeyPress ;
    }

    protected internal override void setText( String value )
    {
      Edit.Text = value ;
    }

    protected internal override String getText()
    {
      return Edit.Text ;
    }

    protected internal override void setFontAlarm()
    {
      Edit.SetFontAlarm() ;
    }

    protected internal override void setFontDefault()
    {
      Edit.SetFontDefault() ;
    }

    protected internal override void setBackgroundAlarm()
    {
      Edit.SetBackgroundAlarm() ;
    }

    protected internal override void setBackgroundDefault()
    {
      Edit.SetBackgroundDefault() ;
    }

    protected internal TEditValidatorControl( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit _owner ) : base( _owner )
    {
      if ( _owner == null )
        return ;

      ChangeEvent = _owner.OnChange ;
      KeyPressEvent = _owner.OnKeyPress ;
    }
  }
}
