/*
 * Wraps an existing pixel enumerator as a non-generic IEnumerable, so LINQ and foreach can consume
 * it.
 */
using System.Collections;

namespace LorlaRel.RENNORIX
{
		/// <summary>
		///   LINQ support class for DRAROVEL_LayerPixelEnumerator.
		/// </summary>
        public class DRAROVEL_LayerPixelEnumeratorFactoryLinq: IEnumerable
		{
			internal DRAROVEL_LayerPixelEnumerator EnumeratorLinq;

			public DRAROVEL_LayerPixelEnumeratorFactoryLinq(DRAROVEL_LayerPixelEnumerator _en)
			{
				Internal.Startup.Ensure();
			    EnumeratorLinq = _en;
			}

			public IEnumerator GetEnumerator()
			{
				// The `as` cast yields null when the stored object is not an IEnumerator, and each
				// call returns that same stored instance, not a new one.
				IEnumerator result = (object) EnumeratorLinq as System.Collections.IEnumerator;
				return result;
			}
		}
}

//==================================== END OF FILE =============================
