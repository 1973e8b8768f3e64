/*
 * Finds the entity types behind a database context that are marked as map shape layers and builds
 * one layer definition for each. A definition holds the context property, layer attribute, layer
 * defaults and shape fields. The list is built lazily on the first read of MapLayers and kept for
 * the manager's life. Each layer must declare shape fields named Label and ID, or initialization
 * throws. A separate static helper walks the context's DB sets to return the shape sets and switch
 * lookup sets to cached values.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using VELVATEC.Roadsoft.Core.EntityMirroring;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public class MapLayerDefinition
    {
        /// <summary>
        /// layerAttr must be non-null, since LayerDefaults is read from it here.
        /// </summary>
        public MapLayerDefinition(PropertyInfo propertyInfo, MapShapeLayerAttribute layerAttr, List<ShapeFieldLookupValue> shapeFields, 
                              Type shapeLayerObjectType)
        {
            PropertyInfo = propertyInfo;
            LayerDefaults = layerAttr.LayerDefaults;
            LayerAttribute = layerAttr;
            ShapeFields = shapeFields;
            ShapeLayerObjectType = shapeLayerObjectType;
        }

        public MapShapeLayerAttribute LayerAttribute { get; }
        public PropertyInfo PropertyInfo { get; }
        public LayerDefaultLookupValue LayerDefaults { get; }
        public List<ShapeFieldLookupValue> ShapeFields { get; }

        /// <summary>
        /// Gets the Type of the object containing the shape field (ie for horizontal curve, this object is HorizontalCurve)
        /// </summary>
        public Type ShapeLayerObjectType { get; }
    }

    public class MapLayerManager
    {
        private readonly DBContext _DBContext;
        /// <summary>
        /// Filled once by Initialize; MapLayers hands out this same list instance.
        /// </summary>
        private readonly List<MapLayerDefinition> _MapLayerDefs = new List<MapLayerDefinition>();

        private bool _IsInitialized;


        public MapLayerManager(DBContext dbContext)
        {
            _DBContext = dbContext;
        }

        public List<MapLayerDefinition> MapLayers
        {
            get
            {
                EnsureMapLayersInitialized();
                return _MapLayerDefs;
            }
        }

        public void EnsureMapLayersInitialized()
        {
            // The flag is set only after Initialize returns, so an initialization that throws
            // leaves it false.
            if (!_IsInitialized)
            {
                Initialize();
                _IsInitialized = true;
            }
        }

        private void Initialize()
        {
            // Each entry pairs a context property with the entity type of its DB set. layerAttr
            // below is never null because only types with the attribute are included.
            foreach (var kvp in GetMapShapeLayerModels(_DBContext))
            {
                var propInfo = kvp.Key;
                var layerType = kvp.Value;
                var layerAttr = layerType.GetTypeInfo().GetCustomAttribute<MapShapeLayerAttribute>();

                // Collect fields with shape values
                var shapeFields = CollectShapeFields(layerType);

                // This throws when no field is named "Label", so an empty field
                // list throws here.
                if (!shapeFields.Any(sf => sf.Name == "Label"))
                {
                    throw new MapLayerInitializationException("Label field not found");
                }

                // As above, this checks for a field named "ID"; a layer lacking "Label"
                // fails the earlier check first.
                if (!shapeFields.Any(sf => sf.Name == "ID"))
                {
                    throw new MapLayerInitializationException("ID field not found");
                }

                _MapLayerDefs.Add(new MapLayerDefinition(propInfo, layerAttr, shapeFields, layerType));
            }
        }

        private List<ShapeFieldLookupValue> CollectShapeFields(Type type)
        {
            var lookupValues = new List<ShapeFieldLookupValue>();

            // Each property carrying ShapeFieldAttribute yields one lookup value; a type with none
            // gives an empty list, which Initialize then rejects.
            foreach (var propInfo in type.GetRuntimeProperties())
            {
                var shapeFieldAttribute = propInfo.GetCustomAttribute<ShapeFieldAttribute>();

                if (shapeFieldAttribute != null)
                {
                    var lookupValue = shapeFieldAttribute.ToLookupValue();

                    lookupValues.Add(lookupValue);
                }
            }

            return lookupValues;
        }


        private static Dictionary<PropertyInfo, Type> GetMapShapeLayerModels(DBContext dbContext)
        {
            var propInfoMap = new Dictionary<PropertyInfo, Type>();

            foreach (var prop in dbContext.GetType().GetRuntimeProperties())
            {
                Type modelType;
                Type valueType;

                // The value type from this check, not modelType, decides whether the property
                // counts as a layer.
                if (dbContext.IsDBSetType(prop, out modelType, out valueType))
                {
                    var type = valueType;

                    if (IsMapShapeLayer(type))
                    {
                        propInfoMap.Add(prop, type);
                    }
                }
            }

            return propInfoMap;
        }

        /// <summary>
        /// Static and independent of MapLayers: it works from dbContext.DBSets rather than from
        /// context properties, and it changes cache settings on the sets as it goes.
        /// </summary>
        public static List<IRoadsoftShapeDBSet> GetMapShapeDBSets(DBContext dbContext)
        {
            var mapShapeLayers = new List<IRoadsoftShapeDBSet>();

            foreach (var dbSet in dbContext.DBSets)
            {
                // Only mirrorable shapes are allowed
                var type = dbSet.EntityInitializer.Type;

                if (IsMapShapeLayer(type))
                {
                    // A set whose entity type has MapShapeLayerAttribute must implement
                    // IRoadsoftShapeDBSet, or this cast throws InvalidCastException.
                    mapShapeLayers.Add((IRoadsoftShapeDBSet)dbSet);
                }


                // Lookup values should be cached locally (unless they have custom fields)
                if (type.IsLookupValue())
                {
                    dbSet.UseCachedValues = true;
                }

                // Ensure any ShapeLookup CustomFields are enabled to use cache values
                if (dbSet.CustomFieldHelper.HasCustomFields)
                {
                    // Every custom lookup field's own set is switched to cached values; the
                    // helper's set must be a CustomFieldsDBSet for this cast.
                    foreach (var e in ((CustomFieldsDBSet)dbSet.CustomFieldHelper.CustomFieldsDBSet).CustomLookupFields)
                    {
                        e.Value.DBSet.UseCachedValues = true;
                    }
                }
            }

            return mapShapeLayers;
        }

        private static bool IsMapShapeLayer(Type modelType)
        {
            var attr =
                modelType.GetTypeInfo().GetCustomAttribute<MapShapeLayerAttribute>();

            // True for any type carrying MapShapeLayerAttribute; the attribute's settings are not
            // checked.
            return attr != null;
        }
    }
}
