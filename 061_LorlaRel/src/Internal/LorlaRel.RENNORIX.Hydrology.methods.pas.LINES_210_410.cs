#pragma warning disable 1591

namespace Internal {
	using LorlaRel.RTL;
	using LorlaRel.RENNORIX;

	internal class HydrologyStreamProcessorFactory  
{
    /// <summary>
    /// Methods 0 and 3 use this processor and 1 and 2 use HydrologyAccumulationProcessor; any other value throws a
    /// bad-parameter error.
    /// </summary>
    public static HydrologyProcessor Create(
              DRAROVEL_BusyEventManager _busyEventManager,
              DRAROVEL_HydrologyStreamOrderMethod _method)
         { // function Create
            HydrologyProcessor processor; 
            DRAROVEL_HydrologyStreamOrderMethod method = _method;
            switch((int)method)
            {
               default: throw new EGIS_Exception(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_BADPARAM), "_method", 0);
               case 0: 
               case 3: processor = new HydrologyStreamProcessor(_busyEventManager);
                            break;
               case 1: 
               case 2: processor = new HydrologyAccumulationProcessor(_busyEventManager);
                            break;
            }
            return processor;
         } // function Create
}
}
