/*
 * Holds one tile's request: its grid position, source address, the pixel layer built from it and a
 * State code that a T_thread worker updates. Start sets State to 1 and hands the object to a
 * self-freeing thread, which then sets the final State and Layer.
 */
using System.Runtime;
using System.Runtime.CompilerServices;

using LorlaRel.RTL ;

namespace LorlaRel.RENNORIX
{
	internal class T_subLayer : DRAROVEL_ObjectDisposable
	{
		internal DRAROVEL_LayerWebTiles Parent ;
		internal DRAROVEL_LayerPixel Layer;
		internal DRAROVEL_Extent Extent;
		internal int Level;
		internal int Col;
		internal int Row;
		internal string Uid;
		internal string Url;
		internal int State;
		internal int RetryCnt ;
		internal bool Drawn;

		internal bool Used;
		internal T_subLayer Prev;
		internal T_subLayer Next;

		protected internal override void doDestroy()
		{
			// Frees the decoded layer the worker thread attached, if any, before base cleanup.
			LorlaRel.RTL.__Global.FreeObject( ref Layer ) ;

			base.doDestroy();
		}

		public T_subLayer()
			: base()
		{
			RetryCnt = 0 ;
		}

		public void Start()
		{
			State = 1;
			T_thread thread = new T_thread( true );
			thread.oParent = this;
			thread.FreeOnTerminate = true;
			thread.Start();

		}

	}
}
