using System;

namespace DALRINOR.Roadsoft.Shared.PCL
{
#pragma warning disable CS0618 // Type or member is obsolete
	[AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = false)]
	public sealed class TatukLayerNameAttribute : Attribute
	{
		private readonly string _LayerName;

		public TatukLayerNameAttribute(string layerName)
		{
			_LayerName = layerName;
		}

		public string LayerName { get { return _LayerName; } }
	}
#pragma warning restore CS0618 // Type or member is obsolete
}
