/*
 * Runs k-means clustering over a jagged array with one row per object and one column per
 * dimension, plus small helper types for points, comparison and colour bins. Compute sets the
 * cluster count and the iteration limit. InitCentroids then seeds the centroids by sorting the
 * objects with a comparer and copying evenly spaced ones. RunClustering gives each object a
 * nearest and a second-nearest centroid, then alternates OptimalTransfer and QuickTransfer passes,
 * which move objects between clusters while the shared count, factor, cost and step arrays are
 * kept in step.
 */
using System;
using System.Collections.Generic;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;


namespace Internal
{
    /// <summary>
    ///   K-Means auxiliary class for point data.
    /// </summary>
	internal class KMeansPoint
	{
			private object unique;
			private DRAROVEL_Point3D point;
        /// <summary>
        ///   Extra unique value associated with point.
        /// </summary>
        public object Unique
        {
            get {return this.unique;}
            set {unique = value;}
        }
				public DRAROVEL_Point3D fget_Point(
									  ) 
		{
				return point;
		}
				public void fset_Point( 
						DRAROVEL_Point3D Value
									   ) 
		{
				point = Value;
		}
        public KMeansPoint(
            object AUnique
            ) 
        {
            // This constructor sets only the tag; the point keeps its default value until
            // fset_Point is called.
            unique = AUnique;
        }
        /// <summary>
        ///   Create an instance.
        /// </summary>
        /// <param name="oX">
        ///   X value.
        /// </param>
        /// <param name="oY">
        ///   Y value.
        /// </param>
        /// <param name="oZ">
        ///   Z value.
        /// </param>
        /// <param name="oM">
        ///   M value.
        /// </param>
        public KMeansPoint(
            double oX,
            double oY,
            double oZ,
            double oM
            ) 
        {
            point = LorlaRel.RENNORIX.__Global.GisPoint3D( oX,  oY,  oZ, oM ) ;
        }
    }

    /// <summary>
    ///   Generic comparer.
    /// </summary>
	internal class GenericComparer<T>
    :
    System.Collections.Generic.IComparer<T>
	{
			/// <summary>
			/// These fields are static, so every GenericComparer of the same T shares them, and
			/// constructing a new one replaces them for existing instances too.
			/// </summary>
			private static double[] average;
			private static double[][] data;
			private static Comparison<T> comparison ;
         /// <summary>
        ///     Average data.
        /// </summary>
        public static double[] Average
        {
            // Data and Average expose the stored arrays to code that receives only the two
            // compared values.
            get { return GenericComparer<T>.average; }
        }
        
        /// <summary>
        ///     Training data.
        /// </summary>
        public static double[][] Data
        {
            get { return GenericComparer<T>.data; }
        }
        /// <summary>
        ///   Create an instance.
        /// </summary>
        /// <param name="oComparison">
        ///   Comparer routine.
        /// </param>
        /// <param name="oData">
        ///   Data array.
        ///  </param>
        /// <param name="oAverage">
        ///   Averages array.
        ///  </param>
        public GenericComparer(
            Comparison<T> oComparison,
            double[][] oData,
            double[] oAverage
            )
        {
            GenericComparer<T>.average = oAverage;
            GenericComparer<T>.data = oData;
            GenericComparer<T>.comparison = oComparison;
        }

        /// <summary>
        ///   Compare two objects given their indices.
        /// </summary>
        public int Compare(
            T x,
            T y
            )
        {
            // Compare forwards to the delegate stored by the most recent constructor for this T.
            return GenericComparer<T>.comparison( x, y );
        }
    }
    
