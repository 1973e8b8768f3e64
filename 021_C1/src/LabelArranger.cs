/*
 * Places point labels so they overlap each other, the anchor points, the obstacles and the bounds
 * edge as little as possible, in one of two modes chosen by LoadSettings. Energy is a weighted
 * conflict count: label overlaps weigh 2 per counted pair, a label covering another label's anchor
 * weighs 8, and leaving Bounds or touching an obstacle weighs 1. While counting, each offending
 * label's Conflicts value is raised, and annealing uses those values to pick which labels to move.
 * Greedy mode sorts the labels and gives each the first placement with zero cost against the
 * labels before it, hiding those that find none; annealing mode repeatedly moves conflicting
 * labels to random placements and keeps or discards each result by energy.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using C1.Win.C1ChartBase;

internal class LabelArranger
{
    private LabelCandidate[] m_labels;
    private LabelPlacement[] m_placements;
    private bool m_accepted;
    /// <summary>
    /// Average ticks per annealing step over the first ten iterations, reported by GetStatistics.
    /// </summary>
    private long m_cycleTime;
    private Rectangle[] m_obstacles;
    private Point[] m_anchorPoints;
    /// <summary>
    /// Added to the overlap count, before weighting, for each hidden label.
    /// </summary>
    private int m_hiddenPenalty;
    private ArrangementOptions m_options;
    /// <summary>
    /// Lowest-energy label set held just before a worse move was accepted, so the run can fall back
    /// to it.
    /// </summary>
    private LabelCandidate[] m_bestLabels;
    private int m_bestEnergy;
    private ArrangeMode m_mode;

    private Rectangle m_bounds = Rectangle.Empty;
    /// <summary>
    /// The fixed seed makes annealing repeat the same random moves for the same input.
    /// </summary>
    private Random m_random = new Random(42);
    private int m_pointWeight = 8;
    private int m_rectWeight = 2;
    private int m_maxIterations = 500;
    private int m_maxRejections = 10;
    private int m_offset = 10;

    public LabelArranger(LabelCandidate[] labels)
    {
        m_labels = labels;
    }

    public void LoadSettings(AutoLabelArrangement settings)
    {
        // Only options, iteration limit, mode and offset come from the settings; the weights and
        // the rejection limit keep their field values.
        m_options = settings.PositionFlags;
        m_maxIterations = settings.IterationLimit;
        m_mode = settings.Mode;
        m_offset = settings.LabelOffset;
    }

    public LabelCandidate[] Labels
    {
        get { return m_labels; }
    }

    public Rectangle[] Obstacles
    {
        get { return m_obstacles; }
        set { m_obstacles = value; }
    }

    public Point[] AnchorPoints
    {
        get { return m_anchorPoints; }
        set { m_anchorPoints = value; }
    }

    public Rectangle Bounds
    {
        get { return m_bounds; }
        set { m_bounds = value; }
    }

    public int TotalEnergy
    {
        // Evaluating this also adds to the Conflicts of the stored labels, since each counting
        // method increments them.
        get { return RectConflicts() + PointConflicts() + BoundsConflicts() + ObstacleConflicts(); }
    }

    public void DrawLabels(Graphics g)
    {
        foreach (LabelCandidate label in m_labels)
        {
            label.Draw(g);
        }
    }

    private int ComputeEnergy(LabelCandidate[] labels)
    {
        return CountRectConflicts(labels) + CountPointConflicts(labels) + CountBoundsConflicts(labels) + CountObstacleConflicts(labels);
    }

    private int RectConflicts()
    {
        return CountRectConflicts(null);
    }

    // labels overlapping each other
    private int CountRectConflicts(LabelCandidate[] labels)
    {
        // A null array means the stored labels. Every overlapping visible pair is found from both
        // sides, so two overlapping labels add 2 to the count and 4 to the energy, and each of
        // them gains 2 Conflicts.
        if (labels == null)
            labels = m_labels;

        int conflicts = 0;
        int count = labels.Length;
        for (int i = 0; i < count; i++)
        {
            if (!labels[i].IsHidden)
            {
                for (int j = 0; j < count; j++)
                {
                    if (i != j && !labels[j].IsHidden && labels[j].IntersectsLabel(labels[i]))
                    {
                        labels[i].Conflicts++;
                        labels[j].Conflicts++;
                        conflicts++;
                    }
                }
            }
            else
            {
                conflicts += m_hiddenPenalty;
            }
        }
        return conflicts * m_rectWeight;
    }

    private int PointConflicts()
    {
        return CountPointConflicts(null);
    }

    // labels covering the anchor points of other labels
    private int CountPointConflicts(LabelCandidate[] labels)
    {
        if (labels == null)
            labels = m_labels;

        int conflicts = 0;
        int count = labels.Length;
        for (int i = 0; i < count; i++)
        {
            // Only the label whose anchor is covered must be visible. The covering label is
            // charged m_pointWeight on its own Conflicts, and each such case adds 8 to the energy.
            if (!labels[i].IsHidden)
            {
                for (int j = 0; j < count; j++)
                {
                    if (i != j && labels[j].CoversAnchorOf(labels[i]))
                    {
                        labels[j].Conflicts += m_pointWeight;
                        conflicts++;
                    }
                }
            }
        }
        return m_pointWeight * conflicts;
    }

    private int BoundsConflicts()
    {
        return CountBoundsConflicts(null);
    }

    // labels leaving the bounds
    private int CountBoundsConflicts(LabelCandidate[] labels)
    {
        if (labels == null)
            labels = m_labels;

        int conflicts = 0;
        // An empty Bounds turns this check off.
        if (!m_bounds.IsEmpty)
        {
            int count = labels.Length;
            for (int i = 0; i < count; i++)
            {
                if (!labels[i].IsHidden && !m_bounds.Contains(labels[i].Bounds))
                {
                    labels[i].Conflicts++;
                    conflicts++;
                }
            }
        }
        return conflicts;
    }

    private int ObstacleConflicts()
    {
        return CountObstacleConflicts(null);
    }

    // labels overlapping obstacles
    private int CountObstacleConflicts(LabelCandidate[] labels)
    {
        if (labels == null)
            labels = m_labels;

        int conflicts = 0;
        // Each obstacle a visible label touches counts once, so one label across two obstacles
        // adds 2.
        if (m_obstacles != null)
        {
            int count = labels.Length;
            int obstacleCount = m_obstacles.Length;
            for (int i = 0; i < count; i++)
            {
                if (!labels[i].IsHidden)
                {
                    for (int j = 0; j < obstacleCount; j++)
                    {
                        if (labels[i].Bounds.IntersectsWith(m_obstacles[j]))
                        {
                            labels[i].Conflicts++;
                            conflicts++;
                        }
                    }
                }
            }
        }
        return conflicts;
    }

    private LabelPlacement[] GetPlacements()
    {
        // With no flag besides Auto, the sixteen default placements below are used in that fixed
        // order; otherwise each set flag adds its inner and outer placement in the order of the
        // checks, so Top and Left give four placements.
        if ((m_options & ~ArrangementOptions.Auto) == 0)
        {
            return new LabelPlacement[]
            {
                LabelPlacement.Left2, LabelPlacement.LeftOuter,
                LabelPlacement.TopRight2, LabelPlacement.TopRightOuter,
                LabelPlacement.TopLeft2, LabelPlacement.TopLeftOuter,
                LabelPlacement.Bottom2, LabelPlacement.BottomOuter,
                LabelPlacement.Right2, LabelPlacement.RightOuter,
                LabelPlacement.Top2, LabelPlacement.TopOuter,
                LabelPlacement.BottomLeft, LabelPlacement.BottomLeftOuter,
                LabelPlacement.Center2, LabelPlacement.CenterOuter
            };
        }

        List<LabelPlacement> placements = new List<LabelPlacement>();
        if ((m_options & ArrangementOptions.Top) != 0)
        {
            placements.Add(LabelPlacement.Top2);
            placements.Add(LabelPlacement.TopOuter);
        }
        if ((m_options & ArrangementOptions.Bottom) != 0)
        {
            placements.Add(LabelPlacement.Bottom2);
            placements.Add(LabelPlacement.BottomOuter);
        }
        if ((m_options & ArrangementOptions.Right) != 0)
        {
            placements.Add(LabelPlacement.Right2);
            placements.Add(LabelPlacement.RightOuter);
        }
        if ((m_options & ArrangementOptions.Left) != 0)
        {
            placements.Add(LabelPlacement.Left2);
            placements.Add(LabelPlacement.LeftOuter);
        }
        if ((m_options & ArrangementOptions.TopRight) != 0)
        {
            placements.Add(LabelPlacement.TopRight2);
            placements.Add(LabelPlacement.TopRightOuter);
        }
        if ((m_options & ArrangementOptions.TopLeft) != 0)
        {
            placements.Add(LabelPlacement.TopLeft2);
            placements.Add(LabelPlacement.TopLeftOuter);
        }
        if ((m_options & ArrangementOptions.BottomLeft) != 0)
        {
            placements.Add(LabelPlacement.BottomLeft);
            placements.Add(LabelPlacement.BottomLeftOuter);
        }
        if ((m_options & ArrangementOptions.Center) != 0)
        {
            placements.Add(LabelPlacement.Center2);
            placements.Add(LabelPlacement.CenterOuter);
        }
        return placements.ToArray();
    }

    private int AnnealStep(double temperature, ref int energy, bool annealing)
    {
        // Builds a copy of the labels, rerolls the placement of every label whose Conflicts is
        // positive, and scores the copy. A copy with no higher energy replaces the labels; a worse
        // one is taken with probability exp(-rise / temperature). Returns the energy change
        // whether or not the move is kept, and updates energy only on acceptance.
        int count = m_labels.Length;
        LabelCandidate[] candidates = new LabelCandidate[count];
        for (int i = 0; i < count; i++)
        {
            candidates[i] = new LabelCandidate(m_labels[i].Anchor, m_labels[i].Size, m_offset);
            candidates[i].Placement = m_labels[i].Placement;
            candidates[i].Conflicts = m_labels[i].Conflicts;
            candidates[i].SeriesIndex = m_labels[i].SeriesIndex;
            candidates[i].PointIndex = m_labels[i].PointIndex;
            candidates[i].Tag = m_labels[i].Tag;
        }

        // move the conflicting labels to random positions
        for (int i = 0; i < count; i++)
        {
            if (candidates[i].Conflicts > 0)
                candidates[i].Placement = m_placements[m_random.Next(m_placements.Length)];
        }

        for (int i = 0; i < count; i++)
        {
            // Counts are cleared so ComputeEnergy rebuilds them for this copy alone, which marks
            // the labels the next step will move.
            candidates[i].Conflicts = 0;
        }

        int newEnergy = ComputeEnergy(candidates);
        if (newEnergy <= energy)
        {
            m_labels = candidates;
            m_accepted = true;
        }
        else
        {
            // At temperature 10 a rise of 5 is accepted with probability exp(-0.5), about 0.61; at
            // temperature 0 the chance is one in three.
            double probability = temperature == 0 ? 0.333333 : Math.Exp(-(newEnergy - energy) / temperature);
            if (m_random.NextDouble() < probability)
            {
                // Before a worse move is taken, the current set is recorded as best if it beats
                // the best seen so far.
                if (m_bestLabels == null || energy < m_bestEnergy)
                {
                    m_bestLabels = m_labels;
                    m_bestEnergy = energy;
                }
                m_labels = candidates;
                m_accepted = true;
            }
            else
            {
                m_accepted = false;
            }
        }

        int delta = newEnergy - energy;
        if (m_accepted)
            energy = newEnergy;
        return delta;
    }

    private int ArrangeByAnnealing()
    {
        // Runs up to m_maxIterations steps and returns how many were taken.
        List<int> deltas = new List<int>();
        double temperature = 0;
        int rejections = 0;
        m_bestEnergy = int.MaxValue;
        int iteration = 0;
        int energy = TotalEnergy;
        m_placements = GetPlacements();
        long start = DateTime.Now.Ticks;

        for (; iteration < m_maxIterations; iteration++)
        {
            if (iteration < 50)
            {
                // warm up: collect the energy rises to estimate the start temperature
                int delta = AnnealStep(temperature, ref energy, false);
                if (delta > 0)
                    deltas.Add(delta);
                // Ticks for the first ten steps, averaged.
                if (iteration == 10)
                    m_cycleTime = (DateTime.Now.Ticks - start) / 10;
            }
            else
            {
                if (temperature == 0)
                {
                    foreach (int delta in deltas)
                        temperature += delta;
                    // Sets the start temperature to the mean rise divided by ln 3, so an average
                    // uphill move is first accepted with probability exp(-ln 3) = 1/3, the same
                    // rate as during warm-up. Rises of 4 and 8 give 6 / 1.0986, about 5.46.
                    temperature /= deltas.Count * Math.Log(3);
                }

                AnnealStep(temperature, ref energy, true);
                if (m_accepted)
                {
                    rejections = 0;
                }
                else
                {
                    rejections++;
                    // Stops after ten rejected moves in a row.
                    if (rejections >= m_maxRejections)
                        break;
                }
                // Cools by 10% per step, so after 20 steps the temperature is about 12% of its
                // start.
                temperature *= 0.9;
            }

            // A conflict-free arrangement ends the run at once, during warm-up too.
            if (energy == 0)
                break;
        }

        // m_bestEnergy stays int.MaxValue unless a best set was recorded, so the fallback happens
        // only when a recorded set beats the final one.
        if (energy > m_bestEnergy)
            m_labels = m_bestLabels;

        return iteration;
    }

    private void ArrangeGreedy()
    {
        m_placements = GetPlacements();
        int count = m_placements.Length;
        // Sorts with LabelCandidate's own comparison; that order decides which labels are placed
        // first and so win contested spots.
        Array.Sort<LabelCandidate>(m_labels);

        for (int i = 0; i < m_labels.Length; i++)
        {
            int bestCost = int.MaxValue;
            int bestIndex = 0;
            for (int j = 0; j < count; j++)
            {
                m_labels[i].Placement = m_placements[j];
                int cost = ComputeLabelCost(m_labels, i);
                if (cost < bestCost)
                {
                    bestCost = cost;
                    bestIndex = j;
                }
            }

            // A placement is kept only if it has no cost at all; otherwise the label is hidden.
            if (bestCost == 0)
                m_labels[i].Placement = m_placements[bestIndex];
            else
                m_labels[i].IsHidden = true;
        }
    }

    private int ComputeLabelCost(LabelCandidate[] labels, int index)
    {
        // Scores one label only against the labels before it, which greedy mode has already
        // settled. Covering any of their anchors costs 8 and overlapping a visible one costs 2;
        // leaving Bounds, each obstacle touched and each AnchorPoints entry inside the label cost
        // 1 apiece. One overlap plus one obstacle gives 3.
        int cost = 0;
        LabelCandidate label = labels[index];

        for (int i = 0; i < index; i++)
        {
            if (label.CoversAnchorOf(labels[i]))
                cost += m_pointWeight;
            if (!labels[i].IsHidden && label.IntersectsLabel(labels[i]))
                cost += m_rectWeight;
        }

        if (!m_bounds.IsEmpty && !m_bounds.Contains(label.Bounds))
            cost++;

        if (m_obstacles != null)
        {
            int obstacleCount = m_obstacles.Length;
            for (int i = 0; i < obstacleCount; i++)
            {
                if (label.Bounds.IntersectsWith(m_obstacles[i]))
                    cost++;
            }
        }

        if (m_anchorPoints != null)
        {
            int pointCount = m_anchorPoints.Length;
            for (int i = 0; i < pointCount; i++)
            {
                if (label.Bounds.Contains(m_anchorPoints[i]))
                    cost++;
            }
        }

        return cost;
    }

    public void Arrange()
    {
        // Any other mode leaves the labels untouched.
        switch (m_mode)
        {
            case ArrangeMode.Greedy:
                ArrangeGreedy();
                return;
            case ArrangeMode.Annealing:
                ArrangeByAnnealing();
                return;
        }
    }

    public string[] GetStatistics()
    {
        // Each line re-evaluates the energy terms, which adds to the labels' Conflicts again.
        return new string[]
        {
            string.Format("Total energy = {0}", TotalEnergy),
            string.Format("Rect conflicts = {0}", RectConflicts()),
            string.Format("Point conflicts= {0}", PointConflicts()),
            string.Format("Bound conflicts = {0}", BoundsConflicts()),
            string.Format("Last Iteration = {0}", m_accepted),
            string.Format("Cycle time = {0}", m_cycleTime)
        };
    }

    public static LabelCandidate[] CreateRandomLabels(int count, Rectangle area, Size size)
    {
        // Uses an unseeded Random, so each call gives different anchors, with a fixed offset of
        // 10; anchors lie in the area with its Right and Bottom edges excluded.
        Random random = new Random();
        LabelCandidate[] labels = new LabelCandidate[count];
        for (int i = 0; i < count; i++)
        {
            Point anchor = new Point(random.Next(area.Left, area.Right), random.Next(area.Top, area.Bottom));
            labels[i] = new LabelCandidate(anchor, size, 10);
        }
        return labels;
    }
}
