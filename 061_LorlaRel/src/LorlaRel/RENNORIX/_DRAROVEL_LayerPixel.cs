using System;
using System.Threading;

using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Extendeted byte grid locking.
    /// </summary>
	public class T_byteGridLock
    {
        /// <summary>
        /// Locks start band.
        /// </summary>
        internal byte[][] aMain;

        /// <summary>
        /// Locks end band.
        /// </summary>
        internal float[][] aAux;

        /// <summary>
        /// Lock width.
        /// </summary>
        internal Int32 iWidth;

        /// <summary>
        /// Lock height.
        /// </summary>
        internal Int32 iHeight;

        /// <summary>
        /// Lock left margin.
        /// </summary>
        internal Int32 iW0;

        /// <summary>
        /// Lock top margin.
        /// </summary>
        internal Int32 iH0;

        /// <summary>
        /// Create and initialize lock.
        /// </summary>
        /// <param name="_lock">
        /// base lock
        /// </param>
        /// <param name="_bagl">
        /// create elevation grid as well
        /// </param>
        public T_byteGridLock( DRAROVEL_LayerPixelLock _lock, bool _bagl )
        {
            // Bounds.Width + 1 means the cell at Left + Width is still inside the grid. For
            // example, Left 10 and Width 4 give 5 columns, with indices 0..4 for columns 10..14.
            iWidth = _lock.Bounds.Width + 1 ;
			iHeight = _lock.Bounds.Height + 1;

			// Every accessor subtracts these origins, so callers pass layer coordinates rather
			// than grid indices. A coordinate outside the bounds throws IndexOutOfRangeException.
			iW0 = _lock.Bounds.Left;
			iH0 = _lock.Bounds.Top;

            
            {
                int i = 0;
                // Rows from _size onward get a new row of iWidth bytes. When aMain is null, every
                // row does. If the existing rows have another width, all rows are rebuilt from
                // zero.
                int _size = (int) ( ( aMain != null ) ? aMain.Length : 0 ) ;
                if( ( _size > 0 ) && ( aMain[0].Length != iWidth ) ) _size = 0 ;
                Array.Resize<byte[]>( ref aMain , iHeight ) ;
                int _end = iHeight - 1 ;
                for ( i = _size; i <= _end; ++i )
                {
                    Array.Resize<byte>(ref aMain[i] , iWidth ) ;
                }
            }
            // The elevation grid exists only when _bagl is true. Without it, GetElev and SetElev
            // throw NullReferenceException.
            if (_bagl)
            {
                int i = 0;
                int _size = (int) ( ( aAux != null ) ? aAux.Length : 0 ) ;
                if( ( _size > 0 ) && ( aAux[0].Length != iWidth ) ) _size = 0 ;
                Array.Resize<float[]>( ref aAux , iHeight ) ;
                int _end = iHeight - 1 ;
                for ( i = _size; i <= _end; ++i )
                {
                    Array.Resize<float>(ref aAux[i] , iWidth ) ;
                }
            }

            // Array.Resize keeps old contents in rows it keeps, so marks are cleared here.
            Reset();
        }

        /// <summary>
        /// Reset lock (defaults to 0).
        /// </summary>
        public void Reset()
        {
            int i, j;
            byte[] td;

            // iHeight is zero only when Bounds.Height is -1, and then there are no rows to clear.
            if (iHeight == 0)
                return;

            // Only the marks are cleared here; elevation values are left unchanged.
            for (j = 0; j <= iHeight - 1; j++)
            {
                td = aMain[j];
                for ( i = 0 ; i <= iWidth - 1 ; ++i )
                {
                    td[i] = 0;
                }
            }
        }

        /// <summary>
        /// Mark position as used.
        /// </summary>
        /// <param name="_w">
        /// width
        /// </param>
        /// <param name="_h">
        /// height
        /// </param>
        public void Mark
        (
            int _w,
            int _h
        )
        {
            aMain[_h-iH0][_w-iW0] = 1 ;
        }

        /// <summary>
        /// If position is marked as used.
        /// </summary>
        /// <param name="_w">
        /// width
        /// </param>
        /// <param name="_h">
        /// height
        /// </param>
        /// <returns>
        /// used
        /// </returns>
        public bool IsMarked
        (
            int _w,
            int _h
        )
        {
        	// Any nonzero byte counts as marked, not only the 1 written by Mark.
        	if (aMain[_h-iH0][_w-iW0] == 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Get elevation.
        /// </summary>
        /// <param name="_w">
        /// width
        /// </param>
        /// <param name="_h">
        /// height
        /// </param>
        /// <returns>
        /// elevation
        /// </returns>
        public float GetElev
        (
            int _w,
            int _h
        )
        {
            // Elevations start at 0 from allocation, so an unset cell reads as 0.
            return aAux[_h-iH0][_w-iW0];
        }

        /// <summary>
        /// Set elevation.
        /// </summary>
        /// <param name="_w">
        /// width
        /// </param>
        /// <param name="_h">
        /// height
        /// </param>
        /// <param name="_v">
        /// elevation
        /// </param>
        public void SetElev
        (
            int _w,
            int _h,
            float _v)
        {
            aAux[_h - iH0][_w - iW0] = _v;
        }
    }

    /// <summary>
    /// Extendeted single grid locking.
    /// </summary>
	public class T_singleGridLock
    {
        /// <summary>
        /// Locks main band.
        /// </summary>
        internal float[][] aMain;
        
        /// <summary>
        /// Lock width.
        /// </summary>
        internal Int32 iWidth;

        /// <summary>
        /// Lock height.
        /// </summary>
        internal Int32 iHeight;

        /// <summary>
        /// Lock left margin.
        /// </summary>
        internal Int32 iW0;

        /// <summary>
        /// Lock top margin.
        /// </summary>
        internal Int32 iH0;

        /// <summary>
        /// Create and initialize lock.
        /// </summary>
        /// <param name="_lock">
        /// base lock
        /// </param>
        public T_singleGridLock( DRAROVEL_LayerPixelLock _lock )
        {           
            // Same inclusive sizing as the byte grid. For example, Top 3 and Height 2 give rows
            // 3..5.
            iWidth = _lock.Bounds.Width + 1 ;
			iHeight = _lock.Bounds.Height + 1;

			iW0 = _lock.Bounds.Left;
			iH0 = _lock.Bounds.Top;
			
            {
                int i = 0;
                // Rows from _size onward get a new row of iWidth floats. When aMain is null, every
                // row does.
                int _size = (int) ( ( aMain != null ) ? aMain.Length : 0 );
                if( ( _size > 0 ) && ( aMain[0].Length != iWidth ) ) _size = 0 ;
                Array.Resize<float[]>( ref aMain , iHeight ) ;
                int _end = iHeight - 1 ;
                for ( i = _size; i <= _end; ++i )
                {
                    Array.Resize<float>(ref aMain[i] , iWidth ) ;
                }
            }

            // Every cell starts at -99999, which is the "no value" marker.
            Reset();
        }

        /// <summary>
        /// Reset lock (defaults to -99999).
        /// </summary>
        public void Reset()
        {
            int i, j;
            float[] td;

            if (iHeight == 0)
                return;

            for (j = 0; j <= iHeight - 1; j++)
            {
                td = aMain[j];
                for (i = 0; i <= iWidth - 1; i++)
                    td[i] = -99999;
            }
        }

        /// <summary>
        /// Mark position as used and set value.
        /// </summary>
        /// <param name="_w">
        /// width
        /// </param>
        /// <param name="_h">
        /// height
        /// </param>
        /// <param name="_v">
        /// value
        /// </param>
        public void Mark
        (
            int _w,
            int _h,
            float _v
        )
        {
            // Marking only stores the value. Marking with -99999 leaves the cell unchanged to any
            // check for -99999.
            aMain[_h-iH0][_w-iW0] = _v ;
        }

        /// <summary>
        /// Get value.
        /// </summary>
        /// <param name="_w">
        /// width
        /// </param>
        /// <param name="_h">
        /// height
        /// </param>
        /// <returns>
        /// value
        /// </returns>
        public float Value
        (
            int _w,
            int _h
        )
        {
            // Returns -99999 for cells never marked since the last Reset.
            return aMain[_h-iH0][_w-iW0] ;
        }
    }
}
