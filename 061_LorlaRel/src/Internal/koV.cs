/*
 * Abstract list of DRAROVEL_CSAbstract entries whose additions and reinitialisation run while
 * holding the base list's thread lock. Init empties the list and then calls the subclass's ooeT to
 * refill it, so clearing and refilling happen under one lock.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
   internal abstract class koV : DRAROVEL_CSAbstractList
    {
      public koV()
         : base( null, true, false )
        {
        }
        /// <inheritdoc/>
        public virtual DRAROVEL_CSAbstract Add(int elcs, string b)
       {
            LockThread();
            DRAROVEL_CSAbstract result;
            try {
             // Stores the result of uniqueWkt for b and elcs, rather than b itself.
             result = new DRAROVEL_CSAbstract( elcs, uniqueWkt( elcs, b ) );
             base.Add( result );
            }
            finally {
               UnlockThread();
            }
            return result;
        }

        /// <summary>
         /// <inheritdoc/>
        /// </summary>
        public override void Init()
         {
            LockThread();
            try {
               Clear();
               ooeT();
            }
            finally {
               UnlockThread();
            }
         }

        /// <summary>
        /// Fills the list after it has been cleared.
        /// </summary>
        public abstract void ooeT();
   }
}
