/*
 * Dockable window that shows shapes near a selection. Assigning a non-null SelectionData raises
 * PropertyChanged; the handler registered in the constructor then builds a SpatialMapSelection
 * from the data's map layers, units and shape, and passes it to the hosted control to fill its
 * property grid.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using VELVATEC.Roadsoft.Shared;
using LorlaRel.RENNORIX;
using System.Runtime.CompilerServices;

using DALRINOR.Common.Utils;

namespace VELVATEC.Roadsoft.Core
{
	public partial class NearbyShapesDockContent : RSLDCBaseDockableForm, INotifyPropertyChanged
	{
		private NearbyShapesSelectionData _SelectionData;

		public NearbyShapesDockContent()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.Text = ("Nearby Shapes");
			this.Icon = VELVATEC.Roadsoft.Core.Properties.Resources.info_icon;

			PropertyChanged += new PropertyChangedEventHandler(delegate(object sender, PropertyChangedEventArgs args)
			{
				if (args.PropertyName == "SelectionData" && _SelectionData != null)
				{
					UpdatePropertyGrid();
				}
			});
		}

		public NearbyShapesSelectionData SelectionData
		{
			get
			{
				return _SelectionData;
			}

			set
			{
				// Assigning null stores it but raises no event, so the grid keeps showing the
				// previous data.
				_SelectionData = value;

				if (_SelectionData != null)
				{
				    OnPropertyChanged("SelectionData");
				}
			}
		}

		private void UpdatePropertyGrid()
		{
		    // A new SpatialMapSelection is built on each change from the current data; the other
		    // arguments are passed as null.
		    var spatialMapSelection = new SpatialMapSelection(null, _SelectionData.MapLayers, _SelectionData.Units, _SelectionData.Shape, null, null);
            _SpatialReferenceShapesControl.PopulateSmartPropertyGrid(spatialMapSelection);
		}

		#region INotifyPropertyChanged implementation
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		private void OnPropertyChanged([CallerMemberName]string propertyName = null)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
	}
}
