/*
 * Holds the structuring element that morphological block filters apply and keeps it in step with
 * the block size. Built-in shapes live in defaultElement and are rebuilt by a prepare method
 * whenever the element type, or an accepted block size, is set. A user mask lives in customElement
 * and is parsed by prepareMask. getStructuringElement gives the subclass's procBlock whichever
 * array matches elementType, indexed as y * iBlockSize + x. The constructor loads a 3x3 custom
 * mask with only its center set and builds a Square built-in element.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using System.Linq;

    using LorlaRel.RTL;


    /// <summary>
    /// Base class for all morphological pixel filters.
    /// </summary>
    public abstract class DRAROVEL_PixelFilterMorphological : DRAROVEL_PixelFilterBlockStats
    {
        /// <summary>
        /// Row-major mask of iBlockSize * iBlockSize cells, 1 inside the built-in shape and 0
        /// outside.
        /// </summary>
        internal float[] defaultElement; //default

        /// <summary>
        /// Mask parsed from CustomStructuringElement by prepareMask. It is returned by
        /// getStructuringElement only while elementType is Custom.
        /// </summary>
        internal float[] customElement; //custom

        /// <summary>
        /// Stored after the matching mask has been prepared, so it names the shape currently in
        /// effect.
        /// </summary>
        internal DRAROVEL_PixelFilterStructuringElementType elementType;

        #region Internal implementation

        internal DRAROVEL_PixelFilterStructuringElementType fget_StructuringElementType()
        {
            return this.elementType;
        }

        /// <summary>
        /// The switch runs before elementType is updated, so each prepare method builds for the
        /// current iBlockSize. Custom builds no mask. Instead it sets iBlockSize to the floor of
        /// the square root of the custom value count, or 0 when customElement is null. For example,
        /// 25 values give 5, and 10 values give 3, of which the first 9 are used.
        /// </summary>
        internal void fset_StructuringElementType(DRAROVEL_PixelFilterStructuringElementType _value)
        {
            var self = this;
            switch (_value)
            {
                case DRAROVEL_PixelFilterStructuringElementType.Square:
                    self.prepareSquare();
                    break;
                case DRAROVEL_PixelFilterStructuringElementType.Diamond:
                    self.prepareDiamond();
                    break;
                case DRAROVEL_PixelFilterStructuringElementType.Disk:
                    self.prepareEllipse();
                    break;
                case DRAROVEL_PixelFilterStructuringElementType.LineHorizontal:
                    self.prepareHorizontalLine();
                    break;
                case DRAROVEL_PixelFilterStructuringElementType.LineVertical:
                    self.prepareVerticalLine();
                    break;
                case DRAROVEL_PixelFilterStructuringElementType.LineLeftDiagonal:
                    self.prepareDiagonalLine();
                    break;
                case DRAROVEL_PixelFilterStructuringElementType.LineRightDiagonal:
                    self.prepareDiagonalLine2();
                    break;
                case DRAROVEL_PixelFilterStructuringElementType.Custom:
                    this.iBlockSize = LorlaRel.RTL.__Global.FloorS(LorlaRel.RTL.__Global.Sqrt(1.0 * (this.customElement?.Length ?? 0)))
                    ;
                    break;
                // Any other value prepares nothing but is still stored as elementType below.
                default:
                    //do not expect other cases
                    break;
            }

            this.elementType = _value;
        }

        internal string fget_CustomStructuringElement()
        {
            var self = this;

            // Converts customElement back to text through maskToString, whatever the current
            // element type is.
            return self.maskToString(ref this.customElement);

        }

        internal void fset_CustomStructuringElement(string _value)
        {
            var self = this;
            // iBlockSize is saved before prepareMask and put back unless the type is Custom, so
            // loading a mask leaves a built-in element's block size as it was. Under Custom,
            // whatever value prepareMask leaves stays in place.
            var bs = this.iBlockSize;
            self.prepareMask(_value, ref this.customElement);
            if (this.elementType != DRAROVEL_PixelFilterStructuringElementType.Custom)
                this.iBlockSize = bs;
        }

        /// <summary>
        /// Resizes defaultElement to iBlockSize squared and zeroes every cell, so each prepare
        /// method only sets its 1 cells. Array.Resize allocates the array when it is null.
        /// </summary>
        internal void clearElement()
        {
            int x, y;

            var nv = this.iBlockSize * this.iBlockSize;

            Array.Resize(ref this.defaultElement, nv);

            var numx = this.iBlockSize - 1;
            for (y = 0; y <= numx; y++)
            {
                var numx1 = this.iBlockSize - 1;
                for (x = 0; x <= numx1; x++)
                    this.defaultElement[y * this.iBlockSize + x] = 0;
            }
        }

        /// <summary>
        /// Every cell becomes 1, so all block values take part.
        /// </summary>
        internal void prepareSquare()
        {
            var self = this;
            self.clearElement();
            int x, y;

            var numx = this.iBlockSize - 1;
            for (y = 0; y <= numx; y++)
            {
                var numx1 = this.iBlockSize - 1;
                for (x = 0; x <= numx1; x++)
                    this.defaultElement[y * this.iBlockSize + x] = 1;
            }
        }

        /// <summary>
        /// Sets the diamond around the center cx = iBlockSize / 2. For size 5, cx is 2: row 0 sets
        /// column 2, row 1 sets columns 1 to 3, row 2 sets every column, and rows 3 and 4 copy rows
        /// 1 and 0 through the mirror row 2 * cx - dy, which is already filled.
        /// </summary>
        internal void prepareDiamond()
        {
            var self = this;
            self.clearElement();

            int dx, dy, cx;
            int numx;

            cx = iBlockSize / 2;

            numx = this.iBlockSize - 1;
            for (dy = 0; dy <= numx; dy++)
            {
                if (dy < cx)
                {
                    var numx1 = cx + dy;
                    for (dx = cx - dy; dx <= numx1; dx++)
                        this.defaultElement[dy * this.iBlockSize + dx] = 1;
                }
                else if (dy > cx)
                {
                    var numx1 = this.iBlockSize - 1;
                    for (dx = 0; dx <= numx1; dx++)
                        this.defaultElement[dy * this.iBlockSize + dx] = this.defaultElement[(2 * cx - dy) * this.iBlockSize + dx];
                }
                else
                {
                    var numx1 = this.iBlockSize - 1;
                    for (dx = 0; dx <= numx1; dx++)
                        this.defaultElement[dy * this.iBlockSize + dx] = 1;
                }
            }
        }

        /// <summary>
        /// Sets cells whose Euclidean distance from the center cell is at most cx. For size 5, cx
        /// is 2: the corner (0,0) at 2.83 stays 0, (1,1) at 1.41 is set, and in row 0 only column
        /// 2, at distance 2, is set.
        /// </summary>
        internal void prepareEllipse()
        {
            var self = this;
            self.clearElement();

            int dx, dy, cx;
            int dy2, dx2;
            float dist;

            cx = iBlockSize / 2;

            var numx = this.iBlockSize - 1;
            for (dy = 0; dy <= numx; dy++)
            {
                dy2 = dy - cx;
                dy2 *= dy2;

                var numx1 = this.iBlockSize - 1;
                for (dx = 0; dx <= numx1; dx++)
                {
                    dx2 = dx - cx;
                    dx2 *= dx2;

                    dist = (float)LorlaRel.RTL.__Global.Sqrt(1.0 * (dy2 + dx2));
                    if (dist <= 1.0 * cx)
                        this.defaultElement[dy * this.iBlockSize + dx] = 1;
                }
            }
        }

        /// <summary>
        /// Sets the middle row, cy = iBlockSize / 2; for size 3 that is indexes 3, 4 and 5.
        /// </summary>
        internal void prepareHorizontalLine()
        {
            var self = this;
            self.clearElement();
            int dx;

            var cy = this.iBlockSize / 2;

            var numx = this.iBlockSize - 1;
            for (dx = 0; dx <= numx; dx++)
                this.defaultElement[cy * this.iBlockSize + dx] = 1;
        }

        /// <summary>
        /// Sets the middle column; for size 3 that is indexes 1, 4 and 7.
        /// </summary>
        internal void prepareVerticalLine()
        {
            var self = this;
            self.clearElement();
            int dy;

            var cx = this.iBlockSize / 2;

            var numx = this.iBlockSize - 1;
            for (dy = 0; dy <= numx; dy++)
                this.defaultElement[dy * this.iBlockSize + cx] = 1;
        }

        /// <summary>
        /// Sets the diagonal from top left to bottom right, at index dx * (iBlockSize + 1); for
        /// size 3 that is indexes 0, 4 and 8.
        /// </summary>
        internal void prepareDiagonalLine()
        {
            var self = this;
            self.clearElement();
            int dx;

            var numx = this.iBlockSize - 1;
            for (dx = 0; dx <= numx; dx++)
                this.defaultElement[dx * this.iBlockSize + dx] = 1;
        }

        /// <summary>
        /// Sets the diagonal from top right to bottom left; for size 3 that is indexes 2, 4 and 6.
        /// </summary>
        internal void prepareDiagonalLine2()
        {
            var self = this;
            self.clearElement();
            int dx;

            var numx = this.iBlockSize - 1;
            for (dx = 0; dx <= numx; dx++)
                this.defaultElement[dx * this.iBlockSize + this.iBlockSize - 1 - dx] =
                    1;
        }

        #endregion Internal implementation

        #region Protected implementation

        protected internal override int fget_BlockSize()
        {
            return this.iBlockSize;
        }

        /// <summary>
        /// Ignored under Custom, where the mask length decides the size, and for values below 3 or
        /// even values; 4 is dropped while 5 is accepted. An accepted size rebuilds the current
        /// built-in shape by re-running the type setter with the unchanged type.
        /// </summary>
        protected internal override void fset_BlockSize(int _val)
        {
            var self = this;

            if (elementType == DRAROVEL_PixelFilterStructuringElementType.Custom) return;

            if (_val < 3 || _val % 2 == 0) return;

            this.iBlockSize = _val;
            self.fset_StructuringElementType(elementType);
        }

        /// <summary>
        /// Callers index the result from 0 to iBlockSize squared minus one. The Custom case of the
        /// type setter keeps that range within customElement by flooring the square root of its
        /// length.
        /// </summary>
        protected internal float[] getStructuringElement()
        {
            if (this.elementType == DRAROVEL_PixelFilterStructuringElementType.Custom)
                return this.customElement;
            else
                return this.defaultElement;
        }

        /// <summary>
        /// Create an object.
        /// </summary>
        public DRAROVEL_PixelFilterMorphological()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            global::Internal.cc6.VTki();
            var self = this;

            // Gives a new filter a 3x3 custom mask with only the center cell set, ready for when
            // the type becomes Custom.
            self.prepareMask("0,0,0,0,1,0,0,0,0", ref self.customElement);

            // Builds the square for whatever iBlockSize holds when this body runs. Square is then
            // recorded directly rather than through the setter, which would build the square
            // again.
            this.prepareSquare();

            this.elementType = DRAROVEL_PixelFilterStructuringElementType.Square;
        }

        /// <summary>
        /// <inheritdoc cref ="LorlaRel.RTL.DRAROVEL_ObjectDisposable.DoDestroy"/>
        /// </summary>
        protected internal override void doDestroy()
        {
            base.doDestroy();
        }
        #endregion Protected implementation

        #region Properties

        /// <summary>
        /// Via <see cref="DRAROVEL_PixelFilterStructuringElementType"/> the structuring element type is specified. 
        /// <br />
        /// If <see cref="DRAROVEL_PixelFilterStructuringElementType.Custom"/> type is selected, the structuring element is
        /// specified via <see cref ="DRAROVEL_PixelFilterMorphological.CustomStructuringElement"/>  property.
        /// </summary>
        public DRAROVEL_PixelFilterStructuringElementType StructuringElementType
        {
            get
            {
                var self = this;
                return self.fget_StructuringElementType();
            }
            set
            {
                var self = this;
                // Setting the type rebuilds the built-in mask or, for Custom, resizes iBlockSize
                // from the custom mask. The compound filters assign it before
                // CustomStructuringElement.
                self.fset_StructuringElementType(value);
            }
        }

        /// <summary>
        /// Custom structuring element used by morphological pixel filters or operations from pipeline. The structuring element is defined as a string of
        /// float values separated by comma character. The values may be formated using '.' as decimal separator
        /// (value is independent from current system settings).
        /// </summary>
        public string CustomStructuringElement
        {
            get
            {
                var self = this;
                return self.fget_CustomStructuringElement();
            }
            set
            {
                var self = this;
                // Parsing the text keeps the existing block size unless the type is already
                // Custom.
                self.fset_CustomStructuringElement(value);
            }
        }

        #endregion Properties
    }
}