    /// <summary>
    ///   <para>
    ///     K-means class implementation.
    ///   </para>
    /// </summary>
	internal class KMeans
	{
			/// <summary>
			/// inputSet is held by reference, one row per object and one column per dimension, and
			/// this class only reads it.
			/// </summary>
			private double[][] inputSet;
			private int numObjects;
			private int numDimensions;
			private double[][] centroids;
			private int numClusters;
			/// <summary>
			/// indCluster holds each object's current cluster and indCluster2 the best other
			/// cluster it could move to, both as indices into centroids.
			/// </summary>
			private int[] indCluster;
			private int[] indCluster2;
			private int[] countCluster;
			/// <summary>
			/// For a cluster of n objects, removeFactor is n/(n-1), or bigValue when n is 1, and
			/// addFactor is n/(n+1). Times an object's squared distance to the centroid, they give
			/// how far the within-sum-of-squares falls when the object leaves or rises when it
			/// joins. For n = 4 they are 4/3 and 0.8.
			/// </summary>
			private double[] removeFactor;
			private double[] addFactor;
			/// <summary>
			/// lastStep marks when each cluster last changed: an object index in OptimalTransfer, a
			/// step plus numObjects in QuickTransfer. A zero makes OptimalTransfer reuse its
			/// members' stored stayCost.
			/// </summary>
			private int[] lastStep;
			/// <summary>
			/// stayCost holds each object's removal cost from its current cluster, kept between
			/// passes.
			/// </summary>
			private double[] stayCost;
			/// <summary>
			/// inTransfer flags clusters changed in the last QuickTransfer; liveUntil gives the
			/// object index up to which a cluster counts as recently changed in OptimalTransfer.
			/// </summary>
			private bool[] inTransfer;
			private int[] liveUntil;
			private int iterMax;
			private double[] withinSS;
			private int errorState;
			private int stepsSinceTransfer;
			/// <summary>
			/// bigValue is used as removeFactor for a one-object cluster, which makes its member
			/// look costly to remove.
			/// </summary>
			private double bigValue;

			internal void InitCentroids(
									)
			{
                    int i;
                    int j;
                    int index;
                
                    double[] averages = null;
                    int[] order = null;
                
                    // i counts the leading rows kept as they are: all existing rows when the first
                    // already has numDimensions entries, none otherwise, in which case every row
                    // is resized.
                    i=0;
                    if (centroids != null) i=centroids.Length;
                    if ((i>0)&&
                        !(centroids[0].Length == numDimensions)) i=0;
                
                    Array.Resize(ref centroids, numClusters);
                    for (; i<numClusters; i++) {
                        Array.Resize(ref centroids[i], numDimensions);
                    }
                
                    Array.Resize(ref averages, numDimensions);
                    Array.Resize(ref order, numObjects);
                    for (i = 0; i < numObjects; i++) {
                        order[i] = i;
                    }
                
                    for (j=0; j<numDimensions; j++) {
                        averages[j] = this.ComponentAverage(j);
                    }
                
					var comparisonDelegate = new Comparison<int>(LorlaRel.RENNORIX.__Global.CompareByAverageDistance);
					var genericComparer = new GenericComparer<int>(comparisonDelegate, inputSet, averages);
                    // Only the order array is sorted, by the comparer built over inputSet and the
                    // per-dimension averages; inputSet keeps its layout.
                    System.Array.Sort(order, genericComparer as System.Collections.Generic.IComparer<int>);
                
                    // Centroid k copies the object at sorted position k*numObjects/numClusters,
                    // rounded. With 10 objects and 5 clusters that gives positions 0, 2, 4, 6 and
                    // 8. The cap keeps a rounded position from passing the last object.
                    for (j=0; j<numDimensions; j++) {
                        for (var k=0; k<numClusters; k++) {
                        index=(int)LorlaRel.RTL.__Global.RoundS((double)(k*numObjects)/(double)numClusters);
                        if (index >= numObjects) index = numObjects-1;
                        index=order[index];
                        centroids[k][j]=inputSet[index][j];
                        }
                    }
			}

