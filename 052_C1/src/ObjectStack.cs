/*
 * A last-in, first-out stack built on ArrayList: the end of the list is the top, so Push appends,
 * and Pop and Peek use the last index.
 */
using System;
using System.Collections;

internal class ObjectStack : ArrayList
{
	public void Push(object val)
	{
		this.Add(val);
	}
	/// <summary>
	/// On an empty stack this reads index -1, which makes ArrayList throw
	/// ArgumentOutOfRangeException, so check IsEmpty first.
	/// </summary>
	public object Pop()
	{
		int Pos = this.Count - 1;
		object tmp = this[Pos];
		this.RemoveAt(Pos);
		return tmp;
	}
	/// <summary>
	/// Unlike Pop, this returns null on an empty stack; a pushed null also comes back as null.
	/// </summary>
	public object Peek()
	{
		int Pos = this.Count - 1;
		if (Pos >= 0)
			return this[Pos];
		return null;
	}
    /// <summary>
    /// Current item.
    /// </summary>
    public object Top
    {
        get
        {
            return this.Peek();
        }
    }
    /// <summary>
    /// Count of items.
    /// </summary>
    public int ItemCount
    {
        get
        {
            return this.Count;
        }
    }
    /// <summary>
    /// Whether or not stack is empty.
    /// </summary>
    public bool IsEmpty
    {
        get
        {
            return (this.Count == 0);
        }
    }
	public bool IsValidIndex(int pos)
	{
		return ((pos >= 0) && (pos < this.Count));
	}
}
