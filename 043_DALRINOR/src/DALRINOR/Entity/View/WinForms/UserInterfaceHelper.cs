/*
 * Implements the WinForms side of the UI helper interfaces by opening modal windows for editing
 * items, property inclusion, property instances and model lists. Creating an instance registers a
 * message-box helper and a credential helper on the static Core.UIHelper. Each method builds a
 * window, gives it a sizable tool-window border with no icon and shows it modally over the active
 * form. The window is disposed when the method finishes, and where a result is returned it is
 * converted to the core DialogResult.
 */
using DALRINOR.Common.PCL;
using static DALRINOR.Entity.Storage.UIDBHelper;
using static DALRINOR.Entity.View.Core.UIHelper;
using DALRINOR.WinForms.Controls;
using System.Collections.Generic;
using System.Threading.Tasks;
using System;
using System.Windows.Forms;
using DALRINOR.Entity.Storage;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms.EntityMirroring;

namespace DALRINOR.Entity.View.WinForms
{
    using DialogResult = Core.DialogResult;

    public class UserInterfaceHelper : IUIHelper, IUIDBHelper
    {
        public UserInterfaceHelper()
        {
            // These are static assignments, so every new instance replaces the helpers set by the
            // one before.
            Core.UIHelper.MessageBox = new  UserInterfaceHelperNonAsync();
            Core.UIHelper.CredentialHelper = new CredentialHelper();
        }

        #region IUIHelper

        #region Model List

        /// <summary>
        /// Passes null settings to the edit window.
        /// </summary>
        public async Task<DialogResult> EditItem(object container)
        {
            return await AddEditItem(ModelAddEditWindow.AddEditMode.Edit, null, container);
        }

        public async Task<DialogResult> EditItem(ICTTSettings settings, object container)
        {
            return await AddEditItem(ModelAddEditWindow.AddEditMode.Edit, settings, container);
        }
        public async Task<DialogResult> AddItem(ICTTSettings settings, object container)
        {
            return await AddEditItem(ModelAddEditWindow.AddEditMode.Add, settings, container);
        }
        /// <summary>
        /// ShowDialog blocks until the window closes. The result is cast on a thread-pool task, and
        /// the form is disposed after the await finishes. The enum cast goes by numeric value, so
        /// both DialogResult enums must share values.
        /// </summary>
        public async Task<DialogResult> AddEditItem(ModelAddEditWindow.AddEditMode mode, ICTTSettings settings, object container)
        {
            using (var form = new ModelAddEditWindow(mode, settings))
            {
                form.FormBorderStyle = FormBorderStyle.SizableToolWindow;
                form.ShowIcon = false;
                form.BindingContext = container;
                var res = form.ShowDialog(Form.ActiveForm);
                return await Task.Run(() => (DialogResult)res);
            }
        }

        #endregion

        #region Property Include

        /// <summary>
        /// Synchronous and returns nothing; the result of the dialog is not read.
        /// </summary>
        public void EditPropertyInclusion(IEnumerable<PropertyDefinitionWrapper> props)
        {
            using (var form = new PropertyIncludeManagerockContent(props))
            {
                form.FormBorderStyle = FormBorderStyle.SizableToolWindow;
                form.ShowIcon = false;
                form.ShowDialog(Form.ActiveForm);
            }
        }
        #endregion

        public async Task<DialogResult> EditPropertyInstances(ICTTSettings settings, IEnumerable<PropertyInstanceBase> instances)
        {
            // Uses the overload that takes instances and sets no BindingContext, so
            // InitializeWithoutBindingContext is called after the font is set and before the
            // window is shown.
            using (var form = new ModelAddEditWindow(ModelAddEditWindow.AddEditMode.Edit, instances, settings))
            {
                form.FormBorderStyle = FormBorderStyle.SizableToolWindow;
                form.ShowIcon = false;
                form.SetFontForAllControls();
                form.InitializeWithoutBindingContext();
                var res = form.ShowDialog(Form.ActiveForm);
                return await Task.Run(() => (DialogResult)res);
            }
        }

        #region IModelList
        /// <summary>
        /// Titles the list window from formTitle and passes settings along; the overload below does
        /// the same without settings.
        /// </summary>
        public async Task<DialogResult> EditModelList<T>(string formTitle, ICTTSettings settings, IModelList<T> bindableItems) where T : IDisplayModel, IDatabaseEntity, new()
        {
            using (var form = new ModelListAddEditWindow<T>(bindableItems, settings))
            {
                form.FormBorderStyle = FormBorderStyle.SizableToolWindow;
                form.ShowIcon = false;
                form.Text = formTitle;
                form.SetFontForAllControls();
                var res = form.ShowDialog(Form.ActiveForm);
                return await Task.Run(() => (DialogResult)res);
            }
        }
        /// <summary>
        /// Same as the overload above but builds the window from the items alone.
        /// </summary>
        public async Task<DialogResult> EditModelList<T>(string formTitle, IModelList<T> bindableItems) where T : IDisplayModel, IDatabaseEntity, new()
        {
            using (var form = new ModelListAddEditWindow<T>(bindableItems))
            {
                form.FormBorderStyle = FormBorderStyle.SizableToolWindow;
                form.ShowIcon = false;
                form.Text = formTitle;
                form.SetFontForAllControls();
                var res = form.ShowDialog(Form.ActiveForm);
                return await Task.Run(() => (DialogResult)res);
            }
        }
        #endregion

        #endregion
    }
}
