using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using Point = System.Windows.Point;

namespace Internal
{
    /// <summary>
    /// A host for the viewer's cached visuals. WPF finds the children through VisualChildrenCount
    /// and GetVisualChild, so the list and the visual and logical trees must always be changed
    /// together.
    /// </summary>
    internal class CachedVisualHost : System.Windows.FrameworkElement
    {
        private System.Collections.Generic.List<System.Windows.Media.Visual> visuals;
        internal int FTIc()
        {
            int count = visuals.Count;
            return count;
        }

        /// <summary>
        /// An index outside the list throws, as with any List indexer.
        /// </summary>
        protected override System.Windows.Media.Visual GetVisualChild( int index )
        {
            System.Windows.Media.Visual visual = visuals[index];
            return visual;
        }
        /// <inheritdoc/>
        public CachedVisualHost()
        {
            visuals = new System.Collections.Generic.List<System.Windows.Media.Visual>();
        }

        /// <summary>This function adds visual does not repaint.</summary>
        /// <param name="visual">visual to be added</param>
        public void kTI1(System.Windows.Media.Visual visual)
        {
            visuals.Add( visual );
            this.AddVisualChild( visual );
            base.AddLogicalChild( visual );
        }

        /// <summary>This function removes visual does not repaint.</summary>
        /// <param name="visual">visual to be removed</param>
        public void iTIS(System.Windows.Media.Visual visual)
        {
            // Visuals not held here are ignored, so removing one twice does nothing.
            if( visuals.IndexOf( visual ) < 0 )
            {
                return;
            }

            visuals.Remove( visual );
            this.RemoveVisualChild( visual );
            base.RemoveLogicalChild( visual );
        }

        /// <summary>This function gets child visual from given index</summary>
        /// <param name="index">index of the visual</param>
        /// <returns>
        /// visual corresponding to given index
        /// </returns>
        public System.Windows.Media.Visual zTIO(int index)
        {
            System.Windows.Media.Visual visual = visuals[index];
            return visual;
        }

        /// <summary>This function removes last drawn element from the drawing contain</summary>
        public void fTIX()
        {
            if( visuals.Count <= 0 )
                return;

            System.Windows.Media.Visual v = visuals[ visuals.Count - 1 ];
            RemoveVisualChild( v );
            RemoveLogicalChild( v );
            visuals.Remove( v );
        }

        /// <summary>This function removes all elements from the drawing contain</summary>
        public void GTIR()
        {
            var v = default( System.Windows.Media.Visual );
            // Goes backwards so removing items does not shift the indexes still to be visited;
            // every removed visual is also freed.
            for( int i = visuals.Count - 1; i >= 0; i-- )
            {
                v = visuals[ i ];
                RemoveVisualChild( v );
                RemoveLogicalChild( v );
                visuals.Remove( v );

                {
                    var __disp = (object)v;
                    LorlaRel.RTL.__Global.FreeObject( ref __disp );
                    v = (System.Windows.Media.Visual)__disp;

                }
            }
        }

        /// <inheritdoc/>
        protected override int VisualChildrenCount
        {
            get
            {
                return FTIc();
            }
        }
    }
}
