/*
 * Record whose clear sets Kind to Kl5.Layer and fills the name, color, PixelUnits and
 * Patt_numLines defaults, then calls base.clear. The constructor runs clear.
 */
namespace Internal
{
    using LorlaRel.RENNORIX;
    using System.Runtime;

    using LorlaRel.RTL;

    internal class KDE : yDu  {

        public KDE(
        ) {
            clear();
        }

        internal override void clear (
        )
        {
            Kind = Internal.Kl5.Layer ;
            Patt_name   = "CONTINUOUS" ;
            Color = new Internal.Ali(Internal.blR.ByLayer, 256) ;
            PixelUnits        = true ;
            Patt_numLines     = 31;
            base.clear();
        }

        public string Patt_name;
        /// <summary>
        /// This Ali field hides the inherited int Color, so code that sees the object as yDu
        /// reaches the other field.
        /// </summary>
        public new Internal.Ali Color;
        public bool PixelUnits;
        public int Patt_numLines;
        public string tagval;
        public string description;
        public Internal.Ulj handle;
    }
}
