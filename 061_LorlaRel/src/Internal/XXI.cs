/*
 * Wraps a WinForms Label as a pseudo visual label. doCreate attaches it to the context's native
 * parent, removes the left padding and margin, and aligns text middle-left. Font size, style and
 * family are each changed by building a new Font that keeps the other two properties of the
 * current font. Alignment is translated between the three middle ContentAlignment values and
 * DRAROVEL_PvlLabelTextAlignment. FocusControl stores a companion control and focuses it when set;
 * explicit IGIS_PvlLabel members forward to the internal accessors, and the MetaClass singleton
 * reports the type and builds instances.
 */
namespace Internal
{

    using System.Windows.Forms;

    using LorlaRel.RENNORIX;
    using LorlaRel.RENNORIX.PVL;
    using LorlaRel.RTL;

    /// <summary>
    /// <para>
    ///   Pseudo visual label control.
    /// </para>
    /// </summary>
    internal class XXI : FXK, IGIS_PvlLabel
    {
        /// <summary>
        /// Control paired with the label. It is set through fset_FocusControl and cleared on each
        /// doCreate.
        /// </summary>
        DRAROVEL_PvlControl
            focus_ctrl = null ;
        /// <summary>
        /// The parent is attached first; padding, margin and alignment are then adjusted on the
        /// created label.
        /// </summary>
        protected internal override  void doCreate    ( DRAROVEL_PvlContext aParent ) {
            native_object = new Label (  ) ;
            ( native_object as Control  ) .Parent = aParent .NativeParent as Control;
            var l = ( native_object as Label  ) ;
            // Padding and Margin are structs, so each is copied, changed and assigned back;
            // assigning l.Padding.Left directly would not compile.
            var p = l .Padding ; p .Left = 0 ; l .Padding = p;
            l = ( native_object as Label  ) ;
            var m = l .Margin ; m .Left = 0 ; l .Margin = m;
            ( native_object as Label  ) .TextAlign = System.Drawing.ContentAlignment .MiddleLeft;
            // Reset here so a newly created native label starts with no paired control.
            focus_ctrl = null ;
        }
        #region "button fields access"
        #region "fields access"
            /// <summary>
            /// The caption is exactly the label's Text, with no conversion in either direction.
            /// </summary>
            internal string fget_Caption(  ){
                string
                    result = ( native_object as Label  ) .Text ;
                return result ;
            }

            #region "rtl mask"
            /// <summary>
            /// Each explicit IGIS_PvlLabel member only forwards to its internal accessor, so
            /// behavior changes belong in the internal methods.
            /// </summary>
            string IGIS_PvlLabel. fget_Caption(  ) {
                return fget_Caption(  );
            }
            #endregion

            internal void fset_Caption( string value ){
                ( native_object as Label  ) .Text = value;
            }

            #region "rtl mask"
            void IGIS_PvlLabel. fset_Caption(System.String p0) {
                fset_Caption(p0);
            }
            #endregion

            /// <summary>
            /// Returns the stored control, which is null until fset_FocusControl runs.
            /// </summary>
            internal DRAROVEL_PvlControl fget_FocusControl(  ){
                DRAROVEL_PvlControl
                    result = focus_ctrl ;
                return result ;
            }

            #region "rtl mask"
            DRAROVEL_PvlControl IGIS_PvlLabel. fget_FocusControl(  ) {
                return fget_FocusControl(  );
            }
            #endregion

            /// <summary>
            /// Storing the control also moves keyboard focus to its native control straight away.
            /// </summary>
            internal void fset_FocusControl( DRAROVEL_PvlControl value ){
                focus_ctrl = value;
                ( focus_ctrl .NativeControl as Control  ) .Focus (  ) ;
            }

            #region "rtl mask"
            void IGIS_PvlLabel. fset_FocusControl( DRAROVEL_PvlControl p0 ) {
                fset_FocusControl( p0 );
            }
            #endregion

            /// <summary>
            /// The font size is rounded to a whole number, so an 8.25 size reads back as 8 and any
            /// fractional part is lost to callers.
            /// </summary>
            internal System.Int32 fget_FontSize(  ){
                System.Int32
                    result = (int )__Global .RoundS( ( native_object as Label  ) .Font .Size ) ;
                return result ;
            }

            #region "rtl mask"
            System.Int32 IGIS_PvlLabel. fget_FontSize(  ) {
                return fget_FontSize(  );
            }
            #endregion

