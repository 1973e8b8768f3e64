using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace DALRINOR.Roadsoft.Shared.PCL
{

    [DebuggerDisplay("Priority={TagPriority}")]
    public sealed class ImageTagStack
    {
        private readonly Stack<ImageTag> _PriorityStack;
        #region Debug Members
        private string TagPriority
        {
            get
            {
                string output = "";
                foreach (var tag in _PriorityStack)
                {
                    output += tag.Tag + ", ";
                }
                return output;
            }
        }
        #endregion
        /// <summary>
        /// Returns a copy, so popping it leaves this stack unchanged; the copy keeps this stack's
        /// order, so the last constructor argument is the first popped.
        /// </summary>
        public Stack<ImageTag> Tags
        {
            get
            {
                return new Stack<ImageTag>(_PriorityStack.Reverse());
            }
        }

        /// <summary>
        /// Pushing in argument order leaves the last argument on top of the internal stack.
        /// </summary>
        public ImageTagStack(params ImageTag[] tagPriority)
        {
            Stack<ImageTag> baseStack = new Stack<ImageTag>();
            foreach (var tag in tagPriority)
            {
                baseStack.Push(tag);
            }
            _PriorityStack = baseStack;
        }
    }
}
