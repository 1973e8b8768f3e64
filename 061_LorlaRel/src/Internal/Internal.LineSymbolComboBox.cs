/*
 * Provides a combo box whose items are segment indexes drawn as previews of predefined line
 * symbols. The constructor builds a bitmap viewer holding one layer with a single horizontal line.
 * A combo box helper calls doValue to format each item and doRender to draw it. doRender parses
 * the item's index, puts the matching symbol on the layer, narrows the visible extent to the
 * start, middle or end of the line, redraws the bitmap and copies it into the item bounds. Fill
 * rebuilds the item list for the current symbol set type, and SetSymbolSetType invalidates the
 * cached width so that the next Fill rebuilds.
 */
using System ;
using System.ComponentModel ;
using System.Windows.Forms ;
using System.Drawing ;
using LorlaRel.RENNORIX.WinForms ;
using LorlaRel.RTL ;

namespace Internal
{
    using LorlaRel.RENNORIX ;

    /// <summary>
    /// Combo box for selecting predefined line symbol segments.
    /// </summary>
    [ToolboxItem(false)]
    internal class LineSymbolComboBox : ComboBox
    {
        // Created and deleted internally
        private DRAROVEL_ComboBoxHelper FHelper;
        /// <summary>
        /// Supplies the start, line and end segment counts used by Fill and the symbol strings used
        /// by doRender and GetSymbol.
        /// </summary>
        private DRAROVEL_PredefinedLineSymbolList FSymbolList;
        /// <summary>
        /// Off-screen viewer sized to one item by Fill and redrawn for every item that doRender
        /// paints.
        /// </summary>
        private LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp FViewer;
        /// <summary>
        /// Together with FLastItemHeight, holds the size used by the last Fill. SetSymbolSetType
        /// stores -1 here, which no Width equals, to force a rebuild.
        /// </summary>
        private int FLastWidth;
        private int FLastItemHeight;
        /// <summary>
        /// Holds the single preview shape; doRender replaces its line symbol for each item.
        /// </summary>
        private DRAROVEL_LayerVector FLayer;
        /// <summary>
        /// Chooses which of the three segment lists Fill counts and how doRender builds and frames
        /// the symbol.
        /// </summary>
        private DRAROVEL_SymbolSetType FSymbolSetType;

        /// <summary>
        /// Create layer and misc objects for viewer
        /// </summary>
        internal void createViewer()
        {
          FViewer.RestrictedDrag = false;

          // The layer is opened before a shape is created on it.
          FLayer = new DRAROVEL_LayerVector();
          FLayer.Name = ( ("\x53\x79\x6D\x62\x6F\x6C") );
          FLayer.Open();

          DRAROVEL_Shape shape = FLayer.CreateShape(
            DRAROVEL_ShapeType.Arc,
            DRAROVEL_DimensionType.XY
          );

          shape.AddPart();
          shape.AddPoint(
            LorlaRel.RENNORIX.__Global.GisPoint(-5, 0)
          );
          shape.AddPoint(
            LorlaRel.RENNORIX.__Global.GisPoint(5, 0)
          );

          FViewer.Add(FLayer);
          // The extent is recalculated first so that FullExtent includes the new shape.
          FViewer.RecalcExtent();
          FViewer.FullExtent();
        }

        /// <summary>
        /// Event handler for value.
        /// </summary>
        /// <param name="sender">
        /// event object
        /// </param>
        /// <param name="args">
        /// event parameters
        /// </param>
        /// <returns>
        /// string
        /// </returns>
        internal string doValue(
          object                           sender,
          DRAROVEL_ComboBoxHelperValueEventArgs args
        )
        {
          // Builds the item in the same form Fill uses, passing args.Value for both the caption
          // and the value.
          var item = DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
              false,
              'C',
              DRAROVEL_ComboBoxHelperPosition.Bottom,
              args.Value,
              args.Value
            );
          return item;
        }

