/*
 * Holds one rectangle of a tree map: its label, value, parent, child list, colors, depth and the
 * data item it came from, plus the raw bounds assigned through the Rect setter. The Rect getter
 * turns those bounds into an inset drawing rectangle. For a title node it instead gives a band of
 * fixed thickness along the left edge (horizontal type) or the top edge (otherwise), and ItemsRect
 * gives the space beside that band. Draw paints the inset rectangle through the render engine and
 * raises the tree map's rendering and rendered callbacks around it, so bounds must be set before
 * Draw or ItemsRect are used.
 */
namespace C1.Chart
{
    internal class TreeMapItem
    {
        public string Label
        {
            get;
            set;
        }
        public double Value
        {
            get;
            set;
        }
        public TreeMapItem Parent
        {
            get;
            set;
        }
        public System.Collections.Generic.List<C1.Chart.TreeMapItem> Items
        {
            get;
            private set;
        }
        public double Min
        {
            get;
            set;
        }
        public double Max
        {
            get;
            set;
        }
        public object TitleFill
        {
            get;
            set;
        }
        public object TitleStroke
        {
            get;
            set;
        }
        public object Fill
        {
            get;
            set;
        }
        public object Stroke
        {
            get;
            set;
        }
        public C1.Chart.TreeMapType Type
        {
            get;
            set;
        }
        public C1.Chart.ITreeMap Treemap
        {
            get;
            private set;
        }
        public int Depth
        {
            get;
            set;
        }
        public object Item
        {
            get;
            set;
        }
        /// <summary>
        /// Band thickness for title nodes; the initializer is always replaced by the constructor
        /// argument, which defaults to 20.
        /// </summary>
        private double _titleSize = 24;
        public TreeMapItem(C1.Chart.ITreeMap treemap,double titleSize = 20)
        {
            this.Treemap = treemap;
            this._titleSize = titleSize;
            // Both strokes start at the same color constant, while Fill and TitleFill stay null
            // until assigned.
            this.TitleStroke = this.Stroke = 4294901760;
            // Max and Min start at opposite ends of the double range, so any finite value is below
            // Min and above Max until they are changed.
            this.Max = double.MinValue;
            this.Min = double.MaxValue;
            this.Items = new System.Collections.Generic.List<C1.Chart.TreeMapItem>();
        }
        private _Rect _rect;
        public void Draw(C1.Chart.IRenderEngine engine)
        {
            // Uses the derived Rect, not the raw bounds, so margins and title band sizing apply; a
            // rectangle with no width or height draws nothing and raises no callbacks.
            C1.Chart._Rect rect = this.Rect;
            double left = rect.Left;
            double top = rect.Top;
            double width = rect.Width;
            double height = rect.Height;
            if (width <= 0 || height <= 0)
            {
                return ;
            }
            // Thickness is reset to 0 before each node, so a value left by a previous node or
            // callback does not carry over.
            engine.SetStrokeThickness(0);
            if (this.IsTitle)
            {
                engine.SetFill(this.TitleFill);
                engine.SetStroke(this.TitleStroke);
            }
            else 
            {
                engine.SetFill(this.Fill);
                engine.SetStroke(this.Stroke);
            }
            // Both callbacks get the same geometry, depth and title flag as the rectangle drawn
            // between them.
            this.Treemap.OnNodeRendering(engine,this.Item,left,top,width,height,this.Depth,this.IsTitle);
            engine.DrawRect(left,top,width,height);
            this.Treemap.OnNodeRendered(engine,this.Item,left,top,width,height,this.Depth,this.IsTitle);
        }
        public C1.Chart._Rect ItemsRect
        {
            get
            {
                C1.Chart._Rect rect = this.Rect;
                C1.Chart._Rect bounds = this._rect;
                // Same margin rule as Rect: 2 at depth 1, 0.5 at any other depth.
                double margin = this.Depth == 1 ? 2 : 0.5;
                if (this.IsTitle)
                {
                    if (this.Type == C1.Chart.TreeMapType.Horizontal)
                    {
                        // Example, depth 1, horizontal, bounds (0,0,200,100), title size 20: Rect
                        // is (2,2,20,96), so the children get (23,2,176,97), starting one unit
                        // right of the band.
                        return new _Rect(rect.Left + rect.Width + 1,rect.Top,bounds.Width - rect.Width - margin * 2,rect.Height + 1);
                    }
                    return new _Rect(rect.Left,rect.Top + rect.Height + 1,rect.Width + 1,bounds.Height - rect.Height - margin * 2);
                }
                // Non-title nodes have no child area and get an empty rectangle.
                return new _Rect(0,0,0,0);
            }
            
        }
        public C1.Chart._Rect Rect
        {
            get
            {
                C1.Chart._Rect bounds = this._rect;
                double margin = this.Depth == 1 ? 2 : 0.5;
                double width = bounds.Width;
                double height = bounds.Height;
                double left = bounds.Left;
                double top = bounds.Top;
                if (this.IsTitle)
                {
                    if (this.Type == C1.Chart.TreeMapType.Horizontal)
                    {
                        // Clamping to the title size and then taking the larger of the title size
                        // and the width minus margins always yields exactly the title size, even
                        // when the bounds are narrower.
                        width = bounds.Width > this._titleSize ? this._titleSize : width;
                        width = System.Math.Max(this._titleSize,width - 2 * margin);
                        height = height > margin * 2 ? height - margin * 2 : 0;
                    }
                    else 
                    {
                        height = bounds.Height > this._titleSize ? this._titleSize : height;
                        height = System.Math.Max(this._titleSize,height - 2 * margin);
                        width = width > margin * 2 ? width - margin * 2 : 0;
                    }
                    // Only title bands are shifted inward; the non-title branch shrinks width and
                    // height but keeps the bounds' left and top.
                    left += margin;
                    top += margin;
                }
                else 
                {
                    // Each dimension shrinks by both margins and is clamped to 0; for example,
                    // width 3 at depth 1 (margins total 4) becomes 0.
                    width = width > margin * 2 ? width - margin * 2 : 0;
                    height = height > margin * 2 ? height - margin * 2 : 0;
                }
                return new _Rect(left,top,width,height);
            }
            
            // Stores the raw bounds; reading Rect back returns the inset result, not the stored
            // value.
            set
            {
                if (value != this._rect)
                {
                    this._rect = value;
                }
            }
            
        }
        private bool _isTitle;
        public bool IsTitle
        {
            get
            {
                return this._isTitle;
            }
            
            set
            {
                if (value != this._isTitle)
                {
                    this._isTitle = value;
                }
            }
            
        }
    }
}
