/*
 * Shows a bitmap over a control as a drag indicator, placed around a point that follows the mouse.
 * MoveTo and Hide never paint: they invalidate the old and new rectangles on the control, and the
 * control's Paint handler must call Draw, which paints the bitmap only while it is shown. The
 * constructor calls the virtual CreateAttributes to build the translucency attributes, and
 * RowDragImage overrides it and GetTop to draw opaque and top-anchored. The object takes ownership
 * of the bitmap and disposes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using C1.Util.Win;

/// <summary>
/// A translucent image drawn over a control, used to show an element while it is dragged.
/// </summary>
internal class DragImage : IDisposable
{
    /// <summary>
    /// Center point of the image in control coordinates (RowDragImage treats it as the top-center);
    /// it becomes Point.Empty after Hide.
    /// </summary>
    internal Point Position;
    protected Bitmap image;
    /// <summary>
    /// Called from the base constructor, so an override runs before any derived constructor body
    /// and must not depend on derived fields.
    /// </summary>
    internal virtual void CreateAttributes()
    {
        // Sets the alpha of the image to 80%(0.8).
        ColorMatrix matrixItem = new ColorMatrix(new float[][]{  new float[] {1, 0, 0, 0, 0},
                                                                 new float[] {0, 1, 0, 0, 0},
                                                                 new float[] {0, 0, 1, 0, 0},
                                                                 new float[] {0, 0, 0, 0.80f, 0},
                                                                 new float[] {0, 0, 0, 0, 1}});
        this.imageAttributes = new ImageAttributes();
        // ColorAdjustType.Bitmap makes the matrix apply when a Bitmap is drawn with these
        // attributes, which is how Draw and the other painting code use them.
        this.imageAttributes.SetColorMatrix(matrixItem, ColorMatrixFlag.Default,
                                            ColorAdjustType.Bitmap);
    }

    public DragImage(Bitmap image, Point translateTo, Control control)
    {
        this.control = control;

        this.image = image;
        // The sizes are cached here for GetLeft and GetTop, while Width and Height read the bitmap
        // each time.
        this.imageHeight = image.Height;
        this.imageWidth = image.Width;
        this.Position = translateTo;
        // Starts hidden; only a MoveTo to a point other than translateTo shows it, because MoveTo
        // returns early when the point is unchanged.
        this.isEmpty = true;

        this.CreateAttributes();
    }
    public void Dispose()
    {
        Dispose(true);
    }
    public virtual void Dispose(bool disposing)
    {
        if (!disposed)
        {
            // The bitmap passed to the constructor is disposed here, so the caller must not use or
            // dispose it afterwards.
            if (disposing && this.image != null)
            {
                this.image.Dispose();
            }
            this.disposed = true;
        }
    }

    /// <summary>
    /// Moves the image to a new position
    /// </summary>
    public void MoveTo(Point loc)
    {
        // Same point: the method returns without invalidating anything, and a hidden image stays
        // hidden.
        if (loc.X == this.Position.X &&
            loc.Y == this.Position.Y)
            return;

        // erase the last and redraw
        this.Erase();
        // The first Erase invalidates the old rectangle so that area repaints without the image;
        // after the move, the second invalidates the new rectangle, where Draw paints the image
        // because isEmpty is cleared.
        this.Position = loc;
        this.Erase();
        this.isEmpty = false;
    }

    /// <summary>
    /// Hides the image and resets its position
    /// </summary>
    public void Hide(Point translateTo)
    {
        // Only a shown image has an area on the control that needs repainting.
        if (!this.isEmpty)
            this.Erase();

        // Position is reset to Point.Empty, so a later MoveTo(Point.Empty) returns early and the
        // image stays hidden.
        this.Position = Point.Empty;
        this.isEmpty = true;
    }

    public void HideCurrent()
    {
        this.Hide(this.Position);
    }

    private void Erase()
    {
        // Passing false invalidates only this control, not its children. The rectangle matches the
        // one Draw paints: a 40x20 image at (100,50) covers (80,40) to (120,60).
        if (this.control != null)
            this.control.Invalidate(new Rectangle(this.GetLeft(), this.GetTop(),
                                                  this.Width, this.Height), false);
    }

    /// <summary>
    /// Paints the image while it is shown
    /// </summary>
    public void Draw(PaintEventArgs pa)
    {
        // Called from the control's Paint handler; it draws the whole bitmap at its natural size
        // with imageAttributes, which stays null for RowDragImage.
        if (!this.isEmpty)
        {
            int left = this.GetLeft();
            int top = this.GetTop();
            pa.Graphics.DrawImage(
                this.image,
                new Rectangle(left, top, this.image.Width, this.image.Height),
                0, 0, this.image.Width, image.Height,
                GraphicsUnit.Pixel,
                this.imageAttributes
                );
        }
    }
    internal virtual int GetLeft()
    {
        // Centers horizontally: Position.X 100 with a 40-pixel-wide image gives a left edge of 80,
        // and integer division drops the half pixel of an odd width.
        return this.Position.X - this.imageWidth / 2;
    }
    internal virtual int GetTop()
    {
        return this.Position.Y - this.imageHeight / 2;
    }
    internal int Width
    {
        get
        {
            return this.image.Width;
        }
    }
    internal int Height
    {
        get
        {
            return this.image.Height;
        }
    }
    internal Size Size
    {
        get
        {
            return new Size(Width, Height);
        }
    }
    internal bool IsHidden
    {
        get
        {
            return this.isEmpty;
        }
    }
    private void SwitchToMemoryDC()
    {
        int locX = this.GetLeft();
        int locY = this.GetTop();

        // make a memory copy of the DC
        Win32.BitBlt(hdcMemory, 0, 0, this.image.Width, this.image.Height, hdcSrc, locX, locY, (uint)Win32.BlitOps.SRCCOPY);

    } // SwitchToMemoryDC

    private void memSetup()
    {
        this.hdcMemory = Win32.CreateCompatibleDC(this.hdcSrc);

        this.hbmMemory = Win32.CreateCompatibleBitmap(this.hdcSrc, this.image.Width, this.image.Height);
        // Select the memory bitmap into the DC
        this.holdMemoryBitmap = Win32.SelectObject(this.hdcMemory, this.hbmMemory);
    } // memSetup()


    private void SwitchToGraphicDC()
    {
        int locX = this.GetLeft();
        int locY = this.GetTop();

        // Restore the memory copy to the DC
        Win32.BitBlt(hdcSrc, locX, locY, this.image.Width, this.image.Height, hdcMemory, 0, 0, (uint)Win32.BlitOps.SRCCOPY);
    } // SwitchToGraphicDC



    #region logic and render
    private void Fadein()
    {
        this.isEmpty = false;

        // draw the image
        int locX = this.GetLeft();
        int locY = this.GetTop();
        this.graphics.DrawImage(
            this.image,
            new Rectangle(locX, locY, this.image.Width, this.image.Height),
            0, 0, this.image.Width, this.image.Height,
            GraphicsUnit.Pixel,
            this.imageAttributes
            );
    } // end Fadein
    /// <summary>
    /// Hit-tests against the same rectangle that Draw and Erase use, so for a RowDragImage the test
    /// uses its top-anchored box.
    /// </summary>
    internal bool ContainsPoint(Point target)
    {
        Rectangle r = new Rectangle(this.GetLeft(), this.GetTop(),
                                                  this.Width, this.Height);
        return r.Contains(target);
    }

    private Control control;
    private IntPtr hdcSrc = System.IntPtr.Zero;
    private IntPtr hdcMemory = System.IntPtr.Zero;
    private IntPtr hbmMemory = System.IntPtr.Zero;
    private IntPtr holdMemoryBitmap = System.IntPtr.Zero;
    private Graphics graphics;
    private ImageAttributes imageAttributes;
    private bool isEmpty;
    private int imageHeight;
    private int imageWidth;
    private bool disposed = false;

    #endregion
} // DragImage


///	<summary>
///	draws the image of a dragged row
///	</summary>
internal class RowDragImage : DragImage
{
    /// <summary>
    /// The base constructor calls the empty CreateAttributes override below, so imageAttributes is
    /// never built and stays null for row images.
    /// </summary>
    public RowDragImage(Bitmap img, Point translateTo, Control c)
        : base(img, translateTo, c)
    {
    }

    ///	<summary>
    ///	No transparency is applied.
    ///	</summary>
    internal override void CreateAttributes()
    {
    }

    /// <summary>
    /// The top edge sits at Position.Y while GetLeft still centers horizontally: a 40x20 image at
    /// (100,50) has its left edge at 80 and its top edge at 50.
    /// </summary>
    internal override int GetTop()
    {
        Point p = this.Position;
        return p.Y;
    }

    ///	<summary>
    ///	Returns true when the point differs from the current position.
    /// </summary>
    internal new bool MoveTo(Point p)
    {
        // Declared with new, so it hides the base MoveTo rather than overriding it: it only
        // compares points, neither moves nor invalidates, and a call through a DragImage reference
        // still runs the base version.
        return !p.Equals(this.Position);
    }

    ///	<summary>
    ///	Returns true when this image overlaps the other one.
    ///	</summary>
    internal bool Intersects(DragImage voile)
    {
        // Each rectangle comes from its own object's virtual GetLeft and GetTop, so comparing a
        // row image with a centered base image uses the real placement of each.
        Rectangle hitMe = new Rectangle(this.GetLeft(),
                                        this.GetTop(),
                                        this.Width,
                                        this.Height);
        Rectangle hitTester = new Rectangle(voile.GetLeft(),
                                            voile.GetTop(),
                                            voile.Width,
                                            voile.Height);
        return hitMe.IntersectsWith(hitTester);
    }
} // RowDragImage
