/*
 * Builds a map layer for custom point entities whose constructors and overrides pass straight
 * through to the entity-mirroring base layer. Cloning reloads a new layer by its view layer ID
 * through the static loader. The loader loads a general layer under a fixed layer name, hands its
 * data set to a new typed layer, copies the ID and visibility across, then disposes the general
 * layer.
 */
using DALRINOR.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Custom.OM.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using System.Collections.Generic;
using System.Drawing;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
	public class CustomPointMapLayer : EntityMirrorMapLayer<CustomPoint>
	{
		/// <summary>
		/// Uses the five-argument constructor with clone set to false.
		/// </summary>
		public CustomPointMapLayer(RoadsoftShapeDBSet<CustomPoint> dbSet, RoadsoftLayerType layer, string layerName, int viewLayerID)
			: this(dbSet, layer, layerName, viewLayerID, false)
		{
		}

		public CustomPointMapLayer(RoadsoftShapeDBSet<CustomPoint> dbSet, RoadsoftLayerType layer, string layerName, int viewLayerID, bool clone)
			: base(dbSet, layer, layerName, viewLayerID, clone)
		{
			RoadsoftShapeDBSetType = typeof(CustomPoint);
		}

		public override string GetAssetDescriptionForUID(int selUID)
		{
			return base.GetAssetDescriptionForUID(selUID);
		}

		public override Dictionary<string, string> GetEntityMirrorExportSelectStatements()
		{
			return base.GetEntityMirrorExportSelectStatements();
		}

		public override void ImportDataToLayer(ViewManager viewManager, Image image, IDBSet dbSet, IEnumerable<RSMapLayer> externals, RoadsoftModuleType module)
		{
			base.ImportDataToLayer(viewManager, image, dbSet, externals, module);
		}

		public override object Clone()
		{
			// Returns null when the loader finds no layer for this ID.
			return CustomPointMapLayer.Load(base.ID);
		}

		public static CustomPointMapLayer Load(int viewLayerID)
		{
			// Stays null if the base load returns null, so callers must check the result.
			CustomPointMapLayer customPointMapLayer = null;
			EntityMirrorMapLayer entityMirrorMapLayer = EntityMirrorMapLayer.Load(DALRINOR.Roadsoft.Custom.OM.PCL.App.CustomPoint.DBContext.CustomPoint.RoadsoftLayerType, "TTK_Custom_Point", viewLayerID);
			if (entityMirrorMapLayer != null)
			{
				// The cast throws InvalidCastException if the loaded data set is not a custom
				// point shape set.
				customPointMapLayer = new CustomPointMapLayer((RoadsoftShapeDBSet<CustomPoint>)entityMirrorMapLayer.DBSet, DALRINOR.Roadsoft.Custom.OM.PCL.App.CustomPoint.DBContext.CustomPoint.RoadsoftLayerType, "TTK_Custom_Point", viewLayerID);
				customPointMapLayer.ID = viewLayerID;
				customPointMapLayer.Visible = entityMirrorMapLayer.Visible;
				// Runs only after the data set and visibility have been taken from the general
				// layer.
				entityMirrorMapLayer.Dispose();
			}
			return customPointMapLayer;
		}
	}
}
