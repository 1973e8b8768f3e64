/*
 * Holds the image-viewer options for a photo log: an external viewer executable path plus three
 * flags, including whether to use the OS default viewer. Each setter raises PropertyChanged only
 * when the value really changes, so bound controls can track edits. The class is marked
 * Serializable, but its event field is excluded, so subscribers are not written out with the
 * settings. Equality is by object identity, consistent with the inherited hash code.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;


namespace VELVATEC.Roadsoft.Core.Plugins
{
	[Serializable]
	public class PhotologSlaveSettings : INotifyPropertyChanged
	{
        #region ------------------- ctors ----------------------------------

        /// <summary>
        /// Defaults turn on the OS default viewer and the one-viewer limit, start the executable
        /// path as an empty string, and leave SingleSelectionAutoView false.
        /// </summary>
        public PhotologSlaveSettings()
        {
            _UseDefaultOSViewer = true;
            _LimitToOneViewer = true;
            _ImageViewerExecutable = string.Empty;
        }

        #endregion ----------------- ctors and initialization ---------------

        #region --------------------- properties -------------------------

        public string ImageViewerExecutable
        {
            [DebuggerStepThrough]
            get { return _ImageViewerExecutable; }
            set
            {
                // String comparison here is ordinal equality, so setting "viewer.exe" twice raises
                // PropertyChanged once; each of the other setters follows the same change-only
                // rule.
                if (_ImageViewerExecutable != value)
                {
                    _ImageViewerExecutable = value;
                    OnPropertyChanged("ImageViewerExecutable");
                }
            }
        }
        private string _ImageViewerExecutable;

        public bool LimitToOneViewer
        {
            [DebuggerStepThrough]
            get { return _LimitToOneViewer; }
            set
            {
                if (_LimitToOneViewer != value)
                {
                    _LimitToOneViewer = value;
                    OnPropertyChanged("LimitToOneViewer");
                }
            }
        }
        private bool _LimitToOneViewer;

        public bool SingleSelectionAutoView
        {
            [DebuggerStepThrough]
            get { return _SingleSelectionAutoView; }
            set
            {
                if (_SingleSelectionAutoView != value)
                {
                    _SingleSelectionAutoView = value;
                    OnPropertyChanged("SingleSelectionAutoView");
                }
            }
        }
        private bool _SingleSelectionAutoView;

        public bool UseDefaultOSViewer
        {
            [DebuggerStepThrough]
            get { return _UseDefaultOSViewer; }
            set
            {
                if (_UseDefaultOSViewer != value)
                {
                    _UseDefaultOSViewer = value;
                    OnPropertyChanged("UseDefaultOSViewer");
                }
            }
        }
        private bool _UseDefaultOSViewer;

		#endregion ------------- end properties ---------------

		#region ----------------- Events -------------------------
		
        /// <summary>
        /// The field: target puts NonSerialized on the compiler-generated delegate field, so binary
        /// serialization skips the subscriber list, which may hold non-serializable objects such as
        /// forms.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
		
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying to a local first means a subscriber removing itself between the null check
            // and the call cannot cause a NullReferenceException.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Forwards to the public event, so handlers added through the interface or the class share
        /// one invocation list.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            [DebuggerStepThrough]
            add { PropertyChanged += value; }
            [DebuggerStepThrough]
            remove { PropertyChanged -= value; }
        }
		#endregion ----------------- Events -------------------------

		#region -------------------- Equality and formatting ----------------------------
        public override bool Equals(object obj)
        {
            return Equals(obj as PhotologSlaveSettings);
        }
        public bool Equals(PhotologSlaveSettings other)
        {
            // Only the same instance compares equal; two objects holding identical settings are
            // unequal.
            return !ReferenceEquals(other, null) && ReferenceEquals(other, this);
        }
        [DebuggerStepThrough]
        public static bool operator ==(PhotologSlaveSettings lhs, PhotologSlaveSettings rhs)
        {
            // A null left side is handled here because calling lhs.Equals would throw; null ==
            // null is true.
            if (ReferenceEquals(lhs, null))
            {
                return ReferenceEquals(rhs, null);
            }
            return lhs.Equals(rhs);
        }
        [DebuggerStepThrough]
        public static bool operator !=(PhotologSlaveSettings lhs, PhotologSlaveSettings rhs)
        {
            return !(lhs == rhs);
        }

        [DebuggerStepThrough]
        public override int GetHashCode()
        {
            // Uses the identity-based hash from object, matching the reference equality above.
            return base.GetHashCode();
        }
        [DebuggerStepThrough]
        public override string ToString()
        {
            // With the defaults this yields "Limit 1: True, UseDefault: True Viewer: ''";
            // SingleSelectionAutoView is not shown.
            return string.Format("Limit 1: {0}, UseDefault: {1} Viewer: '{2}'",
                                  _LimitToOneViewer.ToString(), _UseDefaultOSViewer.ToString(),
                                  _ImageViewerExecutable);
        }

		#endregion --------------- end Equality and formatting ------------------------
	}
}
