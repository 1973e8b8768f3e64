namespace C1.Util.Styles
{
  using System;
  using System.Collections;
  using System.Globalization;
  using System.Windows.Forms;
  using System.Drawing;
  using System.Drawing.Printing;
  using System.Drawing.Drawing2D;

  using C1.Util.Styles.Borders;

  using C1.Util.Localization;

  /// <summary>
  /// Стиль ячейки - стандартный набор атрибутов.
  /// </summary>
  internal class StyleContext
  {
    protected internal Style          m_BaseStyle;
    protected internal Hashtable      m_Styles;
    /// <summary>
    /// Shared by every instance and rewritten by each SetStringFormat call, so measuring or drawing
    /// on two threads at once would mix the settings of two styles. GetStringFormat hands out this
    /// same object, which the next call will change.
    /// </summary>
    protected internal static  StringFormat m_Format = new StringFormat();
    protected internal SizeF          m_limits;
    private int                       _uniqueNameCache;
    
    #region Составляющие объекта
    /// <summary>
    /// Конструктор
    /// </summary>
    public StyleContext()
    {
      m_Styles = new Hashtable();
      m_BaseStyle = new Style( this,"Base", null );
      InternalInit();
    }
    /// <summary>
    /// Sets up the root defaults every style ultimately falls back to. Add throws if a key already
    /// exists, so a repeat call or an override of DefaultAttributeValue with a duplicate name
    /// fails.
    /// </summary>
    public virtual void InternalInit()
    {
      this.m_BaseStyle.m_Atts.Add(StyleAttributesEnum.BackColor.ToString(), System.Drawing.SystemBrushes.Window);
      this.m_BaseStyle.m_Atts.Add(StyleAttributesEnum.ForeColor.ToString(), System.Drawing.SystemBrushes.WindowText);
    
      this.m_BaseStyle.m_Atts.Add(StyleAttributesEnum.Opaque.ToString(), true);
      this.m_BaseStyle.m_Atts.Add(StyleAttributesEnum.Font.ToString(), System.Windows.Forms.Control.DefaultFont);
      this.m_BaseStyle.m_Atts.Add(StyleAttributesEnum.Trimming.ToString(), System.Drawing.StringTrimming.Character);
      this.m_BaseStyle.m_Atts.Add(StyleAttributesEnum.Wrap.ToString(), true);
      this.m_BaseStyle.m_Atts.Add(StyleAttributesEnum.VerticalText.ToString(), false);
      this.m_BaseStyle.m_Atts.Add(StyleAttributesEnum.Margins.ToString(), new System.Drawing.Printing.Margins(0, 0, 0, 0));
      this.m_BaseStyle.m_Atts.Add(StyleAttributesEnum.Padding.ToString(), new System.Drawing.Printing.Margins(0, 0, 0, 0));
      this.m_BaseStyle.m_Atts.Add(StyleAttributesEnum.Border.ToString(), new C1.Util.Styles.Borders.Border());

      this.m_BaseStyle.m_Atts.Add(StyleAttributesEnum.AlignHorz.ToString(), AlignHorzEnum.General);
      this.m_BaseStyle.m_Atts.Add(StyleAttributesEnum.AlignVert.ToString(), AlignVertEnum.Top);
      this.m_BaseStyle.m_Atts.Add(StyleAttributesEnum.AlignImage.ToString(), AlignImageEnum.Left);
            
      // The gap in pixels between the image and the text.
      this.m_BaseStyle.m_Atts.Add(StyleAttributesEnum.Spacing.ToString(), 2);
      this.m_BaseStyle.m_Atts.Add(StyleAttributesEnum.Rotation.ToString(), RotationEnum.Rotate0);

      this.m_BaseStyle.m_Atts.Add(StyleAttributesEnum.BackColor2.ToString(), System.Drawing.Color.Empty);
      this.m_BaseStyle.m_Atts.Add(StyleAttributesEnum.GradientStyle.ToString(), GradientStyleEnum.None);
      this.m_BaseStyle.m_Atts.Add(StyleAttributesEnum.HatchStyle.ToString(), HatchStyleEnum.None);
    }
    
    /// <summary>
    /// Integer division, truncating toward zero. A divisor of zero throws.
    /// </summary>
    internal int Divide( int x1, int x2 )
    {
      return x1  / x2;
    }

    internal int Divide( int x1 )
    {
      return Divide( x1, 2 );
    }

    internal int ToInt32( float f )
    {
      return (int) f;
    }

    internal int ToInt32( double d )
    {
      return (int) d;
    }


    /// <summary>
    /// Добавляет новое значение по умолчанию для стиля.
    /// </summary>
    /// <param name="atName">Имя нового значения умолчания.</param>
    /// <param name="atValue">Объект, содержащий значение по умолчанию.</param>
    protected virtual void DefaultAttributeValue(string atName, object atValue)
    {
      this.m_BaseStyle.m_Atts.Add(atName, atValue);
    }


    /// <summary>
    /// Событие, инициируемое при изменении.
    /// </summary>
    public event StyleEventHandler StyleChanged;
    
    /// <summary>
    /// Вызывается при применении (изменении) стиля.
    /// Можно переопределять в классах-наследниках для расширения
    /// логики применения стиля.
    /// </summary>
    /// <param name="e">Параметры изменения стиля.</param>
    public virtual void OnStyleApply(StyleEventArgs e)
    {
      if (this.StyleChanged != null)
        this.StyleChanged(this, e);
    }
    
    /// <summary>
    /// Вызывается при изменении стиля.
    /// </summary>
    /// <param name="acxChanged">Строка, описывающая характер изменения.</param>
    public virtual void OnStyleChange(string acxChanged)
    {
      StyleEventArgs se = new StyleEventArgs(acxChanged);
      this.OnStyleApply(se);
    }
    #endregion
    
    #region INamedStyles Members
    /// <summary>
    /// Создает новый стиль, добавляет в коллекцию и возвращает ссылку на него.
    /// </summary>
    /// <param name="name">Имя стиля.</param>
    /// <param name="parent">Объект, описывающий родительский стиль.</param>
    /// <returns>Ссылка на вновь созданный стиль.</returns>
    public Style AddStyle(string name, Style parent)
    {
      // An explicit name resets the unique-name counter, so the next generated name searches again
      // from Style1. A duplicate explicit name throws from Hashtable.Add.
      if (name != null) ClearUniqueName(); else name = NextUniqueName();
      Style s = new Style(this, name, parent);
      this.m_Styles.Add(name, s);
      return s;
    }

    /// <summary>
    /// Создает новый стиль, добавляет в коллекцию и возвращает ссылку на него.
    /// </summary>
    /// <param name="name">Имя стиля.</param>
    /// <param name="parent">Строка, описывающая родительский стиль.</param>
    /// <returns>Ссылка на вновь созданный стиль.</returns>
    public Style AddStyle(string name, string parent)
    {
      return AddStyle( name, GetStyle(parent));
    }

    /// <summary>
    /// Создает новый стиль, добавляет в коллекцию и возвращает ссылку на него.
    /// </summary>
    /// <param name="name">Имя стиля.</param>
    /// <returns>Ссылка на вновь созданный стиль.</returns>
    public Style AddStyle(string name)
    {
      return AddStyle(name, (Style)null);
    }

    /// <summary>
    /// Создает стиль с уникальным именем, добавляет его в коллекцию и возвращает ссылку на него.
    /// </summary>
    /// <returns>ссылка на вновь созданный стиль.</returns>
    public Style AddStyle()
    {
      return AddStyle(null, (Style)null);
    }

    /// <summary>
    /// Удаляет стиль из коллекции.
    /// </summary>
    /// <param name="name">Имя стиля.</param>
    public void RemoveStyle(string name)
    {
      RemoveStyle(GetStyle(name));
    }

    /// <summary>
    /// Удаляет стиль из коллекции.
    /// </summary>
    /// <param name="style">Объект, описывающий стиль.</param>
    public void RemoveStyle(Style style)
    {
      // Children of the removed style are attached to its parent, so inheritance skips over it and
      // no child keeps a reference to a style that has left the collection.
      Style parentStyle = style.Parent;
      foreach(Style s in this.GetStyles())
        if (s.Parent == style)
          s.Parent = parentStyle;
      string itemKey = style.Name;
      this.m_Styles.Remove(itemKey);

      // The counter is reset because removing a style may free a lower generated name.
      ClearUniqueName();
      OnStyleChange("removed " + itemKey);
    }

    /// <summary>
    /// Чистит коллекцию
    /// </summary>
    public void ClearStyles()
    {
      this.m_Styles.Clear();
      ClearUniqueName();
      OnStyleChange("clear all styles");
    }
    
    /// <summary>
    /// Возвращает количество стилей в коллекции.
    /// </summary>
    /// <returns>Количество стилей в коллекции.</returns>
    public int CountStyles()
    {
      return this.m_Styles.Count;
    }

    /// <summary>
    /// Возвращает объект стиля по умолчанию.
    /// </summary>
    /// <returns>Объект стиля по умолчанию.</returns>
    public Style GetBaseStyle()
    {
      return this.m_BaseStyle;
    }
    
    /// <summary>
    /// Находит и возвращает по имени стиль из коллекции.
    /// </summary>
    /// <param name="name">Имя стиля.</param>
    /// <returns>Объект найденого стиля.</returns>
    public Style GetStyle(string name)
    {
      // An unknown name throws an ArgumentException, and so does a name whose stored value is
      // null. A null name throws from Hashtable itself.
      if (this.m_Styles[name] == null)
      {
        throw new ArgumentException(Localizer.GetString("Style")+" '" + name + "' " + Localizer.GetString("not defined"));
      }
      return (Style)this.m_Styles[name];
    }
    
    /// <summary>
    /// Проверяет, существует ли стиль с указанным именем.
    /// </summary>
    /// <param name="name">Имя проверяемого стиля.</param>
    /// <returns>True, если существует стиль с указанным именем.</returns>
    public bool Contains(string name)
    {
      return this.m_Styles.Contains(name);
    }

    /// <summary>
    /// Возвращает коллекцию стилей.
    /// </summary>
    /// <returns>Коллекция, которая содержит стили.</returns>
    public ICollection GetStyles()
    {
      return this.m_Styles.Values;
    }
    #endregion
    
    #region Base merge funcs
    /// <summary>
    /// Расчитывает пользовательскую область ячейки на основе стиля
    /// и размеров ячейки.
    /// </summary>
    /// <param name="style">Ссылка на стиль ячейки.</param>
    /// <param name="rc">Прямоугольная область ячейки.</param>
    /// <returns>Размер пользовательской области ячейки.</returns>
    public virtual Rectangle CalculateCellRectangle(Style style, Rectangle rc)
    {
      // Order matters: first margins, then the border's content area, then padding. This matches
      // the order DrawCellContent uses, so measured and drawn content line up.
      Margins m = (Margins)style.GetStyleAttributeValue(StyleAttributesEnum.Margins);
      rc = Inflate(rc, m);
      
      C1.Util.Styles.Borders.Border b = (C1.Util.Styles.Borders.Border)style.GetStyleAttributeValue(StyleAttributesEnum.Border);
      if (b.BorderStyle != BorderStyleEnum.None)
        rc = b.ContentRectangle(rc);
      
      m = (Margins)style.GetStyleAttributeValue( StyleAttributesEnum.Padding);
      rc = Inflate(rc, m);
 
      return rc;
    }

    /// <summary>
    /// The fill area is moved up and left by one pixel and grown by one pixel each way, so the
    /// gradient also covers the edge pixels of the cell.
    /// </summary>
    private Brush SetStyleDrawingBackColor(
      Style style,
      Rectangle r,
      GradientStyleEnum gs
      )
    {
      Color c1 = ((SolidBrush)style.GetStyleAttributeValue(StyleAttributesEnum.BackColor)).Color;
      Color c2 = (Color)style.GetStyleAttributeValue(StyleAttributesEnum.BackColor2);
      
      //device line loosing
      r.Offset(-1, -1); r.Inflate(1, 1); 
      Brush brush = StyleContext.GetBrush(c1, c2, r, gs);
      
      return brush;
    }

    /// <summary>
    /// Returns null when there is no hatch or no second colour. The caller then fills with the
    /// plain BackColor brush. The hatch is drawn with BackColor2 as foreground on BackColor.
    /// </summary>
    private Brush SetStyleDrawingBackHatch(
      Style style,
      HatchStyleEnum hs
      )
    {
      
      Color c1 = ((SolidBrush)style.GetStyleAttributeValue(StyleAttributesEnum.BackColor)).Color;
      Color c2 = (Color)style.GetStyleAttributeValue(StyleAttributesEnum.BackColor2);
      if ((hs == HatchStyleEnum.None) || (c2.IsEmpty))
        return null;
      else
        return new HatchBrush((HatchStyle)hs, c2, c1);
    }

    /// <summary>
    /// Функция создающая кисть для заливки фона.
    /// </summary>
    /// <param name="color1">Цвет начала градиента</param>
    /// <param name="color2">Цвет конца градиента</param>
    /// <param name="rc">Область заливки градиентом</param>
    /// <param name="type">Тип градиента заливки</param>
    /// <returns></returns>
    public static Brush GetBrush(Color color1, Color color2, Rectangle rc, GradientStyleEnum type)
    {
      Point p1 = Point.Empty, p2 = Point.Empty;
      if ( ( color1.IsEmpty) || (color2.IsEmpty) ||
        (rc.Width <= 1) || ( rc.Height <= 1) )
        return null;

      switch (type)
      {
        case GradientStyleEnum.Horizontal:
          p1.X = rc.Left; p1.Y = rc.Top;
          p2.X = rc.Right; p2.Y = rc.Top;
          break;
        case GradientStyleEnum.Vertical:
          p1.X = rc.Left; p1.Y = rc.Top;
          p2.X = rc.Left; p2.Y = rc.Bottom;
          break;
        case GradientStyleEnum.Diagonal:
          p1.X = rc.Left; p1.Y = rc.Bottom;
          p2.X = rc.Right; p2.Y = rc.Top;
          break;
        case GradientStyleEnum.DiagonalBack:
          p1.X = rc.Left; p1.Y = rc.Top;
          p2.X = rc.Right; p2.Y = rc.Bottom;
          break;
        //extended mode
        case GradientStyleEnum.Radial:
          int cx = (rc.Left + rc.Right) / 2;
          int cy = (rc.Top + rc.Bottom) / 2;
          GraphicsPath gp = new GraphicsPath();
          // The ellipse keeps the rectangle's aspect ratio and is made just big enough to pass
          // through the corners, so the corners reach color2. With a 200x100 cell, gw=4,
          // rx=sqrt(100²+4·50²)+1≈142, ry=sqrt(100²/4+50²)+1≈71.
          double gw = (double)rc.Width / (double)rc.Height;
          gw *= gw;
          double val;
          // Integer division happens before the conversion to double, so odd sizes lose half a
          // pixel.
          val = rc.Width / 2; val *= val;
          double val2 = rc.Height / 2; val2 *= val2;
          int rx = (int)Math.Sqrt( val + gw * val2) + 1;
          int ry = (int)Math.Sqrt( val / gw + val2) +1;
          gp.AddEllipse(cx - rx, cy - ry, rx*2, ry*2);
          PathGradientBrush br1 = new PathGradientBrush(gp);
          gp.Dispose();
          br1.CenterPoint = new PointF((float)cx, (float)cy);
          br1.CenterColor = color1;
          br1.SurroundColors = new Color[]{color2};
          return br1;
        case GradientStyleEnum.FromCenter:
          PathGradientBrush br2 = new PathGradientBrush(new Point[]{
                             new Point(rc.Left, rc.Top),
                             new Point(rc.Left, rc.Bottom),
                             new Point(rc.Right, rc.Bottom),
                             new Point(rc.Right, rc.Top)});
          br2.CenterPoint = new PointF((rc.Left + rc.Right)/2, (rc.Top+ rc.Bottom)/2);
          br2.CenterColor = color1;
          br2.SurroundColors = new Color[]{color2, color2, color2, color2};
          return br2;
        case GradientStyleEnum.VerticalCenter:
          cy = (rc.Top + rc.Bottom) / 2;
          PathGradientBrush br3 = new PathGradientBrush(new Point[]{
                             new Point(rc.Left, rc.Top),
                             new Point(rc.Left, cy), 
                             new Point(rc.Left, rc.Bottom),
                             new Point(rc.Right, rc.Bottom),
                             new Point(rc.Right, cy), 
                             new Point(rc.Right, rc.Top)});
          br3.CenterColor = color1;
          // The middle points on the left and right edges take color1, which gives a band along
          // the horizontal centre line.
          br3.SurroundColors = new Color[]{color2, color1, color2, color2, 
                                             color1, color2};
          return br3;
        case GradientStyleEnum.HorizontalCenter:
          cx = (rc.Left + rc.Right) / 2;
          PathGradientBrush br4 = new PathGradientBrush(new Point[]{
                           new Point(rc.Left, rc.Top),
                           new Point(rc.Left, rc.Bottom),
                           new Point(cx, rc.Bottom),
                           new Point(rc.Right, rc.Bottom),
                           new Point(rc.Right, rc.Top),
                           new Point(cx, rc.Top)});
          br4.CenterColor = color1;
          br4.SurroundColors = new Color[]{color2, color2, color1, color2, color2, color1};
          return br4;
        case GradientStyleEnum.DiagonalCenter:
          PathGradientBrush br5 = new PathGradientBrush(new Point[]{
                           new Point(rc.Left, rc.Top),
                           new Point(rc.Left, rc.Bottom),
                           new Point(rc.Right, rc.Bottom),
                           new Point(rc.Right, rc.Top)});
          br5.CenterColor = color1;
          br5.SurroundColors = new Color[] {color1, color2, color1, color2};
          return br5;
        case GradientStyleEnum.DiagonalBackCenter:
          PathGradientBrush br6 = new PathGradientBrush(new Point[]{
                           new Point(rc.Left, rc.Top),
                           new Point(rc.Left, rc.Bottom),
                           new Point(rc.Right, rc.Bottom),
                           new Point(rc.Right, rc.Top)});
          br6.CenterColor = color1;
          br6.SurroundColors = new Color[] {color2, color1, color2, color1};
          return br6;
        //end of extended mode
        default:
          return null;
      }
      // Reached only by the four linear cases. The other cases return inside the switch.
      return new LinearGradientBrush(p1, p2, color1, color2);
    }
    
    /// <summary>
    /// Walks from the style up through its parents and returns the first non-transparent brush
    /// colour. The walk stops and returns what it has so far if the attribute is not a SolidBrush,
    /// since the cast fails and the exception is caught. If every level is transparent, the result
    /// is Transparent.
    /// </summary>
    private Color CheckStyleAttributeColor( Style style, string attributeName)
    {
      Color result = Color.Transparent;
      do
      {
        try
        {
          result = ((SolidBrush)style.GetStyleAttributeValue(attributeName)).Color;
        }
        catch (Exception)
        {
          break;
        }

        if (!result.Equals(Color.Transparent)) 
        {
          break; 
        }

        style = style.Parent;
      } while (style != null);
      return result;
    }

    /// <summary>
    /// Returns true only when the border colour was Transparent and has been replaced. Solid, dot
    /// and dash borders take the foreground colour; other styles take the background colour.
    /// </summary>
    private bool CheckBorderColor(Style style, C1.Util.Styles.Borders.Border border)
    {
      if( border.Color.Equals(Color.Transparent) )
      {
        Color c = border.Color;
        switch (border.BorderStyle)
        {
          case BorderStyleEnum.Solid:
          case BorderStyleEnum.Dot:
          case BorderStyleEnum.Dash:
            c = CheckStyleAttributeColor( style, StyleAttributesEnum.ForeColor.ToString());
            break;
          default:
            c = CheckStyleAttributeColor( style, StyleAttributesEnum.BackColor.ToString());
            break;
        }

        if (!border.Color.Equals(c))
        {
          border.Color = c;
          return true;
        }
      }
      return false;
    }
    #endregion
   
    #region Draw
    /// <summary>
    /// Рисует границы пользовательской области ячекйки.
    /// </summary>
    /// <param name="style">Ссылка на стиль ячейки.</param>
    /// <param name="g">Поверхность для рисования.</param>
    /// <param name="rc">Прямоугольная область ячейки в координатах поверхности рисования.</param>
    public virtual void DrawCellBorders( Style style, Graphics g, Rectangle rc)
    {
      Margins m = (Margins)style.GetStyleAttributeValue( StyleAttributesEnum.Margins);
      rc = Inflate(rc, m);
      C1.Util.Styles.Borders.Border b = (C1.Util.Styles.Borders.Border)style.GetStyleAttributeValue(StyleAttributesEnum.Border);
      b.DrawBorder(g, rc);
    }

    /// <summary>
    /// Рисует содержимое ячейки - текст и/или картинку.
    /// </summary>
    /// <param name="style">Ссылка на стиль ячейки.</param>
    /// <param name="g">Поверхность рисования.</param>
    /// <param name="rc">Прямоугольная область ячейки</param>
    /// <param name="s">Отображаемая строка.</param>
    /// <param name="img">Графическое изображение, выводимое в ячейке.</param>
    public virtual void DrawCellContent(Style style, Graphics g, Rectangle rc, string s, Image img)
    {
      C1.Util.Styles.Borders.Border b = (C1.Util.Styles.Borders.Border) style.GetStyleAttributeValue(StyleAttributesEnum.Border);
      if ( (bool) style.GetStyleAttributeValue( StyleAttributesEnum.Opaque))
      {
        Brush backBrush = null;
        Brush b2 = null;
        GradientStyleEnum gradientStyle
          = (GradientStyleEnum)style.GetStyleAttributeValue( StyleAttributesEnum.GradientStyle);
        HatchStyleEnum hatchStyle
          = (HatchStyleEnum)style.GetStyleAttributeValue( StyleAttributesEnum.HatchStyle);
        if (gradientStyle != GradientStyleEnum.None)
          b2 = SetStyleDrawingBackColor(style, rc, gradientStyle);
        else
          b2 = SetStyleDrawingBackHatch(style, hatchStyle);
        if (b2 == null)
        {
          backBrush = (Brush)style.GetStyleAttributeValue( StyleAttributesEnum.BackColor);
          b.DrawWithBrush(g, backBrush, rc);
        }
        else
        {
          b.DrawWithBrush(g, b2, rc);
          b2.Dispose();
        }
       }
      
      Margins m = (Margins)style.GetStyleAttributeValue( StyleAttributesEnum.Margins);
      rc = Inflate(rc, m);
      // Same temporary colour fill as in DrawCellContentAngle. This overload does not draw the
      // border, but the colour still affects ContentRectangle.
      bool changeColors = CheckBorderColor( style, b);
      if (b.BorderStyle != BorderStyleEnum.None)
        rc = b.ContentRectangle(rc);
      if( changeColors )
        b.Color = Color.Transparent;

      m = (Margins)style.GetStyleAttributeValue( StyleAttributesEnum.Padding);
      rc = Inflate(rc, m);

      RenderCell( style, g, rc, s, img);
    }

    /// <summary>
    /// Рисует ячейку целиком (фон, границы и содержимое) без поворота.
    /// </summary>
    /// <param name="style">Ссылка на стиль ячейки.</param>
    /// <param name="g">Поверхность рисования.</param>
    /// <param name="rc">Прямоугольная область ячейки</param>
    /// <param name="s">Отображаемая строка.</param>
    /// <param name="img">Графическое изображение, выводимое в ячейке.</param>
    public virtual void DrawCell(Style style, Graphics g, Rectangle rc, string s, Image img)
    {
      DrawCellContentAngle( style, g, rc, s, img, double.NaN );
    }
    
    
    /// <summary>
    /// Рисует содержимое ячейки - текст и/или картинку.
    /// </summary>
    /// <param name="style">Ссылка на стиль ячейки.</param>
    /// <param name="g">Поверхность рисования.</param>
    /// <param name="rc">Прямоугольная область ячейки</param>
    /// <param name="s">Отображаемая строка.</param>
    /// <param name="img">Графическое изображение, выводимое в ячейке.</param>
    /// <param name="angle">Угол поворота.</param>
    public virtual void DrawCellContentAngle(Style style, Graphics g, Rectangle rc, string s, 
      Image img, double angle)
    {
      DrawCellContentAngle( style, g, rc, s, img, angle, new PointF(float.NaN, float.NaN) );
    }

    /// <summary>
    /// Рисует содержимое ячейки - текст и/или картинку.
    /// </summary>
    /// <param name="style">Ссылка на стиль ячейки.</param>
    /// <param name="g">Поверхность рисования.</param>
    /// <param name="rc">Прямоугольная область ячейки</param>
    /// <param name="s">Отображаемая строка.</param>
    /// <param name="img">Графическое изображение, выводимое в ячейке.</param>
    /// <param name="angle">Угол поворота.</param>
    /// <param name="pt">Центр поворота.</param>
    public virtual void DrawCellContentAngle(Style style, 
      Graphics g, Rectangle rc, string s, 
      Image img, double  angle, PointF pt)
    {
      C1.Util.Styles.Borders.Border b = (C1.Util.Styles.Borders.Border)style.GetStyleAttributeValue(StyleAttributesEnum.Border);

      GraphicsState gs = null;
      Matrix matrix = null;
      // NaN means no rotation. The graphics state is saved so the transform can be restored at the
      // end, and the rotation is applied to a clone of the current transform, so it builds on any
      // transform already set.
      if( double.IsNaN( angle ) == false )
      {
        gs = g.Save();
        matrix = g.Transform.Clone();
        // If no pivot is given, or either of its coordinates is NaN, the rotation turns about the
        // middle of the cell's left edge.
        PointF ptCenter = 
          (float.IsNaN( pt.X ) || float.IsNaN( pt.Y ) ) ? 
          new PointF( rc.X, rc.Y + 0.5f*rc.Height): pt;

        float a = (float)angle;
        matrix.RotateAt(a, ptCenter );
 
         // The angle is brought into 0..360 only to test it. The rotation itself already used the
         // original value. Angles between 90 and 270 get an extra half turn about the cell centre,
         // so the content is not drawn upside down.
         if (a < 0)
           a += 360;
         if(a > 90 && a < 270)
         {
           PointF center = new PointF(
             rc.Left + rc.Width/2, 
             rc.Top + rc.Height/2);
           matrix.RotateAt(180, center );
         }

        g.Transform = matrix;
      }

      if ( (bool) style.GetStyleAttributeValue( StyleAttributesEnum.Opaque))
      {
        Brush backBrush = null;
        Brush b2 = null;
        GradientStyleEnum gradientStyle
          = (GradientStyleEnum)style.GetStyleAttributeValue( StyleAttributesEnum.GradientStyle);
        HatchStyleEnum hatchStyle
          = (HatchStyleEnum)style.GetStyleAttributeValue( StyleAttributesEnum.HatchStyle);
        if (gradientStyle != GradientStyleEnum.None)
          b2 = SetStyleDrawingBackColor(style, rc, gradientStyle);
        else
          b2 = SetStyleDrawingBackHatch(style, hatchStyle);
        if (b2 == null)
        {
          backBrush = (Brush)style.GetStyleAttributeValue( StyleAttributesEnum.BackColor);
          b.DrawWithBrush(g, backBrush, rc);
        }
        else
        {
          b.DrawWithBrush(g, b2, rc);
          b2.Dispose();
        }
      }
      
      Margins m = (Margins)style.GetStyleAttributeValue( StyleAttributesEnum.Margins);
      rc = Inflate(rc, m);
      // A transparent border colour is filled in for drawing from the style chain, then reset to
      // Transparent afterwards, so the Border object shared through the style keeps its "inherit"
      // meaning for the next call.
      bool changeColors = CheckBorderColor( style, b);
      b.DrawBorder( g, rc );
      if (b.BorderStyle != BorderStyleEnum.None)
        rc = b.ContentRectangle(rc);
      if( changeColors )
        b.Color = Color.Transparent;

      m = (Margins)style.GetStyleAttributeValue( StyleAttributesEnum.Padding);
      rc = Inflate(rc, m);

      // When an explicit angle was applied, the style's own rotation is ignored, so the text is
      // not turned twice.
      RenderCell( style, g, rc, s, img, double.IsNaN( angle ) );

      if( matrix != null )
        matrix.Dispose();

      // Restore the saved state last, after all drawing, so the caller's transform comes back.
      if( gs != null )
        g.Restore( gs );
    }
    
    /// <summary>
    /// Рисует ячейку только со строкой.
    /// </summary>
    /// <param name="style">Ссылка на стиль ячейки.</param>
    /// <param name="g">Графическая поверхность рисования.</param>
    /// <param name="rc">Прямоугольная область ячейки.</param>
    /// <param name="s">Отображаемая строка.</param>
    public virtual void DrawCellBorders(Style style, Graphics g, Rectangle rc, string s)
    {
      DrawCell(style, g, rc, s, null);
    }
    
    /// <summary>
    /// Рисует ячейку только с картинкой.
    /// </summary>
    /// <param name="style">Ссылка на стиль ячейки.</param>
    /// <param name="g">Графическая поверхность рисования.</param>
    /// <param name="rc">Прямоугольная область ячейки.</param>
    /// <param name="img">Графическое изображение, выводимое в ячейке.</param>
    public virtual void DrawCellBorders(Style style, Graphics g, Rectangle rc, Image img)
    {
      DrawCell(style, g, rc, null, img);
    }

    /// <summary>
    /// Рассчитывает размер строки текста и/или картинки.
    /// </summary>
    /// <param name="style">Ссылка на стиль ячейки.</param>
    /// <param name="g">Графическая поверхность.</param>
    /// <param name="size">Заданные размеры для ограничения области, размер которой надо расчитать.</param>
    /// <param name="s">Выводимая строка.</param>
    /// <param name="img">Графическое изображение, выводимое в ячейке.</param>
    /// <returns>Размер области, необходимой для вывода строки и/или картинки.</returns>
    public virtual SizeF CalcCellContentSize(
				Style style, Graphics g, SizeF size, string s, Image img) 
		{
			SizeF r = SizeF.Empty;
			SizeF sz = size;
			// A negative size, or one of 10000 or more, counts as "no limit" and is replaced by
			// m_limits. The original value is kept in sz for the Scale image case.
			if ( (size.Height < 0) || (size.Height >= 10000) )
				size.Height = m_limits.Height;
			if ( (size.Width < 0) || (size.Width >= 10000) )
				size.Width = m_limits.Width;
			Margins margin = (Margins)style.GetStyleAttributeValue(StyleAttributesEnum.Margins);
			r.Width += margin.Left + margin.Right;
			r.Height += margin.Top + margin.Bottom;
			
			margin = (Margins)style.GetStyleAttributeValue( StyleAttributesEnum.Padding);
			r.Width += margin.Left + margin.Right;
			r.Height += margin.Top + margin.Bottom;

			if ((s != null) && (s.Length > 0)) 
			{
				Font font = (Font)style.GetStyleAttributeValue(StyleAttributesEnum.Font);
				SetStringFormat( style, s, g, font);
				RotationEnum rt = (RotationEnum)style.GetStyleAttributeValue(StyleAttributesEnum.Rotation);

				// For text turned 90 or 270 degrees, the limits are swapped before measuring and
				// the result is swapped back, so the width is measured along the text's own
				// direction.
				if ( (rt == RotationEnum.Rotate90) || (rt == RotationEnum.Rotate270) ) 
				{
					if ((rt == RotationEnum.Rotate90) || (rt == RotationEnum.Rotate270)) 
					{
						float sns;
						sns = size.Height; size.Height = size.Width; size.Width = sns;
					}
					
					size = g.MeasureString( s, font, size, m_Format);
					if ((rt == RotationEnum.Rotate90) || (rt == RotationEnum.Rotate270))
					{
						float sns;
						sns = size.Height; size.Height = size.Width; size.Width = sns;
					}
				}
				else
					size = g.MeasureString(s, font, size, m_Format);
				// Rounded up to whole pixels, so the cell is never smaller than the text.
				size.Width = (float) Math.Ceiling( size.Width );
				size.Height = (float) Math.Ceiling( size.Height );
				r.Width += size.Width; r.Height += size.Height;
			}
			
			if (img != null) 
			{
				AlignImageEnum align = (AlignImageEnum)style.GetStyleAttributeValue(StyleAttributesEnum.AlignImage);
				int space = (int)style.GetStyleAttributeValue(StyleAttributesEnum.Spacing);
			
				if ( ( align == AlignImageEnum.Left) || ( align == AlignImageEnum.Right) ) 
				{
					r.Width += img.Width + space;
					// With the image beside the text, only the part of the image taller than the
					// text adds height. With no string, size still holds the limit values, so the
					// image height counts only if it exceeds them.
					if (img.Height > size.Height)
						r.Height += img.Height - size.Height;
				}
				else if( ( align == AlignImageEnum.Top) || ( align == AlignImageEnum.Bottom)) 
				{
					r.Height += img.Height + space;
					if (img.Width > size.Width)
						r.Width += img.Width - size.Width;
				}
				else if (align == AlignImageEnum.Scale) 
				{
					size = sz;
					// Fits the image to the original limits while keeping its aspect ratio. For a
					// 100x100 limit and a 50x25 image, the result is 100x50. The result is then
					// merged into r as a per-side maximum.
					if (((float)size.Width * (float)img.Height) > ((float)size.Height * (float)img.Width))
						size.Width = (float)size.Height * (float)img.Width / (float)img.Height;
					else
						size.Height = (float)size.Width * (float)img.Height / (float)img.Width;
					if (r.IsEmpty)
						r = size;
					else 
					{
						if (r.Width < size.Width)
							r.Width = size.Width;
						if (r.Height < size.Height)
							r.Height = size.Height;
					}
				}
			}
			return r;
		}

		/// <summary>
		/// Рассчитывает ширину содержимого ячейки (строки текста и/или картинки).
		/// </summary>
		/// <param name="style">Ссылка на стиль ячейки.</param>
		/// <param name="g">Графическая поверхность.</param>
		/// <param name="height">Заданная высота для ограничения области, размер которой надо расчитать.</param>
		/// <param name="s">Выводимая строка.</param>
		/// <param name="img">Графическое изображение, выводимое в ячейке.</param>
		/// <returns>Ширина области, необходимой для вывода строки и/или картинки.</returns>
		public virtual int CalcCellContentWidth(Style style, Graphics g, int height, string s, Image img) 
		{
			return (int)CalcCellContentSize( style, g, new SizeF(-1, height), s, img).Width;
		}

		/// <summary>
		/// Рассчитывает ширину содержимого ячейки (строки текста и/или картинки).
		/// </summary>
		/// <param name="style">Ссылка на стиль ячейки.</param>
		/// <param name="g">Графическая поверхность.</param>
		/// <param name="s">Выводимая строка.</param>
		/// <param name="img">Графическое изображение, выводимое в ячейке.</param>
		/// <returns>Ширина области, необходимой для вывода строки и/или картинки.</returns>
		public virtual int CalcCellContentWidth(Style style, Graphics g, string s, Image img) 
		{
			return (int)CalcCellContentSize( style, g, new SizeF(-1, -1), s, img).Width;
		}


		/// <summary>
		/// Рассчитывает ширину строки текста и/или картинки.
		/// </summary>
		/// <param name="style">Ссылка на стиль ячейки.</param>
		/// <param name="g">Графическая поверхность.</param>
		/// <param name="height">Заданная высота для ограничения области, размер которой надо расчитать.</param>
		/// <param name="s">Выводимая строка.</param>
		/// <param name="img">Графическое изображение, выводимое в ячейке.</param>
		/// <returns>Ширина области, необходимой для вывода строки и/или картинки.</returns>
		public virtual int CalcCellWidth(Style style, Graphics g, int height, string s, Image img) 
		{
			int width = CalcCellContentWidth( style, g, height, s, img);

			C1.Util.Styles.Borders.Border b = (C1.Util.Styles.Borders.Border) style.GetStyleAttributeValue( StyleAttributesEnum.Border);
			if (b.BorderStyle != BorderStyleEnum.None) 
			{
				Margins margin = b.CornerSize();
				// The corner radius added is at most the content width.
				int cr = Math.Min(b.CornerRadius, width);
				width += margin.Left + margin.Right + cr;
			}
			return width;
		}

		/// <summary>
		/// Рассчитывает ширних строки текста и/или картинки.
		/// </summary>
		/// <param name="style">Ссылка на стиль ячейки.</param>
		/// <param name="g">Графическая поверхность.</param>
		/// <param name="s">Выводимая строка.</param>
		/// <param name="img">Графическое изображение, выводимое в ячейке.</param>
		/// <returns>Ширина области, необходимой для вывода строки и/или картинки.</returns>
		public virtual int CalcCellWidth(Style style, Graphics g, string s, Image img) 
		{
			return CalcCellWidth( style, g, -1, s, img);
		}


		/// <summary>
		/// Рассчитывает высоту строки текста и/или картинки.
		/// </summary>
		/// <param name="style">Ссылка на стиль ячейки.</param>
		/// <param name="g">Графическая поверхность.</param>
		/// <param name="width">Заданная ширина для ограничения области, размер которой надо расчитать.</param>
		/// <param name="s">Выводимая строка.</param>
		/// <param name="img">Графическое изображение, выводимое в ячейке.</param>
		/// <returns>Высота области, необходимой для вывода строки и/или картинки.</returns>
		public virtual int CalcCellContentHeight(Style style, Graphics g, int width, string s, Image img) 
		{
			return (int)CalcCellContentSize( style, g, new SizeF(width, -1), s, img).Height;
		}


		/// <summary>
		/// Рассчитывает высоту строки текста и/или картинки.
		/// </summary>
		/// <param name="style">Ссылка на стиль ячейки.</param>
		/// <param name="g">Графическая поверхность.</param>
		/// <param name="width">Заданная ширина для ограничения области, размер которой надо расчитать.</param>
		/// <param name="s">Выводимая строка.</param>
		/// <param name="img">Графическое изображение, выводимое в ячейке.</param>
		/// <returns>Высота области, необходимой для вывода строки и/или картинки.</returns>
		public virtual int CalcCellHeight(Style style, Graphics g, int width, string s, Image img) 
		{
			int height = CalcCellContentHeight( style, g, width, s, img);
			C1.Util.Styles.Borders.Border b = (C1.Util.Styles.Borders.Border) style.GetStyleAttributeValue( StyleAttributesEnum.Border);
			if (b.BorderStyle != BorderStyleEnum.None) 
			{
				Margins margin = b.CornerSize();
				// The corner radius added is at most half the content height.
				int cr = Math.Min(b.CornerRadius, height/2);
				height += margin.Top + margin.Bottom + cr;
			}
			return height;
		}

		/// <summary>
		/// Рассчитывает размер пользовательской области ячейки.
		/// </summary>
		/// <param name="style">Ссылка на стиль ячейки.</param>
		/// <param name="g">Графическая поверхность.</param>
		/// <param name="size">Заданные размеры для ограничения области, размер которой надо расчитать.</param>
		/// <param name="s">Выводимая строка.</param>
		/// <param name="img">Графическое изображение, выводимое в ячейке.</param>
		/// <returns>Размер области, необходимой для вывода строки и/или картинки.</returns>
		public virtual SizeF CalcCellSize(Style style, Graphics g, SizeF size, string s, Image img) 
		{
			SizeF cellsize = CalcCellContentSize(style, g, size, s, img);
			
			C1.Util.Styles.Borders.Border b = (C1.Util.Styles.Borders.Border) style.GetStyleAttributeValue( StyleAttributesEnum.Border);

			if (b.BorderStyle != BorderStyleEnum.None)
			{
				Margins margin = (Margins) b.CornerSize();
				// Unlike CalcCellWidth and CalcCellHeight, the full radius is used, counted twice
				// for the width.
				int cr = (int)((float) b.CornerRadius);
				cellsize.Width += margin.Left + margin.Right + cr*2;
				cellsize.Height += margin.Top + margin.Bottom + cr;
			}
			return cellsize;
		}

		/// <summary>
		/// Выводит содержимое ячейки.
		/// </summary>
		/// <param name="sty">Ссылка на стиль ячейки.</param>
		/// <param name="g">Графическая поверхность.</param>
		/// <param name="rc">Прямоугольная область ячейки.</param>
		/// <param name="s">Выводимая строка.</param>
		/// <param name="img">Графическое изображение, выводимое в ячейке.</param>
		public virtual void RenderCell(Style sty, Graphics g, Rectangle rc, string s, Image img) 
		{
			RenderCell( sty, g, rc, s, img, true);
		}


		/// <summary>
		/// Выводит содержимое ячейки.
		/// </summary>
		/// <param name="sty">Ссылка на стиль ячейки.</param>
		/// <param name="g">Графическая поверхность.</param>
		/// <param name="rc">Прямоугольная область ячейки.</param>
		/// <param name="s">Выводимая строка.</param>
		/// <param name="img">Графическое изображение, выводимое в ячейке.</param>
		/// <param name="bUseVertRotation">Учитывать ли поворот текста из стиля.</param>
		public virtual void RenderCell(Style sty, Graphics g, Rectangle rc, 
      string s, Image img, bool bUseVertRotation ) 
		{
            // Nothing is drawn in an empty or negative area, or when there is neither text nor
            // image.
            if (rc.Width <= 0 || rc.Height <= 0)
                return;

            bool hasImg = img != null;
			bool hasStr = s != null && s.Length > 0;
            if (!hasImg && !hasStr)
                return;

			if (hasImg)
				RenderImage( sty, g, rc, img);
			// The text area is taken out of the image's side only after the image has been drawn
			// in the full rectangle.
			if( hasImg&hasStr)
				rc = GetCellRectForText( sty, rc, img);
			if( hasStr)
				RenderString( sty, g, rc, s, bUseVertRotation);
		}
    
		#endregion

		#region RenderImage対 RenderString
		/// <summary>
		/// Выводит картинку в ячейке.
		/// </summary>
		/// <param name="sty">Ссылка на стиль ячейки.</param>
		/// <param name="g">Графическая поверхность.</param>
		/// <param name="rc">Прямоугольная область ячейки.</param>
		/// <param name="img">Графическое изображение, выводимое в ячейке.</param>
		public virtual void RenderImage(Style sty, Graphics g, Rectangle rc, Image img) 
		{
			AlignImageEnum align = (AlignImageEnum)sty.GetStyleAttributeValue(StyleAttributesEnum.AlignImage);

			switch (align) 
			{
				case AlignImageEnum.Stretch:
					g.DrawImage(img, rc); break;
				case AlignImageEnum.Tile: 
				{
					// The tiles start from the surface origin, not from the cell corner.
					using (TextureBrush brush = new TextureBrush(img))
						g.FillRectangle(brush, rc);
					break;
				}
				case AlignImageEnum.Hide: break;
				default: 
				{
					Rectangle imgRc = GetImageRect(sty, rc, img);
					if ( (imgRc.Width > 0) && (imgRc.Height > 0) ) 
					{
						if (align == AlignImageEnum.Scale) 
							g.DrawImage(img, imgRc);
						else 
						{
							// Unscaled images are drawn 1:1 and cut off at the cell size from the
							// top-left of the source.
							Rectangle from = new Rectangle(0, 0, imgRc.Width, imgRc.Height);
							g.DrawImage(img, imgRc, from, GraphicsUnit.Pixel);
						}
					}

					break;
				}
			}
		}

		/// <summary>
		/// Выводит строку с учетом поворота из стиля.
		/// </summary>
		/// <param name="sty">Ссылка на стиль ячейки.</param>
		/// <param name="g">Графическая поверхность.</param>
		/// <param name="rc">Прямоугольная область ячейки.</param>
		/// <param name="s">Выводимая строка.</param>
		public virtual void RenderString(Style sty, Graphics g, Rectangle rc, string s) 
		{
			RenderString( sty, g, rc, s, true);
		}

		/// <summary>
		/// Выводит строку.
		/// </summary>
		/// <param name="sty">Ссылка на стиль ячейки.</param>
		/// <param name="g">Графическая поверхность.</param>
		/// <param name="rc">Прямоугольная область ячейки.</param>
		/// <param name="s">Выводимая строка.</param>
		/// <param name="bUseAngle">Учитывать ли поворот текста из стиля.</param>
		public virtual void RenderString(Style sty, Graphics g, Rectangle rc, 
      string s, bool bUseAngle ) 
		{
			// A null string throws here; RenderCell only calls this method with non-empty text.
			if ( (s.Length == 0)  ||
				(rc.Width <= 0) || (rc.Height <= 0) ) 
				return;

			Font font = (Font)sty.GetStyleAttributeValue( StyleAttributesEnum.Font);
			Brush brush = (Brush)sty.GetStyleAttributeValue( StyleAttributesEnum.ForeColor);
			SetStringFormat( sty, s, g, font);
			RotationEnum angle = 
        bUseAngle ?
        (RotationEnum)sty.GetStyleAttributeValue( StyleAttributesEnum.Rotation) :
        RotationEnum.Rotate0;

			bool isVerticalDirection = (m_Format.FormatFlags & StringFormatFlags.DirectionVertical) != 0;
      
      if (bUseAngle && angle != RotationEnum.Rotate0)
      {
				GraphicsState graphicsState = g.Save();
				Matrix matrix = g.Transform.Clone();

				RectangleF Rectangle = rc;
				PointF center = new PointF(rc.X + 0.5f*rc.Width, rc.Y + 0.5f*rc.Height);
				float rotateAngle = 0;
				switch (angle) 
				{
					case RotationEnum.Rotate90:
						rotateAngle = 90;
						// At 90 and 270 degrees the layout rectangle swaps its sides around the
						// same centre, so that after rotation it covers the cell.
						Rectangle.Width = rc.Height; Rectangle.X = center.X - Rectangle.Width / 2;
						Rectangle.Height = rc.Width; Rectangle.Y = center.Y - Rectangle.Height /2;
						// Small pixel nudges for vertical-direction text under rotation. Changing
						// them shifts the text.
						if (isVerticalDirection) Rectangle.Y += 2;
						break;
					case RotationEnum.Rotate180:
						rotateAngle = 180;
						if (isVerticalDirection) Rectangle.X -= 3;
						break;
					case RotationEnum.Rotate270:
						rotateAngle = 270;
						Rectangle.Width = rc.Height; Rectangle.X = center.X - Rectangle.Width / 2;
						Rectangle.Height = rc.Width; Rectangle.Y = center.Y - Rectangle.Height /2;
						if (isVerticalDirection) { Rectangle.X -= 1; Rectangle.Y += 1; }
						break;
				}

				matrix.RotateAt(rotateAngle, center);
			  
				g.Transform = matrix;

				g.DrawString(s, font, brush, Rectangle, m_Format);

				matrix.Dispose();
				g.Restore(graphicsState);
				return;
        
      }

			// Unrotated vertical text is moved two pixels to the left.
			if (isVerticalDirection)
				rc.X -= 2;
			g.DrawString(s, font, brush, rc, m_Format);
		}
		#endregion
		
		#region Protected routines
		private void ClearUniqueName()
		{
			_uniqueNameCache = 0;
		}
		
		/// <summary>
		/// Generates "Style" plus the first number above the cached counter that is not taken. The
		/// cache means repeated calls do not search from 1 again.
		/// </summary>
		protected virtual string NextUniqueName()
		{
			int nc = _uniqueNameCache;
			string name = null;
			do 
			{
				nc++;
				name = "Style" + nc.ToString();
			}
				while (Contains(name));
			_uniqueNameCache = nc;
			return name;
		}

		protected virtual Rectangle GetImageRect(Style style, Rectangle rect, Image img) 
		{
			AlignImageEnum align = (AlignImageEnum)style.GetStyleAttributeValue( StyleAttributesEnum.AlignImage);
			
			switch (align) 
			{
				case AlignImageEnum.Hide: 
				case AlignImageEnum.Stretch: 
				case AlignImageEnum.Tile: 
					return rect;
			}
			
			Rectangle imgRc = rect;
			Size imgSize = img.Size;
			// The image rectangle is capped at the image size and then placed by alignment, with
			// offsets halved for centring. Example: a 20x10 image in a 100x50 area aligned Left
			// gets offset (0,20).
			if (imgSize.Width < imgRc.Width) 
				imgRc.Width = (int) imgSize.Width;
			if (imgSize.Height < imgRc.Height) 
				imgRc.Height = (int) imgSize.Height;
			
			int vertOffset = rect.Height - imgRc.Height;
			int horzOffset = rect.Width - imgRc.Width;
			switch (align) 
			{
				case AlignImageEnum.Left: imgRc.Offset(0, Divide(vertOffset)); break;
				case AlignImageEnum.Top: imgRc.Offset(Divide(horzOffset), 0); break;
				case AlignImageEnum.Right: imgRc.Offset(horzOffset, Divide(vertOffset)); break;
				case AlignImageEnum.Bottom: imgRc.Offset(Divide(horzOffset), vertOffset); break;
				case AlignImageEnum.Center: imgRc.Offset(Divide(horzOffset), Divide(vertOffset)); break;
				case AlignImageEnum.Scale: 
					// Scale first fits the image inside the area while keeping its aspect ratio.
					// If it is still smaller on both sides, it is enlarged to the largest size
					// that fits and then centred.
					if ((imgRc.Width * imgSize.Height) > (imgRc.Height * imgSize.Width))
						imgRc.Width = Divide(imgRc.Height * imgSize.Width, 
                                 imgSize.Height);
					else
						imgRc.Height = Divide(imgRc.Width * imgSize.Height, 
                                   imgSize.Width);
					if ((imgRc.Width < rect.Width) && (imgRc.Height < rect.Height)) 
					{
						int nh = imgRc.Height;
						imgRc.Height = rect.Width * imgRc.Height / imgRc.Width;
						if (imgRc.Height <= rect.Height )
							imgRc.Width = rect.Width;
						else 
						{
							imgRc.Width = imgRc.Width * rect.Height / nh;
							imgRc.Height = rect.Height;
						}
					}

					vertOffset = rect.Height - imgRc.Height;
					horzOffset = rect.Width - imgRc.Width;
					imgRc.Offset( Divide(horzOffset), Divide(vertOffset));
					break;
			}
			return imgRc;
		}

		/// <summary>
		/// Takes the image's width or height plus Spacing off the side where the image sits.
		/// Center, Scale and Hide leave the whole area for the text.
		/// </summary>
		protected virtual Rectangle GetCellRectForText(Style style, Rectangle rect, Image img) 
		{
			AlignImageEnum align = (AlignImageEnum)style.GetStyleAttributeValue(StyleAttributesEnum.AlignImage);
			if ( (align == AlignImageEnum.Stretch) || (align == AlignImageEnum.Tile))
				return rect;

			int space = (int)style.GetStyleAttributeValue(StyleAttributesEnum.Spacing);
			int width = img.Width + space;
			int height = img.Height + space;
			switch (align) 
			{
				case AlignImageEnum.Left:
					rect.X += width;
					rect.Width -= width;
					break;
				case AlignImageEnum.Top:
					rect.Y += height;
					rect.Height -= height;
					break;
				case AlignImageEnum.Right:
					rect.Width -= width;
					break;
				case AlignImageEnum.Bottom:
					rect.Height -= height;
					break;
			}
			return rect;
		}

		/// <summary>
		/// Swaps Near and Far and leaves Center unchanged.
		/// </summary>
		private StringAlignment anotherAligmnemt( StringAlignment alignment) 
		{
			if (alignment == StringAlignment.Near)
				alignment = StringAlignment.Far;
			else if (alignment == StringAlignment.Far)
				alignment = StringAlignment.Near;
			return alignment;
		}

    /// <summary>
			/// Задает стиль строки.
			/// </summary>
			/// <param name="style">Ссылка на стиль ячейки.</param>
			/// <param name="s">Выводимая строка.</param>
			/// <param name="g">Графическая поверхность.</param>
			/// <param name="font">Шрифт строки.</param>
			/// <returns>Совмещение текста.</returns>
			internal StringFormat GetStringFormat( Style style, string s, Graphics g, Font font) 
			{
				SetStringFormat( style, s, g, font);
				return m_Format;
			}

			/// <summary>
			/// Задает стиль строки.
			/// </summary>
			/// <param name="style">Ссылка на стиль ячейки.</param>
			/// <param name="s">Выводимая строка.</param>
			/// <param name="g">Графическая поверхность.</param>
			/// <param name="font">Шрифт строки.</param>
			protected virtual void SetStringFormat( Style style, string s, Graphics g, Font font) 
			{
				m_Format.Trimming = (StringTrimming)style.GetStyleAttributeValue( StyleAttributesEnum.Trimming);
				
				// Flags are reset to zero before wrap and vertical are applied, so no flag from
				// the previous style carries over into this one.
				m_Format.FormatFlags = (StringFormatFlags) 0;
				if ((bool)style.GetStyleAttributeValue(StyleAttributesEnum.Wrap)) 
				{
					m_Format.FormatFlags &= ~StringFormatFlags.NoWrap; 
				}
				else 
				{
					m_Format.FormatFlags |= StringFormatFlags.NoWrap; 
				}
				
				bool isVerticalText = 
					(bool)style.GetStyleAttributeValue(StyleAttributesEnum.VerticalText);
				if (isVerticalText) 
				{
					m_Format.FormatFlags |= StringFormatFlags.DirectionVertical;
				}
				else
				{
					m_Format.FormatFlags &= ~StringFormatFlags.DirectionVertical;
				}
				
				AlignHorzEnum halign = (AlignHorzEnum) style.GetStyleAttributeValue(StyleAttributesEnum.AlignHorz);
				AlignVertEnum valign = (AlignVertEnum) style.GetStyleAttributeValue(StyleAttributesEnum.AlignVert);
				RotationEnum angle = (RotationEnum) style.GetStyleAttributeValue(StyleAttributesEnum.Rotation);

				switch (angle) 
				{
					case RotationEnum.Rotate0: case RotationEnum.Rotate180:
						switch (halign) 
						{
							case AlignHorzEnum.Near: m_Format.Alignment = StringAlignment.Near; break;
							case AlignHorzEnum.Far: m_Format.Alignment = StringAlignment.Far; break;
							case AlignHorzEnum.Center: m_Format.Alignment = StringAlignment.Center; break;
							case AlignHorzEnum.Justify: m_Format.Alignment = StringAlignment.Near; break;
							case AlignHorzEnum.General: m_Format.Alignment = GetAlignment(style,  s); break;
						}
						
						switch (valign) 
						{
							case AlignVertEnum.Top: m_Format.LineAlignment = StringAlignment.Near; break;
							case AlignVertEnum.Center: m_Format.LineAlignment = StringAlignment.Center; break;
							case AlignVertEnum.Bottom: m_Format.LineAlignment = StringAlignment.Far; break;
						}
						
						break;
					// When the text is turned 90 or 270 degrees, the horizontal setting drives
					// LineAlignment and the vertical setting drives Alignment, because the text's
					// own axes are rotated against the cell.
					case RotationEnum.Rotate90: case RotationEnum.Rotate270:
            switch (halign) 
						{
							case AlignHorzEnum.Near: m_Format.LineAlignment = StringAlignment.Far; break;
							case AlignHorzEnum.Far: m_Format.LineAlignment = StringAlignment.Near; break;
							case AlignHorzEnum.Center: m_Format.LineAlignment = StringAlignment.Center; break;
							case AlignHorzEnum.Justify: m_Format.LineAlignment = StringAlignment.Far; break;
							case AlignHorzEnum.General: m_Format.LineAlignment = GetAlignment(style, s); break;
						}
						
						switch (valign) 
						{
							case AlignVertEnum.Top: m_Format.Alignment = StringAlignment.Near; break;
							case AlignVertEnum.Center: m_Format.Alignment = StringAlignment.Center; break;
							case AlignVertEnum.Bottom: m_Format.Alignment = StringAlignment.Far; break;
						}

						break;
				}
				
        // Vertical text swaps the two axes of alignment, so Alignment and LineAlignment are
        // exchanged after the rotation mapping above.
        if (isVerticalText) 
        {
          StringAlignment align = m_Format.Alignment;
          m_Format.Alignment = m_Format.LineAlignment;
          m_Format.LineAlignment = align;
        }

        // At 180 and 270 degrees the text is drawn upside down or mirrored, so Near and Far are
        // swapped on both axes to keep the text on the side the style asks for. Center stays as it
        // is.
        if (angle == RotationEnum.Rotate180 || angle == RotationEnum.Rotate270 ) 
				{
					m_Format.Alignment = anotherAligmnemt(m_Format.Alignment);
					m_Format.LineAlignment = anotherAligmnemt(m_Format.LineAlignment);
				}
				// Tab stops are set every eight space widths of the current font. With a space 4
				// px wide, tabs fall every 32 px.
				SizeF size = g.MeasureString( " ", font);
				m_Format.SetTabStops( 0,new float[]{size.Width*8});
			}


			
			internal StringAlignment Align( string s)
			{
				double r;
				// A string is numeric if it parses under the current culture with any number
				// style, so the same text may align differently from one locale to another.
				if ( double.TryParse( s, NumberStyles.Any, CultureInfo.CurrentCulture, out r))
					return StringAlignment.Far;
				else
					return StringAlignment.Near;
			}

			protected virtual StringAlignment AlignImplicit( string s)
			{
				return Align( s);
			}

			/// <summary>
			/// Numbers align Far and other text aligns Near. At 90 and 270 degrees the result is
			/// swapped, so it lines up with the rotated axis.
			/// </summary>
			protected virtual StringAlignment GetAlignment( Style style, string s) 
			{
				StringAlignment r = Align( s);
				RotationEnum angle = (RotationEnum)style.GetStyleAttributeValue( StyleAttributesEnum.Rotation);
				if ((angle == RotationEnum.Rotate90) || (angle == RotationEnum.Rotate270))
					r = anotherAligmnemt(r);
				return r;
			}
		#endregion

		/// <summary>
		/// Shrinks the rectangle by the margins on each side, despite the name. Example:
		/// (10,10,100,50) with margins 2,3,4,5 (left,right,top,bottom) gives (12,14,95,41). Large
		/// margins can leave a negative width or height, and callers such as RenderCell treat that
		/// as nothing to draw.
		/// </summary>
		public static Rectangle Inflate( Rectangle rect, Margins meg)
		{
			rect.X += meg.Left;
			rect.Y += meg.Top;
			rect.Width -= meg.Left + meg.Right;
			rect.Height -= meg.Top + meg.Bottom;
			
			return rect;
		}
	}
}
