using DALRINOR.Roadsoft.Custom.OM.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
	/// <summary>
	/// The map layer of custom lines (the TTK_Custom_Line shapes), as CustomPointMapLayer is for custom points.
	/// </summary>
	public class CustomLineMapLayer : EntityMirrorMapLayer<CustomLine>
	{
		public CustomLineMapLayer(RoadsoftShapeDBSet<CustomLine> dbSet, RoadsoftLayerType layer, string layerName, int viewLayerID)
			: base(dbSet, layer, layerName, viewLayerID, false)
		{
			// Marks the layer's shapes as CustomLine records.
			RoadsoftShapeDBSetType = typeof(CustomLine);
		}

		/// <summary>
		/// Loads the layer of the saved view layer (a new one for -1); null when no layer is found for the ID.
		/// </summary>
		public static CustomLineMapLayer Load(int viewLayerID)
		{
			RoadsoftLayerType layerType = DALRINOR.Roadsoft.Custom.OM.PCL.App.CustomLine.DBContext.CustomLine.RoadsoftLayerType;
			CustomLineMapLayer customLineMapLayer = null;
			// A generic layer is loaded only to borrow its DB set and visibility; it is disposed once those are copied.
			EntityMirrorMapLayer entityMirrorMapLayer = EntityMirrorMapLayer.Load(layerType, "TTK_Custom_Line", viewLayerID);
			if (entityMirrorMapLayer != null)
			{
				customLineMapLayer = new CustomLineMapLayer((RoadsoftShapeDBSet<CustomLine>)entityMirrorMapLayer.DBSet, layerType, "TTK_Custom_Line", viewLayerID);
				customLineMapLayer.ID = viewLayerID;
				customLineMapLayer.Visible = entityMirrorMapLayer.Visible;
				entityMirrorMapLayer.Dispose();
			}
			return customLineMapLayer;
		}
	}
}
