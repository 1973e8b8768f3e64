using System;
using System.IO;
using System.Text;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Header of an R-tree file (the first 512-byte page).
    /// </summary>
    public struct DRAROVEL_RTreeHeader
    {
        public int    Magic      ;
        public int    Version    ;
        public int    Subversion ;
        public string Copyright  ;
        public int    Committed  ;
        public int    PageCount  ;
        public int    ItemCount  ;
        public int    LastFree   ;
        public int    Root       ;

        // Magic, Version, Subversion, Copyright (32 bytes), Committed, PageCount, ItemCount, LastFree, Root
        private const int COPYRIGHT_SIZE = 32 ;

        /// <summary>
        /// Resets all values.
        /// </summary>
        public void Clear()
        {
            this = new DRAROVEL_RTreeHeader() ;
        }

        /// <summary>
        /// Size of the header as stored in a file.
        /// </summary>
        public static int SizeOf()
        {
            return 3 * 4 + COPYRIGHT_SIZE + 5 * 4 ;
        }

        /// <summary>
        /// Header as stored in a file.
        /// </summary>
        public byte[] StructureToBytes()
        {
            byte[] buf = new byte[ SizeOf() ] ;
            using ( var bw = new BinaryWriter( new MemoryStream( buf ) ) )
            {
                bw.Write( Magic ) ;
                bw.Write( Version ) ;
                bw.Write( Subversion ) ;
                byte[] txt = new byte[ COPYRIGHT_SIZE ] ;
                if ( Copyright != null )
                  Encoding.ASCII.GetBytes( Copyright, 0,
                                           Math.Min( Copyright.Length, COPYRIGHT_SIZE ), txt, 0 ) ;
                bw.Write( txt ) ;
                bw.Write( Committed ) ;
                bw.Write( PageCount ) ;
                bw.Write( ItemCount ) ;
                bw.Write( LastFree ) ;
                bw.Write( Root ) ;
            }
            return buf ;
        }

        /// <summary>
        /// Reads the header from its stored form.
        /// </summary>
        public void BytesToStructure( byte[] _buf )
        {
            using ( var br = new BinaryReader( new MemoryStream( _buf ) ) )
            {
                Magic      = br.ReadInt32() ;
                Version    = br.ReadInt32() ;
                Subversion = br.ReadInt32() ;
                Copyright  = Encoding.ASCII.GetString( br.ReadBytes( COPYRIGHT_SIZE ) ).TrimEnd( '\0' ) ;
                Committed  = br.ReadInt32() ;
                PageCount  = br.ReadInt32() ;
                ItemCount  = br.ReadInt32() ;
                LastFree   = br.ReadInt32() ;
                Root       = br.ReadInt32() ;
            }
        }
    }

    /// <summary>
    /// One entry of an R-tree page: an extent and the uid of a shape (leaf) or of a child page.
    /// </summary>
    public struct DRAROVEL_RTreeItem
    {
        public DRAROVEL_Extent Extent ;
        public int             Uid    ;
    }

    /// <summary>
    /// Stored content of an R-tree page: page type (1 node, 2 leaf; on a free page the next free page),
    /// item count and items, 512 bytes.
    /// </summary>
    public class DRAROVEL_RTreePageData
    {
        /// <summary>
        /// Size of a page.
        /// </summary>
        public const int PAGE_SIZE = 512 ;
        /// <summary>
        /// Size of an item: four doubles and an integer.
        /// </summary>
        public const int ITEM_SIZE = 4 * 8 + 4 ;
        /// <summary>
        /// Number of items a page holds.
        /// </summary>
        public const int MAX_ITEMS = ( PAGE_SIZE - 8 ) / ITEM_SIZE ;

        public int PageType ;
        public int Count    ;
        // one more than a page holds: a page is filled up to MAX_ITEMS, then split
        public DRAROVEL_RTreeItem[] Items = new DRAROVEL_RTreeItem[ MAX_ITEMS + 1 ] ;

        /// <summary>
        /// Reads the page at the stream position.
        /// </summary>
        /// <returns>number of bytes read</returns>
        public int Read( Stream _stream )
        {
            byte[] buf = new byte[ PAGE_SIZE ] ;
            int res = 0 ;
            while ( res < PAGE_SIZE )
            {
                int n = _stream.Read( buf, res, PAGE_SIZE - res ) ;
                if ( n <= 0 ) break ;
                res += n ;
            }
            if ( res != PAGE_SIZE )
              return res ;
            PageType = BitConverter.ToInt32( buf, 0 ) ;
            Count    = Math.Max( 0, Math.Min( BitConverter.ToInt32( buf, 4 ), MAX_ITEMS ) ) ;
            for ( int i = 0 ; i < Count ; i++ )
            {
                int off = 8 + i * ITEM_SIZE ;
                Items[i].Extent = new DRAROVEL_Extent( BitConverter.ToDouble( buf, off      ),
                                                       BitConverter.ToDouble( buf, off +  8 ),
                                                       BitConverter.ToDouble( buf, off + 16 ),
                                                       BitConverter.ToDouble( buf, off + 24 ) ) ;
                Items[i].Uid = BitConverter.ToInt32( buf, off + 32 ) ;
            }
            return res ;
        }

        /// <summary>
        /// Writes the page at the stream position.
        /// </summary>
        /// <returns>number of bytes written</returns>
        public int Write( Stream _stream )
        {
            byte[] buf = new byte[ PAGE_SIZE ] ;
            int cnt = Math.Min( Count, MAX_ITEMS ) ;
            BitConverter.GetBytes( PageType ).CopyTo( buf, 0 ) ;
            BitConverter.GetBytes( cnt ).CopyTo( buf, 4 ) ;
            for ( int i = 0 ; i < cnt ; i++ )
            {
                int off = 8 + i * ITEM_SIZE ;
                BitConverter.GetBytes( Items[i].Extent.XMin ).CopyTo( buf, off      ) ;
                BitConverter.GetBytes( Items[i].Extent.YMin ).CopyTo( buf, off +  8 ) ;
                BitConverter.GetBytes( Items[i].Extent.XMax ).CopyTo( buf, off + 16 ) ;
                BitConverter.GetBytes( Items[i].Extent.YMax ).CopyTo( buf, off + 24 ) ;
                BitConverter.GetBytes( Items[i].Uid ).CopyTo( buf, off + 32 ) ;
            }
            _stream.Write( buf, 0, PAGE_SIZE ) ;
            return PAGE_SIZE ;
        }
    }
}