			internal void RunClustering(
									)
			{
             var self=this;
        int i;
        int j;
        int k;
        int iter;
        double a;
        double diff;
        double size;
        double swap;
        double[] minD = null;
    
        Array.Resize(ref indCluster, numObjects);
        Array.Resize(ref indCluster2, numObjects);
        Array.Resize(ref stayCost, numObjects);
        Array.Resize(ref countCluster, numClusters);
        Array.Resize(ref removeFactor, numClusters);
        Array.Resize(ref addFactor, numClusters);
        Array.Resize(ref lastStep, numClusters);
        Array.Resize(ref inTransfer, numClusters);
        Array.Resize(ref liveUntil, numClusters);
        Array.Resize(ref withinSS, numClusters);
        Array.Resize(ref minD, 2);
    
        bigValue = 1.7e308;
        // errorState is set before each stage that can stop the run, so an early return leaves the
        // matching code: 3 for a bad cluster count, 1 for an empty cluster, and 2 when the
        // iterations run out.
        errorState = 3;
        // At least two clusters and more objects than clusters are required; the seeding below
        // reads centroids 0 and 1.
        if ((numClusters <= 1) || (numClusters >= numObjects))
            return;
    
        for (i=0; i<numObjects; i++) {
            indCluster[i]=0;
            indCluster2[i]=1;
            for (k=0; k<=1; k++) {
                minD[k]=0;
                for (j=0; j<numDimensions; j++) {
                    diff=inputSet[i][j]-centroids[k][j];
                    minD[k] = minD[k] + diff*diff;
                }
            }
            // minD[0] and minD[1] hold the nearest and second-nearest squared distances so far,
            // seeded from centroids 0 and 1 and swapped if 1 is closer.
            if (minD[0] > minD[1])
            {
                indCluster[i]=1;
                indCluster2[i]=0;
                swap=minD[0];
                minD[0]=minD[1];
                minD[1]=swap;
            }
            for (k=2; k<numClusters; k++) {
                a=0;
                for (j=0; j<numDimensions; j++) {
                    diff=inputSet[i][j]-centroids[k][j];
                    a = a + diff*diff;
                }
    
                // A closer centroid pushes the old nearest into second place, while one between
                // the two replaces only the second. With distances 1 and 4, a new 2 becomes
                // second, and a new 0.5 becomes nearest with 1 as second.
                if (a < minD[1])
                {
                    if (a >= minD[0])
                    {
                        minD[1]=a;
                        indCluster2[i]=k;
                    }
                    else {
                        minD[1] = minD[0];
                        indCluster2[i] = indCluster[i];
                        minD[0]=a;
                        indCluster[i]=k;
                    }
                }
            }
        }
    
        for (k=0; k<numClusters; k++) {
            countCluster[k]=0;
            for (j=0; j<numDimensions; j++) {
                centroids[k][j]=0;
            }
        }
    
        // Centroids are rebuilt as means of their assigned objects: sums here, divided by the
        // counts below.
        for (i=0; i<numObjects; i++) {
            k=indCluster[i];
            countCluster[k] = countCluster[k]+1;
            for (j=0; j<numDimensions; j++) {
                centroids[k][j] = centroids[k][j]+inputSet[i][j];
            }
        }
    
        errorState=1;
        for (k=0; k<numClusters; k++) {
            if (countCluster[k]==0) 
                return;
        }
    
        errorState=0;
        for (k=0; k<numClusters; k++) {
            size=countCluster[k];
            for (j=0; j<numDimensions; j++) {
                centroids[k][j] = centroids[k][j]/size;
            }
            addFactor[k]=size/(size+1.0);
            removeFactor[k]=bigValue;
            if (size > 1.0)
                removeFactor[k] = size/(size-1.0);
            // inTransfer starts true so the first OptimalTransfer considers every cluster, and a
            // lastStep of -1 makes it compute stayCost for every object.
            inTransfer[k]=true;
            lastStep[k]=-1;
        }
    
        errorState=2;
        stepsSinceTransfer=0;
        for (iter=0; iter<iterMax; iter++) {
            self.OptimalTransfer();
            // The count reaches numObjects-1 when OptimalTransfer saw that many objects in a row
            // without a move, which is taken as convergence.
            if (stepsSinceTransfer==numObjects-1)
            {
                errorState=0;
                break;
            }
    
            self.QuickTransfer();
            // With two clusters, each object's only alternative is its second choice, so the loop
            // stops after the first quick pass.
            if (numClusters==2)
            {
                errorState=0;
                break;
            }
            for (k=0; k<numClusters; k++) {
                lastStep[k]=0;
            }
        }
    
        // After the loop, even when the iterations ran out, centroids are recomputed from scratch
        // and withinSS gets each cluster's sum of squared distances to its centroid.
        for (k=0; k<numClusters; k++) {
            withinSS[k]=0;
            for (j=0; j<numDimensions; j++) {
                centroids[k][j]=0;
            }
        }
    
        for (i=0; i<numObjects; i++) {
            k=indCluster[i];
            for (j=0; j<numDimensions; j++) {
                centroids[k][j] = centroids[k][j]+inputSet[i][j];
            }
        }
    
        for (j=0; j<numDimensions; j++) {
            for (k=0; k<numClusters; k++) {
                centroids[k][j] = centroids[k][j]/countCluster[k];
            }
    
            for (i=0; i<numObjects; i++) {
                k=indCluster[i];
                diff=inputSet[i][j]-centroids[k][j];
                withinSS[k] = withinSS[k] + diff*diff;
            }
        }
			}

