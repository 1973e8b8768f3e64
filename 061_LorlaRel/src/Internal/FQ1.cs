/*
 * Factory whose CreateViewer override returns a new DRAROVEL_ViewerBmp on each call, typed as
 * object.
 */
using LorlaRel.RENNORIX.WinForms;

namespace Internal
{
    internal class FQ1 : LorlaRel.RENNORIX.DRAROVEL_ViewerBmpFactory
    {
        public override object CreateViewer()
        {
            object r = new DRAROVEL_ViewerBmp() ;
            return r ;
        }
        public FQ1() : base()
        {
        }

    }
}
