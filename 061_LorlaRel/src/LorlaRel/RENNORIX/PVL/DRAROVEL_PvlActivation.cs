/*
 * Shows an activation dialog and turns the user's choice into an integer result code. Activate
 * first checks that a Windows Forms or WPF assembly is already loaded, then builds an
 * Internal.ActivationForm from the application id, mode, license type, remaining days and build
 * date. It shows the form modally unless mode 2 says it need not appear. The nested MetaClass
 * singleton reports the type and constructs instances from a context.
 */
namespace LorlaRel.RENNORIX.PVL
{
    using System;
    using System.Windows.Forms;

    using LorlaRel.RENNORIX;


    /// <exclude/>
    public class DRAROVEL_PvlActivation
        : DRAROVEL_PvlObject
    {

        #region private
        /// <summary>
        /// Looks only at assemblies already loaded into the current AppDomain, matching
        /// System.Windows.Forms or PresentationFramework by simple name; nothing is loaded here.
        /// </summary>
        internal bool haveUIKitSupport(
            )
        {

            System.Reflection.Assembly[] assemblies = System.AppDomain.CurrentDomain.GetAssemblies();
            if( assemblies != null )
            {
                for( int i = 0; i < assemblies.Length; i++ )
                {
                    var ass = assemblies[i];

                    if( ass.GetName().Name == "System.Windows.Forms")
                        return true;
                    if( ass.GetName().Name == "PresentationFramework")
                        return true;

                }
            }


            return false;
        }
        #endregion

        #region public

        /// <summary>
        /// Returns 3 when no UI assembly is loaded, 1 when the dialog closes with anything but OK
        /// or Yes, 2 when Option4 is checked outside mode 2, and otherwise 0, including when mode 2
        /// skips the dialog or no option is checked.
        /// </summary>
        public int Activate(
            string _appId,
            int _operationMode,
            int _licenseType,
            int _daysLeft,
            string _buildDate
        )
        {
            if( ! haveUIKitSupport() )
            {
                return 3;
            }

            var act = new Internal.ActivationForm(null, _appId, _operationMode, _licenseType, _daysLeft, _buildDate);

            if( ( _operationMode == 2 ) && ! act.ShouldShow() )
            {
                return 0;
            }

            // DateTime.ToString without arguments formats with the current culture.
            act.SetDate(DateTime.Now.ToString());

            DRAROVEL_PvlModalResult modalResult = act.ShowModal();
            if ( ( modalResult == DRAROVEL_PvlModalResult.OK ) ||
                 ( modalResult == DRAROVEL_PvlModalResult.Yes )
               )
            {
                if( _operationMode == 2 )
                {
                    return 0 ;
                }
                else
                {
                    // Options 1 to 3 are tested before Option4, so any of them wins and gives 0.
                    if( act.Option1.Checked ||
                        act.Option2.Checked ||
                        act.Option3.Checked
                      )
                    {
                       return 0;
                    }

                    if( act.Option4.Checked )
                      return 2 ;
                }
            }
            else
            {
                return 1 ;
            }

            return 0;
        }
        #endregion

        #region constructors
        public DRAROVEL_PvlActivation(
            DRAROVEL_PvlContext _context
        )
            : base( _context )
        {
        }
        #endregion

        #region MetaClass
        public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
            return DRAROVEL_PvlActivation.MetaClass.Instance;
        }

        public class MetaClass
            : DRAROVEL_PvlObject.MetaClass
        {
            /// <summary>
            /// Shared instance returned by GetMetaClass; the protected internal constructor limits
            /// creation to this assembly and derived types.
            /// </summary>
            public static readonly MetaClass Instance = new MetaClass();

            protected internal MetaClass()
            {
            }


            public override System.Type ActualType()
            {
                return typeof(DRAROVEL_PvlActivation);
            }

            /// <summary>
            /// Factory that builds an activation object for the given context and returns it as
            /// object.
            /// </summary>
            public object @new(
                DRAROVEL_PvlContext _context
            )
            {
                return new DRAROVEL_PvlActivation(
                    _context
                );
            }
        }
        #endregion
    }
}
