/*
 * Sets up the outline button styling for the pane service: nine colors (foreground, background and
 * border for the normal, hot and pressed states), one glyph bitmap and six image effects, each
 * kept in an indexed table with a loader or an invalidation callback. Initialize stores default
 * colors and registers callbacks, so a color change invalidates only the two effects of its state
 * while a new bitmap invalidates all six. Each effect loader calls CreateEffect, which cuts the
 * expand or collapse glyph out of the shared bitmap and tints it with that state's three colors.
 * The enums supply the table indices, so their values must stay in step with the numbers passed in
 * Initialize.
 */
namespace C1.Win.FlexViewer
{
    public partial class C1FlexViewerPane : C1.Win.DxToolkit.DxControl, System.ComponentModel.ISupportInitialize, System.ComponentModel.INotifyPropertyChanged, C1.Win.BeldaTor.IC1HighlightingManager, C1.Win.C1Themes.Shared.IC1ThemeControl
    {
        internal partial class PaneService : ContextItem
        {
            /// <summary>
            /// Registers defaults and callbacks only; nothing is drawn here. Each color assignment
            /// is paired with a SetInvalidation call whose index equals that color's StyleColor
            /// value: ForeNormal is 2, so the callback at index 2 clears effects 0 and 3.
            /// </summary>
            protected override void Initialize()
            {
                // Foreground is dark gray (64, 64, 64) and border is white in all three states, so
                // only the background differs between normal, hot and pressed.
                C1.Util.DX.ColorF foreColor = C1.Util.DX.ColorF.FromArgb(64, 64, 64);
                C1.Util.DX.ColorF borderColor = C1.Util.DX.ColorF.White;
                C1.Util.DX.ColorF backNormal = C1.Util.DX.ColorF.White;
                C1.Util.DX.ColorF backHot = C1.Util.DX.ColorF.LightBlue;
                C1.Util.DX.ColorF backPressed = C1.Util.DX.ColorF.SkyBlue;
                this[C1.Win.FlexViewer.C1FlexViewerPane.StyleColor.OutlineButtonForeNormal] = foreColor;
                this.colors.SetInvalidation(2, delegate(ContextItem style)
                {
                    // Effects 0 and 3 are the normal expand and collapse glyphs, the only effects
                    // whose CreateEffect branch reads the normal colors.
                    style.GetEffectTable().Invalidate(new int[] { 0, 3 });
                });
                this[C1.Win.FlexViewer.C1FlexViewerPane.StyleColor.OutlineButtonBackNormal] = backNormal;
                this.colors.SetInvalidation(0, delegate(ContextItem style)
                {
                    style.GetEffectTable().Invalidate(new int[] { 0, 3 });
                });
                this[C1.Win.FlexViewer.C1FlexViewerPane.StyleColor.OutlineButtonBorderNormal] = borderColor;
                this.colors.SetInvalidation(1, delegate(ContextItem style)
                {
                    style.GetEffectTable().Invalidate(new int[] { 0, 3 });
                });
                this[C1.Win.FlexViewer.C1FlexViewerPane.StyleColor.OutlineButtonForeHot] = foreColor;
                this.colors.SetInvalidation(5, delegate(ContextItem style)
                {
                    // Hot colors feed only effects 1 and 4, the hot expand and collapse glyphs.
                    style.GetEffectTable().Invalidate(new int[] { 1, 4 });
                });
                this[C1.Win.FlexViewer.C1FlexViewerPane.StyleColor.OutlineButtonBackHot] = backHot;
                this.colors.SetInvalidation(3, delegate(ContextItem style)
                {
                    style.GetEffectTable().Invalidate(new int[] { 1, 4 });
                });
                this[C1.Win.FlexViewer.C1FlexViewerPane.StyleColor.OutlineButtonBorderHot] = borderColor;
                this.colors.SetInvalidation(4, delegate(ContextItem style)
                {
                    style.GetEffectTable().Invalidate(new int[] { 1, 4 });
                });
                this[C1.Win.FlexViewer.C1FlexViewerPane.StyleColor.OutlineButtonForePressed] = foreColor;
                this.colors.SetInvalidation(8, delegate(ContextItem style)
                {
                    // Pressed colors feed effects 2 and 5, which CreateEffect reaches through its
                    // default branch.
                    style.GetEffectTable().Invalidate(new int[] { 2, 5 });
                });
                this[C1.Win.FlexViewer.C1FlexViewerPane.StyleColor.OutlineButtonBackPressed] = backPressed;
                this.colors.SetInvalidation(6, delegate(ContextItem style)
                {
                    style.GetEffectTable().Invalidate(new int[] { 2, 5 });
                });
                this[C1.Win.FlexViewer.C1FlexViewerPane.StyleColor.OutlineButtonBorderPressed] = borderColor;
                this.colors.SetInvalidation(7, delegate(ContextItem style)
                {
                    style.GetEffectTable().Invalidate(new int[] { 2, 5 });
                });
                // Loads the two-glyph PNG strip through the WIC PNG container format; CreateEffect
                // reads the bitmap through StyleBitmap.OutlineButtons, whose value is also 0.
                this.ScrollDirections.SetLoader(0, delegate(IGraphicsContext context, ContextItem style)
                {
                    return context.LoadBitmap("Glyphs.OutlineButtons.png", C1.Util.DX.WIC.ContainerFormatGuids.Png);
                });
                this.ScrollDirections.SetInvalidation(0, delegate(ContextItem style)
                {
                    // Every effect samples this bitmap, so a new bitmap clears all six effects
                    // rather than one state's pair.
                    style.GetEffectTable().Invalidate(new int[] { 0, 1, 2, 3, 4, 5 });
                });
                // Each loader index equals the StyleEffect value it passes, from 0 for
                // ExpandNormal to 5 for CollapsePressed.
                this.effects.SetLoader(0, delegate(IGraphicsContext context, ContextItem style)
                {
                    return ((C1.Win.FlexViewer.C1FlexViewerPane.PaneService)style).CreateEffect(context, C1.Win.FlexViewer.C1FlexViewerPane.StyleEffect.OutlineButtonExpandNormal);
                });
                this.effects.SetLoader(1, delegate(IGraphicsContext context, ContextItem style)
                {
                    return ((C1.Win.FlexViewer.C1FlexViewerPane.PaneService)style).CreateEffect(context, C1.Win.FlexViewer.C1FlexViewerPane.StyleEffect.OutlineButtonExpandHot);
                });
                this.effects.SetLoader(2, delegate(IGraphicsContext context, ContextItem style)
                {
                    return ((C1.Win.FlexViewer.C1FlexViewerPane.PaneService)style).CreateEffect(context, C1.Win.FlexViewer.C1FlexViewerPane.StyleEffect.OutlineButtonExpandPressed);
                });
                this.effects.SetLoader(3, delegate(IGraphicsContext context, ContextItem style)
                {
                    return ((C1.Win.FlexViewer.C1FlexViewerPane.PaneService)style).CreateEffect(context, C1.Win.FlexViewer.C1FlexViewerPane.StyleEffect.OutlineButtonCollapseNormal);
                });
                this.effects.SetLoader(4, delegate(IGraphicsContext context, ContextItem style)
                {
                    return ((C1.Win.FlexViewer.C1FlexViewerPane.PaneService)style).CreateEffect(context, C1.Win.FlexViewer.C1FlexViewerPane.StyleEffect.OutlineButtonCollapseHot);
                });
                this.effects.SetLoader(5, delegate(IGraphicsContext context, ContextItem style)
                {
                    return ((C1.Win.FlexViewer.C1FlexViewerPane.PaneService)style).CreateEffect(context, C1.Win.FlexViewer.C1FlexViewerPane.StyleEffect.OutlineButtonCollapsePressed);
                });
            }

