/*
 * Lets the Text property of the MaskedTextBox inside an InputMaskedTextBox be edited with that
 * MaskedTextBox's own editor. EditValue stores the outer context, the inner control and its Text
 * property descriptor. It then calls the inner editor with this object as both context and service
 * provider, and clears the fields afterwards. Through the explicit interface members, the inner
 * editor sees the inner MaskedTextBox as Instance and Text as PropertyDescriptor. Services,
 * container and change notifications go to the outer designer context.
 */
using ST = global::System.Threading;
using global::System;
using global::System.Collections.Generic;
using global::System.Text;
using global::System.Drawing.Design;
using global::System.ComponentModel;
using global::C1.Framework;
using global::System.Drawing;
using global::System.Windows.Forms;
using global::System.Diagnostics;
using global::System.Reflection;
using global::System.Windows.Forms.Design;
using global::System.IO;

namespace C1.Win.BrataRel.Design
{
    internal class InputMaskedTextEditor : UITypeEditor, IServiceProvider, ITypeDescriptorContext
    {
        private ITypeDescriptorContext _context;
        private PropertyDescriptor _pd;
        private MaskedTextBox _mtb;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context.Instance is InputMaskedTextBox)
            {
                _mtb = ((InputMaskedTextBox)context.Instance).MaskedTextBox;
                _context = context;
                _pd = TypeDescriptor.GetProperties(_mtb)["Text"];

                // Passing this in place of the received context is what redirects Instance and
                // PropertyDescriptor. The interface members read the fields, so they only work
                // while this call runs.
                value = (_pd.GetEditor(typeof(UITypeEditor)) as UITypeEditor).EditValue(this, this, value);

                _mtb = null;
                _context = null;
                _pd = null;
            }
            else
            {
                // Any other instance gets the plain UITypeEditor behaviour.
                value = base.EditValue(context, provider, value);
            }

            return value;
        }

        #region IServiceProvider Members

        object IServiceProvider.GetService(Type serviceType)
        {
            return _context.GetService(serviceType);
        }

        #endregion

        #region ITypeDescriptorContext Members

        IContainer ITypeDescriptorContext.Container
        {
            get 
            { 
                return _context.Container;
            }
        }

        object ITypeDescriptorContext.Instance
        {
            get
            {
                return _mtb;
            }
        }

        PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor
        {
            get
            {
                return _pd;
            }
        }

        bool ITypeDescriptorContext.OnComponentChanging()
        {
            return _context.OnComponentChanging();
        }

        void ITypeDescriptorContext.OnComponentChanged()
        {
            _context.OnComponentChanged();
        }

        #endregion
    }
}