            /// <summary>
            /// A Font cannot be changed in place, so a new Font is made from the current name and
            /// style with the new size. For example, setting 12 on an 8.25 bold font gives a 12
            /// bold font.
            /// </summary>
            internal void fset_FontSize( System.Int32 value ){
                ( native_object as Label  ) .Font = new System.Drawing .Font( ( native_object as Label  ) .Font .Name , ( float  ) value , ( native_object as Label  ) .Font .Style ) ;
            }

            #region "rtl mask"
            void IGIS_PvlLabel. fset_FontSize(System.Int32 p0) {
                fset_FontSize(p0);
            }
            #endregion

            /// <summary>
            /// Maps each System.Drawing style bit present on the current font to the matching
            /// DRAROVEL_FontStyle flag; a Regular font yields the default, empty value.
            /// </summary>
            internal DRAROVEL_FontStyle fget_FontStyle(  ){
                DRAROVEL_FontStyle
                    result = new DRAROVEL_FontStyle(  ) ;
                var
                    style_flag = new DRAROVEL_FontStyle(  ) ;
                // Each of the four System.Drawing style bits is tested separately, and its
                // DRAROVEL_FontStyle counterpart is OR-ed in. For example, a bold italic font
                // gives Bold | Italic.
                if( ( ( System.Drawing.FontStyle .Bold  ) & ( ( native_object as Label  ) .Font .Style ) ) != 0 ) {
                    style_flag = DRAROVEL_FontStyle .Bold;
                    result = result | style_flag;
                }
                if( ( ( System.Drawing.FontStyle .Italic  ) & ( ( native_object as Label  ) .Font .Style ) ) != 0 ) {
                    style_flag = DRAROVEL_FontStyle .Italic;
                    result = result | style_flag;
                }
                if( ( ( System.Drawing.FontStyle .Underline  ) & ( ( native_object as Label  ) .Font .Style ) ) != 0 ) {
                    style_flag = DRAROVEL_FontStyle .Underline;
                    result = result | style_flag;
                }
                if( ( ( System.Drawing.FontStyle .Strikeout  ) & ( ( native_object as Label  ) .Font .Style ) ) != 0 ) {
                    style_flag = DRAROVEL_FontStyle .StrikeOut;
                    result = result | style_flag;
                }
                return result ;
            }

            #region "rtl mask"
            DRAROVEL_FontStyle IGIS_PvlLabel. fget_FontStyle(  ) {
                return fget_FontStyle(  );
            }
            #endregion

            /// <summary>
            /// Builds a System.Drawing.FontStyle by testing the incoming value against
            /// System.Drawing bit values, so this relies on DRAROVEL_FontStyle using the same bit
            /// positions for bold, italic, underline and strikeout.
            /// </summary>
            internal void fset_FontStyle( DRAROVEL_FontStyle value ){
                // Starts from Regular, which is zero, and adds each matching bit at most once, so
                // the sum equals a bitwise OR. For example, an incoming value whose int is 5
                // matches Bold (1) and Underline (4). The new Font keeps the current name and
                // size, and bits outside these four are ignored.
                System.Drawing.FontStyle
                    tmpFnt = System.Drawing .FontStyle.Regular;
                if( ( ( int ) System.Drawing.FontStyle .Bold & ( int ) value ) != 0 ) {
                    tmpFnt = tmpFnt + ( int  ) System.Drawing .FontStyle.Bold;
                }
                if( ( ( int ) System.Drawing.FontStyle .Italic & ( int ) value ) != 0 ) {
                    tmpFnt = tmpFnt + ( int  ) System.Drawing .FontStyle.Italic;
                }
                if( ( ( int ) System.Drawing.FontStyle .Underline & ( int ) value ) != 0 ) {
                    tmpFnt = tmpFnt + ( int  ) System.Drawing .FontStyle.Underline;
                }
                if( ( ( int ) System.Drawing.FontStyle .Strikeout & ( int ) value ) != 0 ) {
                    tmpFnt = tmpFnt + ( int  ) System.Drawing .FontStyle.Strikeout;
                }
                ( native_object as Label  ) .Font = new System.Drawing .Font( ( native_object as Label  ) .Font .Name , ( native_object as Label  ) .Font .Size , tmpFnt ) ;
            }

            #region "rtl mask"
            void IGIS_PvlLabel. fset_FontStyle(DRAROVEL_FontStyle p0) {
                fset_FontStyle(p0);
            }
            #endregion

            /// <summary>
            /// The family is reported as the current Font's Name.
            /// </summary>
            internal System.String fget_FontFamily(  ){
                System.String
                    result = ( native_object as Label  ) .Font .Name ;
                return result ;
            }

            #region "rtl mask"
            System.String IGIS_PvlLabel. fget_FontFamily(  ) {
                return fget_FontFamily(  );
            }
            #endregion