        /// <summary>
        /// Event handler for rendering.
        /// </summary>
        /// <param name="sender">
        /// event object
        /// </param>
        /// <param name="args">
        /// event parameters
        /// </param>
        internal void doRender(
          object                             sender,
          DRAROVEL_ComboBoxHelperRenderEventArgs args
        )
        {
          var self     = this ;
          string               symbol;
          DRAROVEL_Extent          extent;
          Color                color;
          int                  index;
          DRAROVEL_Extent          emptyExtent = new DRAROVEL_Extent();

          // Prepare view parameters
          extent = emptyExtent;

          // The item text is the index string written by Fill, so this recovers the segment index.
          index = LorlaRel.RTL.__Global.StrToInt(
            args.Value
          );

          switch (self.GetSymbolSetType())
          {
            case DRAROVEL_SymbolSetType.DRAROVEL_SymbolSetType_Start :
            {
              // For index 0 the symbol is just "&", with no start segment.
              if (index == 0)
              {
                symbol = new string('&', 1) ;
              }
              else
              {
                // The start segment at index is combined with line segment 1 and no end segment,
                // so the cap is drawn on a plain line.
                symbol = "\x26" +
                  FSymbolList.PrepareSymbol(
                    index,
                    1,
                    0
                  );
              }

              FLayer.Params.Line.Symbol =
                LorlaRel.RENNORIX.__Global.SymbolList().Prepare( symbol );

              // X from -6 to -2.5 frames the left end of the line, which starts at -5. The tiny Y
              // range of ±0.001 leaves the height to the viewer's aspect.
              extent = LorlaRel.RENNORIX.__Global.GisExtent(
                -6,
                -0.001,
                -2.5,
                 0.001
              );
              break;
            }
            case DRAROVEL_SymbolSetType.DRAROVEL_SymbolSetType_Line :
            {
              // Line segments have no index-0 special case. Index 0 is passed to PrepareSymbol
              // like any other index.
              symbol = "\x26" +
                FSymbolList.PrepareSymbol(
                  0,
                  index,
                  0
                );

              FLayer.Params.Line.Symbol =
                LorlaRel.RENNORIX.__Global.SymbolList().Prepare( symbol );

              // X from -5.5 to 5.5 shows the whole line with a small margin on each side.
              extent = LorlaRel.RENNORIX.__Global.GisExtent(
                -5.5,
                -0.001,
                 5.5,
                 0.001
              );
              break;
            }
            case DRAROVEL_SymbolSetType.DRAROVEL_SymbolSetType_End :
            {
              if (index == 0)
              {
                symbol = new string('&', 1) ;
              }
              else
              {
                // The end segment at index is combined with line segment 1, mirroring the start
                // case.
                symbol = "\x26" +
                  FSymbolList.PrepareSymbol(
                    0,
                    1,
                    index
                  );
              }

              FLayer.Params.Line.Symbol =
                LorlaRel.RENNORIX.__Global.SymbolList().Prepare( symbol );

              // X from 2.5 to 8 frames the right end of the line, which ends at 5.
              extent = LorlaRel.RENNORIX.__Global.GisExtent(
                2.5,
                -0.001,
                8,
                 0.001
              );
              break;
            }
          }
          // If the set type matches no case, the empty extent set above is used.
          FViewer.VisibleExtent = extent;

          // Set the background color
          if ((args.State & DrawItemState.Selected) != 0) {
            // The selected item gets the system highlight colour behind its preview; other items
            // use the combo box's BackColor.
            color = SystemColors.Highlight ;
          }
          else {
            color = BackColor;
          }

          // Converts the .NET Color, alpha channel included, to the viewer's colour type.
          FViewer.Color = DRAROVEL_Color.FromARGB(
            color.A,
            color.R,
            color.G,
            color.B
          );

          // Regenerate the preview
          FViewer.Draw();

          // Blit the preview on the combo box
          args.Graphics.DrawImage(
            FViewer.Bitmap as Bitmap,
            args.Bounds.X,
            args.Bounds.Y
          );
        }

        // Method: Class constructor

