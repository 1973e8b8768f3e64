using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
#if ARCGIS
    using Esri.ArcGISRuntime.Geometry;
    using Esri.ArcGISRuntime.UI.Controls;
#elif COREFX
#else
    using System.Windows.Forms;
#endif

    #region IGIS_EMR_Callback

    /// <summary>
    /// DRAROVEL_SDTSEMR_Extractor callback interface.
    /// </summary>
    public interface IGIS_EMR_Callback
    {
        /// <summary>
        /// Free the implementation.
        /// </summary>
        void Free();

        /// <summary>
        /// Create a new layer.
        /// </summary>
        /// <param name="_layer_name">Layer name</param>
        void AddNewLayer( string _layer_name );

        /// <summary>
        /// Add a new field.
        /// </summary>
        /// <param name="_name">Name</param>
        /// <param name="_alias">Alias</param>
        /// <param name="_type">Type </param>
        void AddField( string _name, string _alias, VariantType _type );

        /// <summary>
        /// Add a new row.
        /// </summary>
        /// <param name="_shape">Shape</param>
        void AddRow( DRAROVEL_Shape _shape );
    }
    #endregion

    #region IGIS_SEG_Callback

    /// <summary>
    /// DRAROVEL_SDTSSEG_Extractor callback interface.
    /// </summary>
    public interface IGIS_SEG_Callback
    {
        /// <summary>
        /// Free the implementation.
        /// </summary>
        void Free();

        /// <summary>
        /// Check if the layer is cached.
        /// </summary>
        /// <param name="_string">String</param>
        /// <param name="_file_start">Start file</param>
        /// <returns>
        /// True, false otherwise
        /// </returns>
        bool IsCached( string _string, int _file_start );

        /// <summary>
        /// Reset the cache.
        /// </summary>
        /// <param name="_string">String</param>
        /// <param name="_file_start">Start file</param>
        void ResetCache( string _string, int _file_start );

        /// <summary>
        /// Create a new layer.
        /// </summary>
        /// <param name="_layer_name">Layer name</param>
        void AddNewLayer( string _layer_name );

        /// <summary>
        /// Add a new row.
        /// </summary>
        /// <param name="_shape">Shape</param>
        void AddRow( DRAROVEL_Shape _shape );
    }
    #endregion

    #region IGIS_SDE_CustomTransformationProvider

    /// <summary>
    /// Interface conatining information about custom transformation to be used during retrieval and update process.
    /// </summary>
    public interface IGIS_SDE_CustomTransformationProvider
    {

        /// <summary>
        /// Retrieves a geometry transformer based on the current SDELayer.Name
        /// </summary>
        /// <param name="_direction">Direction the returned transformer will be used to transform • GEOMETRYTRANSFORMATION_REVERSE = Transforms a geometry from geometry space coordinates to world space coordinates. • GEOMETRYTRANSFORMATION_FORWARD = Transforms a geometry from world space coordinates to geometry space coordinates.</param>
        /// <returns>
        /// Custom transformation.
        /// </returns>
        DRAROVEL_SDE_CustomTransformationWrapper GetTransformation(int _direction);

        /// <summary>
        /// Determines if the current geometry column is configured to use a specific transformation for converting between world coordinates to the source coordinates and vice versa. If so then this function should return a non zero value.
        /// </summary>
        /// <returns>
        /// Result code.
        /// </returns>
        DRAROVEL_SDEResult HasConfiguration();
    }
    #endregion

    #region IGIS_SDT_RecordContainer

    /// <summary>
    /// Internal SDT RecordContainer callback interface.
    /// </summary>
    public interface IGIS_SDT_RecordContainer
    {
        /// <summary>
        /// Free the implementation.
        /// </summary>
        void Free();

        /// <summary>
        /// Add a new layer.
        /// </summary>
        /// <param name="_layer_name">Layer name</param>
        void AddNewLayer( string _layer_name );

        /// <summary>
        /// Add a new field.
        /// </summary>
        /// <param name="_field">Field</param>
        void AddField( DRAROVEL_SDTField _field );

        /// <summary>
        /// Add a new row.
        /// </summary>
        /// <param name="_shape">Shape</param>
        void AddRow( DRAROVEL_Shape _shape );
    }
    #endregion

    #region IGIS_Service

    /// <summary>
    /// Interface to build services
    /// </summary>
    public interface IGIS_Service
    {
        /// <summary>
        /// Called when thread about to be terminated.
        /// </summary>
        void Stop( );

        /// <summary>
        /// Default destructor
        /// </summary>
        void Free();

        /// <summary>
        /// Synchronize thread loop.
        /// </summary>
        /// <param name="_enter"> blocking enter and wait till lock </param>
        void SyncLoop(bool _enter);

        /// <summary>
        /// Signal thread loop.
        /// </summary>
        /// <param name="_timeout">Wait for exchange thread loop lock. -1 for infinity </param>
        /// <param name="_infinity"> Wait for exchange thread loop lock is complete</param>
        /// <returns>true if OK, False otherwise.</returns>
        bool Signaled(int _timeout, bool _infinity);
    }

    #endregion

    #region IGIS_Measure

    /// <summary>
    /// Client measurement tools.
    /// </summary>
    public interface IGIS_Measure
    {
        /// <summary>
        /// Default destructor
        /// </summary>
        void Free();

        /// <summary>
        /// Detect if any measurement tool is active.
        /// </summary>
        /// <returns>If true then measurment in progress</returns>
        bool IsBusy();

        /// <summary>
        /// Detect if any measurement tool is in Add part mode 
        /// in case of mouse move.
        /// </summary>
        /// <param name="_x">X pixel mouse coordinate.</param>
        /// <param name="_y">Y pixel mouse coordinate.</param>
        /// <returns>If true then measurment in progress</returns>
        bool IsMouseMove( int _x, int _y );

        /// <summary>
        /// Resets all measurement tools.
        /// </summary>
        void Reset();

        /// <summary>
        /// Assign next points in case of next part for MultiStep Measurments.
        /// </summary>
        void  NextPointSet();

        /// <summary>
        /// Add a new position point.
        /// </summary>
        /// <param name="_pt">Starting point</param>
        /// <returns>
        /// True if succeeded otherwise false.
        /// </returns>
        bool AddPoint( DRAROVEL_Point _pt );

        /// <summary>
        /// Modify the last position point in case of mouse move
        /// in multistep command.
        /// </summary>
        /// <param name="_x">X coordinate.</param>
        /// <param name="_y">Y coordinate.</param>
        void  OnMouseMove( int _x, int _y );

        /// <summary>
        /// Insert measurement tool.
        /// </summary>
        /// <param name="_name">Measurement name.</param>
        /// <param name="_tool">Class responsible for calculation.</param>
        void  Insert( String _name, object _tool );

        /// <summary>
        /// Remove measurement tool.
        /// </summary>
        /// <param name="_name">Measurement name.</param>
        void  Remove( String _name );

        /// <summary>
        /// Add a new position point in world coordinates (X,Y).
        /// </summary>
        /// <param name="_x">Position X</param>
        /// <param name="_y">Position Y</param>
        /// <returns>
        /// True if succeeded otherwise false.
        /// </returns>
        bool AddXY( double _x, double _y );

        /// <summary>
        /// Refresh measurements values
        /// </summary>
        void Refresh();

        #region Properties

        /// <summary>
        /// Viewer in which the Measure works.
        /// </summary>
        DRAROVEL_ViewerWnd  Viewer
        {
           get ;
           set ;
        }

        #endregion
    }
    #endregion

    #region IGIS_Model
    /// <summary>
    /// An internal class. Provides a core functionality for all MVC/MVP controls. 
    /// </summary>
    public interface IGIS_Model
    {
        /// <summary>
        /// Remove all subscribed events.
        /// </summary>
        /// <param name="_sender">sender</param>
        void UnsubscribeAll(object _sender);
    }
    #endregion

}
