/*
 * Partitions the rows of a matrix into k clusters by moving rows between clusters whenever a move
 * lowers the total within-cluster sum of squares. The constructor stores the matrix and its shape.
 * Run sets k and the iteration limit, then calls centresInitialization to pick starting centres
 * and kmns to assign rows and improve the assignment. kmns alternates optra, which may move a row
 * to any live cluster, and qtran, which only tries each row's second-best cluster; both share the
 * per-row and per-cluster arrays held in fields. Results are read through Clusters, ClusterSizes,
 * ClusterCenters and FaultCode.
 */
using System;

namespace LorlaRel.RENNORIX {
/// <summary>
/// Limited edition of K-Means class adapted to LorlaRel.<br />
/// </summary>
/// <remarks>
/// This library is a C#.NET for k-Means.<br />
/// Original class and method names and functionality are maintained.<br />
/// </remarks>
internal class T_KMeans
{
  /// <summary>
  /// Each row of a is one of the m points with n columns; c holds k centre rows of width n.
  /// </summary>
  internal double[][] a ;
  internal int m ;
  internal int n ;
  internal double[][] c ;
  internal int k ;
  /// <summary>
  /// For each row, the cluster holding it and the next best cluster; every transfer updates both
  /// together.
  /// </summary>
  internal int[] ic1 ;
  internal int[] ic2 ;
  internal int[] nc ;
  /// <summary>
  /// For a cluster of size s, an1 is s/(s-1), turning a row's squared distance into the drop in sum
  /// of squares if it leaves, and an2 is s/(s+1), the rise if a row joins; size 3 gives 1.5 and
  /// 0.75.
  /// </summary>
  internal double[] an1 ;
  internal double[] an2 ;
  internal int[] ncp ;
  /// <summary>
  /// For each row, the cached cost of leaving its current cluster, that is, its squared distance
  /// times an1.
  /// </summary>
  internal double[] d ;
  internal bool[] itran ;
  internal int[] live ;
  internal int iter ;
  internal double[] wss ;
  /// <summary>
  /// Left at 3 when k is outside 2..m-1, 1 when a cluster starts empty, 2 when the iteration limit
  /// ends the loop, and 0 on success.
  /// </summary>
  internal int ifault ;
  /// <summary>
  /// Counts rows examined in optra since the last transfer; reaching m means a full pass moved
  /// nothing.
  /// </summary>
  internal int index ;
  /// <summary>
  /// Used as an1 for a one-row cluster, whose row is never moved.
  /// </summary>
  internal double big ;

  /// <summary>
  /// Existing centre rows of width n are kept as arrays, but every entry is overwritten below. Row
  /// indices are sorted with a comparer given the column means from aob. Centre llen then takes the
  /// row at sorted position RoundS(llen*m/k); for m=10 and k=3 these are RoundS of 0, 3.33 and
  /// 6.67.
  /// </summary>
  internal void centresInitialization(
  )
  {
    int i_0;
    int i, l;
    double[] dist = null;
    int[] idx = null;
    int j_0 = 0;
    int llen = 0;

    l = 0;
    if (c != null) {
      l = c.Length;
    }
    // A width mismatch cancels reuse, so every row is resized to n.
    if (l > 0 && c[0].Length != n) {
      l = 0;
    }
    Array.Resize<double[]>(ref c, k);
    for (j_0 = l; j_0 < k; j_0++) {
      Array.Resize<double>(ref c[j_0], n);
    }

    Array.Resize<double>(ref dist, n);
    Array.Resize<int>(ref idx, m);
    for (i_0 = 0; i_0 < m; i_0++) {
      idx[i_0] = i_0;
    }

    for (i = 0; i < n; i++) {
      dist[i] = aob(i);
    }

    Array.Sort<int>(idx, new T_DistComparer<int>(
      new System.Comparison<int>(__Global.doCompareDist), 
      a , dist));

    for (i = 0; i < n; i++) {
      for (llen = 0; llen < k; llen++) {
        l =
          (int)LorlaRel.RTL.__Global.RoundS((double)(llen * m) / (double)k);
        l = idx[l];
        c[llen][i] = a[l][i];
      }
    }
  }

