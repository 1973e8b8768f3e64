/*
 * Class attribute that names a map layer definition type and, in its constructor, creates an
 * instance of it to copy its layer defaults and image provider. The named type must derive
 * directly from MapLayerDefinition<T>. The other settings, such as linear referencing, offsets and
 * shape fields, are plain properties set where the attribute is applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DALRINOR.Entity;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class MapShapeLayerAttribute : Attribute
    {
        public Type Type { get; }
        public LinearReferenceType LinearReferenceType { get; set; } = LinearReferenceType.PointAsPoint;
        public bool AllowGeoReferenceOnly { get; set; }
        public LinearReferenceOffsetOption OffsetOptions { get; set; } = LinearReferenceOffsetOption.All;
        public LayerDefaultLookupValue LayerDefaults { get; set; }
        public string ImageSource { get; set; } = "";
        public IEnumerable<ShapeFieldLookupValue> ShapeFields { get; set; }
        public bool IsLDCSupported { get; set; } = true;

        public MapShapeLayerAttribute(Type type)
        {
            Type = type;
            Type baseType = type.GetTypeInfo().BaseType;
            // Only the immediate base is checked. RoadLayer : MapLayerDefinition<RoadLayer>
            // passes, but a class deriving from RoadLayer fails here, because RoadLayer is not
            // generic.
            if (!baseType.GetTypeInfo().IsGenericType)
                throw new InvalidCastException("type must be a direct subclass of " + typeof(MapLayerDefinition<>).Name);

            // A generic base other than MapLayerDefinition<> is rejected as well.
            if (baseType.GetGenericTypeDefinition() != typeof(MapLayerDefinition<>))
                throw new InvalidCastException("type must be a subclass of " + typeof(MapLayerDefinition<>).Name);

            // Activator needs a public parameterless constructor on the type and throws if there
            // is none. The instance is used only to read its two values.
            MapLayerDefinition instance = (MapLayerDefinition)Activator.CreateInstance(type);
            this.LayerDefaults = instance.LayerDefaults;
            this.ImageProvider = instance.ImageProvider;
        }

        public ImageProvider ImageProvider { get; }
        public abstract class MapLayerDefinition
        {
            public abstract LayerDefaultLookupValue LayerDefaults { get; protected set; }
            public abstract ImageProvider ImageProvider { get; }
        }

        //Note: T should always derive from itself if this method comes into play, otherwise who knows what will break
        public abstract class MapLayerDefinition<T> : MapLayerDefinition where T : MapLayerDefinition<T>, new()
        {
            /// <summary>
            /// Derived definitions pass their defaults here, since LayerDefaults has only a
            /// protected setter.
            /// </summary>
            protected MapLayerDefinition(LayerDefaultLookupValue defaults)
            {
                this.LayerDefaults = defaults;
            }

            public override LayerDefaultLookupValue LayerDefaults { get; protected set; }

            public IEnumerable<PropertyInfo> ShapeFields { get; protected set; }
        }
    }
}
