using System;

namespace DALRINOR.Common.PCL
{
    /// <summary>
    /// The form of BuildModelForView that the culvert custom fields form calls, by the titles of its table headers.
    /// </summary>
    public static class ModelViewTitleExtensions
    {
        /// <summary>
        /// The property list of the type (see CommonPCLTypeExtensions.BuildModelForView): the containing table's
        /// header title is the list's description, the table's header title its title.
        /// </summary>
        public static DynamicPropertyListBase BuildModelForView(this Type type, string containingTableHeaderTitle, string tableHeaderTitle)
        {
            return CommonPCLTypeExtensions.BuildModelForView(type, false, containingTableHeaderTitle, tableHeaderTitle);
        }
    }
}
