namespace LorlaRel.RENNORIX.PVL {
    using System.Windows.Controls;

    /// <summary>
    /// Reads and writes the text of a DRAROVEL_PvlComboBox for value validation; font alarm hooks do
    /// nothing here, so the combo box never changes font on invalid input.
    /// </summary>
    public class DRAROVEL_ValueValidatorComboBoxHelper : DRAROVEL_ValueValidatorEditableControlHelper {

        protected internal override void setText( string _text ) { ((DRAROVEL_PvlComboBox)m_Parent).Text = _text; }

        protected internal override string getText() {
            string result = ((DRAROVEL_PvlComboBox)m_Parent).Text;
            return result;
        }

        protected internal override void setFontAlarm() { }
        protected internal override void setFontDefault() { }

        public DRAROVEL_ValueValidatorComboBoxHelper( DRAROVEL_PvlComboBox _parent ) : base( _parent ) { }

    }
}