  internal void kmns(
  )
  {
    int i, j, ii, l, i1, lp;
    double an, temp;
    // This local d holds one row's two smallest squared distances and hides the field this.d.
    double[] d = null;

    Array.Resize<int>( ref ic1, m);
    Array.Resize<int>(ref ic2, m) ;
    Array.Resize<double>(ref this.d, m);
    Array.Resize<int>(ref nc, k);
    Array.Resize<double>(ref an1, k);
    Array.Resize<double>(ref an2, k);
    Array.Resize<int>(ref ncp, k);
    Array.Resize<bool>(ref itran, k);
    Array.Resize<int>(ref live, k);
    Array.Resize<double>(ref wss, k);
    Array.Resize<double>(ref d, 2);

    big = 1.7E+308;

    // ifault is raised before each stage and cleared only when that stage succeeds, so an early
    // return leaves the code of the stage that failed.
    ifault = 3;

    if ( k <= 1 || k >= m ) {
      return;
    }

    // Ranks the first two centres, then each further one, keeping the nearest in ic1 and d[0] and
    // the runner-up in ic2 and d[1].
    for (i = 0; i < m; i++) {
      ic1[i] = 0;
      ic2[i] = 1;

      for (ii = 0; ii <= 1; ii++) {
        d[ii] = 0.0f;

        for (lp = 0; lp < n; lp++) {
          temp = a[i][lp] - c[ii][lp];
          d[ii] = d[ii] + temp * temp;
        }

      }

      if (d[0] > d[1]) {
        ic1[i] = 1;
        ic2[i] = 0;

        temp = d[0];
        d[0] = d[1];
        d[1] = temp;
      }

      for (l = 2; l < k; l++) {
        an = 0.0f;
        for (lp = 0; lp < n; lp++) {
          temp = a[i][lp] - c[l][lp];
          an = an + temp * temp;
        }

        if (an < d[1]) {
          if (an >= d[0]) {
            d[1] = an;
            ic2[i] = l;
          } else {
            d[1] = d[0];
            ic2[i] = ic1[i];
            d[0] = an;
            ic1[i] = l;
          }
        }
      }
    }

    // Centres are rebuilt as the means of the rows that chose them as nearest.
    for (i1 = 0; i1 < k; i1++) {
      nc[i1] = 0;
      for (j = 0; j < n; j++) {
        c[i1][j] = 0.0f;
      }
    }

    for (i = 0; i < m; i++) {
      i1 = ic1[i];
      nc[i1] = nc[i1] + 1;
      for (j = 0; j < n; j++) {
        c[i1][j] = c[i1][j] + a[i][j];
      }
    }

    ifault = 1;

    for (i = 0; i < k; i++) {
      if (nc[i] == 0) {
        return;
      }
    }

    ifault = 0;
    // Setting itran to true and ncp to -1 marks every cluster as changed, so the first optra pass
    // recomputes each row's leaving cost.
    for (i = 0; i < k; i++) {
      an = nc[i];
      for (j = 0; j < n; j++) {
        c[i][j] = c[i][j] / an;
      }
      an2[i] = an / (an + 1);
      an1[i] = big;
      if (an > 1) {
        an1[i] = an / (an - 1);
      }

      itran[i] = true;
      ncp[i] = -1;
    }


    ifault = 2;
    index = 0;


    // Each iteration runs a full optra pass and, unless it converged, a qtran stage. ncp is
    // cleared afterwards, so the next optra recomputes leaving costs for the clusters it changes.
    for (int it = 0; it < iter; it++) {
      this.optra();
      // Index reaches m only after a whole pass with no row moved, which means the result has
      // converged.
      if (index >= m) {
        ifault = 0;
        break;
      }
      this.qtran();
      // With two clusters every row's second-best cluster is the other one, so qtran has already
      // tried every possible move.
      if (k == 2) {
        ifault = 0;
        break;
      }
      for (i = 0; i <= k - 1; i++) {
        ncp[i] = 0;
      }
    }


    // Recomputes centres and per-cluster sums of squares from the final assignment. Transfers skip
    // one-row clusters, so no cluster empties and the division by nc is defined.
    for (i = 0; i < k; i++) {
      wss[i] = 0.0f;
      for (j = 0; j < n; j++) {
        c[i][j] = 0.0f;
      }

    }

    for (i = 0; i < m; i++) {
      i1 = ic1[i];
      for (j = 0; j < n; j++) {
        c[i1][j] = c[i1][j] + a[i][j];
      }
    }

    // Column j of every centre is finished before its squared deviations are added to wss.
    for (j = 0; j < n; j++) {
      for (i = 0; i < k; i++) {
        c[i][j] = c[i][j] / nc[i];
      }

      for (i = 0; i < m; i++) {
        i1 = ic1[i];
        an = a[i][j] - c[i1][j];
        wss[i1] = wss[i1] + an * an;
      }
    }
  }

