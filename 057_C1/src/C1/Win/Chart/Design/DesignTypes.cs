using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Runtime.Versioning;

namespace C1.Win.Chart.Design
{
    /// <summary>
    /// The group of smart-tag items a chart designer shows.
    /// </summary>
    internal enum ChartDesignerHandler
    {
        None,
        ChartGroup,
        ElementsGroup,
    }

    /// <summary>
    /// The handler states the action lists switch between.
    /// </summary>
    internal static class ChartState
    {
        public const ChartDesignerHandler ChartGroup = ChartDesignerHandler.ChartGroup;
        public const ChartDesignerHandler ElementsGroup = ChartDesignerHandler.ElementsGroup;
    }

    /// <summary>
    /// Offers the list sources of the design surface (components that are an IList or IListSource) as data sources.
    /// </summary>
    internal class DataSourceConverter : ReferenceConverter
    {
        public DataSourceConverter() : base(typeof(IListSource))
        {
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            var values = new List<object> { null };
            var container = context?.Container ?? (context?.GetService(typeof(IDesignerHost)) as IDesignerHost)?.Container;
            if (container != null)
                foreach (IComponent component in container.Components)
                    if (component is IList || component is IListSource)
                        values.Add(component);
            return new StandardValuesCollection(values);
        }

        protected override bool IsValueAllowed(ITypeDescriptorContext context, object value)
        {
            return value is IList || value is IListSource;
        }
    }

    /// <summary>
    /// Reads the target framework an assembly was built for.
    /// </summary>
    internal static class AssemblyHelper
    {
        /// <summary>
        /// Returns the version of the target framework (e.g. "4.8" for ".NETFramework,Version=v4.8"), or the runtime
        /// version the assembly was built against when it names none.
        /// </summary>
        public static string GetTargetDotNetVersion(Assembly assembly)
        {
            var attribute = assembly.GetCustomAttribute<TargetFrameworkAttribute>();
            if (attribute != null)
            {
                int index = attribute.FrameworkName.IndexOf("Version=v", StringComparison.Ordinal);
                if (index >= 0)
                    return attribute.FrameworkName.Substring(index + "Version=v".Length);
            }
            return assembly.ImageRuntimeVersion.TrimStart('v');
        }
    }
}
