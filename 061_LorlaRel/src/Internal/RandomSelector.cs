/*
 * Picks up to a requested number of record indices, one per Next call. In simple mode each call
 * draws a random index on its own. Otherwise it walks the records in order and takes each one
 * after a random test that depends on how many picks are still needed. Read SelectedIndex after a
 * true Next, and call Reset to restart the walk.
 */
namespace Internal
{
  internal class RandomSelector
  {
    #region Private
    // Selection pointer
    private int selectedIndex;

    private bool simpleMode;

    // One step of generation random selection
    private double step;

    // Number of records already selected
    private int selectedCount;

    // Current selection pointer
    private int currentPointer;

    // Amount of records to be selected
    private int toSelectCount;

    // Records in table
    private int recordsCount;
    #endregion

    #region MethodsInternal
    public RandomSelector
    (
     int a ,
     int b ,
     bool c
    )  {
      recordsCount = b;
      // A request larger than the table is clamped, so with 5 records and a = 8 only 5 are
      // selected.
      toSelectCount = LorlaRel.RTL.__Global.Min(a, recordsCount);
      simpleMode = c;
      Reset(
        ) ;
    }

    public
     void Reset(
       )
    {
      selectedCount = 0;
      currentPointer = 0;
    }

    public
      bool Next(
       )
    {
      var self = this;
      // This is evaluated before selecting, so once toSelectCount picks have been made Next
      // returns false and SelectedIndex keeps its last value.
      bool hasNext
       = selectedCount < toSelectCount ;

      while ( hasNext )
      {
        if (self.IsSimple(
          ))
        {
          // Simple
          selectedIndex = LorlaRel.RTL.__Global.GetRandom(
            recordsCount
           );
          selectedCount ++;
          break;
        }
        else
        {
          // Sequental
          step = LorlaRel.RTL.__Global.GetRandom();
          // A record is taken when remaining records × step < remaining picks. With 10 records, 3
          // to pick and pointer 0, step 0.25 gives 2.5 < 3, so record 0 is taken; step 0.4 gives 4
          // ≥ 3, so it is skipped.
          if ((recordsCount - currentPointer)
            * step >= toSelectCount
            - selectedCount )
          {
            currentPointer ++;
          }
          else
          {
            selectedIndex = currentPointer;
            selectedCount ++;
            currentPointer ++;
            break;
          }
        }
      }
      return hasNext ;
    }
    #endregion

    #region PropertiesInternal
    public
      System.Int32
       SelectedIndex
      (
      )
    {
      return
        selectedIndex ;
    }
    public
      bool
       IsSimple
      (
      )
    {
      return
        simpleMode ;
    }
    #endregion
  }
}
