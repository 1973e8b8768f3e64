using System;
using System.Collections.Generic;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Datum transformation by grid files: the latitude and longitude shifts are interpolated
    ///   in the grid that covers the point (T_CSGridShift reads the files, found by name in the
    ///   executable's folder, its Datums subfolder or the folder named by the metadata
    ///   DRAROVEL_CSTransformGridShift.Folder). Several files are separated by ';'. A point that no
    ///   grid covers, or a grid that cannot be read, is left unchanged.
    /// </summary>
    public abstract class DRAROVEL_CSTransformGridShift : DRAROVEL_CSTransformAbstract
    {
        internal string FGridFiles;
        private  List<T_CSGridShift> grids;

        protected DRAROVEL_CSTransformGridShift( int _epsg, string _wkt, int _method, int _ellipsoid,
                                             int _number, int _area, string _grid_files )
            : base( _epsg, _wkt, _method, _ellipsoid, _number, _area, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0 )
        {
            FGridFiles = _grid_files ?? "";
        }

        public override void Assign( object _source )
        {
            base.Assign( _source );
            DRAROVEL_CSTransformGridShift src = _source as DRAROVEL_CSTransformGridShift;
            if ( src != null )
            {
                FGridFiles = src.FGridFiles;
                grids = null;
            }
        }

        /// <summary>Names of the grid files, separated by ';'.</summary>
        public string GridFiles { get { return FGridFiles; } }

        /// <summary>
        ///   Grid (or sub-grid of a chain) that covers the point; null when none does.
        /// </summary>
        private T_CSGridShift gridFor( DRAROVEL_Point3D _ptg )
        {
            if ( grids == null )
            {
                List<T_CSGridShift> lst = new List<T_CSGridShift>();
                foreach ( string name in FGridFiles.Split( ';' ) )
                {
                    if ( name.Trim().Length == 0 )
                        continue;
                    T_CSGridShift g = null;
                    try
                    {
                        g = T_CSGridShift.Factory( name.Trim() );
                    }
                    catch ( EGIS_Exception )
                    {
                        g = null;
                    }
                    if ( g != null )
                        lst.Add( g );
                }
                grids = lst;
            }
            foreach ( T_CSGridShift first in grids )
            {
                for ( T_CSGridShift g = first; g != null; g = g.Chain )
                {
                    if ( _ptg.X >= g.Extent.XMin && _ptg.X <= g.Extent.XMax &&
                         _ptg.Y >= g.Extent.YMin && _ptg.Y <= g.Extent.YMax )
                        return g;
                }
            }
            return null;
        }

        public override void ToWGS3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            T_CSGridShift g = gridFor( _coords );
            if ( g != null )
                g.To_Ref( ref _coords );
        }

        public override void FromWGS3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            T_CSGridShift g = gridFor( _coords );
            if ( g != null )
                g.From_Ref( ref _coords );
        }
    }
}
