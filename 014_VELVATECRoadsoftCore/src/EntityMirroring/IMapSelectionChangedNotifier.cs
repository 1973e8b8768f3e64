/*
 * Tracks the selected shapes on each map layer. Shapes are added as shapes but removed by id. The
 * remove call returns a bool. MapSelections gives the selected ids of every layer.
 */
using System.Collections.Generic;
using LorlaRel.RENNORIX;


namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    public interface IMapSelectionChangedNotifier : System.IDisposable
    {
        /// <summary>
        /// Takes the shape's id, not the shape that AddShapeSelection was given.
        /// </summary>
        bool RemoveShapeSelection( DRAROVEL_LayerVector layer, int id );

        event System.EventHandler MapSelectionChanged;

        void AddShapeSelection( DRAROVEL_LayerVector layer, DRAROVEL_Shape shape );

        IEnumerable<int> LayerSelections( DRAROVEL_LayerVector layer );

        IReadOnlyDictionary<DRAROVEL_LayerVector, IEnumerable<int>>  MapSelections { get; }
    }
}
