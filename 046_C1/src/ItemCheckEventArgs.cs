/*
 * Carries one check change from the ItemCheck2 event: the item index with its states before and
 * after.
 */
using System;
using System.Windows.Forms;

internal class ItemCheckEventArgs : EventArgs
{
   public readonly CheckState OldCheckState;
   public readonly CheckState NewCheckState;
   public readonly int Index;

   public ItemCheckEventArgs(int index, CheckState oldValue, CheckState newValue)
   {
   this.Index = index;
   this.OldCheckState = oldValue;
   this.NewCheckState = newValue;
   }
}
