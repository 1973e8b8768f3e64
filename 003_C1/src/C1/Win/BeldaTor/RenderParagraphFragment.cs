/*
 * Represents one slice of a RenderParagraph's combined text, set by FirstCharIndex and Length,
 * where that text is spread over the paragraph's Content objects. The private Get turns a
 * paragraph-wide character position into a Content index and an offset inside that object.
 * InternalBuildTextLayout, GetText and HasText run it on the slice's first and last characters and
 * then join the pieces between them. CalcHitTest runs it to find which object's hyperlink and
 * tooltip apply. A Length of -1 means the slice runs to the end of the paragraph, and 0 means the
 * slice is empty.
 */
using System;
using System.ComponentModel;
using C1.Win.BeldaTor.Util;
using C1.Win.Interop;

namespace C1.Win.BeldaTor
{
    /// <summary>
    /// RenderParagraphFragment is a piece of Document that is contained in a RenderParagraph.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class RenderParagraphFragment : RenderTextFragment
    {
        #region ctor
        /// <summary>
        /// Create object.
        /// </summary>
        /// <param name="renderObject">Content RenderParagraph that contains fragment.</param>
        public RenderParagraphFragment(RenderParagraph renderObject)
            : base(renderObject)
        {
        }
        #endregion

        #region RenderFragment overrides

        /// <summary>
        /// Walks Content and adds up each object's TextContentLength until textPos falls inside the
        /// running range. For example, with lengths 5, 3 and 4, a textPos of 6 gives object 1 and
        /// offset 1, because 6 is at least 5 and below 8. A textPos of 12 or more gives -1 for both
        /// outputs.
        /// </summary>
        private void Get(int textPos, out int paragraphObjectIndex, out int localTextPos)
        {
            int baseIndex = 0; // текущий номер с начала текста RenderParagraph.
            paragraphObjectIndex = 0;
            while (paragraphObjectIndex < RenderObject.Content.Count)
            {
                RenderParagraphObject po = RenderObject.Content[paragraphObjectIndex];
                int len = po.TextContentLength;
                // For a position at or past baseIndex, this is never true when len is zero, so
                // empty objects are stepped over and never returned.
                if (textPos < (baseIndex + len))
                {
                    break;
                }
                baseIndex += len;
                paragraphObjectIndex++;
            }

            // сюда попадаем по окончании цикла или при внутреннем break
            // если вышли по окончании цикла, то textPos есть за пределами этого Paragraph
            if (paragraphObjectIndex >= RenderObject.Content.Count)
            {
                paragraphObjectIndex = -1;
                localTextPos = -1;
                return;
            }

            localTextPos = textPos - baseIndex;
        }

        /// <summary>
        /// CalcHitTest.
        /// </summary>
        /// <param name="hti">HitTestInfo.</param>
        /// <param name="tlht">TextLayout HitTest info.</param>
        protected override void CalcHitTest(HitTestInfo hti, C1.Win.BeldaTor.Util.C1TextLayout.HitTestInfo tlht)
        {
            int po, textPos;
            this.Get(tlht.TextPosition, out po, out textPos);
            // If the position lies past the paragraph's text, hti is left unchanged.
            if (po >= 0)
            {
                RenderParagraphObject rpo = RenderObject.Content[po];
                hti.Hyperlink = rpo.Hyperlink;
                // The object's own hyperlink wins, and only a null one falls back to the
                // paragraph's.
                if (hti.Hyperlink == null)
                {
                    hti.Hyperlink = RenderObject.Hyperlink;
                }
                hti.ToolTip = rpo.ToolTip;
                // An empty tooltip counts as missing, unlike the hyperlink, which falls back only
                // on null.
                if (string.IsNullOrEmpty(hti.ToolTip))
                {
                    hti.ToolTip = RenderObject.ToolTip;
                }
            }
        }

        /// <summary>
        /// InternalBuildTextLayout.
        /// </summary>
        /// <param name="tl">C1TextLayout</param>
        protected override void InternalBuildTextLayout(C1TextLayout tl)
        {
            if (Length == 0)
            {
                return;
            }

            if (RenderObject.HasContent == false)
            {
                return;
            }

            int startPO;
            int startTextPos;
            this.Get(FirstCharIndex, out startPO, out startTextPos);
            if (startPO == -1 || startTextPos == -1)
            {
                return;
            }

            int endPO;
            int endTextPos;

            // Length -1 means up to the paragraph's last character. The end is the last object
            // that has text, and the walk back stops at startPO.
            if (Length == -1)
            {
                endPO = RenderObject.Content.Count - 1;
                while (endPO > startPO && RenderObject.Content[endPO].TextContentLength <= 0)
                {
                    endPO--;
                }
                endTextPos = RenderObject.Content[endPO].TextContentLength - 1;
            }
            else
            {
                // The last character is FirstCharIndex + Length - 1. With lengths 5, 3 and 4,
                // FirstCharIndex 6 and Length 5, this is position 10, which maps to object 2 at
                // offset 2.
                this.Get(FirstCharIndex + Length - 1, out endPO, out endTextPos);
            }
            if (endPO == -1 || endTextPos == -1)
            {
                return;
            }

            // проверяем, не пустой ли диапазон
            if (startPO > endPO)
            {
                return;
            }

            // The whole slice lies inside one object, so the inclusive offsets become one
            // Substring of length endTextPos - startTextPos + 1.
            if (startPO == endPO)
            {
                if (startTextPos > endTextPos)
                {
                    return;
                }
                RenderParagraphObject rpo = RenderObject.Content[startPO];
                tl.AddText(rpo.TextContent.Substring(startTextPos, endTextPos - startTextPos + 1), rpo.Style);
                return;
            }

            #region общий случай
            // худший случай, надо объединить несколько RenderParagraphObject
            {
                // первый
                RenderParagraphObject rpo = RenderObject.Content[startPO];
                // Continuing the example, object 1 adds its text from offset 1 (2 characters). No
                // middle objects remain, and object 2 adds offsets 0 to 2, for 5 characters in
                // all.
                tl.AddText(rpo.TextContent.Substring(startTextPos), rpo.Style);
            }
            // средние целиком
            for (int i = startPO + 1; i < endPO; i++)
            {
                RenderParagraphObject rpo = RenderObject.Content[i];
                // Middle objects without text are not sent to the layout at all.
                if (!string.IsNullOrEmpty(rpo.TextContent))
                {
                    tl.AddText(rpo.TextContent, rpo.Style);
                }
            }
            {
                // последний кусочек
                RenderParagraphObject rpo = RenderObject.Content[endPO];
                // endTextPos is inclusive, hence the + 1.
                tl.AddText(rpo.TextContent.Substring(0, endTextPos + 1), rpo.Style);
            }
            #endregion
        }

        /// <summary>
        /// Check if we can hit test text inside of the fragment.
        /// </summary>
        /// <returns>True if we may have text to hit test, false otherwise.</returns>
        public override bool HasText()
        {
            if (RenderObject.HasContent == false || Length == 0)
            {
                return false;
            }

            int startPO;
            int startTextPos;
            // Get sets both outputs to -1 together when FirstCharIndex is past the paragraph's
            // text, so either test detects that case.
            this.Get(FirstCharIndex, out startTextPos, out startPO);
            if (startTextPos == -1 || startPO == -1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Create RenderFragment.
        /// </summary>
        /// <returns>The same RenderFragment as this.</returns>
        public override RenderFragment CreateSame()
        {
            // Only the paragraph is passed to the constructor, so the new fragment is bound to the
            // same RenderParagraph.
            return new RenderParagraphFragment(RenderObject);
        }

        /// <summary>
        /// Gets portion of underlying text object without any additional data and processing.
        /// </summary>
        /// <returns>string object.</returns>
        public override string GetText()
        {
            // Follows the same range steps as InternalBuildTextLayout, but joins the pieces into
            // one string instead of adding styled runs.
            if (Length == 0)
            {
                return string.Empty;
            }

            if (RenderObject.HasContent == false)
            {
                return string.Empty;
            }

            int startPO;
            int startTextPos;
            this.Get(FirstCharIndex, out startPO, out startTextPos);
            if (startPO == -1 || startTextPos == -1)
            {
                return string.Empty;
            }

            int endPO;
            int endTextPos;

            if (Length == -1)
            {
                endPO = RenderObject.Content.Count - 1;
                while (endPO > startPO && RenderObject.Content[endPO].TextContentLength <= 0)
                {
                    endPO--;
                }
                endTextPos = RenderObject.Content[endPO].TextContentLength - 1;
            }
            else
            {
                this.Get(FirstCharIndex + Length - 1, out endPO, out endTextPos);
            }
            if (endPO == -1 || endTextPos == -1)
            {
                return string.Empty;
            }

            // проверяем, не пустой ли диапазон
            if (startPO > endPO)
            {
                return string.Empty;
            }
            if (startPO == endPO && startTextPos > endTextPos)
            {
                return string.Empty;
            }

            if (startPO == endPO)
            {
                return RenderObject.Content[startPO].TextContent.Substring(startTextPos, endTextPos - startTextPos + 1);
            }

            var result = new System.Text.StringBuilder(RenderObject.Content[startPO].TextContent.Substring(startTextPos));
            for (int i = startPO + 1; i < endPO; i++)
            {
                // Unlike the layout version, empty middle objects are not filtered out. Appending
                // a null or empty string adds nothing.
                result.Append(RenderObject.Content[i].TextContent);
            }
            result.Append(RenderObject.Content[endPO].TextContent.Substring(0, endTextPos + 1));
            return result.ToString();
        }

        /// <summary>
        /// Gets RenderObject.
        /// </summary>
        public new RenderParagraph RenderObject
        {
            get
            {
                // The cast always holds, because the constructor accepts only a RenderParagraph.
                return (RenderParagraph)base.RenderObject;
            }
        }
        #endregion
    }
}