        /// <summary>
        /// Create a new instance of this type.
        /// </summary>
        public LineSymbolComboBox() : base()
        {
          // The helper receives the combo box itself and raises the ValueEvent and RenderEvent
          // handled below.
          FHelper =
            new DRAROVEL_ComboBoxHelper(
              this,
              "",
              0,
              null
            );

          FHelper.ValueEvent += doValue;
          FHelper.RenderEvent += doRender;

          FSymbolList = new DRAROVEL_PredefinedLineSymbolList();
          FViewer = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp();
          // This starting colour is replaced in doRender before every draw.
          FViewer.Color = DRAROVEL_Color.None ;

          // New instances show line segments until SetSymbolSetType is called.
          FSymbolSetType = DRAROVEL_SymbolSetType.DRAROVEL_SymbolSetType_Line ;

          // Zero sizes mean Fill skips the rebuild while the control still has zero width and item
          // height.
          FLastWidth = 0;
          FLastItemHeight = 0;

          // Runs last because it needs FViewer to exist.
          createViewer() ;
        }

        /// <summary>
        /// Fill combobox with values.
        /// </summary>
        public void Fill()
        {
          var self = this ;

          // Rebuilds only when width, item height or set type changed, since the preview bitmap is
          // sized to one item.
          if (
            (FLastWidth == self.Width) &&
            (FLastItemHeight == self.ItemHeight)
          )
          {
            return;
          }

          FLastWidth = self.Width;
          FLastItemHeight = self.ItemHeight;

          // The bitmap is sized to one item, so doRender can copy it straight to the item's
          // top-left corner.
          FViewer.SetSize(
            FLastWidth,
            FLastItemHeight
          );

          // Keeps the current selection across the rebuild. No selection (-1) is treated as index
          // 0.
          int  selected = SelectedIndex;
          if (selected < 0)
          {
            selected = 0;
          }

          int  count = 0;
          DRAROVEL_SymbolSetType  setType = self.GetSymbolSetType();
          switch (setType)
          {
            case DRAROVEL_SymbolSetType.DRAROVEL_SymbolSetType_Start :
            {
              count = FSymbolList.StartCount;
              break;
            }
            case DRAROVEL_SymbolSetType.DRAROVEL_SymbolSetType_Line :
            {
              count = FSymbolList.LineCount;
              break;
            }
            case DRAROVEL_SymbolSetType.DRAROVEL_SymbolSetType_End :
            {
              count = FSymbolList.EndCount;
              break;
            }
          }

          // BeginUpdate and EndUpdate stop the list repainting once for every item added.
          self.BeginUpdate();
          self.Items.Clear();
          for (int i = 0; i < count; i++)
          {
            // Items.Count is read on each pass, so the caption and value are the count at that
            // moment as text. doRender parses this text back to the segment index.
            FHelper.SetItem(
              DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                  false, 'C', DRAROVEL_ComboBoxHelperPosition.Bottom,
                  LorlaRel.RTL.__Global.IntToStr(self.Items.Count),
                  LorlaRel.RTL.__Global.IntToStr(self.Items.Count)
                )
            );
          }
          self.EndUpdate();
          // Clamps to the new list. For example, selection 7 with count 5 becomes 4, and a count
          // of 0 gives -1, which clears the selection.
          SelectedIndex = selected < count ? selected : count - 1;
        }

        /// <summary>
        /// Get predefined symbol 'segment'.
        /// </summary>
        /// <param name="sindx">
        /// Index for start segment
        /// </param>
        /// <param name="lindx">
        /// Index for line segment
        /// </param>
        /// <param name="eindx">
        /// Index for end segment
        /// </param>
        /// <returns>
        /// The symbol
        /// </returns>
        public string GetSymbol(
          int sindx,
          int lindx,
          int eindx
        )
        {
          // Returns the list's string without the "&" prefix that doRender adds before preparing
          // the symbol.
          var symbol = FSymbolList.PrepareSymbol(
              sindx,
              lindx,
              eindx
            );

          return symbol;
        }

        /// <summary>
        /// Get symbol set type
        /// </summary>
        public DRAROVEL_SymbolSetType GetSymbolSetType()
        {
          return FSymbolSetType;
        }

        /// <summary>
        /// Set symbol set type
        /// </summary>
        public void SetSymbolSetType( DRAROVEL_SymbolSetType arg )
        {
          // Only a real change invalidates the cache. The list is not refilled here; the next Fill
          // call rebuilds it.
          if (FSymbolSetType != arg)
          {
            FLastWidth = -1;
          }
          FSymbolSetType = arg;
        }
    }
}
