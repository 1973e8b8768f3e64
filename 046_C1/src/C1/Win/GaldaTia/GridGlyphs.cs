/*
 * Keeps two image tables per glyph type: defaults filled internally and user overrides set through
 * the indexer. A read prefers a non-null user image, falls back to the default, and returns null
 * once disposed. Setting an override repaints the owning grid if its handle exists and it is
 * visible. Dispose disposes every non-null image in both tables, so images passed to the indexer
 * end up disposed by this object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using C1.Win.GaldaTia.BaseGrid;

#pragma warning disable 1591

namespace C1.Win.GaldaTia
{
  /// <summary>
  /// Provides access to different glyph images used in UI.
  /// </summary>
  public class GridGlyphs : IDisposable
  {
    /// <summary>
    /// Filled by SetDefaultGlyph and consulted only when no non-null user image exists for the
    /// type.
    /// </summary>
    private readonly Dictionary<GlyphType, Image> _systemGlyphs = new Dictionary<GlyphType, Image>();

    /// <summary>
    /// A null entry counts as absent, so assigning null through the indexer restores the default
    /// glyph.
    /// </summary>
    private readonly Dictionary<GlyphType, Image> _userGlyphs = new Dictionary<GlyphType, Image>();

    private readonly Frame _grid;

    private bool _disposed;

    internal GridGlyphs(Frame grid)
    {
      _grid = grid;
    }

    public Image this[GlyphType glyph]
    {
      get
      {
        return GetUserGlyph(glyph);
      }
      set
      {
        SetUserGlyph(glyph, value);
      }
    }

    internal void SetDefaultGlyph(GlyphType glyph, Image value)
    {
      _systemGlyphs[glyph] = value;
    }

    internal bool UsesDefaultGlyph(GlyphType type)
    {
      // True when the type was never set or was set to null, matching the fallback in
      // GetUserGlyph.
      return !_userGlyphs.ContainsKey(type) || _userGlyphs[type] == null;
    }

    private Image GetUserGlyph(GlyphType glyph)
    {
      if (_disposed) return null;
      if (_userGlyphs.ContainsKey(glyph) && _userGlyphs[glyph] != null) return _userGlyphs[glyph];
      if (_systemGlyphs.ContainsKey(glyph)) return _systemGlyphs[glyph];
      return null;
    }

    private void SetUserGlyph(GlyphType glyph, Image value)
    {
      if (_disposed) return;
      _userGlyphs[glyph] = value;

      // Repainting is only requested once the control has a handle and is shown.
      if (_grid.IsHandleCreated && _grid.Visible)
      {
        _grid.Invalidate();
      }
    }

    /// <summary>
    /// Releases resources.
    /// </summary>
    public void Dispose()
    {
      if (!_disposed)
      {
        foreach (Image img in _systemGlyphs.Values)
        {
          if (img != null) img.Dispose();
        }

        foreach (Image img in _userGlyphs.Values)
        {
          if (img != null) img.Dispose();
        }
      }

      // From here on, gets return null and sets are ignored; a second Dispose disposes nothing.
      _disposed = true;
    }
  }
}

#pragma warning restore 1591
