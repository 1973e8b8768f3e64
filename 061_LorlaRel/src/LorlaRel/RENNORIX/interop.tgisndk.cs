/*
 * Represents half-edges on a Voronoi sweep line. ELleft and ELright chain them into a doubly
 * linked list, and PQnext with ystar support a queue ordered by y. Each half-edge points to a
 * T_VoroEdge whose line is stored as a·x + b·y = c. Intersect finds where the lines of two
 * neighbouring half-edges cross, RightOf places a point against this half-edge, and ELinsert
 * splices a new half-edge in on the right.
 */
namespace LorlaRel.RENNORIX
{
/// <summary>
/// Class for Voronoi functionality. Not intended to be use directly.<br />
/// For details see algorithm description.
/// </summary>
public class T_VoroHalfEdge
{
	public T_VoroHalfEdge ELleft;
	public T_VoroHalfEdge ELright;
	public T_VoroEdge ELedge;
	public int ELpm;
	public T_VoroSite vertex;
	public double ystar;
	public T_VoroHalfEdge PQnext;
	public bool edgedeleted;
    /// <summary>
    /// Intersect the half edges.
    /// </summary>
    /// <param name="_el2">
    /// 2nd half edge.
    /// </param>
    /// <returns>
    /// A voronoi site.<br />
    /// </returns>
	public T_VoroSite Intersect(T_VoroHalfEdge _el2)
	{
		{
			T_VoroSite retValVoroSite1 = default(T_VoroSite);
			T_VoroEdge e1 = null;
			T_VoroEdge e2 = null;
			T_VoroEdge e = null;
			T_VoroHalfEdge el = null;
			double d = 0.0d;
			double xint = 0.0d;
			double yint = 0.0d;
			bool right_of_site = false;
			T_VoroSite v = null;
			if ((_el2 == null))
			{
				retValVoroSite1 = null;
				return retValVoroSite1;
			}
			if (((ELedge == null)
						|| (_el2.ELedge == null)))
			{
				retValVoroSite1 = null;
				return retValVoroSite1;
			}
			e1 = ELedge;
			e2 = _el2.ELedge;
			// Edges that share the same reg[1] site produce no vertex here.
			if ((e1.reg[1] == e2.reg[1]))
			{
				retValVoroSite1 = null;
				return retValVoroSite1;
			}
			// The determinant for Cramer's rule. A value within ±1e-32 means the lines are
			// parallel. For example, e1 (a=1, b=0, c=2) and e2 (a=0, b=1, c=3) give d=1, xint=2
			// and yint=3.
			d = ((e1.a * e2.b) - (e1.b * e2.a));
			if (((d > -1e-32d)
						&& (d < 1e-32d)))
			{
				retValVoroSite1 = null;
				return retValVoroSite1;
			}
			xint = (((e1.c * e2.b) - (e2.c * e1.b)) / d);
			yint = (((e2.c * e1.a) - (e1.c * e2.a)) / d);
			// Picks the edge whose reg[1] site is lower, by smaller Y and then smaller X on a tie,
			// to decide which half's side applies.
			if (((e1.reg[1].coord.Y < e2.reg[1].coord.Y)
						|| ((e1.reg[1].coord.Y == e2.reg[1].coord.Y)
						&& (e1.reg[1].coord.X < e2.reg[1].coord.X))))
			{
				el = this;
				e = e1;
			}
			else
			{
				el = _el2;
				e = e2;
			}
			right_of_site = (xint >= e.reg[1].coord.X);
			// A crossing on the side that the chosen half-edge's ELpm excludes is not a vertex of
			// that half-edge.
			if (((right_of_site
						&& (el.ELpm == 0))
						|| ((!(right_of_site)
						&& (el.ELpm == 1)))))
			{
				retValVoroSite1 = null;
				return retValVoroSite1;
			}
			v = new T_VoroSite();
			v.coord.X = xint;
			v.coord.Y = yint;
			retValVoroSite1 = v;
			return retValVoroSite1;
		}
	}

    /// <summary>
    /// Check if the given point is right of this half edge.
    /// </summary>
    /// <param name="_p">
    /// Point coordinates.<br />
    /// </param>
    /// <returns>
    /// True if the point is over this half edge.<br />
    /// </returns>
	public bool RightOf(DRAROVEL_Point3D _p)
	{
		{
			bool retBoolean1 = false;
			T_VoroEdge e = ELedge;
			T_VoroSite topsite = null;
			bool right_of_site;
			bool above;
			bool fast;
			double dxp, dyp, dxs, t1, t2, t3, yl;
			// A deleted half-edge always counts as right of the point.
			if (edgedeleted)
			{
				retBoolean1 = true;
				return retBoolean1;
			}
			topsite = e.reg[1];
			right_of_site = (_p.X > topsite.coord.X);
			// When the side of the top site already settles the result for this ELpm, the line
			// test is skipped.
			if ((right_of_site
						&& (ELpm == 0)))
			{
				retBoolean1 = true;
				return retBoolean1;
			}
			if (((!(right_of_site))
						&& (ELpm == 1)))
			{
				retBoolean1 = false;
				return retBoolean1;
			}
			// The a == 1 branch treats the line as x + b·y = c and uses cheap comparisons where
			// possible. The quadratic test runs only when fast stays false.
			if ((e.a == 1.0d))
			{
				dyp = (_p.Y - topsite.coord.Y);
				dxp = (_p.X - topsite.coord.X);
				fast = false;
				if (((!(right_of_site)
							&& (e.b < 0.0d))
							|| (right_of_site
							&& (e.b >= 0.0d))))
				{
					above = (dyp >= (e.b * dxp));
					fast = above;
				}
				else
				{
					above = ((_p.X + (_p.Y * e.b)) > e.c);
					if ((e.b < 0.0d))
					{
						above = !(above);
					}
					if (!(above))
					{
						fast = true;
					}
				}
				if (!(fast))
				{
					dxs = (topsite.coord.X - e.reg[0].coord.X);
					above = ((e.b * (LorlaRel.RTL.__Global.Sqr(dxp) - LorlaRel.RTL.__Global.Sqr(dyp)))
								< ((dxs * dyp) * ((1.0d + (2.0d * dxp / dxs)) + LorlaRel.RTL.__Global.Sqr(e.b))));
					if ((e.b < 0.0d))
					{
						above = !(above);
					}
				}
			}
			else
			{
				// The other branch treats the line as y = c − a·x and compares squared distances
				// to the point and the top site.
				yl = (e.c - (e.a * _p.X));
				t1 = (_p.Y - yl);
				t2 = (_p.X - topsite.coord.X);
				t3 = (yl - topsite.coord.Y);
				above = LorlaRel.RTL.__Global.Sqr(t1) > LorlaRel.RTL.__Global.Sqr(t2) + LorlaRel.RTL.__Global.Sqr(t3);
			}
			// ELpm selects the half: 0 returns above unchanged, and any other value returns its
			// inverse.
			if (ELpm == 0)
			{
				retBoolean1 = above;
				return retBoolean1;
			}
			else
			{
				retBoolean1 = !(above);
				return retBoolean1;
			}			
		}
	}

    /// <summary>
    /// Insert new half edge.
    /// </summary>
    /// <param name="_new">
    /// Half edge to be inserted.
    /// </param>
	public void ELinsert(T_VoroHalfEdge _new)
	{
		{
			// The new half-edge goes directly to the right of this one. The old right neighbour's
			// back link is updated only when that neighbour exists.
			_new.ELleft = this;
			_new.ELright = ELright;
			if ((ELright != null))
			{
				ELright.ELleft = _new;
			}
			ELright = _new;
		}
	}
}
}
