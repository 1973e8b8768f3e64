using System;
using System.Runtime.CompilerServices;
using LorlaRel.RENNORIX;


namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    ///   Basic structure for all controls on viewers.
    /// </summary>
    public class DRAROVEL_PvlIconsList
        : DRAROVEL_PvlControl
    {
        internal DRAROVEL_SymbolList oSymbolList  ;
        internal LorlaRel.RTL.TObjectList<object> lstIcons  ;

        /// <summary>
        /// Returns null for a negative index or one past the end, and also for an item that is not
        /// a DRAROVEL_SymbolAbstract.
        /// </summary>
        internal DRAROVEL_SymbolAbstract getIcon (int _index){
            DRAROVEL_SymbolAbstract res = null ;
            if (_index < 0){
                return res ;
            }
            if (_index >= lstIcons.Count){
                return res ;
            }
            res = lstIcons[_index] as DRAROVEL_SymbolAbstract;

            return res ;
        }

        #region DRAROVEL_ControlParent override
        
        /// <summary>
        ///   Constructs the control
        /// </summary>
        /// <param name="_context">
        ///   Context platform object.
        /// </param>
        protected internal override void doCreate( // override
            DRAROVEL_PvlContext _context) { }
        
        /// <summary>
        ///  Constructor; set sane class properties.
        /// </summary>
        protected internal override void initControl()  
        {
            base.initControl() ;
            oSymbolList = new DRAROVEL_SymbolList () ;
            // Constructed with false, which in this list type leaves the symbols owned by the
            // symbol list rather than freed with this list.
            lstIcons = new LorlaRel.RTL.TObjectList<object> ( false ) ;
        }

        /// <summary>
        ///   Destroy a class instance.
        /// </summary>
        protected internal override void doDestroy()   
        {
            // The symbol list is freed before the icon list, and the icon list holds references
            // into it.
            object obj = oSymbolList ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            oSymbolList = (DRAROVEL_SymbolList)obj ;
            obj = lstIcons ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            lstIcons = (LorlaRel.RTL.TObjectList<object>)obj ;
            base.doDestroy();
        }

        #endregion
        
        #region DRAROVEL_IconsList implementation

        /// <summary>
        ///   Load icons from file.
        /// </summary>
        /// <param name="_path">
        ///   Path to image. 
        ///   Path can be a folder, so all files in this folder will be added.
        ///   If path contains a mask, all matching files will be added. 
        ///   The mask can contain any letters, any number of '*' or one '?' 
        ///   character.
        /// </param>
        /// <returns>
        ///   Index of added item.
        /// </returns>
        public virtual int Add(
                                 string _path
                              ) {
            // Returns the new icon's index, for example 4 when four icons were already present.
            lstIcons.Add( oSymbolList.Prepare(_path));
            return lstIcons.Count-1;
        }


        public virtual int AddFromResource(
                                 String _name, DRAROVEL_PvlResourceExtension _extension
                              ) {
            // The bitmap resource is converted to bytes and wrapped in a stream, so it goes
            // through the same Prepare path as a file.
            System.Drawing.ImageConverter converter = new System.Drawing.ImageConverter ();

            System.IO.Stream ms =
                new System.IO.MemoryStream(
                    (byte[])converter.ConvertTo(
                       (System.Drawing.Bitmap)Properties.Resources.ResourceManager.GetObject( _name ),
                      typeof(byte[])) );
            lstIcons.Add( oSymbolList.Prepare(_name, ms ));
            // Returns the index of the added icon.
            return lstIcons.Count-1;
        }

        /// <summary>
        ///   Set focus on the control.
        /// </summary>
        public override void SetFocus()
        {
        }

        /// <summary>
        ///   Return icon by given index.
        /// </summary>
        /// <param name="_index">
        ///   Index of desired icon.
        /// </param>
        /// <returns>
        ///   Icon in platform specific type
        /// </returns>
        [IndexerName("Icon")]
        public new DRAROVEL_SymbolAbstract this[int _index] {
            get {
                return getIcon( _index );
            }
        }

        #endregion
        #region Constructors

        /// <summary>
        ///  Constructor.
        /// </summary>
        public DRAROVEL_PvlIconsList(
           DRAROVEL_PvlContext _context
        )
          : base( _context )
        {
        }
        #endregion Constructors
        #region MetaClass
        public override DRAROVEL_PvlControl.MetaClass GetMetaClass() {return MetaClass.Instance;}
        public new class MetaClass : DRAROVEL_PvlControl.MetaClass
        {

                

            public new static readonly MetaClass Instance;
            protected internal MetaClass() : base()
            {
            }

                    

            static MetaClass()
            {
                Instance = new MetaClass();
            }
                    
            /// <summary>
            ///   Actual type of the class.
            /// </summary>
            /// <returns>
            ///   Actual type.
            /// </returns>
            public override Type ActualType()
            {
                return typeof(DRAROVEL_PvlIconsList);
            }
                    public object @new(DRAROVEL_PvlContext _context){return new DRAROVEL_PvlIconsList(_context);}
        }
        #endregion MetaClass

    }

}
