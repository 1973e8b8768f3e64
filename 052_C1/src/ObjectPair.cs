/// <summary>
/// Holds one mutable key and one mutable value, both typed object, which stay null unless the
/// constructor is given them.
/// </summary>
internal class ObjectPair
{
	private object		_key;
	private object		_value;

	public object Key{
		get { return _key; }
		set { _key = value; }
	}
	public object Value{
		get{ return _value;}
		set{ _value = value;}
	}

	public ObjectPair()
	{
		_key = null;
		_value = null;
	}
	public ObjectPair(object key, object val)
	{
		_key = key;
		_value = val;
	}
}
