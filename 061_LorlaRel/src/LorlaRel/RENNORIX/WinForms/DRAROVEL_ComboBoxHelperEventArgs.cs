namespace LorlaRel.RENNORIX.WinForms
{
    using System;
    using System.Windows.Forms;

    using LorlaRel.RTL;

    	/// <summary>
	/// Class used to pass the value.
	/// </summary>
	public class DRAROVEL_ComboBoxHelperValueEventArgs : EventArgs
	{
		/// <summary>
		/// Value.
		/// </summary>
		internal  string Value_;

        /// <summary>
		/// ComboBoxHelperValueEventArgs constructor.
		/// </summary>
		/// <param name="_value">value</param>
		public DRAROVEL_ComboBoxHelperValueEventArgs(String _value)
		{
			// The value is stored as given, null included, and is read-only afterwards through the
			// Value property.
			this.Value_ = _value;
		}

        /// <summary>
        /// Value.
        /// </summary>
        public String Value
        {
            get
            {
                return Value_;
            }
        }
    }

	/// <summary>
	/// Class used to pass the value.
	/// </summary>
	public class DRAROVEL_ComboBoxHelperCustomEventArgs : EventArgs
	{
		/// <summary>
		/// Value.
		/// </summary>
		internal  string Value_;

		/// <summary>
		/// ComboBoxHelperCustomEventArgs constructor.
		/// </summary>
		/// <param name="_value">value</param>
		public DRAROVEL_ComboBoxHelperCustomEventArgs(string _value)
		{
            // Same read-only pattern as the value event args; null is passed through unchanged.
            this.Value_ = _value;
		}

        /// <summary>
		/// Value.
		/// </summary>
		public string Value{ get{ return Value_; } }
    }

	/// <summary>
	/// Custom GetBitmap event parameters.
	/// </summary>
	public class DRAROVEL_ComboBoxHelperGetBitmapEventArgs : EventArgs
	{
		/// <summary>
		/// Value.
		/// </summary>
		internal string Value_;

		/// <summary>
		/// Default Font.
		/// </summary>
		internal System.Drawing.Font Font_;

		/// <summary>
		/// Default ForeColor.
		/// </summary>
		internal System.Drawing.Color ForeColor_;

        /// <summary>
		/// Width of the bitmap
		/// </summary>
		internal int Width_;

        /// <summary>
		/// Height of the bitmap.
		/// </summary>
		internal int Height_;

		/// <summary>
		/// ComboBoxHelperGetBitmapEventArgs constructor.
		/// </summary>
		/// <param name="_value">value</param>
		/// <param name="_font">font</param>
		/// <param name="_forecolor">forecolor</param>
                /// <param name="_width">width</param>
                /// <param name="_height">height</param>
		public DRAROVEL_ComboBoxHelperGetBitmapEventArgs(
					    string _value,
					    System.Drawing.Color _forecolor,
					    System.Drawing.Font _font,
					    int _width,
					    int _height
		)
		{
			// Note the constructor order: fore colour comes before font, which differs from the
			// field order, so callers must pass them that way.
			this.Value_     = _value;
			this.ForeColor_ = _forecolor;
			this.Font_      = _font;
                        // Width and height give the bitmap size the handler is expected to
                        // produce.
                        this.Width_     = _width;
                        this.Height_    = _height;
		}

		/// <summary>
		/// Value.
		/// </summary>
		public string Value
		{
			get
			{
				return Value_;
			}
		}

		/// <summary>
		/// Object Font.
		/// </summary>
		public System.Drawing.Font Font
		{
			get
			{
				return Font_;
			}
		}

		/// <summary>
		/// Object ForeColor.
		/// </summary>
		public System.Drawing.Color ForeColor
		{
			get
			{
				return ForeColor_;
			}
		}

		/// <summary>
		/// Width
		/// </summary>
		public int Width
		{
			get
			{
				return Width_;
			}
		}

		/// <summary>
		/// Height
		/// </summary>
		public int Height
		{
			get
			{
				return Height_;
			}
		}
	}

	/// <summary>
	/// Custom Render event parameters.
	/// </summary>
	public class  DRAROVEL_ComboBoxHelperRenderEventArgs : EventArgs
	{
		/// <summary>
		/// Object Control.
		/// </summary>
		internal ComboBox Control_;

		/// <summary>
		/// Object Grahpics.
		/// </summary>
		internal System.Drawing.Graphics Graphics_;

		/// <summary>
		/// Object BackColor.
		/// </summary>
		internal System.Drawing.Color BackColor_;

		/// <summary>
		/// Object ForeColor.
		/// </summary>
		internal System.Drawing.Color ForeColor_;

                /// <summary>
		/// Object Font.
		/// </summary>
		internal System.Drawing.Font Font_;

		/// <summary>
		/// Object Bounds.
		/// </summary>
		internal System.Drawing.Rectangle Bounds_;

		/// <summary>
		/// Object State.
		/// </summary>
		internal System.Windows.Forms.DrawItemState State_;

		/// <summary>
		/// Object Class.
		/// </summary>
		internal char ClassEx_;

		/// <summary>
		/// Object caption.
		/// </summary>
		internal string Caption_;

		/// <summary>
		/// Object value.
		/// </summary>
		internal string Value_;

		/// <summary>
		/// ComboBoxHelperRenderEventArgs constructor.
		/// </summary>
		/// <param name="_control">control</param>
		/// <param name="_graphics">graphics</param>
		/// <param name="_backcolor">backcolor</param>
		/// <param name="_forecolor">forecolor</param>
                /// <param name="_font">font</param>
		/// <param name="_bounds">boundaries</param>
		/// <param name="_state">state</param>
		/// <param name="_class">class</param>
		/// <param name="_caption">caption</param>
		/// <param name="_value">value</param>
		public DRAROVEL_ComboBoxHelperRenderEventArgs(
					     ComboBox _control,
					     System.Drawing.Graphics _graphics,
					     System.Drawing.Color _backcolor,
					     System.Drawing.Color _forecolor,
					     System.Drawing.Font _font,
					     System.Drawing.Rectangle _bounds,
					     System.Windows.Forms.DrawItemState _state,
					     char _class,
					     string _caption,
					     string _value
		)
		{
			// All parts of the draw request are captured once; the properties only read them, so
			// handlers cannot change them.
			this.Control_    = _control;
			this.Graphics_   = _graphics;
			this.BackColor_  = _backcolor;
			this.ForeColor_  = _forecolor;
			this.Font_       = _font;
			// Bounds is the item rectangle to paint into, taken from the draw request.
			this.Bounds_     = _bounds;
			this.State_      = _state;
			// The item's class character is passed through as given, in addition to its caption
			// and value.
			this.ClassEx_    = _class;
			this.Caption_    = _caption;
			this.Value_      = _value;
		}

		/// <summary>
		/// Object Control.
		/// </summary>
		public ComboBox Control
		{
			get
			{
				return Control_;
			}
		}

		/// <summary>
		/// Object Graphics.
		/// </summary>
		public System.Drawing.Graphics Graphics
		{
			get
			{
				return Graphics_;
			}
		}

		/// <summary>
		/// Object BackColor.
		/// </summary>
		public System.Drawing.Color BackColor
		{
			get
			{
				return BackColor_;
			}
		}

		/// <summary>
		/// Object ForeColor.
		/// </summary>
		public System.Drawing.Color ForeColor
		{
			get
			{
				return ForeColor_;
			}
		}

		/// <summary>
		/// Object Font.
		/// </summary>
		public System.Drawing.Font Font
		{
			get
			{
				return Font_;
			}
		}

		/// <summary>
		/// Object Bounds.
		/// </summary>
		public System.Drawing.Rectangle Bounds
		{
			get
			{
				return Bounds_;
			}
		}

		/// <summary>
		/// Object State.
		/// </summary>
		public System.Windows.Forms.DrawItemState State
		{
			get
			{
				return State_;
			}
		}

		/// <summary>
		/// Object Class.
		/// </summary>
		public char ClassEx
		{
			get
			{
				return ClassEx_;
			}
		}

		/// <summary>
		/// Object Caption.
		/// </summary>
		public string Caption
		{
			get
			{
				return Caption_;
			}
		}

		/// <summary>
		/// Object Value.
		/// </summary>
		public string Value
		{
			get
			{
				return Value_;
			}
		}
	}
	}