			internal void OptimalTransfer(
									)
			{
        int i;
        int j;
        int k;
        int donor;
        int receiver;
        int original;
        double a;
        double d;
        double diff;
        double costReceive;
        double costCompare;
        double sizeDonor;
        double sizeDonorNew;
        double sizeReceiver;
        double sizeReceiverNew;
    
        for (k=0; k<numClusters; k++) {
            if (inTransfer[k])
                liveUntil[k] = numObjects+1;
        }
    
        /* Now consider stage objects one by one */
        for (i=0; i<numObjects; i++) {
            stepsSinceTransfer++;
            donor=indCluster[i];
            receiver=indCluster2[i];
            original=receiver;
            if (countCluster[donor] != 1) {
                if (lastStep[donor] != 0) {
                    d=0;
                    for (j=0; j<numDimensions; j++) {
                        diff=inputSet[i][j]-centroids[donor][j];
                        d = d + diff*diff;
                    }
                    stayCost[i]=d*removeFactor[donor];
                }
                d = 0;
                for (j=0; j<numDimensions; j++) {
                    diff=inputSet[i][j]-centroids[receiver][j];
                    d = d + diff*diff;
                }
    
                // costReceive starts as the cost of joining the current second choice, and the
                // scan below looks for a cheaper receiver.
                costReceive = d * addFactor[receiver];
                for (k=0; k<numClusters; k++) {
                    // A cluster is skipped when neither it nor the donor changed recently enough,
                    // or when it is the donor or the second choice already priced.
                    if ((i >= liveUntil[donor] && i >= liveUntil[k]) || (k==donor) || (k == original))
                        continue;
    
                    costCompare = costReceive/addFactor[k];
                    a=0;
                    for (j=0; j<numDimensions; j++) {
                        diff=inputSet[i][j]-centroids[k][j];
                        a = a + diff*diff;
                    }
                    // Testing a < costReceive/addFactor[k] is the same as a*addFactor[k] <
                    // costReceive, so a cheaper cluster becomes the candidate.
                    if (a < costCompare)
                    {
                        costReceive=a*addFactor[k];
                        receiver=k;
                    }
                }
    
                // If joining the best cluster costs at least what leaving the donor saves, the
                // object stays and that cluster is kept as its second choice.
                if (costReceive >= stayCost[i]) {
                    indCluster2[i]=receiver;
                }
                else {
                    stepsSinceTransfer=0;
                    // Both clusters stay live for the rest of this pass and for the next pass up
                    // to object i.
                    liveUntil[donor]=numObjects+i;
                    liveUntil[receiver]=numObjects+i;
                    lastStep[donor]=i;
                    lastStep[receiver]=i;
                    sizeDonor=countCluster[donor];
                    sizeDonorNew=sizeDonor-1.0;
                    sizeReceiver=countCluster[receiver];
                    sizeReceiverNew=sizeReceiver+1.0;
                    for (j=0; j<numDimensions; j++) {
                      // Means are updated in place from the sizes. A donor of 3 objects with mean
                      // 2 that loses a point at 4 gets (2*3-4)/2 = 1; a receiver of 2 with mean 5
                      // that gains it gets (5*2+4)/3, about 4.67.
                      centroids[donor][j]=(centroids[donor][j]*sizeDonor-inputSet[i][j])/
                       sizeDonorNew;
                      centroids[receiver][j]=(centroids[receiver][j]*sizeReceiver+inputSet[i][j])/
                       sizeReceiverNew;
                    }
    
                    countCluster[donor] = countCluster[donor]-1;
                    countCluster[receiver] = countCluster[receiver]+1;
                    addFactor[donor]=sizeDonorNew/sizeDonor;
                    removeFactor[donor] = bigValue;
                    if (sizeDonorNew > 1.0)
                        removeFactor[donor]=sizeDonorNew/(sizeDonorNew-1.0);
                    removeFactor[receiver]=sizeReceiverNew/sizeReceiver;
                    addFactor[receiver]=sizeReceiverNew/(sizeReceiverNew+1.0);
                    indCluster[i]=receiver;
                    indCluster2[i]=donor;
                }
                if (stepsSinceTransfer==numObjects-1)
                        return;
            }
        }
        /* Calculating the lively vector */
        for (k=0; k<numClusters; k++) {
            inTransfer[k]=false;
            liveUntil[k] = liveUntil[k]-numObjects;
        }
			}

