/*
 * Sets MultiSampleType in place on a PresentParameters variable through a ref receiver.
 */
using SharpDX.Direct3D9;

namespace LorlaRel.D3D
{
    public static class TD3DPresentParametersExtender
    {
        public static void SetMultiSampleType( this ref PresentParameters _obj, 
                                              MultisampleType _mst )
        {
            _obj.MultiSampleType = _mst ;
        }
    }
}
