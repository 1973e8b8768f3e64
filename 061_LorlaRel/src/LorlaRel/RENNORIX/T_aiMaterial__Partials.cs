/*
 * Copies an Assimp material into managed form: each native property becomes a T_MaterialProperty
 * holding its raw bytes, and a T_Material indexes those properties by a name built from key,
 * semantic and index. The As* methods decode the raw bytes on demand according to the property
 * type. They return a fixed default when the type does not match or no data exists. T_Material
 * reaches its properties through its dictionary and frees them before freeing the dictionary
 * itself.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using LorlaRel.RTL;

    internal class T_MaterialProperty : T_Unmanaged
    {
        public string Name;
        public T_aiPropertyTypeInfo PropertyType;
        public Int32 TextureType ;
        public Int32 TextureIndex ;
        /// <summary>
        /// Byte length of RawData; 0 means RawData is null, and every As* method then returns its
        /// default.
        /// </summary>
        public Int32 RawDataCount;
        public Byte[] RawData;

        public T_MaterialProperty(IntPtr _ptr)
        :base()
        {
          if(!isValidPtr( _ptr ))
                  return;
          T_aiMaterialProperty ptr =  marshalStructure<T_aiMaterialProperty>(_ptr);
            // Key, semantic and index are joined with commas, so key "abc" with semantic 1 and
            // index 0 gives "abc,1,0"; properties that share a key still get different dictionary
            // names in T_Material.
            Name = LorlaRel.RTL.__Global.Format( "%s,%d,%d", new object[]{ fromAiString( ptr.Key ), ptr.Semantic, ptr.Index } ) ;
            // Only native types 1, 3, 4 and 5 are mapped; any other value leaves PropertyType
            // unchanged.
            switch( ptr.PType ) 
            {
                case 3 : PropertyType = T_aiPropertyTypeInfo.String ; break ;
                case 4 : PropertyType = T_aiPropertyTypeInfo.Integer ; break ;
                case 5 : PropertyType = T_aiPropertyTypeInfo.Buffer ; break ;
                case 1 : PropertyType = T_aiPropertyTypeInfo.Float ; break ;
            }
            TextureIndex = (Int32)ptr.Index;
            TextureType = (Int32)ptr.Semantic ;
            RawData = null ;
            RawDataCount = 0 ;
            if( (ptr.DataLength > 0) && isValidPtr( ptr.Data ) )
            {
                RawData = fromPtrArray<Byte>(ptr.Data, (Int32)ptr.DataLength) ;
                RawDataCount = (Int32)(ptr.DataLength) ;
            }
        }

        public String AsString()
        {
            int len ;

            if((PropertyType == T_aiPropertyTypeInfo.String) && (RawDataCount > 0))
            {
              // String data begins with a 4-byte length followed by that many UTF-8 bytes; on a
              // little-endian machine the bytes 03 00 00 00 'a' 'b' 'c' give "abc".
              len = BitConverter.ToInt32(RawData, 0) ;
              return System.Text.Encoding.UTF8.GetString( RawData, 4, len ) ;
            }
             else
            {
              return "" ;
            }
        }

        public unsafe T_aiColor4D AsColor()
        {
            float[] v = null as float[];
            int cnt ;
            int szC4D ;
            int szC3D ;
            T_aiColor4D result = new T_aiColor4D() ;

            // A Float property whose byte count fits neither color size leaves result with all
            // four channels at zero, while a non-Float or empty property yields opaque white
            // (1,1,1,1).
            if((PropertyType == T_aiPropertyTypeInfo.Float) && (RawDataCount > 0))
            {
              szC3D = sizeof( T_aiColor3D ) ;
              szC4D = sizeof( T_aiColor4D ) ;
              // The byte count alone chooses the layout: a count equal to sizeof(T_aiColor4D)
              // reads four floats at offsets 0, 4, 8 and 12.
              if(RawDataCount == szC4D)
              {
                cnt = (Int32)((RawDataCount/szC4D)) ;
                Array.Resize<float>( ref v, 4 ) ;
                v[0] = BitConverter.ToSingle(RawData, 0) ;
                v[1] = BitConverter.ToSingle(RawData, 4) ;
                v[2] = BitConverter.ToSingle(RawData, 8) ;
                v[3] = BitConverter.ToSingle(RawData, 12) ;
                result.r = v[0] ;
                result.g = v[1] ;
                result.b = v[2] ;
                result.a = v[3] ;
              }
               else if(RawDataCount == szC3D)
              {
                cnt = (Int32)((RawDataCount/szC3D)) ;
                System.Array.Resize<Single>( ref v, 3 ) ;
                v[0] = BitConverter.ToSingle(RawData, 0) ;
                v[1] = BitConverter.ToSingle(RawData, 4) ;
                v[2] = BitConverter.ToSingle(RawData, 8) ;
                result.r = v[0] ;
                result.g = v[1] ;
                result.b = v[2] ;
                // A three-float color gets alpha 1, so it comes out opaque.
                result.a = 1f ;
              }
            }
             else
            {
              result.r = 1f ;
              result.g = 1f ;
              result.b = 1f ;
              result.a = 1f ;
            }
            return result ;
        }

        public Single AsFloat()
        {
            if((PropertyType == T_aiPropertyTypeInfo.Float) && (RawDataCount > 0))
            {
              // Only the first float is read, so for a multi-float property such as a color this
              // returns its first channel.
              return BitConverter.ToSingle(RawData, 0) ;
            }
             else
            {
              return 0f ;
            }
        }

        public Int32 AsInteger()
        {
            if((PropertyType == T_aiPropertyTypeInfo.Integer) && (RawDataCount > 0))
            {
              // Only the first four bytes are read as one integer; a non-Integer or empty property
              // gives 0.
              return BitConverter.ToInt32(RawData, 0) ;
            }
             else
            {
              return 0 ;
            }
        }
    }
}

namespace LorlaRel.RENNORIX
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using LorlaRel.RTL;

    internal class T_Material : T_Unmanaged
    {
        /// <summary>
        /// Keyed by each property's composed Name; after construction the properties are reached
        /// through this dictionary, and doDestroy frees them from it.
        /// </summary>
        public LorlaRel.RTL.TDictionary<String,T_MaterialProperty> Properties;

        protected internal override void doDestroy()
        {

              if(Properties != null)
              {
                // Values are freed first, while the dictionary still exists to enumerate them; the
                // dictionary goes next and the base class last.
                foreach( var item in Properties )
                  LorlaRel.RTL.__Global.FreeObjectNotNil( item.Value ) ;
              }
              {
                object __o = Properties ;
                LorlaRel.RTL.__Global.FreeObject( ref __o ) ;
                Properties = (LorlaRel.RTL.TDictionary<System.String,LorlaRel.RENNORIX.T_MaterialProperty>)__o ;
                base.doDestroy();
              }
        }

        
        public T_Material(IntPtr _ptr)
        :base()
        {
          // With an invalid pointer or no properties, Properties stays null and doDestroy skips
          // the value loop.
          if(!isValidPtr( _ptr ))
                  return;
          T_aiMaterial ptr =  marshalStructure<T_aiMaterial>(_ptr);
  
            if( (ptr.NumProperties > 0) && isValidPtr(ptr.Properties) )
            {
              // The temporary list only gathers the converted properties for transfer into the
              // dictionary, and the finally frees it whether or not the conversion throws.
              TList<T_MaterialProperty> _Properties = new LorlaRel.RTL.TList<T_MaterialProperty>() ;
              try
              {
                  Properties  = new LorlaRel.RTL.TDictionary<String,T_MaterialProperty>() ;
                  _Properties.AddRange( fromPtrArray<T_MaterialProperty, T_aiMaterialProperty>(ptr.Properties, (Int32)ptr.NumProperties, true ));
                  if( _Properties != null )
                    foreach( var item in _Properties )
                      Properties.AddOrSetValue( item.Name, item ) ;
              }
              finally
              {
                Object __o = _Properties ;
                LorlaRel.RTL.__Global.FreeObject( ref __o ) ;
                _Properties = (LorlaRel.RTL.TList<T_MaterialProperty>)__o ;
              }
            }
        }

    }
}