            /// <summary>
            /// Builds a new Font with the given family name and the current size and style.
            /// </summary>
            internal void fset_FontFamily( System.String value ){
                ( native_object as Label  ) .Font = new System.Drawing .Font( value , ( native_object as Label  ) .Font .Size , ( native_object as Label  ) .Font .Style ) ;
            }

            #region "rtl mask"
            void IGIS_PvlLabel. fset_FontFamily(System.String p0) {
                fset_FontFamily(p0);
            }
            #endregion

            /// <summary>
            /// Only the three vertically centered alignments are mapped. Any other TextAlign, such
            /// as TopLeft, returns the enum's default value.
            /// </summary>
            internal DRAROVEL_PvlLabelTextAlignment fget_Alignment(  ){
                DRAROVEL_PvlLabelTextAlignment
                    result = new DRAROVEL_PvlLabelTextAlignment(  ) ;
                if( ( native_object as Label  ) .TextAlign ==System.Drawing .ContentAlignment.MiddleCenter ) {
                    result = DRAROVEL_PvlLabelTextAlignment.Center;
                }
                else
                if( ( native_object as Label  ) .TextAlign ==System.Drawing .ContentAlignment.MiddleLeft ) {
                    result = DRAROVEL_PvlLabelTextAlignment.Left;
                }
                else
                if( ( native_object as Label  ) .TextAlign ==System.Drawing .ContentAlignment.MiddleRight ) {
                    result = DRAROVEL_PvlLabelTextAlignment.Right;
                }
                return result ;
            }

            #region "rtl mask"
            DRAROVEL_PvlLabelTextAlignment IGIS_PvlLabel. fget_Alignment(  ) {
                return fget_Alignment(  );
            }
            #endregion

            /// <summary>
            /// Values other than Center, Right and Left leave TextAlign unchanged. Every mapped
            /// value uses the middle vertical position, so it reads back unchanged through
            /// fget_Alignment.
            /// </summary>
            internal void fset_Alignment( DRAROVEL_PvlLabelTextAlignment value ){
                if( value ==DRAROVEL_PvlLabelTextAlignment .Center ) {
                    ( native_object as Label  ) .TextAlign = System.Drawing.ContentAlignment .MiddleCenter;
                }
                else
                if( value ==DRAROVEL_PvlLabelTextAlignment .Right ) {
                    ( native_object as Label  ) .TextAlign = System.Drawing.ContentAlignment .MiddleRight;
                }
                else
                if( value ==DRAROVEL_PvlLabelTextAlignment .Left ) {
                    ( native_object as Label  ) .TextAlign = System.Drawing.ContentAlignment .MiddleLeft;
                }
            }

            #region "rtl mask"
            void IGIS_PvlLabel. fset_Alignment(DRAROVEL_PvlLabelTextAlignment p0) {
                fset_Alignment(p0);
            }
            #endregion

        #endregion
        #endregion

        #region implemented methods
        /// <summary>
        /// <inheritdoc cref="LorlaRel.RENNORIX.PVL.IGIS_PvlControl.SetFocus()"/>
        /// </summary>
        public override void SetFocus() {
        }

        /// <summary>
        /// <inheritdoc cref="LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl.GetMetaClass()"/>
        /// </summary>
        public override sXL .MetaClass GetMetaClass( ){
            // Every XXI returns the same MetaClass instance.
            return XXI .MetaClass .Instance ;
        }
        #region Metaclass class
        /// <summary>
        /// Metaclass auxiliary class.
        /// </summary>
        public class MetaClass : FXK .MetaClass {

            /// <summary>
            /// Metaclass instance.
            /// </summary>
            public static readonly XXI.MetaClass Instance ;

            /// <summary>
            /// Create new instance of metaclass.
            /// </summary>
            protected internal MetaClass (  ) :base( ){
            }

            /// <summary>
            /// The static constructor runs once, before Instance is first read.
            /// </summary>
            static MetaClass (  ){
                Instance = new XXI.MetaClass (  ) ;
            }

            /// <summary>
            /// <inheritdoc cref="sXL.MetaClass.ActualType()"/>
            /// </summary>
            public override System.Type ActualType (  ){
                return typeof( XXI ) ;
            }

            /// <summary>
            /// <inheritdoc cref="sXL.MetaClass.new(DRAROVEL_PvlContext)"/>
            /// </summary>
            public override object @new( DRAROVEL_PvlContext _context ) {
                // Factory that creates a new label for the given context; the constructor only
                // passes the context to FXK.
                return new XXI( _context ) ;
            }

        }
        #endregion
        #endregion

        public XXI( DRAROVEL_PvlContext aParent):base (aParent) {
        }
    }
}
