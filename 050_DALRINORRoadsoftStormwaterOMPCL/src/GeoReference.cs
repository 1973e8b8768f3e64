using DALRINOR.Roadsoft.Shared.PCL;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL
{
    public class GeoReference : INotifyPropertyChanged
    {
        /// <summary>
        /// The shape type this GeoReference is for.
        /// </summary>
        public OMShapeType ShapeType { get; set; }

        /// <summary>
        /// The ID of the OM shape that this geo reference is for.
        /// </summary>
        public int ShapeUID { get; set; }

        #region event: INotifyPropertyChanged.PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Protected and virtual so subclasses can raise or reshape notification; ShapeType and
        /// ShapeUID are plain auto-properties and raise nothing themselves.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
