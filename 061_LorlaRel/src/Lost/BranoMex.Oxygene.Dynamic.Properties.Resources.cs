namespace BranoMex.Oxygene.Dynamic.Properties
{
    /// <summary>
    /// Messages of the dynamic binders (the binders' resource strings; no resource file for them is in
    /// the tree). The placeholders are filled by the callers with String.Format.
    /// </summary>
    internal static class Resources
    {
        internal static string strAmbigiousOverload { get { return "Ambiguous overload: {0}"; } }
        internal static string strCannotInvokeNonDelegate { get { return "Cannot invoke {0}: it is not a delegate"; } }
        internal static string strInvalidIndexedFieldType { get { return "Field type {0} of {1} cannot be indexed"; } }
        internal static string strInvalidOperands { get { return "Invalid operands for this operator"; } }
        internal static string strInvalidOperator { get { return "Invalid operator"; } }
        internal static string strNoConstructors { get { return "No constructor matches these parameters"; } }
        internal static string strNoDefaultProperty { get { return "No default property"; } }
        internal static string strNoIndexedProperties { get { return "No indexed properties on {0}"; } }
        internal static string strNoMethodsByThatName { get { return "No method named {0} on {1}"; } }
        internal static string strNoOverloadWithTheseParameters { get { return "No overload with these parameters"; } }
        internal static string strNoPropertiesByThatName { get { return "No property named {0} on {1}"; } }
    }
}