			internal void QuickTransfer(
									)
			{
        int i;
        int j;
        int donor;
        int receiver;
        // sinceTransfer counts objects visited since the last move in this call, and step counts
        // all visits across passes.
        int sinceTransfer = 0;
        int step = 0;
    
        double d;
        double diff;
        double cost;
        double sizeDonor;
        double sizeDonorNew;
        double sizeReceiver;
        double sizeReceiverNew;
    
        // Passes repeat until numObjects objects in a row are visited without a move; that return
        // is the only exit.
        for (;;) {
        /* Now consider staged objects one by one */
        for (i=0; i<numObjects; i++) {
            sinceTransfer++;
            step++;
            donor = indCluster[i];
            receiver = indCluster2[i];
    
            if (countCluster[donor] != 1) {
                if (step <= lastStep[donor]) {
                    d = 0;
                    for (j=0; j<numDimensions; j++) {
                        diff=inputSet[i][j]-centroids[donor][j];
                        d = d+diff*diff;
                    }
                    stayCost[i]=d*removeFactor[donor];
                }
                // Only objects whose donor or second choice changed within the last numObjects
                // steps are tested.
                if ((step < lastStep[donor]) || (step < lastStep[receiver])) {
                    cost=stayCost[i]/addFactor[receiver];
                    d=0;
                    for (j=0; j<numDimensions; j++) {
                        diff=inputSet[i][j]-centroids[receiver][j];
                        d = d+diff*diff;
                    }
    
                    // The object moves when its distance is below stayCost/addFactor[receiver].
                    // For example, with d = 3, addFactor 0.75 and stayCost 2.5, 3 is below 3.33,
                    // so it moves.
                    if (d < cost) {
                        sinceTransfer = 0;
                        stepsSinceTransfer = 0;
                        inTransfer[donor]=true;
                        inTransfer[receiver]=true;
                        // Both clusters are marked for the next OptimalTransfer and stay eligible
                        // for one full pass of steps here; clearing stepsSinceTransfer restarts
                        // the convergence count.
                        lastStep[donor]=step+numObjects;
                        lastStep[receiver]=step+numObjects;
                        sizeDonor=countCluster[donor];
                        sizeDonorNew=sizeDonor-1.0;
                        sizeReceiver=countCluster[receiver];
                        sizeReceiverNew=sizeReceiver+1.0;
                        for (j=0; j<numDimensions; j++) {
                            centroids[donor][j]=(centroids[donor][j]*
                                                     sizeDonor-inputSet[i][j])/sizeDonorNew;
                            centroids[receiver][j]=(centroids[receiver][j]*sizeReceiver+inputSet[i][j])/sizeReceiverNew;
                        }
                        countCluster[donor] =countCluster[donor]-1;
                        countCluster[receiver] =countCluster[receiver]+1;
                        addFactor[donor]=sizeDonorNew/sizeDonor;
                        removeFactor[donor] = bigValue;
                        if (sizeDonorNew > 1.0)
                            removeFactor[donor]=sizeDonorNew/(sizeDonorNew-1.0);
                        removeFactor[receiver]=sizeReceiverNew/sizeReceiver;
                        addFactor[receiver]=sizeReceiverNew/(sizeReceiverNew+1.0);
                        indCluster[i]=receiver;
                        indCluster2[i]=donor;
                    }
                }
            }
    
            if (sinceTransfer==numObjects)
                return;
        }
        }
			}
        /// <summary>
        ///   Object-to-cluster assignments.
        /// </summary>
        public int[] IndCluster
        {
            // The array itself is returned, not a copy, so a later Compute can overwrite its
            // contents.
            get { return indCluster; }
        }

