/*
 * Describes one column of a report's detail section: its source column, formatting, grouping,
 * units and visibility. Only Index and IsSelected raise PropertyChanged, so bindings see changes
 * to those two and to no other property. ApplySetting copies Visible and Index from another
 * IRemodelable. Clone copies only some properties; IsCalculated, SubReportID, AppendTo,
 * UnitColumns, VBScript, TrueString, FalseString, IsUnitsField, IsSubReport and DisplayGroup keep
 * their defaults in the copy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Extensions.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL.Reports.Helpers
{
   [DebuggerDisplay("Field Name={FieldName}, Index={Index}")]
   public class ReportDetailField : IRemodelable, INotifyPropertyChanged
   {
      public enum GroupTypes
      {
         Header,
         Footer,
         HeaderAndFooter
      };

      public bool IsCalculated { get; set; } = true;

      public string SubReportID { get; set; } = "";

      public bool AllowWrap { get; set; }

      /// <summary>
      /// Computed on every read, so it becomes false as soon as AppendTo is set back to null.
      /// </summary>
      public bool AppendingDetail => AppendTo != null;

      public ReportDetailField AppendTo { get; set; }

      public string FieldColumnName { get; set; }

      public string FieldFormat { get; set; }

      public string FieldName { get; set; }

      public string FieldNameAbbreviation { get; set; }

      public GroupTypes GroupType { get; set; }

      public int GroupNumber { get; set; }

      public bool HasGroup { get; set; }

      public string HeaderFormat { get; set; }

      private int _Index;

      public int Index
      {
         get { return _Index; }
         set
         {
            _Index = value;
            OnPropertyChanged();
         }
      }

      /// <summary>
      /// The list reference cannot be replaced, but its contents can change, and HasUnitsColumn
      /// reads them each time.
      /// </summary>
      public List<string> UnitColumns { get; } = new List<string>();

      private bool _IsSelected;

      public bool IsSelected
      {
         get { return _IsSelected; }
         set
         {
            _IsSelected = value;
            OnPropertyChanged();
         }
      }

      public string LongestValue { get; set; }
      public ViewType ViewType { get; set; }

      /// <summary>
      /// Some detail fields are in subreports, whose labels and header values need to be ignored in the main report.
      /// </summary>
      public bool IsSubReport { get; set; }
      
      /// <summary>
      /// Read-only alias of FieldName with no storage of its own.
      /// </summary>
      public string Name => FieldName;

      bool _Visible = true;
      public bool Visible { get => _Visible; set => _Visible = value; }

      public bool DisplayGroup { get; set; } = true;


      public Type DataType { get; set; }

      /// <summary>
      /// True once at least one units column name is in UnitColumns.
      /// </summary>
      public bool HasUnitsColumn => UnitColumns.Any();

      public string VBScript { get; set; } = "";

      public string TrueString { get; set; } = "Yes";

      public string FalseString { get; set; } = "No";

      public bool IsUnitsField { get; set; }

      public event PropertyChangedEventHandler PropertyChanged;

      public void ApplySetting(IRemodelable toUse)
      {
         Visible = toUse.Visible;
         // Assigning through the property raises PropertyChanged for Index.
         Index = toUse.Index;
      }

      public IRemodelable Clone()
      {
         // Index and IsSelected go through their setters here, but the new object has no
         // subscribers yet, so nothing is notified.
         return new ReportDetailField
         {
            AllowWrap = AllowWrap, FieldColumnName = FieldColumnName, FieldFormat = FieldFormat,
            FieldName = FieldName, FieldNameAbbreviation = FieldNameAbbreviation, GroupNumber = GroupNumber,
            HasGroup = HasGroup, HeaderFormat = HeaderFormat, Index = Index, IsSelected = IsSelected,
            LongestValue = LongestValue, Visible = Visible, DataType = DataType, ViewType = ViewType
         };
      }

      protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
      {
         // CallerMemberName fills propertyName with the calling setter's name; for example, a
         // change to Index raises the event with "Index".
         PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
      }
   }
}