            /// <summary>
            /// Builds one tinted glyph effect. The bitmap is treated as two equal glyphs side by
            /// side, expand on the left and collapse on the right; the kind picks both the half and
            /// the state's color triple. A new effect object is created on each call.
            /// </summary>
            private IImageEffect CreateEffect(IGraphicsContext context, C1.Win.FlexViewer.C1FlexViewerPane.StyleEffect kind)
            {
                C1.Util.DX.Direct2D.Bitmap bitmap = this[C1.Win.FlexViewer.C1FlexViewerPane.StyleBitmap.OutlineButtons];
                C1.Util.DX.Size2L pixelSize = bitmap.GetPixelSize();
                // Integer halving: a 32 by 16 strip gives 16 by 16 glyphs; an odd width such as 33
                // also gives 16, leaving the last pixel column unused.
                int glyphWidth = pixelSize.Width / 2;
                int glyphHeight = pixelSize.Height;
                C1.Util.DX.RectL sourceRect = new C1.Util.DX.RectL(0, 0, glyphWidth, glyphHeight);
                // Collapse kinds take the right half: for a 32-pixel-wide strip X moves from 0 to
                // 16, while expand kinds keep X at 0.
                if (kind == C1.Win.FlexViewer.C1FlexViewerPane.StyleEffect.OutlineButtonCollapseNormal || kind == C1.Win.FlexViewer.C1FlexViewerPane.StyleEffect.OutlineButtonCollapseHot || kind == C1.Win.FlexViewer.C1FlexViewerPane.StyleEffect.OutlineButtonCollapsePressed)
                {
                    sourceRect.X += glyphWidth;
                }

                C1.Util.DX.ColorF foreColor;
                C1.Util.DX.ColorF backColor;
                C1.Util.DX.ColorF borderColor;
                // Expand and collapse share one color triple per state; only the glyph position
                // differs.
                switch (kind)
                {
                    case C1.Win.FlexViewer.C1FlexViewerPane.StyleEffect.OutlineButtonExpandNormal:
                    case C1.Win.FlexViewer.C1FlexViewerPane.StyleEffect.OutlineButtonCollapseNormal:
                        foreColor = this[C1.Win.FlexViewer.C1FlexViewerPane.StyleColor.OutlineButtonForeNormal];
                        backColor = this[C1.Win.FlexViewer.C1FlexViewerPane.StyleColor.OutlineButtonBackNormal];
                        borderColor = this[C1.Win.FlexViewer.C1FlexViewerPane.StyleColor.OutlineButtonBorderNormal];
                        break;
                    case C1.Win.FlexViewer.C1FlexViewerPane.StyleEffect.OutlineButtonExpandHot:
                    case C1.Win.FlexViewer.C1FlexViewerPane.StyleEffect.OutlineButtonCollapseHot:
                        foreColor = this[C1.Win.FlexViewer.C1FlexViewerPane.StyleColor.OutlineButtonForeHot];
                        backColor = this[C1.Win.FlexViewer.C1FlexViewerPane.StyleColor.OutlineButtonBackHot];
                        borderColor = this[C1.Win.FlexViewer.C1FlexViewerPane.StyleColor.OutlineButtonBorderHot];
                        break;
                    // Covers both pressed kinds and any other value, so an unexpected kind is
                    // tinted with the pressed colors.
                    default:
                        foreColor = this[C1.Win.FlexViewer.C1FlexViewerPane.StyleColor.OutlineButtonForePressed];
                        backColor = this[C1.Win.FlexViewer.C1FlexViewerPane.StyleColor.OutlineButtonBackPressed];
                        borderColor = this[C1.Win.FlexViewer.C1FlexViewerPane.StyleColor.OutlineButtonBorderPressed];
                        break;
                }

                C1.Util.DX.Direct2D.Effect effect;
                // context.IsDirty selects which custom effect type is registered and created; both
                // are configured identically below.
                if (!context.IsDirty)
                {
                    effect = C1.Util.DX.Direct2D.Effect.RegisterAndCreateCustom<PanSpotEffectType>(context.Direct2DFactory, context.DeviceContext);
                }
                else
                {
                    effect = C1.Util.DX.Direct2D.Effect.RegisterAndCreateCustom<ReverseEffect>(context.Direct2DFactory, context.DeviceContext);
                }

                // The whole bitmap is the input; the glyph half is passed separately as Bounds.
                effect.SetInput(0, bitmap, true);
                effect.SetValue(unchecked((int)(0x80000000 | 0x6)), true);
                IColorEffect colorEffect = (IColorEffect)effect.CustomEffect;
                // The state's colors go to corner-named slots: border to TopLeftColor, background
                // to TopRightColor, foreground to BottomLeftColor, all three from the same branch
                // above.
                colorEffect.Bounds = sourceRect;
                colorEffect.TopLeftColor = borderColor;
                colorEffect.TopRightColor = backColor;
                colorEffect.BottomLeftColor = foreColor;
                // ApplyEffect runs after bounds and colors are set; the loader then returns the
                // custom effect object, not the Direct2D wrapper.
                colorEffect.ApplyEffect(effect);
                return colorEffect;
            }
        }

