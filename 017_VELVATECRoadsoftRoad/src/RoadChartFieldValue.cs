/*
 * Holds one chart entry as a description, a color and an enabled flag, all set by the constructor
 * and afterwards readable and writable through properties. Each setter assigns only when the new
 * value differs from the stored one, and no event or other side effect follows a change.
 */
using System.Diagnostics;
using System.Drawing;

namespace VELVATEC.Roadsoft.Road
{
   public class RoadChartFieldValue
   {
      private Color _Color;
      private string _Description;
      private bool _IsEnabled;

      /// <summary>
      /// Stores the three values exactly as given, with no check for a null description.
      /// </summary>
      public RoadChartFieldValue(string description, Color color, bool isEnabled)
      {
         _Description = description;
         _Color = color;
         _IsEnabled = isEnabled;
      }

      public Color Color
      {
         [DebuggerStepThrough]
         get { return _Color; }
         set
         {
            if (_Color != value)
            {
               _Color = value;               
            }
         }
      }

      public string Description
      {
         [DebuggerStepThrough]
         get { return _Description; }
         set
         {
            if (_Description != value)
            {
               _Description = value;               
            }
         }
      }

      public bool IsEnabled
      {
         [DebuggerStepThrough]
         get { return _IsEnabled; }
         set
         {
            if (_IsEnabled != value)
            {
               _IsEnabled = value;               
            }
         }
      }
   }
}
