namespace Internal
{
    using System;
    using System.Drawing;

    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;

    /// <summary>
    ///   Iterates over overlapping processing blocks of a grid layer.
    /// </summary>
    internal class HydrologyBlockIterator
    {

        #region Private

        private DRAROVEL_LayerPixel layer;
        private int currentBlock;
        private DRAROVEL_Extent extent;
        private int blockSize;
        private int blockOverlap;
        private Rectangle detailRect ;
        private Rectangle offsetRect ;
        private DRAROVEL_Point pixelSize;
        private int blockCount;
        private Point blocks;
        private int width;
        private int height;
        private int blockStep;
        private int overlapSize;

        #endregion

        #region Public

        /// <summary>
        ///   Current block
        /// </summary>
        /// <returns>
        ///   rectangle of the current block
        /// </returns>
        public Rectangle CurrentBlock()
        {
            Point ptBlock = BlockPosition( currentBlock, blocks );
            Rectangle Result = BlockRectangle( ptBlock, blocks , width, height );

            return Result;
        }

        /// <summary>
        ///   Move to the next block.
        /// </summary>
        /// <returns>
        ///   true if moved to next block, false if iteration finished
        /// </returns>
        public bool MoveNext()
        {
            // Returns false when there is no layer, so iteration ends at once; blockCount 0 gives
            // no blocks at all.
            bool Result = ( layer != null) && ( currentBlock < blockCount - 1 );

            if (Result)
                currentBlock++;

            return Result;
        }

        /// <summary>
        ///   Reset pointer
        /// </summary>
        public void Reset()
        {
            HydrologyBlockIterator c = this;
            // -1 places the iterator before the first block, so the first MoveNext moves it to
            // block 0.
            currentBlock = -1;
            width = layer.BitWidth;
            height = layer.BitHeight;
            offsetRect = LorlaRel.RTL.__Global.Rect( 0, 0, 0, 0 );

            DRAROVEL_Extent gridExtent = layer.Extent;

            // The offsets are worked out only when the requested extent differs from the grid
            // extent; otherwise the whole grid is used.
            if ( !LorlaRel.RENNORIX.__Global.GisIsSameExtent( gridExtent, extent ) )
            {
                DRAROVEL_Extent iExtent = LorlaRel.RENNORIX.__Global.GisCommonExtent(
                  gridExtent, extent
                  );

                if ( LorlaRel.RENNORIX.__Global.GisIsEmptyExtent( iExtent ) )
                {
                    // No overlap means a zero-sized area.
                    width = 0;
                    height = 0;

                }
                else
                {
                    // The offsets count the whole pixels cut from each side: left, top, right,
                    // bottom. Rows count down from YMax.
                    offsetRect = LorlaRel.RTL.__Global.Rect(
                          LorlaRel.RTL.__Global.FloorS( ( iExtent.XMin - gridExtent.XMin ) / pixelSize.X ),
                          LorlaRel.RTL.__Global.FloorS( ( gridExtent.YMax - iExtent.YMax ) / pixelSize.Y ),
                          LorlaRel.RTL.__Global.FloorS( ( gridExtent.XMax - iExtent.XMax ) / pixelSize.X ),
                          LorlaRel.RTL.__Global.FloorS( ( iExtent.YMin - gridExtent.YMin ) / pixelSize.Y )
                          );

                    // Example: width 1000 with 10 pixels cut on the left and 5 on the right leaves
                    // 985.
                    width -= offsetRect.Left + offsetRect.Right;
                    height -= offsetRect.Top + offsetRect.Bottom;

                }
            }

            detailRect = LorlaRel.RTL.__Global.Rect(
              offsetRect.Left, offsetRect.Top, offsetRect.Left + width, offsetRect.Top + height
              );

            // blocks must be recomputed after width and height change, or blockCount goes stale.
            blocks = c.BlockCounts( width, height );
            blockCount = blocks.X * blocks.Y;
        }

        /// <summary>
        ///   Retrieve block's coordinates.
        /// </summary>
        /// <param name="_block">
        ///   block number
        /// </param>
        /// <param name="_blocks">
        ///   total blocks
        /// </param>
        internal System.Drawing.Point BlockPosition(
          int _block,
          System.Drawing.Point _blocks
          )
        {
            int x = _block % _blocks.X;
            int y = _block / _blocks.X;

            Point Result = new Point( x, y );

            return Result;
        }

