/*
 * Holds back redraw requests to an IGraphicsContext while batches are open, and keeps a registry
 * of ContextItem objects by name. BeginBatch and EndBatch nest through a counter. Inside a batch,
 * RequestRedraw only raises the pending state, and the outermost EndBatch applies that state once.
 */
using System;
using System.Collections.Generic;

internal class ChangeBatcher
{
	private IGraphicsContext _renderer;
	private RedrawKind _state;
	private int _lockCount = 0;
	private List<ContextItem> _lstItems = new List<ContextItem>();
	private Dictionary<string, int> _dicItems = new Dictionary<string, int>();
	
	internal ChangeBatcher(IGraphicsContext renderer)
	{
		_renderer = renderer;
	}

	internal IGraphicsContext Context
	{
		get { return _renderer; }
	}

	public void BeginBatch()
	{
		if (_lockCount == 0)
		{
			_state = RedrawKind.Idle;
		}
		_lockCount++;
	}

	public void EndBatch()
	{
		if (_lockCount > 1)
		{
			_lockCount--;
		}
		else
		{
			if (_lockCount != 0)
			{
				_lockCount = 0;
				// A state is applied only if its value is above zero; an EndBatch with no open
				// batch does nothing.
				if (_state > 0) _renderer.ApplyState(_state);
			}
		}
	}

	/// <summary>
	/// Example: inside a batch, a higher request followed by a lower one leaves the higher one
	/// pending.
	/// </summary>
	internal void RequestRedraw(RedrawKind state)
	{
		if (_lockCount == 0)
		{
			if (state > 0)
				_renderer.ApplyState(state);
		}
		else if (_state < state)
		{
			_state = state;
		}
	}

	internal void StopAll()
	{
		for (int n = _lstItems.Count - 1; n >= 0; n--)
		{
			var bld = _lstItems[n];
			if (bld != null) bld.Stop();
		}
	}

	internal void StartAll()
	{
		for (int n = _lstItems.Count - 1; n >= 0; n--)
		{
			var bld = _lstItems[n];
			if (bld != null) bld.Start();
		}
	}

	internal ContextItem GetOrAddItem(string strName, Func<ContextItem> fCreate)
	{
		int index;
		// The factory runs only on the first request for a name. The dictionary stores each item's
		// list position, and nothing here removes items, so positions stay valid.
		if (_dicItems.TryGetValue(strName, out index)) return _lstItems[index];

		var bld = fCreate();
		index = _lstItems.Count;
		_lstItems.Add(bld);
		_dicItems.Add(strName, index);

		bld.Batcher = this;

		return bld;
	}
}
