using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using DALRINOR.Common.Extensions.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    [DebuggerDisplay("Priority={TagPriority}")]
    public sealed class ImageItem
    {
        #region Debug Members

        /// <summary>
        /// Debugger display only; it leaves a trailing ", " after the last tag.
        /// </summary>
        private string TagPriority
        {
            get
            {
                string output = "";
                foreach (var tag in Tags)
                {
                    output += tag.Tag + ", ";
                }
                return output;
            }
        }
        #endregion

        /// <summary>
        /// Bytes are supplied by a delegate, so they are produced only when ImageBytes is called.
        /// </summary>
        public ImageItem(System.Func<byte[]> imageBytes, IEnumerable<ImageTag> tags)
        {
            this.ImageBytes = imageBytes;
            this.Tags = tags;
        }

        // these are platform specific so we dont know what they are at runtime. We'll always have the bytes though.
        public object Image { get; set; }

        public System.Func<byte[]> ImageBytes { get; }

        public IEnumerable<ImageTag> Tags { get; }
    }

    public abstract class ImageProvider
    {
        public IEnumerable<ImageItem> Images { get; }

        public ImageItem DefaultImage { get; }

        protected ImageProvider(IEnumerable<ImageItem> images,
                                ImageItem defaultImage)
        {
            this.Images = images;
            this.DefaultImage = defaultImage;
        }

        /// <summary>
        /// Tries the whole tag stack first, then pops the top tag and retries until something
        /// matches. For the stack Module, Size48x48, Add, an image lacking Add can still match on
        /// Module and Size48x48 alone.
        /// </summary>
        public ImageItem GetImageItem(ImageTagStack priority)
        {
            //iterate through the images, running through the priority list until we find an image with that priority
            var checkingTags = priority.Tags;
            // Matches are collected only for the first stack size that finds any; popping ends
            // once the list is non-empty.
            var matchedImages = new List<ImageItem>();
            while (matchedImages.IsEmpty() && !checkingTags.IsEmpty())
            {
                foreach (var imageItem in Images)
                {
                    bool allTagsMatch = true;
                    foreach (var tag in checkingTags)
                    {
                        if (!imageItem.Tags.Contains(tag))
                        {
                            allTagsMatch = false;
                            break;
                        }
                    }
                    if (allTagsMatch)
                    {
                        matchedImages.Add(imageItem);
                    }
                }
                // Pops a copy, because priority.Tags returns a new stack on each read.
                checkingTags.Pop();
            }
            // Sorting descending by tag count and taking Last picks the image with the fewest tags
            // among the matches. If nothing matched, DefaultImage is returned.
            return matchedImages.OrderByDescending(ii => ii.Tags.Count()).LastOrDefault() ?? DefaultImage;
        }
    }
}
