/*
 * Reads one named property from every item of a data source into a double array, and ChartBinding
 * caches such arrays per binding. DataSeriesReader.GetValues branches on the kind of source:
 * DataTable, DataSet, DataView and DataViewManager are read by column, while BindingSource lists
 * and other enumerables are read item by item through compiled delegates, PropertyInfo, dynamic
 * binders or DataUtils. Static fields hold the last property accessor and the type of the last
 * value read, shared by every reader, and GetValueType reports that type. ChartBinding splits its
 * name and value bindings into a property list, reads each binding on first request and drops all
 * cached results when a binding or the source changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.CSharp.RuntimeBinder;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using C1.Chart;

//
// read binding data from collection into array 
//
internal class DataSeriesReader
{
    /// <summary>
    /// GetPropInfo sets at most one of the two getters on an accessor. When both are null, values
    /// are read through PropertyInfo.GetValue.
    /// </summary>
    class PropertyAccessor
    {
        public PropertyInfo Property;
        public Func<object, double> ValueGetter;
        public Func<object, object> ObjectGetter;

        public PropertyAccessor(PropertyInfo prop)
        {
            Property = prop;
        }
    }

    /// <summary>
    /// These fields are static and shared by every reader. s_Prop and s_Info are the most recently
    /// resolved property and accessor, s_InfoDic keeps the ones resolved earlier, and s_PropType is
    /// the type of the last value read, which the dynamic and DataTable paths also set.
    /// </summary>
    static PropertyAccessor s_Info;
    static PropertyInfo s_Prop;
    static Type s_PropType;
    static Dictionary<PropertyInfo, PropertyAccessor> s_InfoDic;

    private bool _FastMethod;
    private string _PropName;

    /// <summary>
    /// Getters for dynamic objects are compiled once per runtime type and cached here per reader
    /// instance.
    /// </summary>
    Dictionary<Type, Delegate> _ExpandoGetters = new Dictionary<Type, Delegate>();

    public DataSeriesReader(int count, string propName)
    {
        _PropName = propName;
        // At 2000 items or more GetPropInfo compiles getter delegates; below that, values are read
        // by reflection. Example: a count of 1999 uses reflection, and 2000 compiles.
        _FastMethod = count >= 2000;
    }

    PropertyAccessor GetPropInfo(Type type)
    {
        // A type with no public instance property of this name returns null, and the caller then
        // tries dynamic or DataUtils access.
        PropertyInfo prop = type.GetProperty(_PropName);
        if (prop == null)
        {
            return null;
        }

        // The same property as the last call is served from the static fields without touching the
        // dictionary.
        if (prop == s_Prop)
        {
            return s_Info;
        }
        PropertyAccessor res = null;
        if (s_InfoDic != null && s_InfoDic.ContainsKey(prop))
        {
            // Before s_Info is replaced by a stored entry, the current one is saved so it can be
            // found again later.
            if (!s_InfoDic.ContainsKey(s_Prop))
            {
                s_InfoDic.Add(s_Prop, s_Info);
            }
            s_Info = s_InfoDic[prop];
            s_Prop = prop;
            s_PropType = prop.PropertyType;
            return s_Info;
        }
        res = new PropertyAccessor(prop);
        Type propType = res.Property.PropertyType;
        if (_FastMethod)
        {
            // Nullable properties get no compiled getter, so GetValue and BindingToIEnumerable
            // read them by reflection.
            if (propType != typeof(string) && propType.IsGenericType && propType.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                res.ObjectGetter = null;
                res.ValueGetter = null;
            }
            else
            {
                MethodInfo getInfo = res.Property.GetGetMethod();
                ParameterExpression p = Expression.Parameter(typeof(object), "o"); // "o" is the parameter that passed to get method

                // build expression to get the value
                var getExpr = Expression.Call(Expression.Convert(p, getInfo.DeclaringType), getInfo);

                // build lambda expression 
                if (propType == typeof(DateTime) || propType == typeof(string))
                {
                    Expression<Func<object, Object>> lambda = Expression.Lambda<Func<object, Object>>(Expression.Convert(getExpr, typeof(object)), p);
                    res.ObjectGetter = lambda.Compile();
                    res.ValueGetter = null;
                }
                else
                {
                    // For other value types, Expression.Convert emits a numeric conversion to
                    // double. A property type that has no such conversion leaves both getters null.
                    try
                    {
                        Expression<Func<object, double>> lambda = Expression.Lambda<Func<object, double>>(Expression.Convert(getExpr, typeof(double)), p);
                        res.ObjectGetter = null;
                        res.ValueGetter = lambda.Compile();
                    }
                    catch (InvalidOperationException)
                    {
                        res.ObjectGetter = null;
                        res.ValueGetter = null;
                    }
                }
            }
        }
        // The accessor about to be replaced is kept in the dictionary, which is created when a
        // second distinct property is resolved.
        if (s_Info != null)
        {
            if (s_InfoDic == null)
            {
                s_InfoDic = new Dictionary<PropertyInfo, PropertyAccessor>();
                s_InfoDic.Add(s_Prop, s_Info);
            }
            else if (!s_InfoDic.ContainsKey(s_Prop))
            {
                s_InfoDic.Add(s_Prop, s_Info);
            }
        }
        s_Info = res;
        s_PropType = propType;
        s_Prop = prop;

        return res;
    }

    public Type GetValueType()
    {
        // This returns the type from the most recent read by any reader, so it describes this
        // reader's data only right after its own read.
        return s_PropType;
    }

    /// <summary>
    /// Read a vallue from an expando object
    /// </summary>
    /// <param name="item">A dynamic object</param>
    /// <param name="ido">The dynamic meta object provider of the item.</param>
    /// <returns>double</returns>
    private double ReadDyamicObject(object item, IDynamicMetaObjectProvider ido)
    {
        object dyVal;
        // ExpandoObject values are read through its dictionary view. A missing key leaves
        // s_PropType unchanged.
        var expandoObj = item as System.Dynamic.ExpandoObject;
        if (expandoObj != null)
        {
            var dic = (IDictionary<string, object>)expandoObj;
            dyVal = double.NaN;
            if (dic.TryGetValue(_PropName, out dyVal))
            {
                s_PropType = dyVal == null ? null : dyVal.GetType();
            }

            return DataUtils.ToDouble(dyVal);
        }

        var type = item.GetType();
        System.Delegate d;
        // Any other dynamic provider gets a getter built from a runtime-binder GetMember on the
        // meta object, compiled and cached for its runtime type.
        if (!_ExpandoGetters.TryGetValue(type, out d))
        {
            // create a getter
            ParameterExpression param = Expression.Parameter(typeof(object));

            var dynamicMetaObj = ido.GetMetaObject(param);

            CallSiteBinder lt2 = Microsoft.CSharp.RuntimeBinder.Binder.GetMember(
                CSharpBinderFlags.None, _PropName, item.GetType(),
                new CSharpArgumentInfo[]{
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
                }
            );

            var getMemberExpr = dynamicMetaObj.BindGetMember((GetMemberBinder)lt2);

            var lmd = Expression.Lambda(getMemberExpr.Expression, param);
            d = lmd.Compile();

            _ExpandoGetters[type] = d;
        }

        // The cached delegate is untyped, so each read goes through DynamicInvoke and returns a
        // boxed value.
        var value = d.DynamicInvoke(new[] { item });
        s_PropType = value == null ? null : value.GetType();
        return DataUtils.ToDouble(value);
    }

    public double GetValue(object item)
    {
        IDynamicMetaObjectProvider ido = item as IDynamicMetaObjectProvider;
        if (ido != null)
        {
            return ReadDyamicObject(item, ido);
        }
        Type itemType = item.GetType();
        object value = null;
        // use delegate to read value

        PropertyAccessor propInfo = GetPropInfo(itemType);
        if (_FastMethod)
        {
            if (propInfo != null)
            {
                if (propInfo.ValueGetter != null)
                {
                    return propInfo.ValueGetter(item);
                }
                else if (propInfo.ObjectGetter != null)
                {
                    value = propInfo.ObjectGetter(item);
                }
                else
                {
                    value = propInfo.Property.GetValue(item, null);
                }
            }
        }
        else if (propInfo != null)
        {
            // use reflection to read value
            value = propInfo.Property.GetValue(item, null);
        }

        return DataUtils.ToDouble(value);
    }

    public double[] GetValues(object items, int count)
    {
        double[] newValues = null;

        // IListSource 
        if (items is IListSource)
        {
            if (items is System.Data.DataTable)
            {
                newValues = BindingToDataTable(items as System.Data.DataTable, _PropName);
            }
            else if (items is System.Data.DataSet)
            {
                newValues = BindingToDataSet(items as System.Data.DataSet);
            }
            else
            {
                var list = (items as IListSource).GetList() as ITypedList;
                if (list is DataViewManager)
                {
                    newValues = BindingToDataViewManager(list as DataViewManager);
                }
                else if (list is System.Data.DataView)
                {
                    newValues = BindingToDataView(list as System.Data.DataView);
                }
            }
        }

        // if no data has been parsed and source is Enumerable
        IEnumerable items2 = null;
        if (newValues == null && items is IEnumerable)
        {
            // For a BindingSource its underlying List is enumerated, not the BindingSource itself.
            if (items is BindingSource)
            {
                items2 = (items as BindingSource).List;
            }
            else
            {
                items2 = items as IEnumerable;
            }
        }

        // Handling items with IEnumerable
        if (items2 != null)
        {
            if (items2 is DataViewManager)
            {
                newValues = BindingToDataViewManager(items2 as DataViewManager);
            }
            else if (items2 is DataView)
            {
                newValues = BindingToDataView(items2 as DataView);
            }
            else
            {
                newValues = BindingToIEnumerable(items2, count);
            }
        }

        return newValues;
    }

    // read binding data from IEnumerable
    double[] BindingToIEnumerable(IEnumerable items, int count)
    {
        // The array is sized from the count the caller passes, not from the enumeration. A null
        // source or a count of zero or less gives null.
        double[] values = (items == null || count <= 0) ? null : new double[count];
        if (values == null)
        {
            return null;
        }

        int i = -1; // item idx
        PropertyAccessor info = null;

        // peek at one item to determine if the 
        // list is fixed type or expando
        object val = null;

        // The probe skips items whose property is null and stops at the first usable value. info
        // ends up as the accessor for the type of the last item probed.
        foreach (object item in items)
        {
            Type listItemType = item.GetType();
            info = GetPropInfo(listItemType);
            if (info != null)
            {
                val = info.Property.GetValue(item, null);
                if (val == null)
                {
                    continue;
                }
                else
                {
                    break;
                }
            }

            var ido = item as IDynamicMetaObjectProvider;
            if (ido != null)
            {
                // The result here is a boxed double, so the probe stops at the first dynamic item.
                val = ReadDyamicObject(item, ido);
                if (val == null)
                {
                    continue;
                }
                else
                {
                    break;
                }
            }

            // maybe it's a ICustomTypeDescriptor
            val = DataUtils.GetValue(item, _PropName);
            if (val != null)
            {
                break;
            }
        }

        // An empty source, or one where every probed value is null, gives null.
        if (val == null)
        {
            return null;
        }

        // With no CLR property found, each item is read dynamically or through DataUtils, and
        // s_PropType is updated per item, so it ends as the type of the last item's value.
        if (info == null)
        {
            // treat as an ExpandoInfo
            foreach (object item in items)
            {
                double dval = double.NaN;
                var ido = item as IDynamicMetaObjectProvider;
                if (ido != null)
                {
                    dval = ReadDyamicObject(item, ido);
                }
                else
                {
                    var dyVal = DataUtils.GetValue(item, _PropName);
                    s_PropType = dyVal == null ? null : dyVal.GetType();
                    dval = DataUtils.ToDouble(dyVal);
                }
                values[++i] = dval;
            }

            return ValidPropCheck(values);
        }

        // use delegate to get value
        // use double instead of double? here for performance
        if (info.ValueGetter != null)
        {
            // The compiled getter does the numeric conversion itself. Example: an int property
            // holding 5 yields 5.0.
            foreach (object item in items)
            {
                values[++i] = info.ValueGetter(item);
            }
        }
        else if (info.ObjectGetter != null)
        {
            //DateTime, string
            if (val is DateTime)
            {
                foreach (object item in items)
                {
                    object valObject = info.ObjectGetter(item);
                    if (valObject != null)
                    {
                        // Dates become OLE Automation dates, where whole days are whole numbers
                        // and noon adds 0.5. A null object gives NaN.
                        double dateCaseDouble = ((DateTime)valObject).ToOADate();
                        values[++i] = dateCaseDouble;
                    }
                    else
                    {
                        values[++i] = double.NaN;
                    }
                }
            }
            else if (val is string)
            {
                foreach (object item in items)
                {
                    object valObject = info.ObjectGetter(item);
                    if (valObject != null)
                    {
                        double strValue = double.NaN;
                        double.TryParse((string)val, out strValue);
                    }
                    values[++i] = double.NaN;
                }
            }
            else
            {
                return null; // don't know DoubleValueType
            }
        }
        else
        {
            foreach (object item in items)
            {
                // This path is used when no getter was compiled, either below the 2000-item
                // threshold or for Nullable properties. Example for the guard: with a count of 3
                // and four items enumerated, the fourth value is dropped.
                val = info.Property.GetValue(item, null);
                if (i < values.Length - 1) // protect from changing collection in-flight
                    values[++i] = DataUtils.ToDouble(val);
            }
        }

        return ValidPropCheck(values);
    }

    // if none of the values are valid, throw away the array
    double[] ValidPropCheck(double[] values)
    {
        // One valid element is enough to keep the whole array, invalid entries included. Only an
        // array with no valid value is discarded.
        bool hasValid = false;
        foreach (double v in values)
        {
            if (DataUtils.IsValid(v))
            {
                hasValid = true;
                break;
            }
        }

        if (!hasValid)
        {
            return null;
        }

        return values;
    }

    // read binding data from DataTable
    double[] BindingToDataTable(System.Data.DataTable table, string propName)
    {
        if (table == null || table.Rows.Count <= 0)
        {
            return null;
        }

        int count = table.Rows.Count;
        double[] values = null;

        // The column is found by name. A missing column or an empty table gives null, and
        // s_PropType takes the column's DataType.
        int propIdx = table.Columns.IndexOf(propName);
        if (propIdx >= 0)
        {
            Type colType = s_PropType = table.Columns[propIdx].DataType;
            values = new double[count];
            int i = 0;
            if (colType == typeof(double))
            {
                foreach (DataRow row in table.Rows)
                {
                    double val = double.NaN;
                    try
                    {
                        // A DBNull or a value that fails the cast throws and becomes NaN.
                        val = (double)row.ItemArray[propIdx];
                    }
                    catch
                    {
                        val = double.NaN;
                    }
                    values[i++] = val;
                }
            }
            else if (colType == typeof(DateTime))
            {
                foreach (DataRow row in table.Rows)
                {
                    double val = double.NaN;
                    try
                    {
                        val = ((DateTime)row.ItemArray[propIdx]).ToOADate();
                    }
                    catch
                    {
                        val = double.NaN;
                    }
                    values[i++] = val;
                }
            }
            else if (colType == typeof(String))
            {
                foreach (DataRow row in table.Rows)
                {
                    double val = double.NaN;
                    try
                    {
                        // Strings are parsed with the current culture. Example: "3.5" gives 3.5,
                        // while "abc" or a DBNull cell gives NaN.
                        if (row.ItemArray[propIdx] is string && !double.TryParse((string)row.ItemArray[propIdx], out val))
                        {
                            val = double.NaN;
                        }
                    }
                    catch
                    {
                        val = double.NaN;
                    }
                    values[i++] = val;
                }
            }
            else
            {
                foreach (DataRow row in table.Rows)
                {
                    values[i++] = DataUtils.ToDouble(row.ItemArray[propIdx]);
                }
            }
        }
        return values;
    }

    // read binding data from DataSet
    double[] BindingToDataSet(System.Data.DataSet dataSource)
    {
        double[] values = null;

        // The binding is split on dots. Three parts mean DataSetName.Table.Column, two mean
        // Table.Column and one means Column, all compared case-insensitively. Example:
        // "Sales.Orders.Amount" needs a DataSet named Sales and a table Orders. Any other part
        // count finds no table and gives null.
        string[] bindings = _PropName.Split(new char[] { '.' });
        DataTable table = null;
        bool stringCompareCaseInsensitive = true;
        switch (bindings.Length)
        {
            case 3:
                {
                    if (string.Compare(bindings[0], dataSource.DataSetName, stringCompareCaseInsensitive) == 0)
                    {
                        foreach (DataTable t in dataSource.Tables)
                        {
                            if (string.Compare(t.TableName, bindings[1], stringCompareCaseInsensitive) == 0)
                            {
                                table = t;
                                break;
                            }
                        }
                    }
                    break;
                }

            case 2:
                {
                    // try TableName.Column first
                    foreach (DataTable t in dataSource.Tables)
                    {
                        if (string.Compare(t.TableName, bindings[0], stringCompareCaseInsensitive) == 0)
                        {
                            table = t;
                            break;
                        }
                    }
                    break;
                }

            case 1:
                {
                    // A lone table is taken without checking its columns, so a missing column
                    // makes BindingToDataTable return null.
                    if (dataSource.Tables.Count == 1)
                    { // single table
                        table = dataSource.Tables[0];
                    }
                    else
                    { // iterate columns
                        foreach (DataTable t in dataSource.Tables)
                        {
                            foreach (DataColumn c in t.Columns)
                            {
                                if (string.Compare(c.ColumnName, bindings[0], stringCompareCaseInsensitive) == 0)
                                {
                                    table = t;
                                    break;
                                }
                            }
                            if (table != null)
                            {
                                break;
                            }
                        }
                    }
                    break;
                }
        }

        if (table != null)
        {
            // Only the last segment is used as the column name.
            values = BindingToDataTable(table, bindings[bindings.Length - 1]);
        }

        return values;
    }

    // read binding data from DataView
    double[] BindingToDataView(System.Data.DataView dataView)
    {
        // Rows are read from the view's underlying table in table order.
        return BindingToDataTable(dataView.Table, _PropName);
    }

    // read binding data from DataView constructed from DataViewManager
    double[] BindingToDataViewManager(System.Data.DataViewManager source)
    {
        // The manager's DataSet is read, so _PropName follows the DataSet naming rules above.
        return BindingToDataSet(source.DataSet);
    }
}

//
// helper class for DataView binding
//
internal class ChartBinding
{
    private string _BindingValue;
    private string _BindingName;

    // binding source
    object _Source;

    /// <summary>
    /// Set by GetMaxItemCount from the source when the source is enumerable.
    /// </summary>
    IEnumerable _Items;

    // binding properties for each of series, value either from explicit binding or default names
    string[] _BindingProps;

    // binding values for each series; used to determine if data has changed and double[][] is dirty
    double[][] _BindingValues;

    // value type read for each binding
    Type[] _BindingTypes;

    // value count
    int _ItemCount = -1;

    // Constructors
    public ChartBinding()
    {
    }
    public ChartBinding(string yBinding, string xBinding, object src)
    {
        _BindingValue = yBinding;
        _BindingName = xBinding;
        _Source = src;
    }

    bool CheckBinding()
    {
        // Parsing needs a source and a non-blank value binding, while the name binding may be
        // blank.
        if (_Source == null || String.IsNullOrWhiteSpace(_BindingValue))
        {
            return false;
        }

        string joinedBindings = ((String.IsNullOrWhiteSpace(_BindingName) ? "" : _BindingName) + "," + (String.IsNullOrWhiteSpace(_BindingValue) ? "" : _BindingValue));
        // After the swap, index 0 holds the value binding and index 1 the name binding, and every
        // cache slot starts null.
        _BindingProps = DataUtils.SplitBindings(joinedBindings);
        // swap x/y, because split's rule: x in the front of y in the end
        string temp = _BindingProps[0];
        _BindingProps[0] = _BindingProps[1];
        _BindingProps[1] = temp;
        _BindingValues = new double[_BindingProps.Length][];
        _BindingTypes = new Type[_BindingProps.Length];

        return true;
    }

    // Binding properties are changed
    void BindingPropChanged(ref string old, string val)
    {
        // An unchanged value keeps the cached reads.
        if (old == val)
        {
            return;
        }
        old = val;
        BindingChanged();
    }

    // properties interface
    public string ValueBinding { get { return _BindingValue; } set { BindingPropChanged(ref _BindingValue, value); } }
    public string NameBinding { get { return _BindingName; } set { BindingPropChanged(ref _BindingName, value); } }
    /// <summary>
    /// Assigning the source always clears the caches, even when it is the same object, so the next
    /// access reads it again.
    /// </summary>
    public object DataSource { get { return _Source; } set { _Source = value; BindingChanged(); } }

    // return count of bindings
    public int GetSeriesCount()
    {
        // The bindings are parsed lazily. With no source or value binding the count is 0.
        if (_BindingProps == null && !CheckBinding())
        {
            return 0;
        }
        if (_BindingProps == null)
        {
            return 0;
        }
        return _BindingProps.Length;
    }

    // Get values for the binding at the given index
    public double[] GetSeriesValues(int i)
    {
        // Null comes back for an invalid binding, an out-of-range index or a read that produced no
        // usable values.
        if (!GetBindingValuesAt(i))
        {
            return null;
        }

        return _BindingValues[i];
    }


    // Get value type for the binding at the given index
    public Type GetSeriesValueType(int i)
    {
        if (!GetBindingValuesAt(i))
        {
            return null;
        }
        return _BindingTypes[i];
    }


    // Get item count
    public int GetCount()
    {
        return GetMaxItemCount();
    }

    public string GetBindingName(int i, bool useJustPropNames = false)
    {
        if (_BindingProps == null && !CheckBinding())
            return null;
        if (i < 0 || i >= _BindingProps.Length)
            return null;

        string bindingName = _BindingProps[i];
        // Only the text after the last dot is kept. Example: "Orders.Amount" becomes "Amount".
        if (useJustPropNames)
        {
            int lastDot = bindingName.LastIndexOf('.');
            if (lastDot >= 0) bindingName = bindingName.Substring(lastDot + 1);
        }
        return bindingName;
    }

    public string[] GetBindingNames(bool useJustPropNames)
    {
        if (_BindingProps == null && !CheckBinding())
            return null;
        // Callers receive a copy, so changing it leaves _BindingProps intact.
        string[] names = _BindingProps.Clone() as string[];
        if (useJustPropNames)
        {
            for (int i = 0; i < names.Length; i++)
            {
                string name = names[i];
                int lastDot = name.LastIndexOf('.');
                if (lastDot >= 0)
                    names[i] = name.Substring(lastDot + 1);
            }
        }
        return names;
    }

    // Clean chached values
    public void Reset()
    {
        // After a reset, GetSeriesCount returns 0 and the getters return null until a new source
        // and value binding are set.
        _BindingValue = _BindingName = null;
        _Source = null;
        BindingChanged();
    }

    public void LoadAll()
    {
        // Everything cached is dropped before every binding is read again eagerly.
        BindingChanged();
        if (_BindingProps == null && !CheckBinding())
        {
            return;
        }
        for (int i = 0; i < _BindingProps.Length; i++)
        {
            GetBindingValuesAt(i);
        }
    }

    // Respond to changes to [binding-relevant] data source or related settings
    void BindingChanged()
    {
        // Clearing _BindingProps and _ItemCount makes the next access reparse the bindings and
        // recount the items.
        _BindingValues = null;
        _BindingProps = null;
        _BindingTypes = null;
        _Items = null;
        _ItemCount = -1;
    }

    // Get cached values on demand
    bool GetBindingValuesAt(int idx)
    {
        // CheckBinding reallocates the caches when they were cleared. A slot still null, including
        // one whose last read failed, is read again on each call.
        if (_BindingValues == null && !CheckBinding())
        {
            return false;
        }

        if (idx < 0 || idx >= _BindingProps.Length)
        {
            return false;
        }

        if (_BindingValues[idx] == null)
        {
            ReadFromBinding(idx);
        }

        return true;
    }

    // Get max item count
    int GetMaxItemCount()
    {
        // The count comes from ICollection.Count, or else from a full enumeration, and is cached
        // until BindingChanged. A source that is not IEnumerable, such as a DataTable, leaves
        // _Items null and returns -1.
        if (_Source is IEnumerable)
        {
            _Items = _Source as IEnumerable;
        }

        if (_Items != null && _ItemCount < 0)
        {
            if (_Items is ICollection)
            {
                _ItemCount = (_Items as ICollection).Count;
            }
            else
            {
                _ItemCount = 0;
                foreach (object obj in _Items)
                {
                    ++_ItemCount;
                }
            }
        }

        return _ItemCount;
    }

    // Read one binding
    bool ReadFromBinding(int idx)
    {
        string prop = _BindingProps[idx];
        // An empty property name leaves the slot null. An enumerable source with no items is not
        // read.
        if (prop.Length > 0)
        {
            if (_Source is IEnumerable && GetMaxItemCount() <= 0)
            {
                return false;
            }
            // A non-enumerable source passes a count of -1, which the DataTable and DataSet paths
            // never use.
            DataSeriesReader br = new DataSeriesReader(_ItemCount, prop);
            _BindingValues[idx] = br.GetValues(_Source, _ItemCount);
            _BindingTypes[idx] = br.GetValueType();
            // The type comes from the reader's static last-read type. Bindings read as string are
            // dropped, so GetSeriesValues returns null for them.
            if (_BindingTypes[idx] == typeof(string))
            {
                _BindingValues[idx] = null;
            }
        }
        return _BindingValues[idx] != null;
    }
}
