/*
 * Defines a virtual printer used for PDF output. It takes its page size and resolution from a
 * renderer passed to one of its constructors and keeps a page counter. Page height, width, size
 * and title cannot be set here, EndDoc does nothing and Aborted is always false. PpiX, PpiY,
 * PageHeight, PageWidth and PrintArea read FRenderer, so they need an instance built with a
 * renderer; the other two constructors leave it null. The nested MetaClass is a single shared
 * instance that reports the type and creates instances through its @new overloads.
 */
using System ;
using System.Drawing.Printing ;
using System.Drawing ;
using System.Drawing.Text ;
using Microsoft.Win32 ;

using LorlaRel.RTL    ;
using LorlaRel.RTL    ;
using LorlaRel.RENNORIX    ;
using VFCL            = LorlaRel.RTL ;
using ADOB            = System.Data ;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Class able to produce virtual print output to PDF image format.
    /// </summary>
    public class DRAROVEL_PrinterPdf : DRAROVEL_Printer
    {
        #region Private
            /// <summary>
            /// Starts at 0, is set to 1 by BeginDoc and goes up by one on each NewPage. Through the
            /// setter it is kept between 1 and 9999.
            /// </summary>
            protected internal int FPageNumber;
        #endregion ' Private

        #region Public

            #region Renderer
                /// <summary>
                /// Returns the renderer given to the constructor, or null for the other
                /// constructors.
                /// </summary>
                protected internal override DRAROVEL_RendererAbstract fget_Renderer()
                {
                    return FRenderer;
                }
            #endregion 'Renderer

            #region PpiX
                /// <summary>
                /// Both axes report the same renderer PPI, so horizontal and vertical resolution
                /// are always equal.
                /// </summary>
                protected internal override int fget_PpiX()
                {
                    return FRenderer.PPI;
                }
            #endregion 'PpiX
            #region PpiY
                protected internal override int fget_PpiY()
                {
                    return FRenderer.PPI;
                }
            #endregion 'PpiY
            #region PageHeight
                /// <summary>
                /// Height and width come straight from the renderer; their setters below ignore the
                /// value.
                /// </summary>
                protected internal override int fget_PageHeight()
                {
                    return FRenderer.Height;
                }
                protected internal override void fset_PageHeight( int _value )
                {
                }
            #endregion 'PageHeight
            #region PageWidth
                protected internal override int fget_PageWidth()
                {
                    return FRenderer.Width;
                }
                protected internal override void fset_PageWidth( int _value )
                {
                }
            #endregion 'PageWidth
            #region PageSize
                /// <summary>
                /// Always reports 0 by 0, independent of the renderer's dimensions, and the setter
                /// ignores its argument.
                /// </summary>
                protected internal override Size fget_PageSize()
                {
                    return new Size(0,0);
                }
                protected internal override void fset_PageSize( Size _value )
                {
                }
            #endregion 'PageSize
            #region PrintArea
                /// <summary>
                /// The printable area is the whole page, starting at 0,0 with the PageWidth and
                /// PageHeight values and no margins.
                /// </summary>
                protected internal override Rectangle fget_PrintArea()
                {
                    return new Rectangle(0,0,PageWidth,PageHeight);
                }
            #endregion 'PrintArea
            #region Aborted
                /// <summary>
                /// A virtual printer cannot be aborted, so this is constant false.
                /// </summary>
                protected internal override bool fget_Aborted()
                {
                    return false;
                }
            #endregion 'Aborted
            #region PageNumber
                protected internal override int fget_PageNumber()
                {
                    return FPageNumber ;
                }
                protected internal override void fset_PageNumber( int _value )
                {
                    // The value is clamped to 1 to 9999. For example, 0 becomes 1, 42 stays 42 and
                    // 12000 becomes 9999.
                    FPageNumber = LorlaRel.RTL.__Global.Min( LorlaRel.RTL.__Global.Max( 1, _value ), 9999 ) ;
                }
            #endregion 'PageNumber
            #region Title
                protected internal override string fget_Title()
                {
                    // There is no title; the getter returns null and the setter discards the
                    // value.
                    return null ;
                }
                protected internal override void fset_Title( string _value )
                {
                }
            #endregion 'Title

            #region doDestroy
                /// <summary>
                /// <inheritdoc cref="LorlaRel.RTL.DRAROVEL_ObjectDisposable.doDestroy()"/>
                /// </summary>
            protected internal override void doDestroy()
            {
                // Adds nothing of its own; cleanup is left to the base class.
                base.doDestroy();
            }
            #endregion 'doDestroy
        #endregion 'Public

        #region Constructor
            /// <summary>
            /// Class constructor.
            /// </summary>
            /// <param name="_renderer">
            /// native renderer, which replaces such object from Printer in VCL
            /// </param>
            public DRAROVEL_PrinterPdf(
               DRAROVEL_RendererAbstract _renderer
            )
               : base(
                    null
                )
            {
                // Only this constructor keeps a renderer, which the geometry getters read.
                FRenderer = _renderer;
                FVirtualPrinter = true;
                FPageNumber = 0;
            }

            /// <summary>
            /// Class constructor.
            /// </summary>
            /// <param name="_printer">
            /// print driver object, which replaces such object from Printer in VCL
            /// </param>
            public DRAROVEL_PrinterPdf(
                System.Drawing.Printing.PrintDocument _printer
            )
                : base(
                     null
                 )
            {
                // The PrintDocument argument is not stored and FRenderer stays null.
                FRenderer = null;
                FVirtualPrinter = true;
                FPageNumber = 0;
            }

            /// <summary>
            /// Class constructor.
            /// </summary>
            public DRAROVEL_PrinterPdf()
                : base(
                        null
                    )
            {
                // FRenderer stays null here as well, so a renderer must be assigned before the
                // geometry getters are used.
                FRenderer = null;
                FVirtualPrinter = true;
                FPageNumber = 0;
            }
        #endregion 'Constructor

        #region Methods
            /// <summary>
            /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Printer.BeginDoc()"/>
            /// </summary>
            public override void BeginDoc()
            {
                // Resets the counter and opens the first page, so a document always starts on page
                // 1.
                FPageNumber = 0;
                NewPage();
            }

            /// <summary>
            /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Printer.EndDoc()"/>
            /// </summary>
            public override void EndDoc()
            {
            }

            /// <summary>
            /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Printer.NewPage()"/>
            /// </summary>
            public override void NewPage()
            {
                // Increments without the 1 to 9999 clamp that the PageNumber setter applies.
                ++FPageNumber;
            }
            #region MetaClass

                /// <summary>
                /// Get MetaClass instance.
                /// </summary>
                /// <returns>
                /// MetaClass instance
                /// </returns>
                public virtual MetaClass GetMetaClass()
                {
                    // The method is virtual, so a subclass can return its own metaclass instance.
                    return MetaClass.Instance;
                }

                /// <summary>
                /// Static MetaClass for static members and static constructors.
                /// </summary>
                public class MetaClass
                {

                    /// <summary>
                    /// MetaClass instance.
                    /// </summary>
                    public static readonly MetaClass Instance;

                    /// <summary>
                    /// Constructor.
                    /// </summary>
                    protected internal MetaClass(
                    )
                    {
                    }

                    static MetaClass()
                    {
                        // The static constructor creates the single shared instance before
                        // Instance is first read.
                        Instance = new MetaClass();
                    }

                    /// <summary>
                    /// Get actual Type for this 
                    /// instance of MetaClass.
                    /// </summary>
                    /// <returns>
                    /// Type
                    /// </returns>
                    public virtual Type ActualType()
                    {
                        // Returns DRAROVEL_PrinterPdf; a derived metaclass can override this to
                        // report its own type.
                        return typeof(DRAROVEL_PrinterPdf);
                    }

                    /// <summary>
                    /// Casting operator for the
                    /// LorlaRel.RENNORIX.DRAROVEL_PrinterPdf.MetaClass to System.Type
                    /// </summary>
                    /// <param name="aInst">one instance to cast</param>
                    /// <returns>casting result</returns>
                    public static implicit operator Type(MetaClass aInst) {
                        // Converts through the virtual ActualType, so a derived metaclass converts
                        // to its own type.
                        return aInst.ActualType();
                    }

                    #region new
                        /// <summary>
                        /// Constructor.
                        /// </summary>
                        /// <param name="_renderer">
                        /// native renderer, which replaces such object from Printer in VCL
                        /// </param>
                        /// <returns>
                        /// Return object instance.
                        /// </returns>
                        public virtual object @new(
                            DRAROVEL_RendererAbstract _renderer
                        )
                        {
                            // Each @new overload calls the matching constructor and returns the
                            // result as object, so callers cast it back.
                            return (DRAROVEL_PrinterPdf)
                                      new DRAROVEL_PrinterPdf(
                                          _renderer
                                      ) ;
                        }
                    #endregion 'new
                    #region new
                        /// <summary>
                        /// Constructor.
                        /// </summary>
                        /// <param name="_printer">
                        /// print driver object, which replaces such object from Printer in VCL
                        /// </param>
                        /// <returns>
                        /// Return object instance.
                        /// </returns>
                        public virtual object @new(
                            System.Drawing.Printing.PrintDocument _printer
                        )
                        {
                            // The PrintDocument is passed on, but that constructor does not keep
                            // it.
                            return (DRAROVEL_PrinterPdf)
                                      new DRAROVEL_PrinterPdf(
                                          _printer
                                      ) ;
                        }
                    #endregion 'new
                    #region new
                        /// <summary>
                        /// Constructor.
                        /// </summary>
                        /// <returns>
                        /// Return object instance.
                        /// </returns>
                        public virtual object @new(
                        )
                        {
                            // Produces an instance without a renderer, as the parameterless
                            // constructor does.
                            return (DRAROVEL_PrinterPdf)
                                      new DRAROVEL_PrinterPdf(
                                      ) ;
                        }
                    #endregion 'new
                }
            #endregion 'MetaClass

        #endregion 'Methods
   }
}
