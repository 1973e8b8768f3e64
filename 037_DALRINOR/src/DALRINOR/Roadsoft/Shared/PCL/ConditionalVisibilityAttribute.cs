/*
 * Attribute holding one boolean that is fixed by the constructor and read back through
 * ConditionalVisibility. It may appear once on any element and is not inherited.
 */
using System;
using System.Linq;

namespace DALRINOR.Roadsoft.Shared.PCL
{
	[AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = false)]
	public sealed class ConditionalVisibilityAttribute : Attribute
	{
		private readonly bool _ConditionalVisibility;

		public ConditionalVisibilityAttribute(bool conditionalVisibility)
		{
			_ConditionalVisibility = conditionalVisibility;
		}

		public bool ConditionalVisibility { get { return _ConditionalVisibility; } }
	}
}
