/*
 * Holds one shape field definition that ShapeFieldLookup writes to and looks up in
 * zlkMAP_ShapeFields; only LayerType can be changed after construction.
 */
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL
{
   /// <summary>
   /// Lookup value for shape fields
   /// </summary>
   public class ShapeFieldLookupValue : LookupValue
   {
      #region Public Properties

      public RoadsoftLayerType LayerType { get; set; }

      public string Name { get; }

      public short FieldType { get; }

      public int Width { get; }

      public int Dec { get; }

      public bool Indexed { get; }

      #endregion

      #region Constructor(s)

      /// <summary>
      /// Takes the layer type as a short and converts it with a cast, for building a value from
      /// stored numbers with a known ID.
      /// </summary>
      public ShapeFieldLookupValue(int id, short layerType, string name, short fieldType, int width, int dec, bool indexed)
      {
         ID = id;
         LayerType = (RoadsoftLayerType)layerType;
         Name = name;
         FieldType = fieldType;
         Width = width;
         Dec = dec;
         Indexed = indexed;
      }

      /// <summary>
      /// An ID of -1 makes ShapeFieldLookup find and delete the value by its columns until Create
      /// assigns a real ID.
      /// </summary>
      public ShapeFieldLookupValue(RoadsoftLayerType layerType, string name,
         short fieldType, int width, int dec, bool indexed)
      {
         ID = -1;
         LayerType = layerType;
         Name = name;
         FieldType = fieldType;
         Width = width;
         Dec = dec;
         Indexed = indexed;
      }

      /// <summary>
      /// Leaves LayerType null, so it must be assigned before ShapeFieldLookup reads LayerType.ID.
      /// </summary>
      public ShapeFieldLookupValue(string name, short fieldType, int width, int dec, bool indexed)
      {
         ID = -1;
         Name = name;
         FieldType = fieldType;
         Width = width;
         Dec = dec;
         Indexed = indexed;
      }

      public ShapeFieldLookupValue() { }

      #endregion
   }
}
