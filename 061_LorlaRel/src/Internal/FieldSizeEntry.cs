/*
 * Index record holding two integers, a field and a size, set at construction and read-only
 * afterwards.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal class FieldSizeEntry:VpfIndexRecord
{
	  private int field;
	  private int size;
	public FieldSizeEntry(int _field,int _size)
	{
	  field=_field;
	  size=_size;
	}

	public int Field
{
get {return field;}
	}

	public int Size
{
get {return size;}
	}

	}
}
