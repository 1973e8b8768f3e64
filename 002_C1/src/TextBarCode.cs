/*
 * Renders text as a grid of modules held by a BarCodeLayout. The text is normalised and passed to
 * the layout during Validate, and the boolean grid the layout returns is drawn cell by cell. The
 * constructor and the Encoding setter keep the layout's encoding in step with the renderer's.
 */
using System;
using System.Drawing;
using System.Text;
using C1.BarCode;

internal class TextBarCode : BarCodeRenderer
{
    private readonly BarCodeLayout layout;

    public TextBarCode(int size)
    {
        this.layout = new BarCodeLayout();
        this.layout.w = size;
        this.layout.y = base.Encoding;
    }

    /// <summary>
    /// Gets or sets a Encoding.
    /// </summary>
    public override System.Text.Encoding Encoding
    {
        get
        {
            return base.Encoding;
        }
        set
        {
            base.Encoding = value;
            this.layout.y = base.Encoding;
        }
    }

    public override bool HasHumanText
    {
        get
        {
            return true;
        }
    }

    protected override string TransformText(string a)
    {
        // string procedure.
        // \r remover.
        // \n replace to U+2000
        if (!string.IsNullOrEmpty(a))
        {
            return a.Replace("\r", "").Replace('\n', '\u2000');
        }
        else
        {
            return a;
        }
    }

    protected override void Validate()
    {
        // The base check runs first, and the layout receives the transformed text before
        // layout.a() is called.
        base.Validate();
        // excute
        this.layout.z = this.TransformText(this.Text);
        this.layout.a();
    }

    protected override void Unsupported()
    {
        throw new NotSupportedException();
    }

    // Element セット要求後、この要素の高さ、幅が必要となるので、ここで求めておく。
    protected override C1.Win.Interop.Size MeasureSize()
    {
        // The height floor is baseHeight × 2 × layout.x. With Dpi −1, ModuleSize 3 and layout.x 5
        // it is 30, so a ModuleRatio of −1 or 20 becomes 30 while 50 stays. The width is returned
        // as 0.
        int ab = this.layout.x * 2;

        this.baseHeight = this.ModuleSize;
        if (this.Dpi != -1)					//  解像度が「-1」の際には、指定が無いものとする。
        {
            this.baseHeight = (this.baseHeight * ScreenDpi) / (double)this.Dpi;
        }
        if (this.baseHeight < 1)
        {
            this.baseHeight = 1;
        }
        double ac = this.baseHeight * ab;

        if (this.ModuleRatio == -1)					// 高さが特定されていない場合は、幅を元にして、算出
        {
            this.ModuleRatio = ac;
        }

        if (this.ModuleRatio < ac)							// 最小サイズに満たない場合は、最小サイズにする。
        {
            this.ModuleRatio = ac;
        }

        return new C1.Win.Interop.Size(0, (int)this.ModuleRatio);
    }

    // Element 描画
    protected override void DrawBars(IDrawingDevice device, Color color)
    {
        double left = 0, top = 0;
        double rowHeight = this.PercentOf(this.ModuleSize * 2);
        // Each row is rowHeight tall, two module sizes after PercentOf, and each true cell is one
        // module wide, starting one module in from the left edge.
        bool[,] de = this.layout.f();

        for (int c = 0;c < this.layout.x;c++)				// 行
        {
            double x = left + this.PercentOf(this.ModuleSize);
            int n = this.layout.e();
            for (int j = 0;j < n;j++)					// 行内列
            {
                if (de[c, j])
                {
                    this.DrawBar(device, color, x, top, x + this.PercentOf(this.ModuleSize), top + rowHeight);
                }
                x += this.PercentOf(this.ModuleSize);
            }
            // top moves by rowHeight, which already has PercentOf applied.
            top += rowHeight;
        }
    }
}
