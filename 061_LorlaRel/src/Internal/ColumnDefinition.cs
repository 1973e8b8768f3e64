/*
 * Describes one table column: a name, a one-character type code, an item count and several index
 * and raster specifiers, all fixed by the constructor. Only the name, type and item count are read
 * back. GetColumnWidth combines the type and count into a byte width, ColumnSize exposes that
 * width as a property, and GetDescription joins the name and type into a short label.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

#pragma warning disable 1591

namespace Internal
{
    internal class ColumnDefinition
    {
        #region Export
        private string columnName ;
        private bool columnReserved = false ;
        private int columnItemCount ;
        private string columnOrder ;
        private char columnIdxSpecifier ;
        private string columnIdxMap ;
        private string columnRastZoomSpecifier ;
        private char columnType;
        private string columnRastScaleMinSpecifier ;
        #endregion // Export
        #region Public
        public string Name
        {
            get {
                return columnName;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public char GetColumnType(            )
        {
            return columnType;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public int GetItemCount(            )
        {
            return columnItemCount;
        }

        /// <summary>
        /// Multiplies the per-type value from Drf.RWuY by the item count. If Drf.RWuY gives 4 for
        /// the type and the count is 3, the width is 12. A count of 0 yields 0, and any negative
        /// count yields -1 without calling Drf.RWuY.
        /// </summary>
        internal int GetColumnWidth(  // get column width in bytes
                            )
        {
            ColumnDefinition this_ = this as ColumnDefinition ;
            int res ;

            if ( this_.GetItemCount( ) > -1 )
                res = Drf.RWuY( this_.GetColumnType( ) ) * this_.GetItemCount( ) ;
            else
            res = -1 ;

            return res ;
        }

        public int ColumnSize {
            get {
                ColumnDefinition this_ = this as ColumnDefinition ;

                return this_.GetColumnWidth( ) ;
            }
        }

        /// <summary>
        /// Produces the name followed by the type in parentheses, so a column "AREA" of type 'F'
        /// gives "AREA(F)".
        /// </summary>
        public string GetDescription(            )
        {
            ColumnDefinition this_ = this as ColumnDefinition ;
            string res = this_.Name + "(" + new string( this_.GetColumnType( ), 1 ) + ")" ;

            return res ;
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Stores every argument as given without any checks; columnReserved keeps its false
        /// default.
        /// </summary>
        public ColumnDefinition( string _columnName, char _columnType, int _columnItemCount, char _columnIdxSpecifier, string _columnIdxMap, string _columnRastScaleMinSpecifier, string _columnRastZoomSpecifier, string _columnOrder ) : base() {
                this.columnName  = _columnName ;
                this.columnType = _columnType ;
                this.columnItemCount = _columnItemCount ;
                this.columnIdxSpecifier = _columnIdxSpecifier ;
                this.columnIdxMap = _columnIdxMap ;
                this.columnRastScaleMinSpecifier = _columnRastScaleMinSpecifier ;
                this.columnRastZoomSpecifier = _columnRastZoomSpecifier ;
                this.columnOrder = _columnOrder ;
            }
        #endregion
    } // eof Class ColumnDefinition
}
