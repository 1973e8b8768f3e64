/*
 * A static hook for UI code: the extension method forwards to Helper, which must be assigned
 * first, or the call throws NullReferenceException.
 */
using System.Collections.Generic;
using DALRINOR.Entity.View.Core;

namespace DALRINOR.Entity.Storage
{
	public static class UIDBHelper
	{
		public interface IUIDBHelper : UIHelper.IUIHelper
		{
			void EditPropertyInclusion(IEnumerable<PropertyDefinitionWrapper> props);
		}

		public static IUIDBHelper Helper { get; set; }

		public static void EditPropertyInclusion(this IEnumerable<PropertyDefinitionWrapper> props)
		{
			Helper.EditPropertyInclusion(props);
		}
	}
}
