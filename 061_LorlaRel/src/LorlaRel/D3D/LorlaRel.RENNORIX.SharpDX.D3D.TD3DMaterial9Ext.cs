/*
 * Extension setters for the Direct3D 9 Material struct, one for each colour term plus Power. The
 * ref receiver updates the caller's own variable, which affects rendering only after the material
 * is passed to the device, for example through SetMaterial.
 */
namespace LorlaRel.D3D
{
    public static class TD3DMaterial9Extender
    {
        public static void SetDiffuse( this ref SharpDX.Direct3D9.Material _obj, 
                                       SharpDX.Color4 _val )
        {
            _obj.Diffuse = _val ;
        }

        public static void SetAmbient( this ref SharpDX.Direct3D9.Material _obj, 
                                       SharpDX.Color4 _val )
        {
            _obj.Ambient = _val ;
        }

        public static void SetSpecular( this ref SharpDX.Direct3D9.Material _obj, 
                                       SharpDX.Color4 _val )
        {
            _obj.Specular = _val ;
        }

        public static void SetEmissive( this ref SharpDX.Direct3D9.Material _obj, 
                                       SharpDX.Color4 _val )
        {
            _obj.Emissive = _val ;
        }

        public static void SetPower( this ref SharpDX.Direct3D9.Material _obj, 
                                    float _val )
        {
            // Power is the specular exponent; a larger value gives a tighter highlight.
            _obj.Power = _val ;
        }
    }
}