  /// <summary>
  /// Tries to move each row to the cluster with the lowest joining cost when that beats its leaving
  /// cost. A cluster is searched for row i only if i is below its live mark or that of the row's
  /// own cluster. Clusters flagged in itran get m+1, which makes them live for the whole pass.
  /// </summary>
  internal void optra(
  )
  {
    bool p3 = true;

    int i, l, l1, l2, ll;
    double d, dt, dd, ad2, ad1, da, da2, da1;

    for (l = 0; l < k; l++) {
      if (itran[l] == p3) {
        live[l] = m + 1;
      }
    }
    
    for (i = 0; i < m; i++) {
      index = index + 1;
      l1 = ic1[i];
      l2 = ic2[i];
      ll = l2;

      // Rows alone in their cluster are skipped, so no cluster empties.
      if (nc[l1] != 1) {
        if (ncp[l1] != 0) {
          d = 0.0f;
          
          for (int j = 0; j < n; j++) {
            da = a[i][j] - c[l1][j];
            d = d + da * da;
          }

          this.d[i] = d * an1[l1];
          
        }

        dd = 0.0f;
        
        for (int j = 0; j < n; j++) {
          da = a[i][j] - c[l2][j];
          dd = dd + da * da;
        }

        // dd becomes the cost of joining the current second-best cluster, which is the starting
        // best.
        dd = dd * an2[l2];
        
        for (l = 0; l < k; l++) {
          if ((i < live[l1] || i < live[l]) &&  l != l1 &&  l != ll ) {
            // Testing d < dd/an2[l] is the same as d*an2[l] < dd, comparing this cluster's joining
            // cost against the best so far.
            dt = dd / an2[l];
            d = 0.0f;
            for (int j = 0; j < n; j++) {
              da = a[i][j] - c[l][j];
              d = d + da * da;
            }

            if (d < dt) {
              dd = d * an2[l];
              l2 = l;
            }
          }
        }

        // A row moves only when joining costs less than leaving; otherwise only its second-best
        // cluster is updated.
        if (dd >= this.d[i]) {
          ic2[i] = l2;
        } else {
          index = 0;
          live[l1] = m + i;
          live[l2] = m + i;
          ncp[l1] = i;
          ncp[l2] = i;
          ad1 = nc[l1];
          da1 = ad1 - 1.0f;
          ad2 = nc[l2];
          da2 = ad2 + 1.0f;
          for (int j = 0; j < n; j++) {
            // Means are updated in place: a cluster of 3 with mean 2 that loses a row at 5 gets
            // (6-5)/2 = 0.5.
            c[l1][j] = (c[l1][j] * ad1 - a[i][j]) / da1;
            c[l2][j] = (c[l2][j] * ad2 + a[i][j]) / da2;
          }

          nc[l1] = nc[l1] - 1;
          nc[l2] = nc[l2] + 1;
          an2[l1] = da1 / ad1;
          an1[l1] = big;
          if (da1 > 1) {
            an1[l1] = da1 / (da1 - 1);
          }
          an1[l2] = da2 / ad2;
          an2[l2] = da2 / (da2 + 1);
          ic1[i] = l2;
          ic2[i] = l1;
        }


        // m consecutive rows without a move end the pass early; kmns reads index to detect
        // convergence.
        if (index >= m) {
          return;
        }
      }
    }

    // Subtracting m means a cluster changed at row i stays live in the next pass only for rows
    // below i.
    for (l = 0; l < k; l++) {
      itran[l] = false;
      live[l] = live[l] - m;
    }
  }

