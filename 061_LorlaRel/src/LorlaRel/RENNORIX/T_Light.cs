/*
 * Copies a native Assimp light's name, type, placement vectors, size and three colors into public
 * fields.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using LorlaRel.RTL;

    internal class T_Light : T_Unmanaged
    {
        public String Name;
        public UInt32 LightType ;
        public T_aiVector3D Position ;
        public T_aiVector3D Direction ;
        public T_aiVector3D Up ;
        public T_aiVector2D Size ;
        public T_aiColor3D ColorDiffuse ;
        public T_aiColor3D ColorSpecular ;
        public T_aiColor3D ColorAmbient ;

        public T_Light(IntPtr _ptr)
        :base()
        {
          // With an invalid pointer every field keeps its type default, and Name stays null.
          if(!isValidPtr( _ptr ))
                  return;
          T_aiLight ptr =  marshalStructure<T_aiLight>(_ptr);
          
          Name           = fromAiString( ptr.Name ) ;
          // LightType is kept as the raw native number, with no mapping.
          LightType      = ptr.LightType ;
          Position       = ptr.Position ;
          Direction      = ptr.Direction ;
          Up             = ptr.Up ;
          Size           = ptr.Size ;
          ColorDiffuse   = ptr.ColorDiffuse ;
          ColorSpecular  = ptr.ColorSpecular ;
          ColorAmbient   = ptr.ColorAmbient ;
        }

    }
}
