/*
 * Adapts a TextBox and a ComboBox to the validator's editable-control base class. Each helper
 * reads and writes the control's text and sets its fore color by casting FParentControl to its own
 * control type. Each constructor hooks the control's KeyPress and TextChanged events to the
 * inherited doKeyPress and doChange handlers, so typing and every text change reach the base
 * class. The two classes differ only in the control type they cast to.
 */
using System ;
using System.Drawing ;
using System.Windows.Forms;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.WinForms
{
  /// <summary>
  /// Helper for manipulating TextBox in DRAROVEL_ValueValidator.
  /// </summary>
  public class DRAROVEL_ValueValidatorEditHelper : DRAROVEL_ValueValidatorEditableControlHelper
  {
    /// <inheritdoc/>
    protected internal override void setText( string _text )
    {
      ( FParentControl as TextBox ).Text = _text ;
    }

    /// <inheritdoc/>
    protected internal override string getText()
    {
      // Returns the Text property as it stands, so an empty box gives an empty string.
      String result = ( FParentControl as TextBox ).Text ;

      return result;
    }

    /// <inheritdoc/>
    protected internal override void setFontColor(
      System.Drawing.Color _color
    )
    {
      ( FParentControl as TextBox ).ForeColor = _color;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="_parent"></param>
    public DRAROVEL_ValueValidatorEditHelper(
      TextBox _parent
    )
      :base( _parent )
    {
      ( FParentControl as TextBox ).KeyPress    += new KeyPressEventHandler( doKeyPress ) ;
      ( FParentControl as TextBox ).TextChanged += new EventHandler( doChange );
    }
  }

  /// <summary>
  /// Helper for manipulating ComboBox in DRAROVEL_ValueValidator.
  /// </summary>
  public class DRAROVEL_ValueValidatorComboBoxHelper : DRAROVEL_ValueValidatorEditableControlHelper
  {
    /// <inheritdoc/>
    protected internal override void setText(string _text)
    {
      ( FParentControl as ComboBox ).Text = _text ;
    }

    /// <inheritdoc/>
    protected internal override string getText()
    {
      // For a ComboBox, Text is either the edit portion the user typed or the selected item's
      // text, not a separate list value.
      String result = ( FParentControl as ComboBox ).Text ;

      return result;
    }

    /// <inheritdoc/>
    protected internal override void setFontColor(
      System.Drawing.Color _color
    )
    {
      ( FParentControl as ComboBox ).ForeColor = _color;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="_parent"></param>
    public DRAROVEL_ValueValidatorComboBoxHelper(
      ComboBox _parent
    )
      : base( _parent )
    {
      ( FParentControl as ComboBox ).KeyPress    += new KeyPressEventHandler( doKeyPress ) ;
      ( FParentControl as ComboBox ).TextChanged += new EventHandler( doChange );
    }
  }
}
