using System.ComponentModel;
using System.Drawing;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// A button of a ribbon group: an image and a text that raise <see cref="RibbonItem.Click"/>
    /// when clicked.
    /// </summary>
    public class RibbonButton : RibbonItem
    {
        private Image _smallImage;

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonButton"/> class.
        /// </summary>
        public RibbonButton()
        {
        }

        /// <summary>
        /// Gets or sets the image shown before the text.
        /// </summary>
        [DefaultValue(null)]
        public Image SmallImage
        {
            get { return _smallImage; }
            set
            {
                _smallImage = value;
                OnChanged(false);
            }
        }

        internal override Element CreateElement()
        {
            return new XRibbonButton(this);
        }

        internal override void UpdateElement()
        {
            base.UpdateElement();
            ((XRibbonButton)XRibbonElement).Update(SmallImage, Text);
        }

        internal override Element CreateBarElement()
        {
            return new RibbonBarButton(this);
        }

        internal override void UpdateBarElement()
        {
            base.UpdateBarElement();
            ((RibbonBarButton)BarElement).Update(SmallImage, Text);
        }
    }

    /// <summary>
    /// The element RibbonBarElement draws for a <see cref="RibbonButton"/> (and a tab, a toolbar link): a clickable row of its
    /// image and text. (XRibbonButton is the button's element in the ribbon's view chain.)
    /// </summary>
    internal class RibbonBarButton : ButtonElement
    {
        private readonly ImageElement _image = new ImageElement();
        private readonly TextElement _text = new TextElement();

        internal RibbonBarButton(RibbonItem item)
        {
            RibbonItem = item;
            Style = RibbonBarElement.ItemStyle;
            _image.Visible = false;
            Children.Add(_image);
            Children.Add(_text);
        }

        internal RibbonItem RibbonItem { get; private set; }

        internal void Update(Image image, string text)
        {
            _image.Image = image;
            _image.Visible = image != null;
            _text.Text = text;
        }

        public override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);
            RibbonItem.PerformClick();
        }
    }
}
