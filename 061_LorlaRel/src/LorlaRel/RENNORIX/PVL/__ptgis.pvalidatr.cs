/*
 * Keeps a numeric value within bounds and a count of decimals for a text control. acceptKey
 * filters typed keys, doChangeValue parses and checks the current text, and fset_Value writes a
 * formatted value back. Changing a bound runs Valid on the last parsed text. The text and font
 * operations are virtual and empty here, so a subclass must override them to reach a real control.
 */
using System ;
using LorlaRel.RTL ;
using LorlaRel.RENNORIX ;

namespace LorlaRel.RENNORIX.PVL
{
    public partial class DRAROVEL_ValueValidator
      :
        LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator
    {
        /// <summary>
        /// Inclusive bounds, 0 and 100 by default; Valid and doChangeValue reject text outside
        /// them.
        /// </summary>
        internal double m_MinVAl ;
        internal double m_MaxVAl ;
        /// <summary>
        /// Last accepted value, stored by prepareValue.
        /// </summary>
        internal double m_Value  ;
        internal int    m_Prec   ;

        /// <summary>
        /// Trimmed text and its parsed value from the last doChangeValue; Valid checks these rather
        /// than reading the control again.
        /// </summary>
        internal String m_Text   ;
        internal double m_TextV  ;
        /// <summary>
        /// False until Value is first set; while false, Valid returns true and changes no font.
        /// </summary>
        internal bool   m_Mode   ;
    }
}

namespace LorlaRel.RENNORIX.PVL
{
    public partial class DRAROVEL_ValueValidator
      :
        LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator
    {
        /// <summary>
        /// Changing either bound rechecks the stored text at once, so the font follows the new
        /// range.
        /// </summary>
        protected internal virtual
          void fset_MinVal(
              double     _value
          ){ m_MinVAl = _value; Valid(); }

        void LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator.fset_MinVal(
        double _value
        ) { fset_MinVal(_value); }

        protected internal
          double fget_MinVal(
          ) { double result = m_MinVAl; return result; }

        double LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator.fget_MinVal(
        ) { return fget_MinVal(); }

        protected internal virtual
          void fset_MaxVal(
              double     _value
          ){ m_MaxVAl = _value; Valid(); }

        void LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator.fset_MaxVal(
        double _value
        ) { fset_MaxVal(_value); }

        protected internal
          double fget_MaxVal(
          ) { double result = m_MaxVAl;  return result; }

        double LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator.fget_MaxVal(
        ) { return fget_MaxVal(); }

        protected internal
          double fget_Value(
          ) { double result = m_Value; return result; }

        double LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator.fget_Value(
        ) { return fget_Value(); }

        /// <summary>
        /// Enables Valid and writes the formatted value to the control; m_Text and m_TextV are
        /// updated only when doChangeValue runs.
        /// </summary>
        protected internal
          void fset_Value(
              double     _value
        )          {
                    m_Mode  = true;
                    setText( prepareValue( _value ) );
        }

        void LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator.fset_Value(
        double _value
        ) { fset_Value(_value); }

        /// <summary>
        /// Stores the decimal count and calls invalidate, which is empty here and can be
        /// overridden.
        /// </summary>
        protected internal void fset_Precision(
              int _value
         ){ m_Prec = _value; invalidate(); }

        void LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator.fset_Precision(
        int _value
        ) { fset_Precision(_value); }

        protected internal
          int fget_Precision(
          ) { int result = m_Prec; return result; }

        int LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator.fget_Precision(
        ) { return fget_Precision(); }

        protected internal virtual
          void invalidate(
          ){}

        protected internal virtual
          void setText(
              string     _text
          ){}

        protected internal virtual
          string getText(
          ){ String result = "" ; return result; }

        protected internal virtual
          void setFontAlarm(
          ){}

        protected internal virtual
          void setFontDefault(
          ){}

        /// <summary>
        /// With Precision below 1 both separators are refused. Otherwise only backspace, comma,
        /// minus, dot and digits pass: with Precision 2, '5' and ',' pass and 'a' is refused.
        /// </summary>
        protected internal
        bool acceptKey(
          char _key
        ) {
            bool result = true ;

            if ( ( m_Prec < 1     )
                 &&
                 ( ( _key == '.' ) || ( _key == ',' ) )
               )
              result = false ;
            else
            if ( !( ( _key == '\b' ) || ( _key == ',' ) ||
                    ( _key == '-'  ) || ( _key == '.' ) ||
                    ( ( _key >= '0' ) && ( _key <= '9' ) )
                  )
               )
              result = false ;

            return result ;
        }

        /// <summary>
        /// Stores the value and returns its text. Precision above 14 uses general format; otherwise
        /// fixed format with Precision decimals, so Precision 2 turns 3.14159 into "3.14".
        /// </summary>
        protected internal
        String prepareValue(
          double _value
        ){ String result = "" ;
           m_Value = _value ;
           double val = _value ;

           if (m_Prec > 14) 
              result = LorlaRel.RTL.__Global.Format("%g%s", new object[] { val, result }) ;
           else
              result = LorlaRel.RTL.__Global.Format("%.*f%s", new object[] { m_Prec, val, result }) ;
           return result ;

        }

        /// <summary>
        /// Reads and trims the control text and sets the alarm font when it is empty, unparsable,
        /// has too many decimals or is out of range; otherwise it stores the value and sets the
        /// default font.
        /// </summary>
        protected internal
        void doChangeValue(
        ){  try
            {
              m_Text = LorlaRel.RTL.__Global.Trim( getText() );

              if ( LorlaRel.RTL.__Global.IsStringEmpty( m_Text ) )
              {
                 setFontAlarm() ;
                 return ;
              }

               // Any parse failure throws, and the catch below turns it into the alarm font.
               m_TextV = LorlaRel.RTL.__Global.DotStrToFloat(m_Text);

               int p ;
               
               // precision check                
               String s = LorlaRel.RTL.__Global.DotFloatToStr( m_TextV ) ;

               // The dot position comes from the dot-formatted string, and the digit count after
               // it is taken from ToString. With a dot culture, "3.14159" at Precision 2 gives p =
               // 1 and 7 - 1 - 1 = 5 digits, more than 2, so the alarm font is set.
               if (m_Prec > 0) {                          
                    p = s.IndexOf('.');
                    if (p > 0)                                 
                         if ( m_TextV.ToString().Length - p - 1> m_Prec) {
                             setFontAlarm() ;
                             return ;
                         }
               }
               
              if ( ( m_TextV < m_MinVAl ) || ( m_TextV > m_MaxVAl ) )
                 setFontAlarm() ;
              else
              {
                 // Called to store m_Value; the returned string is dropped, so the user's text
                 // stays as typed.
                 prepareValue( m_TextV );
                 setFontDefault() ;
              }
           }
           catch
              { setFontAlarm() ; }
        }
    }

