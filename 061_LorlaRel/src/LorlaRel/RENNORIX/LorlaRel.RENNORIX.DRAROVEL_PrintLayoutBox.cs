/*
 * Defines a layout element that draws as a box, with a fill color, a frame color and a frame width
 * on top of the location, type Box and index kept by DRAROVEL_PrintLayoutElement. The constructor
 * passes the location and index to the base and then names the element "box". The nested MetaClass
 * singleton builds boxes from explicit arguments or as defaults. GetMetaClass returns that
 * singleton, so code holding only a base element reaches the box's CreateDefault through the
 * virtual override. A default box has the default location, DRAROVEL_Color.None as fill,
 * DRAROVEL_Color.Black as frame, a 1 px frame width and index 0.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using System.Drawing;
    using LorlaRel.RTL;
    
    /// <summary>
    ///   Print layout box holder.
    /// </summary>
    public class DRAROVEL_PrintLayoutBox : DRAROVEL_PrintLayoutElement
    {
        /// <summary>
        /// Hides the base MetaClass with new and inherits its implicit conversion to Type. That
        /// conversion calls the overridden ActualType, so converting Instance gives
        /// typeof(DRAROVEL_PrintLayoutBox).
        /// </summary>
        public new class MetaClass : DRAROVEL_PrintLayoutElement.MetaClass
        {
            /// <summary>
            ///  Singleton instance
            /// </summary>
            public static readonly DRAROVEL_PrintLayoutBox.MetaClass Instance = new DRAROVEL_PrintLayoutBox.MetaClass();

            protected internal MetaClass() 
            {
            }

            public override Type ActualType() 
            {
                return typeof(DRAROVEL_PrintLayoutBox);
            }
            
            public Object @new( DRAROVEL_PrintLayoutLocation _location,  DRAROVEL_Color _color,  DRAROVEL_Color _frame,  DRAROVEL_PrintLayoutWidth _width,  int _index)
            {
                return new DRAROVEL_PrintLayoutBox( _location, _color, _frame, _width, _index );
            }
            
            /// <summary>
            /// Routes through the static MetaClass_CreateDefault hidden in DRAROVEL_PrintLayoutBox, not
            /// the base one that returns null.
            /// </summary>
            public override DRAROVEL_PrintLayoutElement CreateDefault() 
            {
                return DRAROVEL_PrintLayoutBox.MetaClass_CreateDefault(this);
            }
        } // MetaClass


        ////////////////////////
        internal DRAROVEL_Color FColor;
        internal DRAROVEL_Color FFrameColor;
        internal DRAROVEL_PrintLayoutWidth FFrameWidth;
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_location">location</param>
        public DRAROVEL_PrintLayoutBox(DRAROVEL_PrintLayoutLocation _location,
                                          DRAROVEL_Color _color,
                                          DRAROVEL_Color _frame,
                                          DRAROVEL_PrintLayoutWidth _width,
                                          int _index
                                      )
                                : base(_location,
                                        DRAROVEL_PrintLayoutElementType.Box,
                                        _index
                                      )
        {
            FColor = _color;
            FFrameColor = _frame;
            FFrameWidth = _width;
            // Runs after the base constructor has set FName to "". Write omits an empty name, so a
            // box writes name="box" unless Name is changed.
            FName = "box";
        }

        /// <summary>
        /// Hides the throwing base CreateDefault, so it works only when called through
        /// DRAROVEL_PrintLayoutBox.
        /// </summary>
        public new static DRAROVEL_PrintLayoutElement CreateDefault() 
        {
            return MetaClass_CreateDefault(MetaClass.Instance);
        }
        /// <summary>
        /// Box color value.
        /// </summary>     
        public DRAROVEL_Color Color {
            get { return FColor; }
            set { FColor = value; }
        }

        /// <summary>
        /// Frame color value.
        /// </summary>     
        public DRAROVEL_Color FrameColor {
            get { return FFrameColor; }
            set { FFrameColor = value; }
        }

        /// <summary>
        /// Width of frame.
        /// </summary>     
        public DRAROVEL_PrintLayoutWidth FrameWidth {
            get { return FFrameWidth; }
            set { FFrameWidth = value; }
        }


        /////////////////////////////////////////////////////////////////////
        
        public override DRAROVEL_PrintLayoutElement.MetaClass GetMetaClass() 
        {
            // Returns the Box singleton, so a caller holding a DRAROVEL_PrintLayoutElement reaches
            // Box's ActualType and CreateDefault.
            return DRAROVEL_PrintLayoutBox.MetaClass.Instance;
        }
        public new static DRAROVEL_PrintLayoutElement MetaClass_CreateDefault( DRAROVEL_PrintLayoutElement.MetaClass _Self )
        {
             // Each call creates its own location and width objects, so changing the Location or
             // FrameWidth fields of one default box does not affect another.
             DRAROVEL_PrintLayoutElement result = new DRAROVEL_PrintLayoutBox(DRAROVEL_PrintLayoutLocation.CreateDefault(),
                                                                    DRAROVEL_Color.None,
                                                                    DRAROVEL_Color.Black,
                                                                    new DRAROVEL_PrintLayoutWidth(1, DRAROVEL_PrintLayoutUnits.uPx),
                                                                    0
                                                                  );
             return result ;
        }

    } // DRAROVEL_PrintLayoutBox
}
