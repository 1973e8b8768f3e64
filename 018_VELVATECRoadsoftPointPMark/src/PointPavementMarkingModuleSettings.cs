/*
 * Holds one serializable module setting, SimpleSelection, which defaults to true and raises a
 * property-change notification only when its value actually changes.
 */
using System;
using System.Diagnostics;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.PointPMark
{
	[Serializable]
	public class PointPavementMarkingModuleSettings : ModuleSettingsBase
	{
		public bool SimpleSelection
		{
			[DebuggerStepThrough()]
			get { return _SimpleSelection; }
			set
			{
				if (_SimpleSelection != value)
				{
					_SimpleSelection = value;
					OnPropertyChanged("SimpleSelection");
				}
			}
		}
		private bool _SimpleSelection = true;
	}
}
