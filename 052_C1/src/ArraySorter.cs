/// <summary>
/// Sorts arrays and lists in place, ascending by CompareTo or by a caller's Comparison, using
/// either an insertion sort or a non-recursive quicksort. Every public entry point hands the full
/// index range 0..Length-1 to one of the two private routines. The list variants copy the list to
/// an array, sort the copy, then clear the list and refill it in sorted order. QuickSort keeps its
/// pending subranges on an explicit stack and gives each one to Partition, which puts one pivot at
/// its final index.
/// </summary>
internal class ArraySorter {
    public static void SortComparables(System.IComparable[] items) {
        // An empty array gives last = -1, so the insertion loop never runs.
        InsertionSort<System.IComparable>(items, 0, items.Length - 1, (x, y) => x.CompareTo(y));
    }
    public static void SortArray<T>(T[] items) where T : System.IComparable {
        InsertionSort<T>(items, 0, items.Length - 1, (x, y) => x.CompareTo(y));
    }
    public static void SortList<T>(System.Collections.Generic.List<T> list) where T : System.IComparable {
        T[] items = list.ToArray();
        SortArray<T>(items);
        list.Clear();
        list.AddRange(items);
    }
    public static void SortListBy<T>(System.Collections.Generic.List<T> list, System.Comparison<T> comparison) {
        T[] items = list.ToArray();
        InsertionSort<T>(items, 0, items.Length - 1, comparison);
        list.Clear();
        list.AddRange(items);
    }
    /// <summary>
    /// Sorts items[first..last] inclusive. Only an element smaller than its left neighbour is
    /// moved, and shifting stops at the first element not greater than it, so equal elements keep
    /// their relative order. Example [2,3,1]: at i=2, 3 &gt; 1, so current=1; 3 moves to index 2,
    /// then 2 moves to index 1, and 1 lands at index 0, giving [1,2,3].
    /// </summary>
    private static void InsertionSort<T>(T[] items, int first, int last, System.Comparison<T> comparison) {
        for (int i = first + 1; i <= last; i++) {
            if (comparison(items[i - 1], items[i]) > 0) {
                T current = items[i];
                int j = i - 1;
                // The left neighbour is already known to be greater from the check above, so it
                // shifts without a second comparison, and the inner loop starts testing at j-1.
                items[i] = items[j];
                for (; j > first && comparison(items[j - 1], current) > 0; j--) {
                    items[j] = items[j - 1];
                }
                items[j] = current;
            }
        }
    }
    public static void QuickSortComparables(System.IComparable[] items) {
        // Returns at once for null or empty input, so Length is never read from a null array.
        if (items == null || items.Length == 0) {
            return;
        }
        QuickSort<System.IComparable>(items, 0, items.Length - 1, (x, y) => x.CompareTo(y));
    }
    public static void QuickSortArray<T>(T[] items) where T : System.IComparable {
        if (items == null || items.Length == 0) {
            return;
        }
        QuickSort<T>(items, 0, items.Length - 1, (x, y) => x.CompareTo(y));
    }
    public static void QuickSortArrayBy<T>(T[] items, System.Comparison<T> comparison) {
        if (items == null || items.Length == 0) {
            return;
        }
        QuickSort<T>(items, 0, items.Length - 1, comparison);
    }
    public static void QuickSortList<T>(System.Collections.Generic.List<T> list) where T : System.IComparable {
        T[] items = list.ToArray();
        QuickSortArray<T>(items);
        list.Clear();
        list.AddRange(items);
    }
    public static void QuickSortListBy<T>(System.Collections.Generic.List<T> list, System.Comparison<T> comparison) {
        T[] items = list.ToArray();
        QuickSortArrayBy<T>(items, comparison);
        list.Clear();
        list.AddRange(items);
    }
    /// <summary>
    /// Moves the middle element to first as the pivot. It then scans high down past elements
    /// greater than the pivot and low up past elements less than it, and swaps the pair where both
    /// scans stop. Elements equal to the pivot stop both scans, so they end up on both sides. On
    /// exit, low-1 is the last slot holding an element not greater than the pivot, and the pivot is
    /// swapped there. Example [3,1,2]: pivot 1 goes to index 0, high falls to 0, no swap happens,
    /// and 0 is returned.
    /// </summary>
    private static int Partition<T>(T[] items, int first, int last, System.Comparison<T> comparison) {
        int low = first + 1;
        int high = last;
        int middle = (first + last) / 2;
        T pivot = items[middle];
        items[middle] = items[first];
        items[first] = pivot;
        do {
            while (high >= low && comparison(items[high], pivot) > 0) {
                high--;
            }
            while (low <= high && comparison(items[low], pivot) < 0) {
                low++;
            }
            if (low <= high) {
                T swap = items[low];
                items[low] = items[high];
                items[high] = swap;
                high--;
                low++;
            }
        } while (low <= high);
        int pivotIndex = low - 1;
        items[first] = items[pivotIndex];
        items[pivotIndex] = pivot;
        return pivotIndex;
    }
    private static void QuickSort<T>(T[] items, int first, int last, System.Comparison<T> comparison) {
        // Pending ranges are stored as (left, right) pairs, so the 100 slots hold 50 ranges.
        int[] stack = new int[100];
        int top = -1;
        if (last - first >= 0) {
            stack[++top] = first;
            stack[++top] = last;
        }
        while (top >= 0) {
            int right = stack[top--];
            int left = stack[top--];
            int pivotIndex = Partition<T>(items, left, right, comparison);
            int leftSize = pivotIndex - left;
            int rightSize = right - pivotIndex;
            // The smaller side is pushed last, so it is popped and split next. This keeps the
            // number of pending ranges to about log2 of the range length instead of letting it
            // grow with the length.
            if (rightSize < leftSize) {
                // A side of size zero holds no element and is not pushed. A one-element side is
                // pushed, and Partition returns that element's own index for it.
                if (leftSize > 0) {
                    stack[++top] = left;
                    stack[++top] = pivotIndex - 1;
                }
                if (rightSize > 0) {
                    stack[++top] = pivotIndex + 1;
                    stack[++top] = right;
                }
            } else {
                if (rightSize > 0) {
                    stack[++top] = pivotIndex + 1;
                    stack[++top] = right;
                }
                if (leftSize > 0) {
                    stack[++top] = left;
                    stack[++top] = pivotIndex - 1;
                }
            }
        }
    }
}
