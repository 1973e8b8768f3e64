namespace Internal
{
    using System.Drawing;

    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;

    /// <summary>
    ///   Class simplyfied access to grid layer.
    /// </summary>
    internal class HydrologyGrid
    {
        #region Private

        /// <summary>
        ///   no-data value.
        /// </summary>
        internal float noData;
        /// <summary>
        ///   column count.
        /// </summary>
        internal int colCount;
        /// <summary>
        ///   row count.
        /// </summary>
        internal int rowCount;
        /// <summary>
        ///   cell size.
        /// </summary>
        internal DRAROVEL_Point pixelSize;
        /// <summary>
        ///   locked grid layer.
        /// </summary>
        internal LorlaRel.RENNORIX.DRAROVEL_LayerPixelLock gridLock;
        /// <summary>
        ///   the first row of the grid.
        /// </summary>
        internal int firstRow;
        /// <summary>
        ///   the number of the last row of the grid.
        /// </summary>
        internal int lastRow;
        /// <summary>
        ///   the first column.
        /// </summary>
        internal int firstCol;
        /// <summary>
        ///   the number of the last column.
        /// </summary>
        internal int lastCol;

        #endregion

        #region Internal

        internal float getCell(
          int _row,
          int _col
       )
        {
            // Row and column are relative to the lock; firstRow and firstCol turn them into
            // indexes of the locked array.
            float Result = gridLock.Grid[_row + firstRow][_col + firstCol];

            return Result;
        }

        internal void setCell(
          int _row,
          int _col,
          float _value
       )
        {
            gridLock.Grid[_row + firstRow][_col + firstCol] = _value;
        }

        internal int getCellInt(
          int _row,
          int _col
       )
        {
            HydrologyGrid a = this;
            // Integer reads round the float value with RoundS rather than truncating it.
            int Result = (int)( LorlaRel.RTL.__Global.RoundS( a.GetValue( _row, _col ) ) );

            return Result;
        }

        internal void setCellInt(
          int _row,
          int _col,
          int _value
       )
        {
            HydrologyGrid a = this;
            a.SetValue( _row, _col, (float)_value );
        }
        #endregion

        #region Constructor

        /// <summary>
        ///   Constructor with grid layer.
        /// </summary>
        /// <param name="_grid">
        ///   grid layer to use
        /// </param>
        public HydrologyGrid(
          LorlaRel.RENNORIX.DRAROVEL_LayerPixelLock _grid
          )
            : base()
        {
            gridLock = _grid;

            // The no-data value is taken once, from the parent layer, when the grid is built.
            noData = gridLock.Parent.NoDataValue;

            firstRow = gridLock.Bounds.Top;
            lastRow = gridLock.Bounds.Bottom;
            firstCol = gridLock.Bounds.Left;
            lastCol = gridLock.Bounds.Right;

            // Bounds are inclusive, hence the +1. Example: Top 10 and Bottom 19 give 10 rows.
            rowCount = lastRow - firstRow + 1;
            colCount = lastCol - firstCol + 1;

            // Grid[0] is read before Grid is tested for null, so the lock must hold a grid with at
            // least one row.
            int col = gridLock.Grid[ 0 ] != null ?
                      gridLock.Grid[ 0 ].Length :
                      0 ;
            int row = gridLock.Grid != null ?
                      gridLock.Grid.Length :
                      0;

            Point gridSize = LorlaRel.RTL.__Global.Point( col, row );

            // When the array is exactly the size of the bounds, it holds only the locked window,
            // so the offsets are moved to 0-based indexes. Otherwise the array is taken to cover
            // the whole layer, and the Bounds offsets are kept.
            if ( ( gridSize.X == colCount ) && ( gridSize.Y == rowCount ) )
            {
                firstRow -= gridLock.Bounds.Top;
                lastRow -= gridLock.Bounds.Top;
                firstCol -= gridLock.Bounds.Left;
                lastCol -= gridLock.Bounds.Left;
            }

            pixelSize = gridLock.PixelSize;
        }
        #endregion

        #region Public

        /// <summary>
        ///   Check if cell is withing data.
        /// </summary>
        /// <param name="_row">
        ///   cell's horizontal coordinate
        /// </param>
        /// <param name="_col">
        ///   cell's vertical coordinate
        /// </param>
        public bool IsInside(
          int _row,
          int _col
          )
        {
            HydrologyGrid g = this;
            // Coordinates are local: 0..height-1 and 0..width-1, whatever the lock offset is.
            bool Result = _row >= 0 && _row < g.GetHeight() && _col >= 0 && _col < g.GetWidth();
            return Result;
        }

        /// <summary>
        ///   Check if cell is no-data cell.
        /// </summary>
        /// <param name="_row">
        ///   cell's horizontal coordinate
        /// </param>
        /// <param name="_col">
        ///   cell's vertical coordinate
        /// </param>
        public bool IsNoData(
          int _row,
          int _col
          )
        {
            HydrologyGrid e = this;
            float value;
            bool Result = e.IsNoData( _row, _col, out value );
            return Result;
        }

        /// <summary>
        ///   Check if cell is no-data cell.
        /// </summary>
        /// <param name="_row">
        ///   cell's horizontal coordinate
        /// </param>
        /// <param name="_col">
        ///   cell's vertical coordinate
        /// </param>
        /// <param name="_value">
        ///   value of the cell
        /// </param>
        public bool IsNoData(
          int _row,
          int _col,
          out float _value
          )
        {
            HydrologyGrid e = this;
            _value = e.GetValue( _row, _col );
            // No-data is matched within 1e-7 rather than by exact float equality.
            bool Result = LorlaRel.RENNORIX.__Global.GisIsSameValue( _value, noData, 1e-7f );
            return Result;
        }

        /// <summary>
        ///   Check if cell is no-data cell.
        /// </summary>
        /// <param name="_row">
        ///   cell's horizontal coordinate
        /// </param>
        /// <param name="_col">
        ///   cell's vertical coordinate
        /// </param>
        /// <param name="_value">
        ///   value of the cell
        /// </param>
        public bool IsNoData(
          int _row,
          int _col,
          ref int _value
          )
        {
            HydrologyGrid f = this;
            float val;
            bool Result = f.IsNoData( _row, _col, out val );
            // The rounded value is returned even when the cell is no-data.
            _value = (int)( LorlaRel.RTL.__Global.RoundS( val ) );
            return Result;
        }

        /// <summary>
        ///   Set all cells to given value.
        /// </summary>
        /// <param name="_val">
        ///   value to set
        /// </param>
        public void Fill(
          float _val
          )
        {
            for ( int row = 0; row < GetHeight(); row++ )
            {
                for ( int col = 0; col < GetWidth(); col++ )
                    SetValue( row, col, _val );
            }
        }

        /// <summary>
        ///   Set all cells to no-data value.
        /// </summary>
        public void Clear(
          )
        {
            HydrologyGrid a = this;
            a.Fill( a.GetNoDataValue() );
        }

        /// <summary>
        ///   Fill layer with data, skip if no-data.
        /// </summary>
        /// <param name="_val">
        ///   value to set
        /// </param>
        /// <param name="_layer">
        ///   layer to use as no-data mask
        /// </param>
        public void FillMasked(
          float _val,
          HydrologyGrid _layer
          )
        {
            for ( int row = 0; row < GetHeight(); row++ )
            {
                for ( int col = 0; col < GetWidth(); col++ )
                {
                    // Cells that are no-data in the mask become no-data here; all other cells get
                    // _val.
                    if ( _layer.IsNoData( row, col ) )
                        SetNoData( row, col );
                    else
                        SetValue( row, col, _val );
                }
            }
        }

        /// <summary>
        ///   Fill layer with data where the mask layer reaches a given value.
        /// </summary>
        /// <param name="_val">
        ///   value to set
        /// </param>
        /// <param name="_diff">
        ///   minimum mask value
        /// </param>
        /// <param name="_layer">
        ///   layer to use as mask
        /// </param>
        public void FillThreshold(
            float _val,
            float _diff,
            HydrologyGrid _layer
          )
        {
            float current;

            for ( int row = 0; row < GetHeight(); row++ )
            {
                for ( int col = 0; col < GetWidth(); col++ )
                {
                    // A cell below _diff, or no-data in the mask, becomes no-data here; values
                    // equal to _diff are kept.
                    if ( ( _layer.IsNoData( row, col, out current ) )
                      || ( current < _diff )
                       )
                        SetNoData( row, col );
                    else
                        SetValue( row, col, _val );
                }
            }
        }

        /// <summary>
        ///   Set value at a given location to nodata.
        /// </summary>
        /// <param name="_row">
        ///   cell's horizontal coordinate
        /// </param>
        /// <param name="_col">
        ///   cell's vertical coordinate
        /// </param>
        public void SetNoData(
          int _row,
          int _col
          )
        {
            HydrologyGrid c = this;
            c.SetValue( _row, _col, noData );
        }

        /// <summary>
        ///   Retrieve cell value.
        /// </summary>
        /// <param name="_row">
        ///   cell's horizontal coordinate
        /// </param>
        /// <param name="_col">
        ///   cell's vertical coordinate
        /// </param>
        /// <returns>
        ///   value of cell
        /// </returns>
        public float GetValue(
          int _row,
          int _col
          )
        {
            HydrologyGrid c = this;
            return c.getCell( _row, _col );
        }

        /// <summary>
        ///   Assign a new value to the given cell.
        /// </summary>
        /// <param name="_row">
        ///   cell's horizontal coordinate
        /// </param>
        /// <param name="_col">
        ///   cell's vertical coordinate
        /// </param>
        /// <param name="_value">
        ///   value to store
        /// </param>
        public void SetValue(
          int _row,
          int _col,
          float _value
          )
        {
            HydrologyGrid d = this;
            d.setCell( _row, _col, _value );
        }

        public int GetIntValue(
        int _row,
        int _col
        )
        {
            HydrologyGrid c = this;
            return c.getCellInt( _row, _col );
        }

        public void SetIntValue(
          int _row,
          int _col,
          int _value
          )
        {
            HydrologyGrid d = this;
            d.setCellInt( _row, _col, _value );
        }

        /// <summary>
        ///   Retrieve no data cell value.
        /// </summary>
        /// <returns>
        ///   no data value
        /// </returns>
        public float GetNoDataValue()
        {
            return noData;
        }

        /// <summary>
        ///   Retrieve reference to the internal layer.
        /// </summary>
        /// <returns>
        ///   layer retrieved
        /// </returns>
        public DRAROVEL_LayerPixelLock GetLock()
        {
            return gridLock;
        }

        /// <summary>
        ///   Retrieve grid width (columns).
        /// </summary>
        /// <returns>
        ///   number of columns
        /// </returns>
        public int GetWidth()
        {
            return colCount;
        }

        /// <summary>
        ///   Retrieve grid height (rows).
        /// </summary>
        /// <returns>
        ///   number of rows
        /// </returns>
        public int GetHeight()
        {
            return rowCount;
        }

        /// <summary>
        ///   Retrieve grid cell size.
        /// </summary>
        public DRAROVEL_Point GetPixelSize()
        {
            return pixelSize;
        }
        #endregion
    }
}
