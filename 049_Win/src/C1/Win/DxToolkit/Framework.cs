using System;

namespace C1.Win.FlexViewer
{
	/// <summary>
	/// A place in a document that the viewer can go to.
	/// </summary>
	public interface INavigationTarget
	{
	}
}

/// <summary>
/// An element of a view, laid out by its owner: a change to its size or padding makes it lay out
/// again before the next drawing.
/// </summary>
internal abstract class ViewElement
{
	internal bool IsLayoutValid { get; set; }

	internal void InvalidateLayout()
	{
		IsLayoutValid = false;
	}
}

/// <summary>
/// The drawing context of a view: it redraws as asked.
/// </summary>
internal interface IGraphicsContext
{
	void ApplyState(RedrawKind state);
}

/// <summary>
/// A resource of a drawing context (a table of bitmaps, colors or effects) that the context's
/// change batcher starts and stops with the drawing.
/// </summary>
internal abstract class ContextItem
{
	internal ChangeBatcher Batcher { get; set; }

	internal abstract void Start();

	internal abstract void Stop();
}