        /// <summary>
        ///   Number of Objects in each cluster.
        /// </summary>
        public int[] CountCluster
        {
            get { return countCluster; }
        }

        /// <summary>
        ///   Cluster centroids.
        /// </summary>
        public double[][] Centroids
        {
            get { return centroids; }
        }

        /// <summary>
        ///   Maximum number of iterations performed.
        /// </summary>
        public int IterMax
        {
            // This is the limit passed to the last Compute, not the number of iterations actually
            // run.
            get { return iterMax; }
        }

        /// <summary>
        ///   0 - successfully done \n
        ///   1 - error: empty cluster \n
        ///   2 - error: maximum number of iterations reached \n
        ///   3 - error: invalid number of clusters
        /// </summary>
        public int ErrorState
        {
            // Read this together with Compute's result, since Compute's early return on empty
            // input does not set it.
            get { return errorState; }
        }

        /// <summary>
        ///   Create an instance.
        /// </summary>
        /// <param name="oInputSet">
        ///   Input dataset.
        /// </param>
        public KMeans(
            double[][] oInputSet
            ) 
        {
                inputSet = oInputSet;
                // The number of dimensions comes from the first row alone, and later loops index
                // every row up to that width.
                numObjects =oInputSet != null? ((System.Array)oInputSet).Length: 0;
            if (numObjects > 0)
                numDimensions = inputSet[0] != null? ((System.Array)inputSet[0]).Length: 0;
            else
                numDimensions = 0;
        }

        /// <summary>
        ///   Perform kmeans algorithm and set the centroids.
        /// </summary>
        /// <param name="oNClusters">
        ///   Number of clusters.
        /// </param>
        /// <param name="oIterMax">
        ///   Maximum number of iteration.
        /// </param>
        public bool Compute(
            int oNClusters,
            int oIterMax
            )
        {
            // Empty input returns false before anything runs.
            if (numObjects*numDimensions==0) 
                    return false;
    
            numClusters=oNClusters;
            iterMax=oIterMax;
            InitCentroids();
            RunClustering();
            return errorState==0 ;
        }
        /// <summary>
        ///   Find the average of kth component of the set.
        /// </summary>
        /// <param name="oK">
        ///   Dimension.
        /// </param>
        internal double ComponentAverage(int oK)
        {
            int i;
            var Sum=0d;
            double d;
            // A running mean avoids summing all values first: for 2, 4 and 9 it goes 2, then 3,
            // then 5. With no objects it returns 0.
            int m = numObjects-1;
            for (i=0; i<=m; i++) {
                d=inputSet[i][oK]-Sum;
                Sum+=d/(i+1);
            };
            return Sum;
        }
    }

    /// <summary>
    ///   Bin auxiliary class.
    /// </summary>
	internal class Bin
	{
			/// <summary>
			/// Bin's own constructor leaves these at their defaults; RangeBin's constructor fills
			/// them.
			/// </summary>
			internal float minValue;
			internal float maxValue;
			internal DRAROVEL_Color color;
        /// <summary>
        ///    Color representation of the max value.
        /// </summary>
        public DRAROVEL_Color Color
        {
            get { return color;}
        }
				public float fget_MaxValue(
									  ) 
		{
				return maxValue;
		}
        public Bin(
                        ) 
        {
        }
     }

    /// <summary>
    ///   Bin auxiliary class.
    /// </summary>
	internal class RangeBin :  
		Bin
	{
        public RangeBin(
            float oMin,
            float oMax,
            DRAROVEL_Color oColor
            ) 
        {
            color = oColor;
            minValue = oMin;
            maxValue = oMax;
        }
                public float fget_MinValue(
									  ) 
		{
				return minValue;
		}
    };

}
