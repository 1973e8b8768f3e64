/*
 * Hosts a ModelEditControl in a centered window without minimize or maximize boxes, and closes
 * with DialogResult.Yes on save or Cancel on cancel. Both constructors build the control only when
 * BindingContextChanged fires, because the control is initialized from the bound object. The
 * second constructor also hands a stored property list to the control. Lookup-edit requests from
 * the control are re-raised through LookupEditRequested with this window as sender. Exceptions
 * thrown while building or closing are shown through CommonUtils.DisplayException rather than
 * propagated.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage;
using DALRINOR.WinForms.Controls;

namespace DALRINOR.Entity.View.WinForms
{
    public sealed class ModelAddEditWindow : BindingDockContent
    {
        /// <summary>
        /// The value's name is printed at the start of the window title.
        /// </summary>
        public enum AddEditMode
        {
            Add,
            Edit
        }
        public event EventHandler<LookupEditEventArgs> LookupEditRequested;
        /// <summary>
        /// Read only by the second constructor's title; the first constructor uses its mode
        /// parameter directly and leaves this at its default.
        /// </summary>
        private readonly AddEditMode _Mode;
        /// <summary>
        /// Property list handed to the edit control in the second construction path.
        /// </summary>
        private readonly IEnumerable<PropertyInstanceBase> _List;

        /// <summary>
        /// Builds the control from the bound object alone; a null settings object turns HasSettings
        /// off.
        /// </summary>
        public ModelAddEditWindow(AddEditMode mode, ICTTSettings settings) : base(settings)
        {
            if (settings == null)
            {
                HasSettings = false;
            }

            ShowIcon = true;
            MinimizeBox = false;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            
            BindingContextChanged += (sender, args) =>
            {
                try
                {
                    var modelEditControl = new ModelEditControl();
                    modelEditControl.Initialize(BindingContext);
                    modelEditControl.LookupEditRequested += (o, eventArgs) => OnLookupEditRequested(eventArgs.PropertyInfo, eventArgs.TargetInstance);
                    // Clamps the window height to 150..850 from the control's height: a control of
                    // 1000 gives 850, one of 100 gives 150, and one of 400 keeps 400.
                    Height = Math.Min(850, Math.Max(150, modelEditControl.Height));
                    Width = modelEditControl.Width;
                    modelEditControl.Saved += Save_Click;
                    modelEditControl.Canceled += Cancel_Click;
                    this.Controls.Add(modelEditControl);
                    modelEditControl.AdjustLabels();
                    Utilities.SetFontForAllControls(this);
                    // The title is the mode name followed by the display name of the bound
                    // object's type.
                    Text = $"{mode} {this.BindingContext.GetType().DisplayName()}";
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex);
                }
                
            };
        }

        /// <summary>
        /// Unlike the first constructor, a null settings object leaves HasSettings unchanged here.
        /// </summary>
        public ModelAddEditWindow(AddEditMode mode, IEnumerable<PropertyInstanceBase> list, ICTTSettings settings) : base(settings)
        {
            _Mode = mode;
            _List = list;

            ShowIcon = true;
            MinimizeBox = false;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            Utilities.SetFontForAllControls(this);
            BindingContextChanged += (sender, args) => {
                try
                {
                    // The null check guards only the title; the control is still built and
                    // initialized when BindingContext is null.
                    if (this.BindingContext != null)
                    {
                        Text = $"{_Mode} {this.BindingContext.GetType().DisplayName()}";
                    }
                    InitializeWithoutBindingContext(_List);
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex);
                }
            };
        }

        /// <summary>
        /// Gives each bound object type its own remembered window size; with nothing bound, all
        /// such windows share one key.
        /// </summary>
        protected override string SizeSettingKey
        {
            get
            {
                if (this.BindingContext != null)
                {
                    return "ActivityContentSizeConfig" + this.BindingContext.GetType().FullName;
                }
                return "ModelAddEditWindowSize";
            }
        }

        /// <summary>
        /// Lets a caller build the edit control from the stored list without waiting for
        /// BindingContextChanged.
        /// </summary>
        public void InitializeWithoutBindingContext()
        {
            InitializeWithoutBindingContext(_List);          
        }

        private void InitializeWithoutBindingContext(IEnumerable<PropertyInstanceBase> list)
        {
            var modelEditControl = new ModelEditControl();
            // The list is assigned before Initialize is called, and the width is left to AutoSize
            // rather than copied from the control.
            modelEditControl.PropertyList = list;
            modelEditControl.Initialize(BindingContext);
            modelEditControl.LookupEditRequested += (o, eventArgs) => OnLookupEditRequested(eventArgs.PropertyInfo, eventArgs.TargetInstance);
            Height = Math.Min(850, Math.Max(150, modelEditControl.Height));
            modelEditControl.Saved += Save_Click;
            modelEditControl.Canceled += Cancel_Click;
            Controls.Add(modelEditControl);
            modelEditControl.AdjustLabels();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        private void Save_Click(object sender, EventArgs e)
        {
            try
            {
                // Yes marks a save, so the caller can tell it apart from the Cancel set on the
                // other path.
                DialogResult = DialogResult.Yes;
                Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        private void OnLookupEditRequested(System.Reflection.PropertyInfo propertyInfo, object targetInstance)
        {
            // Forwards the control's request with this window as sender, so subscribers need not
            // know about the inner control.
            LookupEditRequested?.Invoke(this, new LookupEditEventArgs(propertyInfo, targetInstance));
        }
    }
}
