using System;
using System.Linq;

using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.WinForms
{
    /// <summary>
    /// PersistentForm helper class.
    /// </summary>
    public abstract class  DRAROVEL_PersistentFormHelper : System.Object, IGIS_PersistentForm
    {
    #region types

    /// <summary>
    /// Meta class extension allowing to create new descendancies.
    /// </summary>
    public class MetaClass
    {
        /// <summary>
        /// Instance of the meta class, allowing creation of new helper.
        /// </summary>
        public static readonly MetaClass Instance;

        /// <summary>
        /// Instance of meta class.
        /// </summary>
        static MetaClass()
        {
            // One shared instance describes the base helper type; subclasses override GetMetaClass
            // to return their own.
            Instance = new MetaClass();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        protected internal MetaClass() : base() {}

        /// <summary>
        /// Actual type of the helper represented by meta class instance.
        /// </summary>
        /// <returns>
        /// Type.
        /// </returns>
        virtual public System.Type ActualType()
        {
            return typeof( DRAROVEL_PersistentFormHelper );
        }

        /// <summary>
        /// String operator return type of a meta class.
        /// </summary>
        /// <param name="aInst">
        /// meta class instance </param>
        /// <returns>
        /// Type
        /// </returns>
        public  static implicit operator System.Type(MetaClass aInst)
        {
            // Lets a meta class instance be used directly where a System.Type is expected.
            return aInst.ActualType();
        }

        /// <summary>
                /// Create a new helper.
                /// </summary>
                /// <param name="_key">
                /// string specifying binding key
                /// </param>
                /// <returns>
                /// Object.
                /// </returns>
                virtual public object @new( string _key ) {throw new Exception( "abstract method" );}
    }

    #endregion

    /// <summary>
    /// Binding key.
    /// </summary>
    internal string key;

    internal  String itemKey()
    {
        String result = key;

        return result;
    }

    string IGIS_PersistentForm.itemKey()
    {
       return itemKey();
    }
    internal  String itemValue()
    {
        DRAROVEL_PersistentFormHelper self = this;


        // The value saved for this key is whatever text the subclass returns as its State.
        String result = self.State;

        return result;
    }

    string IGIS_PersistentForm.itemValue()
    {
       return itemValue();
    }


        /// <summary>
        ///  Constructs DRAROVEL_PersistentFormHelper.
        /// </summary>
        /// <param name="_key">
        ///     binding key for helper
        /// </param>
        public DRAROVEL_PersistentFormHelper(
                                    String _key
                                 )
        {
            this.key = _key;
            // Every helper is added to the shared list as soon as it is constructed, and nothing
            // shown here ever removes it.
            DRAROVEL_PersistentForm.Instance().helpers.Add(this);
        }

        /// <summary>
        ///   Load settings from defined source.
        /// </summary>
        public void LoadState()
        {
            DRAROVEL_PersistentFormHelper self = this;


            // An empty key means no persistence, so loading is skipped; a null key is not caught
            // by this check and is passed to the event.
            if (self.PeristencyKey == "") return; 

            if (DRAROVEL_PersistentForm.Instance().LoadEvent != null)
            {
                // The returned text is handed straight to the subclass's fset_State, which must
                // cope with whatever the handler returns, including null.
                self.State = DRAROVEL_PersistentForm.Instance().LoadEvent(self.PeristencyKey);
            }
        }

        /// <summary>
        ///    Reads textual state of a control.
        /// </summary>
        /// <returns>
        ///    State.
        /// </returns>
        protected internal abstract String fget_State();

        /// <summary>
        ///    Sets textual state of a control.
        /// </summary>
        /// <param name="_value">
        ///    state
        /// </param>
        protected internal abstract void fset_State( String _value );

        /// <summary>
        /// Event source identifier.
        /// </summary>
        public String PeristencyKey{
            get{return key;}
        }


        /// <summary>
        ///    Textual state of a control.
        /// </summary>
        public String State {
            get {
                    return fget_State();
            }
            set {
                    fset_State(value);
            }
        }

            /// <summary>
        /// Constructs the helper medatata overriding the specific methods.
        /// </summary>
        /// <returns>
        /// Helper meta information.
        /// </returns>
        virtual public DRAROVEL_PersistentFormHelper.MetaClass GetMetaClass()
        {
            return DRAROVEL_PersistentFormHelper.MetaClass.Instance;
        }
}
}
