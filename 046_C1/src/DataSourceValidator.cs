/*
 * Rejects a non-null data source unless it is an IList, an IListSource or an
 * ICurrencyManagerProvider, throwing ArgumentException that names dataSource; null passes without
 * error.
 */
using System.Collections;

using System.ComponentModel;
using System.Windows.Forms;

using C1.Win.GaldaTia;

internal static class DataSourceValidator
{
    internal static void Validate(object dataSource)
    {
        if (dataSource != null)
        {
            if (!(dataSource is IList))
            {
                if (!(dataSource is IListSource))
                {
                    if (!(dataSource is ICurrencyManagerProvider))
                    {
                        throw new System.ArgumentException("GaldaTia accepts as data either an IList or an IListSource", "dataSource");
                    }
                }
            }
        }
    }
}