  /// <summary>
  /// Sweeps the rows repeatedly, trying only to swap each row's nearest and second-best clusters,
  /// and returns once m consecutive steps move nothing. indx keeps counting across sweeps, and
  /// through ncp a cluster changed at step s stays eligible until step s+m.
  /// </summary>
  internal void qtran()
  {
    int i, l1, l2, j;
    int n3, indx;

    double d, dd, dt, dd2, da1, da2, d2;

    n3 = 0;
    indx = 0;
    for (;;) {
      for (i = 0; i < m; i++) {
        n3++;
        indx++;
        l1 = ic1[i];
        l2 = ic2[i];
        if (nc[l1] != 1) {
          if (indx <= ncp[l1]) {
            d = 0.0f;
            
            for (j = 0; j < n; j++) {
              da1 = a[i][j] - c[l1][j];
              d = d + da1 * da1;
            }

            this.d[i] = d * an1[l1];
          }

          // dt = d[i]/an2[l2] lets dd < dt test the joining cost dd*an2[l2] against the leaving
          // cost.
          if (indx < ncp[l1] || indx < ncp[l2]) {
            dt = this.d[i] / an2[l2];
            dd = 0.0f;
            for (j = 0; j < n; j++) {
              da2 = a[i][j] - c[l2][j];
              dd = dd + da2 * da2;
            }

            // A move resets n3 and index and sets itran, so the next optra pass treats both
            // clusters as live.
            if (dd < dt) {
              n3 = 0;
              index = 0;
              itran[l1] = true;
              itran[l2] = true;
              ncp[l1] = indx + m;
              ncp[l2] = indx + m;
              d2 = nc[l1];
              dd2 = d2 - 1.0f;
              dt = nc[l2];
              da2 = dt + 1.0f;
              for (j = 0; j < n; j++) {
                c[l1][j] = (c[l1][j] * d2 - a[i][j]) / dd2;
                c[l2][j] = (c[l2][j] * dt + a[i][j]) / da2;
              }

              nc[l1] = nc[l1] - 1;
              nc[l2] = nc[l2] + 1;
              an2[l1] = dd2 / d2;
              an1[l1] = big;
              if (dd2 > 1) {
                an1[l1] = dd2 / (dd2 - 1);
              }
              an1[l2] = da2 / dt;
              an2[l2] = da2 / (da2 + 1);
              ic1[i] = l2;
              ic2[i] = l1;
            }

          }
        }

        if (n3 == m) {
          return;
        }
      }
    }
  }

  /// <summary>
  /// Memberships of each objects. Each cell contain cluster number which Object (row number)
  /// belongs to.
  /// </summary>
  public int[] Clusters
  {
    // Returns the field array itself, so later runs change what callers hold.
    get {
      return ic1 ;
    }
  }

  /// <summary>
  /// Numbers of objects that belong to cluster[i] for all i = 1 to number of
  /// clusters
  /// </summary>
  public int[] ClusterSizes
  {
    get {
      return nc ;
    }
  }

  /// <summary>
  /// Gets matrix representing the coordinates of the respective centroids in n-dimensional space
  /// </summary>
  public double[][] ClusterCenters
  {
    get {
      return c ;
    }
  }

  /// <summary>
  /// Maximum number of Iterations
  /// </summary>
  public int Iterations
  {
    // This is the limit passed to Run, not the number of iterations performed.
    get {
      return iter ;
    }
  }
  
  /// <summary>
  /// Gets zero if no errors occurred.This does not guarantee quality of clustering results
  /// </summary>
  public int FaultCode
  {
    get {
      return ifault ;
    }
  }

  /// <summary>
  /// Init of K_Means.
  /// </summary>
  /// <param name="_data_matrix">data matrix export</param>
  public T_KMeans( double[][] _data_matrix)
  {
    // n is read from row 0 alone; a null matrix or a null first row gives n = 0, which Run
    // rejects.
    a = _data_matrix;

    m = a != null ? a.Length : 0;

    if ( m > 0 ) {
      n = a[0] != null ? a[0].Length : 0 ;
    }
    else {
      n = 0 ;
    }
  }

  /// <summary>
  /// Compute K-mean clustering The algorithm partition data into k non-overlapping clusters
  /// without any defined hierarchical structure.
  /// </summary>
  /// <param name="_num_clusters"> number of desired clusters</param>
  /// <param name="_max_iter"> maximum number of iterations</param>
  /// <returns>
  /// True in success, otherwise false (check FaultCode).
  /// </returns>
  public bool  Run(
    int _num_clusters,
    int _max_iter
  )
  {
    bool result = false ;
    
    // With no rows or no columns, returns false before setting k or sizing any arrays.
    if (m * n == 0) {
      return result;
    }

    k = _num_clusters ;
    iter = _max_iter ;

    centresInitialization();
    kmns();

    result = ifault == 0;

    return result;
  }

  /// <summary>
  /// Off-line Mean
  /// </summary>
  public double aob(
    int _j
  )
  {
    int i;
    double sum = 0.0f;
    double alpha;

    // Running mean, sum += (x - sum)/(i+1): the values 2, 4, 9 give 2, then 3, then 5.
    for (i = 0; i < m; i++) {
      alpha = a[i][_j] - sum;
      sum = sum + alpha / (i + 1);
    }

    double result = sum;
    return result;
  }
}
} // namespace
