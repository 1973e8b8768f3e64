/*
 * TreeItemBuilder builds TreeItem trees in one of two ways. When child paths are given, each
 * record becomes a node, and the node's children come from the collection its child path names.
 * Without child paths, flat records are grouped one level per name field, and records that share a
 * name at a level are merged into one node. At each level, name and child path lists are copied
 * before their first entry is taken, so the caller's lists stay unchanged. Leaf values come from
 * GetItemValue, which falls back to 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using C1.Chart;

/// <summary>
/// Builds trees of <see cref="TreeItem"/> from flat or hierarchical data.
/// </summary>
internal class TreeItemBuilder
{
    /// <summary>
    /// Builds the item tree from the data source using comma separated name and child paths.
    /// </summary>
    public static List<TreeItem> BuildTree(object itemsSource, string valuePath, string namePaths, string childPaths)
    {
        List<TreeItem> result;
        // Names are split but not trimmed here; AddFlatItem trims each name field, but
        // CreateTreeItem uses them as they stand.
        List<string> names = string.IsNullOrEmpty(namePaths) ? new List<string>() : namePaths.Split(',').ToList();
        if (!string.IsNullOrEmpty(childPaths))
        {
            List<string> children = childPaths.Split(',').ToList();
            result = BuildHierarchicalItems(itemsSource, valuePath, names, children, null);
        }
        else
        {
            // The flat build groups by the names; with none, every record lacks a name and the
            // tree is empty.
            result = BuildFlatTree(itemsSource, valuePath, names);
        }
        return result;
    }

    /// <summary>
    /// Builds the item tree from flat data grouped by the name paths.
    /// </summary>
    public static List<TreeItem> BuildFlatTree(object itemsSource, string valuePath, List<string> names)
    {
        List<TreeItem> result = new List<TreeItem>();
        // A source that is not enumerable, or no name to group by, gives an empty tree rather
        // than an error.
        IEnumerable items = itemsSource as IEnumerable;
        if (items != null && names.Count > 0)
        {
            foreach (object item in items)
            {
                AddFlatItem(result, item, valuePath, names);
            }
        }
        return result;
    }

    private static List<TreeItem> BuildHierarchicalItems(object itemsSource, string valuePath, List<string> names, List<string> childPaths, TreeItem parent = null)
    {
        List<TreeItem> result = new List<TreeItem>();
        IEnumerable items = itemsSource as IEnumerable;
        if (items != null)
        {
            foreach (object source in items)
            {
                TreeItem item = CreateTreeItem(source, valuePath, names, childPaths);
                if (parent != null)
                {
                    item.ParentItem = parent;
                }
                result.Add(item);
            }
        }
        return result;
    }

    private static TreeItem CreateTreeItem(object source, string valuePath, List<string> names, List<string> childPaths)
    {
        TreeItem item = new TreeItem() { OriginalItem = source };
        List<string> restChildPaths;
        string childPath;
        // With one child path, the same path is reused at every depth. With "Items,Sub", the top
        // level reads Items and the next level reads Sub.
        if (childPaths.Count > 1)
        {
            restChildPaths = CopyList(childPaths);
            childPath = TakeFirst(restChildPaths);
        }
        else
        {
            restChildPaths = childPaths;
            childPath = childPaths.First();
        }

        // With several names, each depth uses one name. At the last name the node becomes a leaf
        // with a value, even if it has children.
        if (names.Count > 1)
        {
            List<string> restNames = CopyList(names);
            string nameField = TakeFirst(restNames);
            item.NameField = nameField;
            item.Name = DataUtils.GetValue(source, nameField) as string;
            object childValue = DataUtils.GetValue(source, childPath);
            if (restNames.Count == 0)
            {
                item.Value = GetItemValue(source, valuePath);
            }
            else if (childValue is IEnumerable)
            {
                IEnumerable childItems = (IEnumerable)childValue;
                // An empty child collection makes the node a leaf carrying its own value.
                if (childItems.GetEnumerator().MoveNext())
                {
                    item.Items = BuildHierarchicalItems(childItems, valuePath, restNames, restChildPaths, item);
                }
                else
                {
                    item.Value = GetItemValue(source, valuePath);
                }
            }
            else
            {
                item.Value = GetItemValue(source, valuePath);
            }
        }
        else
        {
            // With one name or none, the same name field applies at every depth, and recursion
            // stops at records without children.
            if (names.Count > 0)
            {
                item.NameField = names.First();
                item.Name = DataUtils.GetValue(source, item.NameField) as string;
            }
            IEnumerable childItems = DataUtils.GetValue(source, childPath) as IEnumerable;
            if (childItems != null && childItems.GetEnumerator().MoveNext())
            {
                // The parent is passed as null here; the loop below links the children to this
                // node instead.
                item.Items = BuildHierarchicalItems(childItems, valuePath, names, restChildPaths, null);
            }
            else
            {
                item.Value = GetItemValue(source, valuePath);
            }
            // For a leaf, Items is still the empty list from the constructor, so nothing is
            // linked.
            foreach (TreeItem child in item.Items)
            {
                child.ParentItem = item;
            }
        }
        return item;
    }

    private static void AddFlatItem(List<TreeItem> items, object source, string valuePath, List<string> names)
    {
        // Each recursion level takes one name. With names ["Region", "City"], a record {Region:
        // "East", City: "Rome"} adds or reuses an East node and puts a Rome leaf under it.
        List<string> restNames = CopyList(names);
        string nameField = TakeFirst(restNames).Trim();
        string itemName = DataUtils.GetValue(source, nameField) as string;
        // A record whose name is null or not a string is dropped at this level and every level
        // below.
        if (itemName == null)
        {
            return;
        }

        TreeItem item;
        // At the last name level, each record becomes its own leaf, so repeated names are not
        // merged.
        if (restNames.Count == 0)
        {
            item = new TreeItem() { Name = itemName, NameField = nameField, Value = GetItemValue(source, valuePath) };
            items.Add(item);
            item.OriginalFlatItems.Add(source);
            return;
        }

        // Group nodes are matched by exact name, and the first match is reused. A new group's
        // Value comes from the record that created it.
        IEnumerable<TreeItem> matches = items.Where(existing => existing.Name.Equals(itemName));
        if (matches.Any())
        {
            item = matches.First();
        }
        else
        {
            item = new TreeItem() { Name = itemName, NameField = nameField, Value = GetItemValue(source, valuePath) };
            items.Add(item);
        }
        // Every record that passes through a group node is added to its OriginalFlatItems, so a
        // group holds all records beneath it.
        item.OriginalFlatItems.Add(source);
        AddFlatItem(item.Items, source, valuePath, restNames);
    }

    private static List<string> CopyList(List<string> source)
    {
        return new List<string>(source);
    }

    private static string TakeFirst(List<string> list)
    {
        string first = list.First();
        list.RemoveAt(0);
        return first;
    }

    private static double GetItemValue(object source, string valuePath)
    {
        // An empty value path, or a value that DataUtils reports as invalid, gives 0.
        if (string.IsNullOrEmpty(valuePath))
        {
            return 0d;
        }
        double value = DataUtils.ToDouble(DataUtils.GetValue(source, valuePath));
        if (!DataUtils.IsValid(value))
        {
            return 0d;
        }
        return value;
    }
}
