using System;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Calss stores information about fonts;
    /// </summary>
    public class DRAROVEL_Font 
    {
        /// <summary>
        ///   Public constructor.
        /// </summary>
        public DRAROVEL_Font()
        {
			Name = "Arial";
			Size = (int)(8);
			// Zero is the empty style set, giving no bold or italic.
			DRAROVEL_FontStyle style = 0;
			this.Style = style;
			
			Color = DRAROVEL_Color.Black;
        }        

        /// <summary>
        ///   Name of font.
        /// </summary>
        public String Name ;

        /// <summary>
        ///   Font size.
        /// </summary>
        public int Size ;

        /// <summary>
        ///   Font style.
        /// </summary>
        public DRAROVEL_FontStyle Style ;

        /// <summary>
        ///   Font color.
        /// </summary>
        public DRAROVEL_Color Color ;

        /// <summary>
        ///   Assigns values from another font.
        /// </summary>
        /// <param name="_source">
        ///   source object
        /// </param>
        public void Assign(DRAROVEL_Font _source)
        {
			// Every field is a value or an immutable string, so this font does not share any
			// mutable state with the source.
			Name = _source.Name;
			Size = _source.Size;
			this.Style = _source.Style;
			Color = _source.Color;
        }

        /// <summary>
        ///   Assigns values from another font.
        /// </summary>
        /// <param name="_font">
        ///   font (VCL - TFont, NET - Font, Java - java.awt.Font)
        /// </param>
        public void LoadFromFont(Object _font)
        {
	        // A temporary DRAROVEL_Font is built from the platform font, copied into this font, and
	        // then freed even if Assign throws.
	        DRAROVEL_Font font = __Global.FontHelper.DoCreateFromFont(_font);
	        try
	        {
		        Assign(font);
	        }
	        finally
	        {
				object obj = font;
		        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				font = (DRAROVEL_Font)obj;
	        }
        }
    }
}
