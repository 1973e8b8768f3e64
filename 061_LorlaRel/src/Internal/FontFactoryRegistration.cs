/*
 * Constructing this class sets the global font helper to a new CLR font factory.
 */
using System.Linq.Expressions;

namespace Internal {
    internal class FontFactoryRegistration
    {
        public FontFactoryRegistration(
        )
        {
            LorlaRel.RENNORIX.__Global.FontHelper = new LorlaRel.RTL.DRAROVEL_FontFactoryCLR();
        }
    
    }
}
