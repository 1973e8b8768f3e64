namespace Internal
{
    using System ;
    using System.Windows.Forms ;
    using System.Drawing ;
    using System.Drawing.Imaging ;
    using LorlaRel.RENNORIX ;
    using LorlaRel.RENNORIX.PVL ;

    /// <summary>
    /// Dummy control overloading drawing of rectangular background.
    /// </summary>
    internal class ColorSwatchPanel : Panel
    {
        /// <summary>
        /// Render mode passed to the color drawing routine.
        /// </summary>
        internal int   _renderMode   ;

        /// <summary>
        /// Color to be drawn
        /// </summary>
        internal DRAROVEL_Color _color ;

        /// <summary>
        /// If set, the first drawing without a color is skipped.
        /// </summary>
        internal bool  _overridePaint ;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ColorSwatchPanel()
        {
            DoubleBuffered  = true;
        }

        /// <summary>
        /// The swatch draws its colour over the whole client area; when no colour is set, it draws
        /// the back colour instead.
        /// </summary>
        protected override void OnPaint( PaintEventArgs e )
        {
            // illegal draw in control constructor phase
            if ( _overridePaint && ( _color == DRAROVEL_Color.None ) )
            {
                _overridePaint = false ;
                return ;
            }

            if ( _color == DRAROVEL_Color.None )
            {
                LorlaRel.RENNORIX.WinForms.__Global.draw_color(
                    e.Graphics,
                    LorlaRel.RTL.__Global.GISColor( BackColor ),
                    LorlaRel.RTL.__Global.Rect(0, 0, Width, Height),
                    _renderMode,
                    Enabled
                );
            }
            else
            {
                LorlaRel.RENNORIX.WinForms.__Global.draw_color(
                    e.Graphics,
                    _color,
                    LorlaRel.RTL.__Global.Rect( 0, 0, Width, Height ),
                    _renderMode,
                    Enabled
                );

                // Only an explicit colour gets the grey one-pixel frame; the frame is inset by one
                // so its right and bottom edges stay visible.
                e.Graphics.DrawRectangle(
                    new Pen(Color.FromArgb(100, 100, 100)),
                    0, 0, Width - 1, Height - 1
                );
            }
        }

        /// <inheritdoc/>
        public virtual MetaClass GetMetaClass()
        {
            return Internal.ColorSwatchPanel.MetaClass.Instance;
        }

        public class MetaClass
        {
            /// <summary>
            /// Metaclass instance.
            /// </summary>
            static public readonly MetaClass Instance;

            protected internal MetaClass( ) : base(  )
            {
                // just overwrite access to constructor
            }

            static MetaClass()
            {
                Instance = new MetaClass();
            }

            public virtual Type ActualType()
            {
                return typeof( Internal.ColorSwatchPanel );
            }

            /// <summary>
            /// The implicit conversion lets a metaclass be used wherever a Type is expected; it
            /// yields the actual type.
            /// </summary>
            public static implicit operator Type( Internal.ColorSwatchPanel.MetaClass aInst ) { return aInst.ActualType(); }
            public virtual Object @new(  )
            {
                return new  Internal.ColorSwatchPanel(  ) ;
            }
        }
    }
}
