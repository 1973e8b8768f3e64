/*
 * Produces up to a requested count of integers from a universe, one per NextValue call. Without
 * duplicates, it walks the indices 0, 1, 2 and so on in order. It picks each one with a chance of
 * remaining-needed over remaining-indices, so results come out ascending and distinct. With
 * duplicates, each value is an independent GetRandom(universe) draw.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal {

  /// <summary>
  /// Random selection of values from a universe.
  /// </summary>
  internal class RandomSampling {
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="_count">amount of required random numbers</param>
    /// <param name="_universe">universe amount</param>
    /// <param name="_allowDuplicates">are duplicates allowed</param>
    public RandomSampling( int _count, int _universe, bool _allowDuplicates ) {
      mbd.rbKt();
      universeCount = _universe;
      // The request is capped at the universe size, so asking for 12 of 10 gives 10.
      requiredCount = LorlaRel.RTL.__Global.Min( _count , universeCount );
      allowDuplicates = _allowDuplicates;
      Reset();
    }

    public void Reset() {
      selectedCount = 0;
      currentIndex = 0;
    }

    public bool NextValue() {
      // l is fixed before the loop: true means a new Value was produced, and false means
      // requiredCount values were already handed out.
      bool l = selectedCount < requiredCount;
      while ( l ) {
        if ( AllowDuplicates ) {
          currentValue = LorlaRel.RTL.__Global.GetRandom(universeCount);
          selectedCount = selectedCount + 1;
          break;
        }
        else {
          randomValue = LorlaRel.RTL.__Global.GetRandom();
          // For example, with 3 still needed from 10 remaining indices, the index is taken when 10
          // * randomValue < 3. Once the remaining indices equal the remaining need, any
          // randomValue below 1 fails the test, so the pick is forced.
          if ((universeCount - currentIndex) * randomValue >= (requiredCount - selectedCount)) {
            currentIndex = currentIndex + 1;
          }
          else {
            currentValue = currentIndex;
            selectedCount = selectedCount + 1;
            currentIndex = currentIndex + 1;
            break;
          }
        }
      }
      return l;
    }
    public int Value {
      get {
        return currentValue;
      }
    }
    public bool AllowDuplicates {
      get {
        return
            allowDuplicates;
      }
    }
    #region private

    private int currentValue;
    private bool allowDuplicates;
    private double randomValue;
    private int selectedCount;
    private int currentIndex;
    private int requiredCount;
    private int universeCount;
    #endregion
  }
}
