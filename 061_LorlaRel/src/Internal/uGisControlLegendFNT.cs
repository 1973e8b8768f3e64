using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

//!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!
//            Class itself
//!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!
namespace Internal
{
	internal class FontListItem
	{
		#region Variables
			internal System.Drawing.FontFamily fontFamily;
		#endregion

		#region Access to our fields routines
			protected internal bool isBold()
            {
                bool bold = fontFamily.IsStyleAvailable(System.Drawing.FontStyle.Bold );

				return bold ;
			}

			protected internal bool isItalic()
            {
                bool itlaic = fontFamily.IsStyleAvailable(System.Drawing.FontStyle.Italic );

				return itlaic ;
			}

			protected internal bool isUnderline()
            {
                bool underline = fontFamily.IsStyleAvailable( System.Drawing.FontStyle.Underline );

				return underline ;
			}


			protected internal bool isStrikeout()
            {
                bool strikeout = fontFamily.IsStyleAvailable( System.Drawing.FontStyle.Strikeout ) ;

				return strikeout ;
			}

   		#endregion

        #region Constructors
            public FontListItem( System.Drawing.FontFamily Family )
            {
                fontFamily = Family;
            }

            //******************************************************************************
            // Function: GetFontStyle
            //------------------------------------------------------------------------------
            // Shortcut to get Font.Style 
            //
            //******************************************************************************
            public System.Drawing.FontStyle GetFontStyle()
            {
                System.Drawing.FontStyle FontTemp = new System.Drawing.FontStyle ();
                
                if( fontFamily.IsStyleAvailable( System.Drawing.FontStyle.Regular ) )
                    FontTemp = System.Drawing.FontStyle.Regular ;
                else if( fontFamily.IsStyleAvailable( System.Drawing.FontStyle.Bold ) )
                    FontTemp = System.Drawing.FontStyle.Bold ;
                else if( fontFamily.IsStyleAvailable( System.Drawing.FontStyle.Italic ) )
                    FontTemp = System.Drawing.FontStyle.Italic ;

                return FontTemp ;
            }
        #endregion

        #region Overrides
            public override String ToString()
            {
                string result = fontFamily.Name ;
                return result ;
            }
        #endregion

        #region Properties
            public bool Bold 
            {
                get
                {
                    return isBold() ;
                }
            }

            public bool Italic 
            {
                get
                {
                    return isItalic() ;
                }
            }

            public bool Underline 
            {
                get
                {
                    return isUnderline() ;
                }
            }

            public bool Strikeout
            {
                get
                {
                    return isStrikeout() ;
                }
            }

            public System.Drawing.FontFamily Family
            {
                get
                {
                    return fontFamily ;
                }
            }
        #endregion


    }

    #if !PocketPC
    [ToolboxItem( false )]
    #endif
    internal class LegendButton : System.Windows.Forms.Button
    {
        #region Constructors
            /// <summary>
            /// Constructor.
            /// </summary>
            public LegendButton()
                : base()
            { }

        #endregion
    }

     #if !PocketPC
    [ToolboxItem( false )]
    #endif
    internal class LegendFieldPanel : System.Windows.Forms.Panel
    {
        #region Variables
            internal Label lblField;
        #endregion

        #region Update

            // get panel field value
            internal string getField()
            {
                string Result = lblField.Text;
                return Result;
            }

            // Update panel field value
            internal void setField( string Value )
            {
                lblField.Text = Value;
            }

            // update status when attribute enable is changed
            internal void doEnabledChanged( object sender, System.EventArgs e )
            {
                LegendFieldPanel frmMain = this ;

                lblField.Enabled = frmMain.Enabled ;
            }
        #endregion

        #region Constructors
            public LegendFieldPanel()
            {
                Text = "";
                BorderStyle = BorderStyle.FixedSingle;

                lblField = new Label();
                SuspendLayout();

                Controls.Add( lblField ) ;
                lblField.Dock = DockStyle.Fill ;
                lblField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                lblField.Text = "";
                this.EnabledChanged += new System.EventHandler( doEnabledChanged );
                ResumeLayout( false );
             }
        #endregion

        #region Properties
             public string Field
             {
                 get
                 {
                     return getField() ; ;
                 }
                 set
                 {
                     setField( value );
                 }
        
             }
       #endregion

    }
}
