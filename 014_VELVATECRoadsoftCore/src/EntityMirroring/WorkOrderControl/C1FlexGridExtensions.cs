/*
 * Builds C1FlexGrid columns from a type's properties by reflection and returns which column maps
 * to which property. BindType adds one column per shown property. BindDeepTypes runs BindType on a
 * type, then recurses into each property marked DeepProperties, so nested properties become
 * columns named by a dotted path and the result forms a tree of DeepPropertyMap nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using C1.Win.C1FlexGrid;
using DALRINOR.Common.Extensions.PCL;

namespace VELVATEC.Roadsoft.Core.EntityMirroring.WorkOrderControl
{

  public static class C1FlexGridExtensions
  {
    /// <summary>
    /// Columns are added in grid order: the root type's own properties first, then each deep
    /// property's subtree depth-first. In the returned list, the deep nodes come before the root's
    /// leaf nodes.
    /// </summary>
    public static DeepPropertyRoot BindDeepTypes(this C1FlexGrid grid, Type typeToSearch, bool clearGrid = true)
    {
      if (clearGrid && grid.Cols.Count > 0)
      {
        grid.Cols.RemoveRange(0, grid.Cols.Count);
      }

      // Passes false because the grid was already cleared above when clearGrid is true.
      var nonDeepProperties = BindType(grid, typeToSearch, false);

      IEnumerable<DeepPropertyMap> map = null;
      var deepPropertyMaps = new List<DeepPropertyMap>();

      foreach (var property in typeToSearch.GetRuntimeProperties().Where(
        pri => pri.GetCustomAttribute<DeepPropertiesAttribute>() != null))
      {
        // The top-level path is just the property name, so a property Name nested under Asset gets
        // the column name "Asset.Name".
        map = BindDeepTypes(grid, property, property.Name);
        var propertyMap = new DeepPropertyMap(property, null, map);

        deepPropertyMaps.Add(propertyMap);
      }

      if (nonDeepProperties.Any())
      {
        deepPropertyMaps.AddRange(nonDeepProperties.Select(kvp => new DeepPropertyMap(kvp.Value, kvp.Key, null)));
      }

      return new DeepPropertyRoot(deepPropertyMaps);
    }

    /// <summary>
    /// Each key is a column name prefix and each value is the type to bind. Dictionary.Add throws
    /// if two entries give the same type.
    /// </summary>
    public static Dictionary<Type, Dictionary<Column, PropertyInfo>> BindDeepTypes(this C1FlexGrid grid,
      Dictionary<string, Type> pathToTypes)
    {
      if (grid.Cols.Count > 0)
      {
        grid.Cols.RemoveRange(0, grid.Cols.Count);
      }

      var mapOfTypes = new Dictionary<Type, Dictionary<Column, PropertyInfo>>();
      foreach (var pathToType in pathToTypes)
      {
        var typeProps = BindType(grid, pathToType.Value, false, pathToType.Key);
        mapOfTypes.Add(pathToType.Value, typeProps);
      }

      return mapOfTypes;
    }

    /// <summary>
    /// Recursion stops at a type with no DeepProperties properties. Deep nodes carry no column,
    /// only children.
    /// </summary>
    private static IEnumerable<DeepPropertyMap> BindDeepTypes(this C1FlexGrid grid, PropertyInfo property,
      string objectPath)
    {
      var nonDeepProperties = BindType(grid, property.PropertyType, false, objectPath);
      IEnumerable<DeepPropertyMap> map = null;
      var deepPropertyMaps = new List<DeepPropertyMap>();

      foreach (var pri in property.PropertyType.GetRuntimeProperties().Where(
        pri => pri.GetCustomAttribute<DeepPropertiesAttribute>() != null))
      {
        var newObjectPath = pri.Name;
        // With the path "Asset" and a deep property Location, the child path becomes
        // "Asset.Location".
        if (!objectPath.IsNullOrEmpty())
        {
          newObjectPath = objectPath + "." + newObjectPath;
        }

        map = BindDeepTypes(grid, pri, newObjectPath);
        var propertyMap = new DeepPropertyMap(pri, null, map);

        deepPropertyMaps.Add(propertyMap);
      }

      if (nonDeepProperties.Any())
      {
        deepPropertyMaps.AddRange(nonDeepProperties.Select(kvp => new DeepPropertyMap(kvp.Value, kvp.Key, null)));
      }

      return deepPropertyMaps;
    }

    public static Dictionary<Column, PropertyInfo> BindType(this C1FlexGrid grid, Type type, bool clearGrid = true,
      string objectPath = "")
    {
      var columnPropertyMap = new Dictionary<Column, PropertyInfo>();
      // Editing and column auto-generation are turned off on every call, even when no column gets
      // added.
      grid.AllowEditing = false;
      grid.AutoGenerateColumns = false;

      if (clearGrid && grid.Cols.Count > 0)
      {
        grid.Cols.RemoveRange(0, grid.Cols.Count);
      }

      // Properties marked DeepProperties are not skipped here; they also get a column if they pass
      // the checks below.
      foreach (var propertyInfo in type.GetRuntimeProperties().OrderBy(pi => pi.Order()))
      {
        if (propertyInfo.IsBrowsable())
        {
          var viewType = propertyInfo.ViewType();
          if (viewType != ViewType.Map && viewType != ViewType.Hidden &&
              viewType != ViewType.MultilineText)
          {
            var column = grid.Cols.Add();
            columnPropertyMap.Add(column, propertyInfo);
            if (objectPath.IsNullOrEmpty())
            {
              column.Name = propertyInfo.Name;
            }
            else
            {
              column.Name = objectPath + '.' + propertyInfo.Name;
            }

            column.Caption = propertyInfo.DisplayName();
            column.DataType = propertyInfo.PropertyType;
          }
        }
      }

      return columnPropertyMap;
    }
  }
}
