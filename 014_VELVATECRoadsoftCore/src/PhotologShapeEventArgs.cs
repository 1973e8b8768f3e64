/*
 * Two callbacks: one carries a photolog shape info with its sender, the other a photolog layer
 * with a uid.
 */
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Core
{
    public delegate void PhotologShapeInfoEventHandler(object sender, PhotologShapeInfo plInfo);
    public delegate void PhotologShapeEventHandler( PhotologMapLayer layer, int uid );

}
