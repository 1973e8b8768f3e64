/*
 * Copies one embedded Assimp texture into managed memory, either as raw compressed bytes or as a
 * width-by-height array of texels, together with its format hint and file name.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using LorlaRel.RTL;

    internal class T_Texture : T_Unmanaged
    {
        public Boolean IsCompressed ;
        public UInt32 Width ;
        public UInt32 Height ;
        public T_aiTexel[] NonCompressedData ;
        public Byte[] CompressedData ;

        public String FormatHint ;
        public String FileName ;

        public T_Texture(IntPtr _ptr)
        :base()
        {
          if(!isValidPtr( _ptr ))
                  return;
          T_aiTexture ptr =  marshalStructure<T_aiTexture>(_ptr);
            // Assimp marks a compressed texture with Height 0, and Width then holds the byte
            // length of the compressed data.
            IsCompressed = (ptr.Height == 0) ;
            Int32 size ;
            if( IsCompressed )
            {
              // A compressed texture reports Width and Height as 0; its byte count is the length
              // of CompressedData when that array is present.
              Width = 0 ;
              Height = 0 ;
              if( (ptr.Width > 0) && isValidPtr(ptr.Data) )
              {
                size = (Int32)ptr.Width ;
                Array.Resize<Byte>( ref CompressedData, size ) ;
                CompressedData = fromPtrArray<Byte>(ptr.Data, (Int32)ptr.Width) ;
              }
            }
             else
            {
              Width = ptr.Width ;
              Height = ptr.Height ;
              // Counts texels as width*height, so 2x2 gives 4 entries; each T_aiTexel holds the
              // four bytes of one pixel.
              size = (Int32)(Width*Height) ;
              if( (size > 0) && isValidPtr( ptr.Data ) )
              {
                Array.Resize<T_aiTexel>( ref NonCompressedData, size ) ;
                NonCompressedData = fromPtrArray<T_aiTexel>(ptr.Data, size ) ;
              }
            }
            // Only the first three bytes of the hint are read as ASCII, so the bytes 'p','n','g'
            // give "png" and any longer hint is cut.
            FormatHint = System.Text.Encoding.ASCII.GetString(ptr.FormatHint, 0, 3 );
            FileName = fromAiString(  ptr.FileName ) ;
        }

    }
}
