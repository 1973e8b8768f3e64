using System.Collections .Generic ;

using LorlaRel .RTL ;

namespace Internal
{
    /// <summary>
    /// Represent a wrapper for a set of radio button controls.
    /// </summary>
    internal class T_PvlRadioButtonGroup : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRadioButtonGroup
    {

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_parent">
        /// Parent control
        /// </param>
        public T_PvlRadioButtonGroup ( PvlContextWinForms _parent
                   ) : base (  )
        {
            // The call is made first, before any state is set.
            v4J.C3EQ();

            // The base constructor takes no parent; the context is kept so buttons made later
            // share it.
            oContext = _parent ;
        }

        /// <summary>
        /// {@inheritDoc }
        /// </summary>
        public override LorlaRel .RENNORIX .PVL .DRAROVEL_PvlRadioButton CreateRadioButton (
        )
        {
        LorlaRel .RENNORIX .PVL .DRAROVEL_PvlRadioButton result ;
        
        // Each new button gets the group's context and is linked back to this group.
        result = new mA5( oContext as PvlContextWinForms ) ;
        result .Group = this;

        return result;
        }

    }

}
