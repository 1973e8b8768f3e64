/*
 * Defines a map object that holds a pointer to a coordinate block and the size of its coordinate
 * data. Its MetaClass singleton reports the type and creates blank instances for callers that
 * build objects through their meta class.
 */
using System;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	//------------------------------------------------------------------------
	// Feature base object class
	//------------------------------------------------------------------------
	internal class T_MAPObjectWithCoord : T_Object
	{
		// Type 100 Feature object
		public int     nCoordBlockPtr;
		public uint    nCoordDataSize;

		public override T_Object.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}
	
		public T_MAPObjectWithCoord()
		{
        }

		public class MetaClass : T_Object.MetaClass
		{
			public static readonly MetaClass Instance;

			protected internal MetaClass()
			{
			}

			static MetaClass()
			{
				Instance = new MetaClass();
			}

			public override Type ActualType()
			{
				return typeof(T_MAPObjectWithCoord);
			}

			/// <summary>
			/// The new object starts with both coordinate fields at their default of zero.
			/// </summary>
			public override object @new()
			{
                return new T_MAPObjectWithCoord();
            }
		}
	}
}