    public partial class DRAROVEL_ValueValidator
      :
        LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator
               {
          /// <summary>
          /// Starts with range 0 to 100, precision 0 and validation off until Value is set.
          /// </summary>
          public DRAROVEL_ValueValidator(
               ){
                   m_MinVAl = 0 ;
                   m_MaxVAl = 100 ;
                   m_Value = 0 ;
                   m_Prec = 0 ;
                   m_Text = "" ;
                   m_TextV = 0 ;
                   m_Mode = false ;

       }

        /// <summary>
        /// Returns false and sets the alarm font for empty or out-of-range stored text, and true
        /// with the default font otherwise; both bounds are inclusive, so with 0 to 100 a value of
        /// 100 is valid.
        /// </summary>
        public bool Valid(
        ){ bool result = true ;
           if ( !m_Mode )
             return result;
           if (
               LorlaRel.RTL.__Global.IsStringEmpty( m_Text )
               || ( m_TextV < m_MinVAl ) || ( m_TextV > m_MaxVAl )
              )
            {
             result = false ;
             setFontAlarm() ;
            }
            else
            { result = true;
              setFontDefault();
            }

            return result ;
        }

        public int Precision
        {
           get     { return fget_Precision( ) ; }
           set     { fset_Precision( value ) ; }
        }

        public double MinVal
        {
           get     { return fget_MinVal( ) ; }
           set     { fset_MinVal( value ) ; }
        }

        public double MaxVal
        {
           get     { return fget_MaxVal( ) ; }
           set     { fset_MaxVal( value ) ; }
        }

        public double Value
        {
           get     { return fget_Value( ) ; }
           set     { fset_Value( value ) ; }
        }

    }
}