        /// <summary>
        /// Bitmap table index of the glyph strip; CreateEffect reads it by this value, which
        /// matches loader index 0 in Initialize.
        /// </summary>
        internal enum StyleBitmap : int
        {
            OutlineButtons = 0,
        }

        /// <summary>
        /// Values are the indices used by SetInvalidation in Initialize. Renumbering them
        /// requires updating those handler indices.
        /// </summary>
        internal enum StyleColor : int
        {
            OutlineButtonBackNormal = 0,
            OutlineButtonBorderNormal = 1,
            OutlineButtonForeNormal = 2,
            OutlineButtonBackHot = 3,
            OutlineButtonBorderHot = 4,
            OutlineButtonForeHot = 5,
            OutlineButtonBackPressed = 6,
            OutlineButtonBorderPressed = 7,
            OutlineButtonForePressed = 8,
        }

        /// <summary>
        /// Values are the effect factory indices. Expand kinds are 0 to 2 and collapse kinds 3 to
        /// 5, matching the invalidation pairs in Initialize.
        /// </summary>
        internal enum StyleEffect : int
        {
            OutlineButtonExpandNormal = 0,
            OutlineButtonExpandHot = 1,
            OutlineButtonExpandPressed = 2,
            OutlineButtonCollapseNormal = 3,
            OutlineButtonCollapseHot = 4,
            OutlineButtonCollapsePressed = 5,
        }
    }
}
