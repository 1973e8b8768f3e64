/*
 * Keeps one process-wide catalog of SVG symbols packed into library streams and returns each
 * symbol's decompressed data by name. The constructor registers three embedded resource libraries
 * and then every *.ttklibsvg file in the executing folder. registerStream reads each stream's
 * compressed catalog of name=value lines into a case-insensitive dictionary whose items remember
 * their source stream. Prepare, reached through the lazily created Handle, strips the prefix from
 * a full name and decompresses that symbol's block. OpenForBrowsing collects categories and saves
 * a filter that Loop later applies.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Collections;
using System.Resources;
using System.Reflection;
using System.Runtime.CompilerServices;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Class provide access for SVG symbols library.
    /// </summary>
    public class DRAROVEL_SymbolLibrarySVG : DRAROVEL_Object
    {
        
        /// <summary>
        /// Sorted, distinct category names collected by the last OpenForBrowsing call and exposed
        /// through Categories.
        /// </summary>
        internal LorlaRel.RTL.TStringList fCategories ;
        /// <summary>
        /// Maps a catalog key to its item. The item text holds '|'-separated fields: block position
        /// first, caption second, and ';'-separated categories third. Alternatively the text starts
        /// with '@' and refers to another entry.
        /// </summary>
        internal LorlaRel.RTL.TDictionary<String, Object> fLibrary ;
        /// <summary>
        /// Result list reused by every Loop call, so a list returned earlier has its contents
        /// replaced on the next call.
        /// </summary>
        internal LorlaRel.RTL.TStringList fLoop ;
        /// <summary>
        /// Single preview bitmap shared by all GetPreview overloads; it is recreated only when a
        /// different square size is requested.
        /// </summary>
        internal DRAROVEL_Bitmap fPreviewSymbol ;
        /// <summary>
        /// Holds the most recent decompressed symbol. Each load disposes it and replaces it, so a
        /// stream returned earlier is disposed when the next symbol is loaded.
        /// </summary>
        internal Stream fSymbolStream ;
        internal String fSymbolCategory ;
        
        /// <summary>
        /// Keeps every registered source stream, because catalog items go on reading symbol blocks
        /// from them after registration.
        /// </summary>
        internal LorlaRel.RTL.TObjectList<Stream> fSymbolStreams ;

        /// <summary>
        /// Backing field for Handle, created on first access.
        /// </summary>
        internal static DRAROVEL_SymbolLibrarySVG Handle_ ;
        
        /// <inheritdoc/>
         protected internal override void doDestroy()
        {
             // Frees the source streams, the catalog, both string lists, the preview bitmap and
             // the last decompressed stream, and only then runs the base cleanup.
             Object __disposableObj;
            __disposableObj = fSymbolStreams ;
            LorlaRel.RTL.__Global.FreeObject( ref __disposableObj ) ;
            fSymbolStreams = (LorlaRel.RTL.TObjectList<System.IO.Stream>)__disposableObj;
            
            __disposableObj = fLibrary ;
            LorlaRel.RTL.__Global.FreeObject( ref __disposableObj ) ;
            fLibrary = (LorlaRel.RTL.TDictionary<System.String, System.Object>)__disposableObj;
            
            __disposableObj = fCategories ;
            LorlaRel.RTL.__Global.FreeObject( ref __disposableObj ) ;
            fCategories = (LorlaRel.RTL.TStringList)__disposableObj;
            
            __disposableObj = fLoop ;
            LorlaRel.RTL.__Global.FreeObject( ref __disposableObj ) ;
            fLoop = (LorlaRel.RTL.TStringList)__disposableObj;
            
            __disposableObj = fPreviewSymbol ;
            LorlaRel.RTL.__Global.FreeObject( ref __disposableObj ) ;
            fPreviewSymbol = (DRAROVEL_Bitmap)__disposableObj;
            
            __disposableObj = fSymbolStream ;
            LorlaRel.RTL.__Global.FreeObject( ref __disposableObj ) ;
            fSymbolStream = (System.IO.Stream)__disposableObj;
            
            base.doDestroy();
        }
        
        internal static  DRAROVEL_SymbolLibrarySVG _new_Handle(
)
        {
            
            if ( Handle_ == null )
                Handle_ = new DRAROVEL_SymbolLibrarySVG();

             return Handle_ ;
        }
        
        internal  System.IO.Stream _symbolGetStream(
            String _symbol
        )
        {
            Object sSymbol;
            DRAROVEL_SymbolLibrarysvgItem item ;
            int    index ;
            System.IO.Stream res ;
            
            // An unknown key returns null, which Prepare turns into a null symbol.
            if ( !fLibrary.TryGetValue(_symbol, out sSymbol ) )
              { res = null; return res ;}
            
            item = sSymbol as DRAROVEL_SymbolLibrarysvgItem;

            var asceiData = item.Text ;
            // Text starting with '@' holds no block of its own. The lookup recurses with the name
            // Copy takes from that text, so one key can reuse another entry's data.
            if(asceiData[0] == '@') 
                return _symbolGetStream(LorlaRel.RTL.__Global.Copy(asceiData, 1, 255));
            // Only the first '|' field is used here: it is the byte position of the symbol's block
            // in the item's own stream. For example, text "1234|Arrow|Signs" loads the block at
            // position 1234.
            var indexBuf = asceiData.Split(new char[]{ '|' }) ;
            index = LorlaRel.RTL.__Global.StrToInt(indexBuf[0]);
            res = _symbolLoadStream(item.Stream, (uint)(index));
            
            return res ;
        }

        internal  System.IO.Stream _symbolLoadStream(
            System.IO.Stream _source,
            uint    _index
        )
        {
            uint indexA, sizeA ;
            
            // The previous symbol stream is disposed first, so only one decompressed symbol is
            // held at a time.
            if(fSymbolStream != null) fSymbolStream.Dispose() ;
            fSymbolStream = null;

            var binaryReader = new System.IO.BinaryReader (_source);
            try
            {
                var ms = new MemoryStream();
                try
                {
                    // Index 0 is not used as a block position. Instead the method reads a 32-bit
                    // offset stored at position 20 and seeks there, and this is how registerStream
                    // reaches the catalog.
                    if (_index == 0)
                    {
                        _source.Position = 20;
                        indexA = (uint) (binaryReader.ReadInt32());
                        _source.Position = (long) (indexA);
                    }
                    else
                        _source.Position = (long) (_index);

                    // Each block starts with its 32-bit length, followed by that many compressed
                    // bytes. These are copied into memory and gzip-decompressed, and the result is
                    // rewound before it is returned.
                    sizeA = (uint) (binaryReader.ReadInt32());
                    LorlaRel.RTL.TStreamExtender.CopyFrom( ms, _source, sizeA );
                    ms.Position = 0;
                    fSymbolStream = __Global.DecompressGZipStream( ms );
                    fSymbolStream.Position = 0;
                }
                finally
                {
                    (ms as IDisposable)?.Dispose();
                }
                // The binary reader is disposed in the finally below. Whether that also closes
                // _source depends on LorlaRel.RENNORIX.SysIO.BinaryReader; registerStream later reads
                // from the same stream again.
                return fSymbolStream;
            }
            finally
            {
                (binaryReader as IDisposable)?.Dispose();
            }
        }

        internal void registerStream(
            Stream _stream
        )
        {
            // The stream is added before parsing, so the items created below can refer to it for
            // later symbol loads.
            fSymbolStreams.Add(_stream);
            LorlaRel.RTL.TStringList lib = new LorlaRel.RTL.TStringList();
            try
            {
                // The catalog block is read as UTF-8 lines, each split into a name and a value.
                lib.LoadFromStream(_symbolLoadStream(_stream, 0), Encoding.UTF8);

                var lenA = lib.Count - 1 ;
                for (var i = 0; i <= lenA; ++i )
                {
                    // A name already present, compared without regard to case, keeps its first
                    // registration. Earlier libraries therefore take precedence, so the built-in
                    // resources win over user files.
                    if (fLibrary.ContainsKey(lib.get_Names(i)))
                        continue;
                    DRAROVEL_SymbolLibrarysvgItem item = new DRAROVEL_SymbolLibrarysvgItem();
                    item.Text = lib.get_ValueFromIndex(i);
                    item.Stream = _stream;
                    fLibrary.Add(lib.get_Names(i), item);
                }
            }
            finally
            {
                Object __disposableObj;
                __disposableObj = lib ;
                LorlaRel.RTL.__Global.FreeObject( ref __disposableObj ) ;
                lib = (LorlaRel.RTL.TStringList)__disposableObj;
            }
        }
        
        /// <summary>
        ///   SymbolLibrarySVG constructor.
        /// </summary>
        public DRAROVEL_SymbolLibrarySVG( 
        )
        {
            // OrdinalIgnoreCase makes symbol keys match regardless of letter case.
            fSymbolStreams = new LorlaRel.RTL.TObjectList<Stream>(true);
            fLibrary = new LorlaRel.RTL.TDictionary< String, Object >(StringComparer.OrdinalIgnoreCase as IEqualityComparer<string>);
            fCategories = new LorlaRel.RTL.TStringList();
            fCategories.Sorted = true;
            fLoop =new LorlaRel.RTL.TStringList();
            fLoop.Sorted = true;
            // The preview starts at 65 by 64, and no single size equals both, so the first sized
            // GetPreview call always recreates it.
            fPreviewSymbol = new DRAROVEL_Bitmap(65, 64);
            fSymbolStream  = null;

            // Built-in libraries are registered before user files so their names win on
            // duplicates. A missing resource makes the constructor throw.
            RegisterResourceLibrary("std");
            RegisterResourceLibrary("s52");
            RegisterResourceLibrary("shield");
            // read user library
            var list = Directory.GetFiles(DRAROVEL_Utils.ExecutingFolder(), "*.ttklibsvg");
            // Files are registered in the order Directory.GetFiles returns them, and the first
            // file holding a given name keeps it.
            if(list != null)
            {
                foreach ( var fileName in list)
                {
                    RegisterFileLibrary(fileName);
                }
            }
        }
        
        /// <summary>
        ///   Register a symbols library from disk.
        /// </summary>
        /// <param name="_path">
        ///   path to library file
        /// </param>
        public void RegisterFileLibrary(
            String _path
        )
        {
            DRAROVEL_SymbolLibrarySVG self_ ;
            Stream stream ;
            
            self_ = this ;
            
            stream = new DRAROVEL_FileStream(_path, 32);
            if (stream == null)
                throw new EGIS_Exception(__Global._rsrc( __Global.GIS_RS_ERR_FILEMAPPING ), _path, 0);

            // registerStream keeps the opened file stream, so the file stays open for later symbol
            // loads.
            self_.registerStream(stream);
        }
        
        /// <summary>
        ///   Register a symbols library from resources.
        /// </summary>
        /// <param name="_name">
        ///   resource name
        /// </param>
        public void RegisterResourceLibrary(
            String _name
        )
        {
            DRAROVEL_SymbolLibrarySVG self_ ;
            Stream stream ;

            self_ = this ;

            // The resource base name is fixed, so this overload reads only libraries embedded in
            // this assembly; the other overload accepts any ResourceManager.
            var rs = new ResourceManager( "LorlaRel.RENNORIX.Resources.SymbolLibrarySVG",
                                        typeof( LorlaRel.RENNORIX.DRAROVEL_SymbolLibrarySVG ).Assembly );
            try
            {
                stream = rs.GetStream(_name );
            }
            finally
            {
                (rs as IDisposable)?.Dispose();
            }
            // A missing resource raises the file-mapping error, carrying the resource name.
            if (stream == null)
                throw new EGIS_Exception(
                    __Global._rsrc( __Global.GIS_RS_ERR_FILEMAPPING ), _name, 0);

            self_.registerStream(stream);
        }
        
        /// <summary>
        ///   Register a symbols library from resources.
        /// </summary>
        /// <param name="_rm">
        ///   resource manager
        /// </param>
        /// <param name="_name">
        ///   resource name
        /// </param>
        public void RegisterResourceLibrary( 
            ResourceManager _rm,
            String             _name
        )
        {
            DRAROVEL_SymbolLibrarySVG self_ ;
            Stream stream ;
            
            self_ = this ;
            
           stream = _rm.GetStream( _name );
            if (stream == null)
                throw new EGIS_Exception(__Global._rsrc( __Global.GIS_RS_ERR_FILEMAPPING ), _name, 0);
            
            self_.registerStream(stream);
        }
        
        /// <summary>
        ///   Initialize categories for whole library.
        /// </summary>
        public void OpenForBrowsing(
        )
        {
            DRAROVEL_SymbolLibrarySVG self_ ;
            
            self_ = this ;
            
            // An empty category makes OpenForBrowsing collect the categories of every entry.
            self_.OpenForBrowsing( "" ) ;
        }
        
        /// <summary>
        ///   Initialize categories for library subset.
        /// </summary>
        /// <param name="_category">
        ///   category subset to initialize (empty mean everything)
        /// </param>
        /// <remarks>
        ///   First step before calling Loop iterator.
        /// </remarks>
        public void OpenForBrowsing(
            String _category
        )
        {
            DRAROVEL_SymbolLibrarySVG self_ ;
            DRAROVEL_Tokenizer tok ;
            int    i ;
            String s ;
            String t ;
            int    index ;
            
            self_ = this ;
            
            index = 0;
            // The category is saved for Loop, which filters by it, and the category list is
            // rebuilt from scratch on each call.
            self_.fSymbolCategory = _category;
            self_.fCategories.Clear();
            tok = new DRAROVEL_Tokenizer();
            try
            {
                if (self_.fLibrary != null)
                {
                    foreach ( var kvp in self_.fLibrary )
                    {
                        s = (kvp.Value as DRAROVEL_SymbolLibrarysvgItem).Text;
                        tok.Execute( s, new char[]{ '|' });
                        // Entries whose text has a single '|' field carry no category list and are
                        // skipped.
                        if ( tok.Result.Count == 1)
                            continue;

                        // The third field is split on ';' into the entry's categories.
                        t = tok.Result[2];
                        tok.Execute( t, new char[]{ ';' });
                        // When a category is given, an entry contributes only if one of its
                        // trimmed categories matches it by CompareText. In that case all of the
                        // entry's categories are added, not only the requested one.
                        if (!LorlaRel.RTL.__Global.IsStringEmpty(_category))
                        {
                            bool found = false ;
                            var lenA = tok.Result.Count - 1 ;
                            for (i = 0; i <= lenA; ++i )
                            {
                                s = LorlaRel.RTL.__Global.Trim(tok.Result[i]);
                                if (LorlaRel.RTL.__Global.CompareText(s, _category) == 0 )
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if ( !found )
                                continue;
                        }
                        var lenB = tok.Result.Count - 1 ;
                        for (i= 0; i <= lenB; ++i )
                        {
                            s = LorlaRel.RTL.__Global.Trim(tok.Result[i]);
                            // Find on the sorted list keeps names distinct, and blank names are
                            // never added.
                            if (!self_.fCategories.Find(s, ref index ) && ( LorlaRel.RTL.__Global.Trim(s) != "" ) )
                                self_.fCategories.Add(s);
                        }
                    }
                }
            }
            finally
            {
                Object __disposableObj;
                __disposableObj = tok ;
                LorlaRel.RTL.__Global.FreeObject( ref __disposableObj ) ;
                tok = (DRAROVEL_Tokenizer)__disposableObj;
            }
        }
        
        /// <summary>
        ///   Preview symbol.
        /// </summary>
        /// <param name="_name">
        ///   symbol full name
        /// </param>
        /// <returns>
        ///   symbol preview bitmap
        /// </returns>
        public DRAROVEL_Bitmap GetPreview( 
            String _name
        )
        {
            DRAROVEL_SymbolLibrarySVG self_ ;
            
            self_ = this ;
            
            // Draws into the shared bitmap at its current size, which is whatever size the last
            // sized call left. The returned object is overwritten by later previews.
            self_.fPreviewSymbol.DrawSymbol(_name);

            return self_.fPreviewSymbol ;
        }
        
        /// <summary>
        ///   Preview symbol.
        /// </summary>
        /// <param name="_name">
        ///   symbol full name
        /// </param>
        /// <param name="_ppi">
        ///   preview ppi
        /// </param>
        /// <param name="_size">
        ///   output bitmap size
        /// </param>
        /// <returns>
        ///   symbol preview bitmap
        /// </returns>
        public DRAROVEL_Bitmap GetPreview( 
            String _name,
            int     _ppi,
            int     _size
        )
        {
            DRAROVEL_SymbolLibrarySVG self_ ;
            Object tObj ;
            
            self_ = this ;
            
            // A size mismatch frees the old bitmap and creates a square one of _size pixels; the
            // same size reuses the existing bitmap.
            if ( ( _size != self_.fPreviewSymbol.Width ) || ( _size != self_.fPreviewSymbol.Height ) )
            {
                tObj = self_.fPreviewSymbol;
                LorlaRel.RTL.__Global.FreeObject(ref tObj);
                self_.fPreviewSymbol = (DRAROVEL_Bitmap)tObj;
                self_.fPreviewSymbol = new DRAROVEL_Bitmap(_size, _size);
            }
            self_.fPreviewSymbol.DrawSymbol(_name, _ppi);

            return self_.fPreviewSymbol ;
        }
        
        /// <summary>
        ///   Preview symbol.
        /// </summary>
        /// <param name="_name">
        ///   symbol full name
        /// </param>
        /// <param name="_ppi">
        ///   preview ppi
        /// </param>
        /// <param name="_size">
        ///   output bitmap size
        /// </param>
        /// <param name="_areacolor">
        ///   color of areas in a symbol (if related parameter is active)
        /// </param>
        /// <param name="_linecolor">
        ///   color of lines and points in a symbol (if related parameter is active)
        /// </param>
        /// <returns>
        ///   symbol preview bitmap
        /// </returns>
        public DRAROVEL_Bitmap GetPreview(
            String _name,
            int     _ppi,
            int     _size,
            DRAROVEL_Color _areacolor,
            DRAROVEL_Color _linecolor
        )
        {
            DRAROVEL_SymbolLibrarySVG self_ ;
            Object tObj ;
            
            self_ = this ;
            
            if ( ( _size != self_.fPreviewSymbol.Width ) || ( _size != self_.fPreviewSymbol.Height ) )
            {
                tObj = self_.fPreviewSymbol;
                LorlaRel.RTL.__Global.FreeObject(ref tObj);
                self_.fPreviewSymbol = (DRAROVEL_Bitmap)tObj;
                self_.fPreviewSymbol = new DRAROVEL_Bitmap(_size, _size);
            }
            // Both colors are passed on to DrawSymbol together with the ppi.
            self_.fPreviewSymbol.DrawSymbol(_name, _ppi, _areacolor, _linecolor);

            return (DRAROVEL_Bitmap)self_.fPreviewSymbol;
        }
        
        /// <summary>
        ///   Return symbol caption.
        /// </summary>
        /// <param name="_name">
        ///   symbol full name
        /// </param>
        /// <returns>
        ///   symbol caption or empty
        /// </returns>
        public  String GetCaption(
            String _name
        )
        {
            object sSymbol ;
            String key ;
            String res ;
            res = "";
            key = null;

            var tok = new DRAROVEL_Tokenizer();
            try
            {
                // The full name is split on ':'. The second part becomes the key, and a third part
                // is appended after ':'. For example, "LIBSVG:arrow" gives "arrow" and
                // "LIBSVG:nav:buoy" gives "nav:buoy"; anything after a third ':' is ignored.
                tok.Execute( _name, new char[]{ ':' });
                if (tok.Result.Count > 1 )
                    key = tok.Result[1];
                if (tok.Result.Count > 2 )
                    key = key + ":" + tok.Result[2];
                
                if ( fLibrary.TryGetValue( key , out sSymbol ) )
                {
                    // The caption is the second '|' field. An unknown key or a missing field
                    // returns an empty string.
                    tok.Execute((sSymbol as DRAROVEL_SymbolLibrarysvgItem).Text, new char[]{ '|' });
                    if ( tok.Result.Count > 1 )
                        res = tok.Result[1];
                    else
                        res = "";
                }
            }
            finally
            {
                Object __disposableObj;
                __disposableObj = tok ;
                LorlaRel.RTL.__Global.FreeObject( ref __disposableObj ) ;
                tok = (DRAROVEL_Tokenizer)__disposableObj;
            }
            
            return res ;
        }
        
        /// <summary>
        ///   Return semi-colon categories list of symbol.
        /// </summary>
        /// <param name="_name">
        ///   symbol full name
        /// </param>
        /// <returns>
        ///   symbol caption or empty
        /// </returns>
        public  String GetCategories(
            String _name
        )
        {
            object sSymbol ;
            String key ;
            String res ;
            DRAROVEL_Tokenizer tok ;
            res = "";
            key = null;
            
            tok = new DRAROVEL_Tokenizer();
            try
            {
                tok.Execute( _name, new char[]{ ':' });
                if (tok.Result.Count > 1 )
                    key = tok.Result[1];
                if (tok.Result.Count > 2 )
                    key = key + ":" + tok.Result[2];
                
                if (fLibrary.TryGetValue(key , out sSymbol ) )
                {
                    tok.Execute((sSymbol as DRAROVEL_SymbolLibrarysvgItem).Text, new char[]{ '|' });
                    // Categories are the third '|' field, returned as stored, still separated by
                    // ';'.
                    if (tok.Result.Count > 2)
                        res = tok.Result[2];
                    else
                        res = "";
                }
            }
            finally
            {
                Object __disposableObj;
                __disposableObj = tok ;
                LorlaRel.RTL.__Global.FreeObject( ref __disposableObj ) ;
                tok = (DRAROVEL_Tokenizer)__disposableObj;
            }
            
            return res ;
        }
        
        /// <summary>
        ///   Set semi-colon categories list of symbol.
        /// </summary>
        /// <param name="_name">
        ///   symbol full name
        /// </param>
        /// <param name="_categories">
        ///   symbol categories
        /// </param>
        public  void SetCategories(
            String _name,
            String _categories
        )
        {
            String key ;
            String s ;
            DRAROVEL_Tokenizer tok ;

            key = null;
            tok = new DRAROVEL_Tokenizer(  );
             try 
             {
                tok.Execute(_name, new char[]{ ':' });
                if (tok.Result.Count > 1)
                    key = tok.Result[1];
                if (tok.Result.Count > 2)
                    key = key + ":" + tok.Result[2];

                object sSymbol ;
                if (fLibrary.TryGetValue(key , out sSymbol))
                {
                    tok.Execute((sSymbol as DRAROVEL_SymbolLibrarysvgItem).Text, new char[]{ '|' });

                    // The item text is rebuilt as first field, '|', second field, '|', then the
                    // new categories. Any fields past the third are dropped, and the change stays
                    // in the in-memory item only.
                    s = "";
                    if (tok.Result.Count > 0)
                        s = s + (string)(tok.Result[0]);
                    s = s + "|";
                    if (tok.Result.Count > 1)
                        s = s + (string)(tok.Result[1]);
                    s = s + "|";
                    s = s + _categories;
                    (sSymbol as DRAROVEL_SymbolLibrarysvgItem).Text = s;
                }
            }
             finally 
             {

                Object __disposableObj;
                __disposableObj = tok ;
                LorlaRel.RTL.__Global.FreeObject( ref __disposableObj ) ;
                tok = (DRAROVEL_Tokenizer)__disposableObj;
             }
        }
        
        /// <summary>
        ///   Iterate symbol names.
        /// </summary>
        /// <param name="_filter">
        ///   filter for category; if "*" then
        ///   all categories are selected
        /// </param>
        /// <returns>
        ///   list of all iterated symbol names
        /// </returns>
        public LorlaRel.RTL.TStringList Loop(
            string _filter
        )
        {
            // The shared result list is cleared first, and the same list is returned on every
            // call.
            fLoop.Clear() ;
            int    i;
            String s ;
            String t ;
            bool f ;
            var tok = new DRAROVEL_Tokenizer();
            try
            {
            if ( fLibrary != null )
            {
                foreach( KeyValuePair<String, Object> kvp in fLibrary )
                {
                    s = (kvp.Value as DRAROVEL_SymbolLibrarysvgItem).Text;
                    // Empty texts and '@' references are not listed, so only entries with their
                    // own data appear.
                    if(string.IsNullOrEmpty(s)) continue ;

                    if (s[0] == '@') 
                        continue;

                    s = (kvp.Value as DRAROVEL_SymbolLibrarysvgItem).Text;
                    tok.Execute( s, new char[]{ '|' });
                    if (tok.Result.Count == 1 ) 
                        continue;
                    t = tok.Result[2];
                    tok.Execute( t, new char[]{ ';' });
                    // The category saved by OpenForBrowsing is tested first; an empty one lets
                    // every entry pass this test.
                    if (fSymbolCategory != "" )
                    {
                        f = false;
                        int lenB = tok.Result.Count -1 ; 
                        for (i = 0; i <= lenB; ++i)
                        {
                            t = LorlaRel.RTL.__Global.Trim(tok.Result[i]);
                            if (LorlaRel.RTL.__Global.CompareText(t, fSymbolCategory) == 0 )
                            {
                                f = true;
                                break;
                            }
                        }
                        if ( !f ) 
                            continue;
                    }

                    // Unless _filter is exactly "*", the entry also needs a category that matches
                    // _filter, so both tests must pass.
                    if (_filter != new string('*', 1) )
                    {
                        f = false;
                        int lenA = tok.Result.Count -1 ; 
                        for (i= 0; i <= lenA; ++i)
                        {
                            t = LorlaRel.RTL.__Global.Trim(tok.Result[i]);
                            if (LorlaRel.RTL.__Global.CompareText(t, _filter) == 0 )
                            {
                                f = true;
                                break;
                            }
                        }
                        if ( !f ) 
                            continue;
                    }
                    // Names are listed with the LIBSVG: prefix, which is the form Prepare and
                    // GetCaption split off again.
                    fLoop.Add( "LIBSVG:" + kvp.Key );
                }
            }
            }
            finally
            {
                Object __disposableObj;
                __disposableObj = tok ;
                LorlaRel.RTL.__Global.FreeObject( ref __disposableObj ) ;
                tok = (DRAROVEL_Tokenizer)__disposableObj;
            }

            return fLoop ;
        }

        #region Properties

            /// <summary>
            ///   Symbol packed categories.
            /// </summary>
            public LorlaRel.RTL.TStringList Categories
            {
                get {
                    return fCategories;
                                }
            }

        #endregion Properties

        /// <summary>
        ///   Prepare symbol handle.
        /// </summary>
        /// <param name="_name">
        ///   symbol full name
        /// </param>
        /// <returns>
        ///   symbol handle
        /// </returns>
        public static DRAROVEL_SymbolSVG Prepare(
            String _name
        )
        {
            DRAROVEL_Tokenizer tok ;
            String s ;
            System.IO.Stream strm ;
            DRAROVEL_SymbolSVG result ;
            
            s = null;
            tok = new DRAROVEL_Tokenizer();
            try
            {
                // Derives the key the same way GetCaption does; a name without ':' leaves s null.
                tok.Execute( _name, new char[]{ ':' });
                if ( tok.Result.Count >= 2 )
                {
                    s = tok.Result[1];
                    if ( tok.Result.Count >= 3 )
                        s = tok.Result[1] + ":" + tok.Result[2];
                   }
            }
            finally
            {
                Object __disposableObj;
                __disposableObj = tok ;
                LorlaRel.RTL.__Global.FreeObject( ref __disposableObj ) ;
                tok = (DRAROVEL_Tokenizer)__disposableObj;
            }
            
            // load from memory
            strm  = Handle._symbolGetStream(s);
            // The symbol keeps the full name with its prefix, and a missing key gives null instead
            // of an exception. The stream handed over is the library's shared decompressed stream,
            // which is disposed at the next load.
            if  (strm != null )
                result = new DRAROVEL_SymbolSVG(_name, strm);
            else
                result = null;
            
            return result ;
        }

        #region Properties Standard

            /// <summary>
            ///   Return SymbolLibrarySVG singleton.
            /// </summary>
            public static  DRAROVEL_SymbolLibrarySVG Handle
             {
             get {
                    // Creates the library on first access; that constructor registers all built-in
                    // libraries and scans the executing folder.
                    return _new_Handle();
                             }
             }

        #endregion Properties Standard
        }
}
