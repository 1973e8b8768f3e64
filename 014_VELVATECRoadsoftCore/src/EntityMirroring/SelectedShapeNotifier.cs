using System;
using System.Windows.Forms;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>
    /// A basic implementation of the <see cref="ISelectedShapeNotifier"/> interface that notifies module forms of newly selected shapes.
    /// </summary>
    public class SelectedShapeNotifier : ISelectedShapeNotifier
    {
        /// <summary>
        /// The backing field for the <see cref="SelectedShape"/> property.
        /// </summary>
        private IMirrorableShapeEntity _SelectedShape;

        /// <summary>
        /// Constructs a new instance of the <see cref="SelectedShapeNotifier"/> class.
        /// </summary>
        /// <param name="moduleForm">The form object for this class's module</param>
        public SelectedShapeNotifier(Form moduleForm)
        {
            // The form is fixed at construction; ModuleManager is left null until a caller sets
            // it.
            ModuleForm = moduleForm;
        }

        /// <summary>
        /// Gets the form object for this notifier
        /// </summary>
        public Form ModuleForm { get; }

        /// <summary>
        /// Gets or sets the module manager responsible for this notifier
        /// </summary>
        public EntityMirrorRoadsoftModuleManager ModuleManager { get; set; }

        /// <summary>
        /// Gets or sets the currently selected shape from the map display.
        /// </summary>
        public IMirrorableShapeEntity SelectedShape
        {
            get => _SelectedShape;
            set
            {
                // The event is raised on every assignment, even when the same shape is assigned
                // again or the value is null, so handlers must tolerate repeated and null
                // selections.
                _SelectedShape = value;
                OnSelectedShapeChanged();
            }
        }

        /// <summary>
        /// Invoked when the selected shape is changed.
        /// </summary>
        protected virtual void OnSelectedShapeChanged() => SelectedShapeChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// Occurs when the selected shape in the main map has been changed.
        /// </summary>
        public event EventHandler SelectedShapeChanged;
    }
}
