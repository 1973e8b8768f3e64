/*
 * Wraps a WinForms Button as a PVL modal button. doCreate builds the native button, scales its
 * height by the context's PPIFix and attaches it to the native parent taken from the context.
 * Caption, parent and focus all read and write the Button held in oControl, so each of them
 * depends on doCreate having stored one there. The Default property is fixed at false and ignores
 * writes. Explicit IGIS_PvlButton members forward to the protected accessors, and the nested
 * MetaClass creates instances through either constructor.
 */
using System;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;

namespace Internal
{
    /// <summary>
    /// WinForms implementation of a modal button.
    /// </summary>
    internal class ModalButtonWinForms : DRAROVEL_PvlControlWinForms, IGIS_PvlModalButton
    {

        #region Functions

        /// <inheritdoc/>
        protected internal override void doCreate(DRAROVEL_PvlContext _context)
        {
            oControl = new System.Windows.Forms.Button();
            (oControl as System.Windows.Forms.Button).Height = LorlaRel.RTL.__Global.RoundS((oControl as System.Windows.Forms.Button).Height * _context.PPIFix);
            (oControl as System.Windows.Forms.Control).Parent = _context.NativeParent as System.Windows.Forms.Control; // assign Parent
        }
        #endregion Functions

        #region Properties

		/// <summary>
		/// Caption set on any type of button class.
		/// </summary>
        protected internal string fget_Caption() { string retValue;
            retValue = (oControl as System.Windows.Forms.Button).Text;
            return retValue;
        }

        string IGIS_PvlButton.fget_Caption()
        {
            return fget_Caption();
        }

        protected internal  void fset_Caption (string _value ) {
            (oControl as System.Windows.Forms.Button).Text = _value;
        }

        void IGIS_PvlButton.fset_Caption(string _value)
        {
            fset_Caption(_value);
        }

        /// <summary>
        /// Always reports false, and fset_Default below discards its value, so this interface never
        /// makes the button a default button.
        /// </summary>
        protected internal bool fget_Default() { bool retValue;
            retValue = false;
            return retValue;
        }

        bool IGIS_PvlButton.fget_Default()
        {
            return fget_Default();
        }

        protected internal  void fset_Default (bool _value ) {
        }

        void IGIS_PvlButton.fset_Default(bool _value)
        {
            fset_Default(_value);
        }

        /// <summary>
        /// Returns the Button's Parent as an object, which is null when no parent is set.
        /// </summary>
        protected internal Object GetNativeParent()
        {
            Object result = (oControl as System.Windows.Forms.Button).Parent;

            return result;
        }

        /// <summary>
        /// A value that isn't a Control becomes null through the as cast, which detaches the button
        /// from its current parent.
        /// </summary>
        protected internal void SetNativeParent(Object _value)
        {
            (oControl as System.Windows.Forms.Button).Parent = _value as System.Windows.Forms.Control;
        }

        #endregion Properties

        /// <inheritdoc />
        public override void SetFocus(
        )
        {
            (oControl as System.Windows.Forms.Button).Focus();
        }

#region DRAROVEL_PVLBase

        /// <inheritdoc />
		public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			return ModalButtonWinForms.MetaClass.Instance;
		}

		public new class MetaClass : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms.MetaClass
		{
            new public static readonly MetaClass Instance;

			protected internal MetaClass() : base()
			{
			}

            static MetaClass()
            {
                // Built once when the nested class is first used; GetMetaClass returns this shared
                // instance.
                Instance = new ModalButtonWinForms.MetaClass();
            }

			override public System.Type ActualType()
			{
				return typeof(ModalButtonWinForms);
			}

			override public object @new(
				LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context,
				LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent
			)
			{
				return new ModalButtonWinForms(_context, _parent);
			}
			
			/// <summary>
			/// This overload passes the extra proxy object straight to the three-argument
			/// constructor.
			/// </summary>
			override public object @new(
				LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context,
				LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent,
                object _proxy
			)
			{
				return new ModalButtonWinForms(_context, _parent, _proxy);
			}
		}

		#endregion DRAROVEL_PVLBase

		#region Constructor, Destructor

		public ModalButtonWinForms(
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context,
			LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent
		)
			: base(
					_context,
					_parent)
		{
		}

		public ModalButtonWinForms(
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context,
			LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent,
            object _proxy
		)
			: base(
					_context,
					_parent,
                    _proxy)
		{
		}

        #endregion Constructor, Destructor
    }
}
