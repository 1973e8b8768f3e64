using System.Collections.Generic;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.WinForms
{
    /// <summary>
    /// Persistent form helper class.
    /// </summary>
    public class  DRAROVEL_PersistentForm
    {
        /// <summary>
        ///    Load data event.
        /// </summary>
        internal DRAROVEL_PersistentFormLoadEvent loadEvent;

        /// <summary>
        ///    Save data event.
        /// </summary>
        internal DRAROVEL_PersistentFormSaveEvent saveEvent;

        /// <summary>
        /// List of the helpers.
        /// </summary>
        internal TList<DRAROVEL_PersistentFormHelper> helpers;

        /// <summary>
        /// Create a PersistentForm object.
        /// </summary>
        public static DRAROVEL_PersistentForm Instance(
                                            )
        {
        // Lazy singleton kept in a global field; the first call also creates the helper list, so
        // it is never null after Instance returns. There is no locking.
        if( __Global.oPersistentForm == null )
                { 
                    __Global.oPersistentForm = new DRAROVEL_PersistentForm();
                    // Helpers register themselves here from their constructor, so this list has to
                    // exist before any helper is built.
                    __Global.oPersistentForm.helpers = new TList<DRAROVEL_PersistentFormHelper>();
                }

        return __Global.oPersistentForm;
        }

        /// <summary>
        ///    Event fired when persistence data should be read.
        /// </summary>
        /// <remarks>
        ///    On this event will LorlaRel trigger data loading defined by
        ///    PersistencyKey for each registered <see cref="DRAROVEL_PersistentFormHelper"></see> object.
        /// </remarks>
        public DRAROVEL_PersistentFormLoadEvent LoadEvent
        {
            get {
                return loadEvent;
            }
            set {
                // With no handler set, LoadState on every helper does nothing.
                loadEvent = value;
            }
        }
    }
}
