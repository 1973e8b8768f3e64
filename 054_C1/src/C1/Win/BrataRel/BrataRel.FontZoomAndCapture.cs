using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Framework;
using C1.Util.Win;

namespace C1.Win.BrataRel
{
	partial class BrataRel
	{
		/// <summary>Gets width available for a wrapped panel.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int GetScrollPanelWidth()
		{
			return XInputPanel.ScrollablePanel.Width;
		}

		/// <summary>
		/// Sets font zoom factor.
		/// </summary>
		/// <param name="fontZoomFactor">The new font zoom factor.</param>
		/// <param name="reapplyTheme">Reapply theme.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void UpdateFontZoom(float fontZoomFactor, bool reapplyTheme = true)
		{
			// When the factor is unchanged, nothing is done and cached fonts are kept.
			if (_zoom != fontZoomFactor)
			{
				_zoom = fontZoomFactor;

				if (_style != null)
					_style.FontSet.ClearFontCaches();

				ThemeDirty = true;
				// Pass false to batch changes. The theme is then only marked dirty until the next
				// RefreshLayout.
				if (reapplyTheme)
					RefreshLayout();
			}
		}

		/// <summary>
		/// Gets a selected input component within the current InputPanel.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public InputComponent GetCapturedComponent()
		{
			Element el = CapturedElement;
			if (el != null)
			{
				// Goes up from the captured element to its owning input element. Returns null if
				// there is none.
				XInputElement xel = (XInputElement)el.GetParentOfType(typeof(XInputElement));
				if (xel != null)
				{
					return xel.InputComponent;
				}
			}
			return null;
		}
	}
}
