/*
 * Pushes overlapping node boxes apart. For each pair, predicted positions are compared against
 * summed half-sizes plus 4 units of padding. Overlapping pairs are separated by velocity changes
 * along the axis where they are already further apart, with strength 0.5 and 2 passes by default.
 * Alpha is not used.
 */
using System;

internal class OverlapRemovalLayout : LayoutBase, ILayout
{
    public OverlapRemovalLayout()
    {
        iterationCount = 2;
        strength = 0.5;
    }

    public override void Apply(double alpha = 0)
    {
        int count = nodes.Count;
        int padding = 4;
        for (int iteration = 0; iteration < Iterations; iteration++)
        {
            for (int i = 0; i < count; i++)
            {
                Node first = nodes[i];
                for (int j = i + 1; j < count; j++)
                {
                    Node second = nodes[j];
                    double dx = first.X + first.Vx - second.X - second.Vx;
                    double dy = first.Y + first.Vy - second.Y - second.Vy;
                    double absX = Math.Abs(dx);
                    double absY = Math.Abs(dy);
                    double minX = first.HalfWidth + second.HalfWidth + padding;
                    double minY = first.HalfHeight + second.HalfHeight + padding;
                    if (absX < minX && absY < minY)
                    {
                        if (absX > absY)
                        {
                            // With dx 10, minX 30 and strength 0.5 the shift is -10. First gains
                            // 10 and second loses 10 of velocity, widening the gap by the full 20
                            // that was missing.
                            absX = (absX - minX) * (dx < 0 ? -strength : strength);
                            first.Vx -= absX;
                            second.Vx += absX;
                        }
                        else
                        {
                            absY = (absY - minY) * (dy < 0 ? -strength : strength);
                            first.Vy -= absY;
                            second.Vy += absY;
                        }
                    }
                }
            }
        }
    }
}
