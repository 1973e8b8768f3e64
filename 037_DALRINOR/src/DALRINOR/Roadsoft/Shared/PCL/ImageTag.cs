/*
 * Defines ImageTag, a string label compared by value, plus static sets of named tags and the
 * FeatureTags stacks that ImageProvider.GetImageItem matches images against. Each named property
 * builds a new ImageTag on every read, so tags from different calls or classes are the same only
 * through Equals or ==, never by reference. A stack lists tags from broadest to most specific;
 * GetImageItem first looks for images carrying all of them and pops the last-added tag after each
 * pass that finds no match.
 */
using System.Diagnostics;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    [DebuggerDisplay("Tag={Tag}")]
    public sealed class ImageTag
    {
        public string Tag { get; }

        public ImageTag(string tag)
        {
            this.Tag = tag;
        }

        /// <summary>
        /// Equality is the ordinal string == on Tag, so case matters and two tags whose Tag is null
        /// are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (!(obj is ImageTag))
            {
                return false;
            }

            return ((ImageTag)obj).Tag == this.Tag;
        }

        public override int GetHashCode()
        {
            // A null Tag hashes to 0, in line with Equals treating two null Tags as equal, so
            // hashed collections and Contains agree with Equals.
            return this.Tag == null ? 0 : this.Tag.GetHashCode();
        }

        /// <summary>
        /// Routes through object.Equals, so comparing with null does not throw and two null
        /// references are equal.
        /// </summary>
        public static bool operator ==(ImageTag left, ImageTag right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(ImageTag left, ImageTag right)
        {
            return !Equals(left, right);
        }

        #region Tags
        /// <summary>
        /// These texts must match the tags on the ImageItems a provider is built with, since
        /// matching compares only the text.
        /// </summary>
        public static class Tags
        {
            public static ImageTag Module
            {
                get
                {
                    return new ImageTag("Module");
                }
            }

            public static ImageTag Size16x16
            {
                get
                {
                    return new ImageTag("Size16x16");
                }
            }

            public static ImageTag Size32x32
            {
                get
                {
                    return new ImageTag("Size32x32");
                }
            }

            public static ImageTag Size48x48
            {
                get
                {
                    return new ImageTag("Size48x48");
                }
            }

            public static ImageTag Size64x64
            {
                get
                {
                    return new ImageTag("Size64x64");
                }
            }

            public static ImageTag Size128x128
            {
                get
                {
                    return new ImageTag("Size128x128");
                }
            }

            public static class Actions
            {
                public static ImageTag Add
                {
                    get
                    {
                        return new ImageTag("Add");
                    }
                }

                public static ImageTag Delete
                {
                    get
                    {
                        return new ImageTag("Delete");
                    }
                }

                public static ImageTag Edit
                {
                    get
                    {
                        return new ImageTag("Edit");
                    }
                }

                public static ImageTag Link
                {
                    get
                    {
                        return new ImageTag("Link");
                    }
                }

                public static ImageTag Draw
                {
                    get
                    {
                        return new ImageTag("Draw");
                    }
                }

                public static ImageTag Help
                {
                    get
                    {
                        return new ImageTag("Help");
                    }
                }
            }
        }
        #endregion
    }

    public static class RoadsoftMapTags
    {
        /// <summary>
        /// Has the same text as ImageTag.Tags.Module, so the two are equal and interchangeable in
        /// matching.
        /// </summary>
        public static ImageTag Module
        {
            get
            {
                return new ImageTag("Module");
            }
        }

        public static ImageTag MapZoom
        {
            get
            {
                return new ImageTag("MapZoom");
            }
        }

        public static ImageTag MapPan
        {
            get
            {
                return new ImageTag("MapPan");
            }
        }

        public static ImageTag MapSelect
        {
            get
            {
                return new ImageTag("MapSelect");
            }
        }
        public static ImageTag MapDragSelect
        {
            get
            {
                return new ImageTag("MapDragSelect");
            }
        }
        public static ImageTag MapClickSelect
        {
            get
            {
                return new ImageTag("MapClickSelect");
            }
        }

        public static ImageTag MapTemporaryShape
        {
            get
            {
                return new ImageTag("MapTemporaryShape");
            }
        }

        public static ImageTag MapEditMode
        {
            get
            {
                return new ImageTag("MapEditMode");
            }
        }
    }

    public static class FeatureTags
    {
        /// <summary>
        /// Worked example: for AddAssetTagStack, GetImageItem first wants images tagged Module,
        /// Size48x48 and Add; with none, it retries with Module and Size48x48, then Module alone,
        /// and then returns DefaultImage. Among the matches of one pass, the image with the fewest
        /// tags is returned.
        /// </summary>
        public static ImageTagStack AddAssetTagStack
        {
            get
            {
                // Arguments go broadest first; the action, passed last, is the first tag dropped
                // when nothing matches.
                return new ImageTagStack(ImageTag.Tags.Module,
                                         ImageTag.Tags.Size48x48,
                                         ImageTag.Tags.Actions.Add);
            }
        }

        public static ImageTagStack DeleteAssetTagStack
        {
            get
            {
                return new ImageTagStack(ImageTag.Tags.Module,
                                         ImageTag.Tags.Size48x48,
                                         ImageTag.Tags.Actions.Delete);
            }
        }

        public static ImageTagStack EditAssetTagStack
        {
            get
            {
                return new ImageTagStack(ImageTag.Tags.Module,
                                         ImageTag.Tags.Size48x48,
                                         ImageTag.Tags.Actions.Edit);
            }
        }

        public static ImageTagStack EdgeAssetLinkTagStack
        {
            get
            {
                return new ImageTagStack(ImageTag.Tags.Module,
                                         ImageTag.Tags.Size48x48,
                                         ImageTag.Tags.Actions.Edit);
            }
        }
    }
}
