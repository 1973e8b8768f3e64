using System;

using static LorlaRel.RENNORIX.__Global;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// An R-tree page in memory: its stored data, its address and the path of pages above it.
    /// </summary>
    public class DRAROVEL_RTreePage : IDisposable
    {
        public DRAROVEL_RTreePageData pghdr = new DRAROVEL_RTreePageData() ;
        public long                   Page  ;
        public DRAROVEL_Stack<int>    stack = new DRAROVEL_Stack<int>() ;

        /// <summary>
        /// Number of items.
        /// </summary>
        public int Count
        {
            get { return pghdr.Count ; }
        }

        /// <summary>
        /// True if the items are shapes, not pages.
        /// </summary>
        public bool IsLeaf
        {
            get { return pghdr.PageType == 2 ; }
        }

        /// <summary>
        /// True if no page stands above.
        /// </summary>
        public bool IsRoot
        {
            get { return stack.Count == 0 ; }
        }

        /// <summary>
        /// True if the page can take no more items.
        /// </summary>
        public bool IsFull
        {
            get { return pghdr.Count >= DRAROVEL_RTreePageData.MAX_ITEMS ; }
        }

        /// <summary>
        /// Item at given position.
        /// </summary>
        public DRAROVEL_RTreeItem get_Item( int _pos )
        {
            return pghdr.Items[ _pos ] ;
        }

        /// <summary>
        /// Extent of the item at given position.
        /// </summary>
        public DRAROVEL_Extent get_Extent( int _pos )
        {
            return pghdr.Items[ _pos ].Extent ;
        }

        /// <summary>
        /// Position of the item with the uid of given item.
        /// </summary>
        /// <returns>position or -1</returns>
        public long FindUid( DRAROVEL_RTreeItem _item )
        {
            for ( int i = 0 ; i < pghdr.Count ; i++ )
              if ( pghdr.Items[i].Uid == _item.Uid )
                return i ;
            return -1 ;
        }

        /// <summary>
        /// Extent of all items.
        /// </summary>
        public DRAROVEL_Extent MaxExtent()
        {
            if ( pghdr.Count == 0 )
              return GisNoWorld() ;
            DRAROVEL_Extent ext = pghdr.Items[0].Extent ;
            for ( int i = 1 ; i < pghdr.Count ; i++ )
              ext = GisMaxExtent( ext, pghdr.Items[i].Extent ) ;
            return ext ;
        }

        /// <summary>
        /// Inserts an item at given position.
        /// </summary>
        public void InsertOnPos( DRAROVEL_RTreeItem _item, int _pos )
        {
            Array.Copy( pghdr.Items, _pos, pghdr.Items, _pos + 1, pghdr.Count - _pos ) ;
            pghdr.Items[ _pos ] = _item ;
            pghdr.Count++ ;
        }

        /// <summary>
        /// Deletes the item at given position.
        /// </summary>
        public void DeleteOnPos( int _pos )
        {
            if ( _pos < 0 || _pos >= pghdr.Count )
              return ;
            Array.Copy( pghdr.Items, _pos + 1, pghdr.Items, _pos, pghdr.Count - _pos - 1 ) ;
            pghdr.Count-- ;
        }

        /// <summary>
        /// Moves half of the items, the upper ones along the wider axis, to given page.
        /// </summary>
        public void Split( DRAROVEL_RTreePage _pg )
        {
            DRAROVEL_Extent ext = MaxExtent() ;
            bool byX = ( ext.XMax - ext.XMin ) >= ( ext.YMax - ext.YMin ) ;
            DRAROVEL_RTreeItem[] items = new DRAROVEL_RTreeItem[ pghdr.Count ] ;
            Array.Copy( pghdr.Items, items, pghdr.Count ) ;
            Array.Sort( items, ( a, b ) => byX
              ? ( a.Extent.XMin + a.Extent.XMax ).CompareTo( b.Extent.XMin + b.Extent.XMax )
              : ( a.Extent.YMin + a.Extent.YMax ).CompareTo( b.Extent.YMin + b.Extent.YMax ) ) ;
            int half = items.Length / 2 ;
            pghdr.Count = 0 ;
            _pg.pghdr.Count = 0 ;
            for ( int i = 0 ; i < items.Length ; i++ )
              if ( i < half ) InsertOnPos( items[i], pghdr.Count ) ;
              else _pg.InsertOnPos( items[i], _pg.pghdr.Count ) ;
        }

        /// <summary>
        /// Releases the path stack.
        /// </summary>
        public void Dispose()
        {
            stack?.Clear() ;
        }
    }
}