        /// <summary>
        ///   Retrieve block's rectangle.
        /// </summary>
        /// <param name="_block">
        ///   block coordinates
        /// </param>
        /// <param name="_blocks">
        ///   total blocks coordinates
        /// </param>
        /// <param name="_width">
        ///   total width
        /// </param>
        /// <param name="_height">
        ///   total height
        /// </param>
        internal System.Drawing.Rectangle BlockRectangle(
          System.Drawing.Point _block,
          System.Drawing.Point _blocks,
          int _width,
          int _height
          )
        {
            // Blocks start every blockStep pixels but span blockSize, so neighbouring blocks share
            // overlapSize pixels.
            int left = _block.X * blockStep + offsetRect.Left;
            int top = _block.Y * blockStep + offsetRect.Top;
            int right = left + blockSize;
            int bottom = top + blockSize;

            // Only the last column and last row are clipped to the processed area; the other
            // blocks keep their full blockSize.
            if ( _block.X == _blocks.X - 1 )
                right = Math.Min( right, offsetRect.Left + _width );
            if ( _block.Y == _blocks.Y - 1 )
                bottom = Math.Min( bottom, offsetRect.Top + _height );

            Rectangle Result = LorlaRel.RTL.__Global.Rect(
              left, top, right, bottom
            );

            return Result;
        }

        /// <summary>
        ///   Retrieve total blocks for a rectangle.
        /// </summary>
        /// <param name="_width">
        ///   total width
        /// </param>
        /// <param name="_height">
        ///   total height
        /// </param>
        internal System.Drawing.Point BlockCounts(
           int _width,
           int _height
         )
        {
            int Cols;
            int Rows;

            // The first overlapSize pixels are taken off so that each further block adds only
            // blockStep new pixels. Example: width 1000, overlap 2x10=20, step 236 gives
            // ceil(980/236) = 5 columns.
            int W = _width - overlapSize;
            int H = _height - overlapSize;

            Cols = W / blockStep;
            Rows = H / blockStep;
            // A partial remainder adds one more, clipped block.
            if ( _width > 0 && W % blockStep != 0 )
                Cols++;
            if ( _height > 0 && H % blockStep != 0 )
                Rows++;

            Point Result = LorlaRel.RTL.__Global.Point( Cols, Rows );

            return Result;
        }

        /// <summary>
        ///   Set block size.
        /// </summary>
        /// <param name="_value">
        ///   values to be set
        /// </param>
        internal void SetBlockSize(
          int _value
          )
        {
            // Reset rebuilds the block counts for the new size. blockStep is recomputed here from
            // the new size.
            HydrologyBlockIterator b = this;
            blockSize = _value;
            blockStep = blockSize - overlapSize;
            b.Reset();
        }

        /// <summary>
        ///   Fully populated constructor.
        /// </summary>
        /// <param name="_layer">
        ///   layer
        /// </param>
        /// <param name="_extent">
        ///   extent
        /// </param>
        /// <param name="_blockSize">
        ///   block size
        /// </param>
        /// <param name="_blockOverlap">
        ///   block overlap
        /// </param>
        public HydrologyBlockIterator(
          DRAROVEL_LayerPixel _layer,
          DRAROVEL_Extent _extent,
          int _blockSize,
          int _blockOverlap
           )
            : base()
        {

            layer = _layer;
            extent = _extent;
            blockSize = _blockSize;
            blockOverlap = _blockOverlap;

            pixelSize = HydrologyUtils.PixelSize( layer );

            // The overlap is applied on both sides of a block, hence 2 * blockOverlap.
            overlapSize = 2 * blockOverlap;
            // blockSize must be greater than overlapSize; a step of 0 would make BlockCounts
            // divide by zero.
            blockStep = blockSize - overlapSize;

            // The constructor calls Reset, so the block counts are ready and the iterator sits
            // before the first block.
            Reset();

        }
        #endregion

        #region Properties

        /// <summary>
        ///   Total block count.
        /// </summary>
        public int Count
        {
            get
            {
                return blockCount;
            }
        }

        /// <summary>
        ///   Layer this iterator is working on.
        /// </summary>
        public DRAROVEL_LayerPixel Layer
        {
            get
            {
                return layer;
            }
        }

        /// <summary>
        ///   Extent this iterator is working on.
        /// </summary>
        public DRAROVEL_Extent Extent
        {
            get
            {
                return extent;
            }
        }


        /// <summary>
        ///   Total block overlap.
        /// </summary>
        /// <returns>
        ///   block overlap
        /// </returns>
        public int GetBlockOverlap()
        {
            return blockOverlap;
        }

        /// <summary>
        ///   Total block side size.
        /// </summary>
        /// <returns>
        ///   block size
        /// </returns>
        public int GetBlockSize()
        {
            return blockSize;
        }

        /// <summary>
        ///   Detailed rectangle.
        /// </summary>
        /// <returns>
        ///   rectangle of the processed area
        /// </returns>
        public Rectangle GetDetailRect()
        {
            return detailRect;
        }
        #endregion
    }
}
