/*
 * Immutable bundle of an image, a label, hover text and a click callback, all fixed by the
 * constructor. Arguments are stored as given, including null.
 */
using DALRINOR.NetStandardBridges;
using System;

namespace DALRINOR.Roadsoft.Shared.PCL
{
	public class MiniMapAction
	{
		public MiniMapAction(Image image, string text, string hovertext, Action handler)
		{
			Image = image;
			Text = text;
			HoverText = hovertext;
			Clicked = handler;
		}

		public Image Image { get; }
		public string Text { get; }
		public string HoverText { get; }
		public Action Clicked { get; }
	}
}
