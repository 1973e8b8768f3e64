/*
 * Navigation codes 0 to 8, then 10 to 16 written as 9 plus an offset, so no member has the value
 * 9.
 */
namespace MDrawProLib
{
	// Constants for MoveObject
	public enum C_ObjMove
	{
		MOVE_NEXT = 0,
		MOVE_PREV = 1,
		MOVE_FIRST = 2,
		MOVE_LAST = 3,
		MOVE_PARENT = 4,
		MOVE_CHILD_FIRST = 5,
		MOVE_CHILD_LAST = 6,
		MOVE_SEL_NEXT = 7,
		MOVE_SEL_PREV = 8,
		MOVE_SEL_FIRST = 9+1,
		MOVE_SEL_LAST = 9+2,
		MOVE_CONT_OPENED = 9+3,
		MOVE_CONT_MAIN = 9+4,
		MOVE_CONT_FIRST = 9+5,
		MOVE_CONT_LAST = 9+6,
		MOVE_OBJ_OPENED = 9+7,
	}
}
