/*
 * Extension setters for the Direct3D 9 Light struct. Because the receiver is taken by ref, each
 * call changes the caller's own variable, and it can only be made on a variable, not on a property
 * value or other temporary.
 */
namespace LorlaRel.D3D
{
    public static class TD3DLight9Extender
    {
        public static void SetDiffuse( this ref SharpDX.Direct3D9.Light _obj, 
                                       SharpDX.Color4 _val )
        {
            _obj.Diffuse = _val ;
        }

        public static void SetAmbient( this ref SharpDX.Direct3D9.Light _obj, 
                                       SharpDX.Color4 _val )
        {
            _obj.Ambient = _val ;
        }

        public static void SetSpecular( this ref SharpDX.Direct3D9.Light _obj, 
                                       SharpDX.Color4 _val )
        {
            _obj.Specular = _val ;
        }

	}
}
