/*
 * Plans pavement treatments year by year by solving one linear program per year and turning each
 * solution into Plan records on the strategy. Run walks the years in order. For each year,
 * FindOptimum takes the objective row from LinearCoefficients and the constraint rows from
 * Inequalities, scales the budget rows, and asks MultiLinearSimplex for a maximum. Plannerize then
 * maps each solution column back to a subtype, treatment and trigger rating and sums the
 * lane-miles. Both helpers lay out columns the same way: one block per used subtype and optimized
 * treatment, with one column per trigger rating from MinTrig to MaxTrig. Coefficients, rows and
 * results only line up while that order matches, and the state matrix is updated after each year's
 * plans are added and before the next year is read.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using PrireTec.Libraries.Math.Optimization.LinearProgramming;
using PrireTec.Libraries.Math.Optimization;
using DALRINOR.Common;

namespace VELVATEC.Roadsoft.Road.OM.Strategy {
    /// <summary>
    /// Holds one LinearCoefficients and one Inequalities built at construction and reuses them for
    /// every year of every Run.
    /// </summary>
    public class AltOptimizer {
        /// <summary>
        /// Bundles one year's program: FindOptimum puts an empty array in noEqs, the scaled
        /// constraint rows in inEqs, the objective coefficients in tCoEff and the solver's column
        /// values in results, which is the only member Plannerize reads.
        /// </summary>
        public struct Optimum {
            internal double[][] noEqs;
            internal double[][] inEqs;
            internal double[] tCoEff;
            public double[] results;
        }
        private Strategy strategy;
        private Inequalities ineqs;
        private LinearCoefficients lincoeff;
        /// <summary>
        /// Year 0 marks the overall constraint; when none exists a default-constructed
        /// OptimizerConstraint is returned, so this never yields null.
        /// </summary>
        public static OptimizerConstraint OverallBudget(Strategy s) {
            return s.ConstraintsOptimizer.Where(b => b.Year == 0).FirstOrDefault() ?? new OptimizerConstraint();
        }

        public event EventHandler<int> Processed;
        public event EventHandler<bool> Finished;
        public event EventHandler<int> Optimized;
        /// <summary>
        /// Re-evaluated on every read, so it reflects the strategy's constraints at the time of
        /// use.
        /// </summary>
        OptimizerConstraint DefaultOverallBudget { get { return OverallBudget(strategy); } }
        /// <summary>
        /// Plans whose summed lane-miles are at or below this value are dropped in Plannerize.
        /// </summary>
        private decimal DISTANCE_THRESHOLD = .001M;
        /// <summary>
        /// The helpers build their per-year rating tables from the state matrix as it stands now;
        /// the matrix updates made later in Run do not rebuild those tables.
        /// </summary>
        public AltOptimizer(Strategy strategy) {
            this.strategy = strategy;
            this.ineqs = new Inequalities(strategy);
            this.lincoeff = new LinearCoefficients(strategy);
        }

        /// <summary>
        /// Turns one year's solution vector into plans dated year + 1, one per subtype and
        /// treatment whose lane-miles exceed the threshold. It reads StateMatrix[year + BaseYear],
        /// the same entry the program was built from, so it has to run before Run refreshes the
        /// matrix.
        /// </summary>
        private List<Plan> Plannerize(Optimum optimum, int year) {
            List< Plan> plans = new List<Plan>();
            double[] results = optimum.results;
            Dictionary< Tuple<SurfaceSubtype, Treatment> , List<decimal> > optimized = new Dictionary<Tuple<SurfaceSubtype, Treatment>, List<decimal>>();
            // The ++i of the loop and the --i at the top cancel, so i steps through block starts.
            // With blocks of 3 and 4 columns and 7 results, i is 0 and then 3; after the second
            // block the condition 3 + 4 + 1 <= 7 fails and the loop ends.
            for (int i = 1; i <= results.Length; ++i) {
                --i;
                Treatment t = lincoeff.IndexToTreatment(i, year);
                SurfaceSubtype s = lincoeff.IndexToSubtype(i, year);
                int treatsize = t.MaxTrig - t.MinTrig + 1;
                IEnumerable<int> range = Enumerable.Range(t.MinTrig, treatsize);
                Dictionary< int , decimal > breakdown = new Dictionary<int, decimal>();
                // Seeding each rating present in the trigger range first lets the next loop add
                // with += without checking for a key.
                foreach (int k in strategy.StateMatrix[year + strategy.BaseYear].Where(q => range.Contains(q.Rating) && q.SubTypeID == s.ID).Select(q => q.Rating).Distinct()) {
                    breakdown.Add(k, 0m);
                }
                foreach (Summary sum in strategy.StateMatrix[year + strategy.BaseYear].Where(q => range.Contains(q.Rating) && q.SubTypeID == s.ID)) {
                    breakdown[sum.Rating] += sum.LaneMiles;
                }
                decimal distance = 0;
                foreach (int k in breakdown.Keys) {
                    // Column i + k - MinTrig belongs to rating k. With MinTrig 3 and 40 lane-miles
                    // at rating 5, the value at column i + 2 is multiplied by 40, so 0.25 there
                    // contributes 10.
                    distance += breakdown[k] * (decimal)results[i + k - t.MinTrig];
                }

                Tuple<SurfaceSubtype, Treatment> ts = new Tuple<SurfaceSubtype, Treatment>(s, t);
                // Results are grouped by subtype and treatment so that several blocks for the same
                // pair sum into one plan.
                if (!optimized.ContainsKey(ts)) {
                    optimized.Add( ts , new List<decimal>() );
                }

                optimized[ ts ].Add(distance);
                if (i >= results.Length)
                    break;
                else
                    i += treatsize;
            }

            foreach (Tuple< SurfaceSubtype , Treatment > ts in optimized.Keys) {
                // Each list was created with at least one value, so Aggregate always has a first
                // element.
                decimal distance = optimized[ts].Aggregate((a, b) => a + b);
                // A missing multiplier for the plan year falls back to 1. For example, multiplier
                // 1.03 and base cost 20000 give 20600 per lane-mile.
                decimal cpmult = (strategy.InflationMultiplier.ContainsKey(year+1) ? (decimal)strategy.InflationMultiplier[year+1] : 1m);
                Plan plan = new Plan(strategy);
                plan.Year = year + 1;
                plan.TreatmentID = ts.Item2.TreatmentID;
                plan.SubTypeID = ts.Item1.ID;
                plan.LaneMiles = distance;
                plan.Optimized = true;
                plan.CostPerLaneMile = cpmult * (decimal)ts.Item2.Cost;
                plan.TreatmentType = ts.Item2.TypeCode;
                if (distance > DISTANCE_THRESHOLD) {
                    plans.Add(plan);
                }
            }

            return plans;
        }

        /// <summary>
        /// Always clears the existing plans and finally marks the strategy optimized and unsaved.
        /// With reset true, that is all it does, and it leaves no plans.
        /// </summary>
        public void Run(bool reset = false) {
            strategy.Plans.Clear();
            strategy.UpdateStateMatrix();
            if (!reset) {
                List<Plan> plans = null;
                // Year index d uses the first constraint for plan year d + 1, or else the overall
                // Year 0 constraint. Its MaxBudget becomes the divisor FindOptimum scales rows by.
                Dictionary<int, OptimizerConstraint> budgets = Enumerable.Range(0, strategy.Years).ToDictionary(d => d, d => strategy.ConstraintsOptimizer.Where(b => b.Year == (d + 1)).FirstOrDefault() ?? DefaultOverallBudget);
                foreach (int i in Enumerable.Range(0, strategy.Years)) {
                    var result = FindOptimum(i, budgets[i].MaxBudget);
                    plans = Plannerize(result, i);
                    strategy.Plans.AddRange(plans);
                    // Recomputing the matrix here means the next year's FindOptimum and Plannerize
                    // read state computed after this year's plans were added.
                    strategy.UpdateStateMatrix();
                    // Raised once per year, after that year's plans are on the strategy.
                    Optimized(this, i);
                }
            }
            strategy.Optimized = true;
            strategy.NewAndUnsaved = true;
            // Also raised with true on a reset run.
            Finished(this, true);
        }

        /// <summary>
        /// Builds and solves the program for one year index. Each row comes back as its
        /// coefficients followed by the right-hand side in the last slot.
        /// </summary>
        private Optimum FindOptimum(int Year, double budget) {
            double[][] result;
            result = result = new double[0][];
            var ineq = ineqs.Process(Year);
            var lincoefs = lincoeff.Process(Year);
            // Fires after both helpers have built this year's data and before the solver runs.
            Processed(this, Year);
            LinearProgramming prog = new LinearProgramming();
            // With a positive budget, each row whose right-hand side is not 1 is divided through
            // by the budget, right-hand side included, in place. The basic and duplicate-trigger
            // rows, whose right-hand side is 1, stay as built. For example, a budget of 1,000,000
            // turns costs 80,000 and 20,000 with right-hand side 500,000 into 0.08, 0.02 and 0.5.
            // A budget of zero or less leaves all rows unscaled.
            if (budget > 0) {
                foreach (int i in Enumerable.Range(0, ineq.Length)) {
                    if (ineq[i].Last() != 1) {
                        foreach (int j in Enumerable.Range(0, ineq[i].Length)) {
                            ineq[i][j] = ineq[i][j] / budget;
                        }
                    }
                }
            }
            // When the solver fails, Finished is raised with false before the exception
            // propagates, so listeners see the run end.
            try {
                var optimum = prog.MultiLinearSimplex(ExtremumTypes.MAXIMUM, lincoefs, ineq, null);
                return new Optimum { noEqs = result, inEqs = ineq, tCoEff = lincoefs, results = optimum};
            } catch (Exception ex) {
                Finished(this, false);
                throw ex;
            }
        }

        /// <summary>
        /// Builds the objective row, one coefficient per column in subtype, treatment and
        /// trigger-rating order, plus the Ranges map that turns a column index back into its
        /// treatment.
        /// </summary>
        private class LinearCoefficients {
            private Strategy strat;
            /// <summary>
            /// For each year index, subtype and treatment, maps each trigger rating to the
            /// rating-map pairs that carry that rating.
            /// </summary>
            private Dictionary<int, Dictionary<SurfaceSubtype, Dictionary<Treatment, Dictionary<int, List<RatingBRATETORPair>>>>> decomp;
            
            /// <summary>
            /// For each year index, maps a half-open column span [start, end) to its treatment; two
            /// treatments of sizes 3 and 4 get [0,3) and [3,7).
            /// </summary>
            private Dictionary<int, Dictionary< Tuple<int,int> , Treatment > > Ranges;
            
            public LinearCoefficients(Strategy strategy) {
                this.Ranges = new Dictionary<int, Dictionary<Tuple<int, int>, Treatment>>();
                this.decomp = new Dictionary<int, Dictionary<SurfaceSubtype, Dictionary<Treatment, Dictionary<int, List<RatingBRATETORPair>>>>>();
                this.strat = strategy;
                // rlength is reset for each year, so column numbering starts at 0 in every year's
                // program.
                int rlength = 0;
                foreach (int year in Enumerable.Range(0, strat.Years)) {
                    rlength = 0;
                    decomp.Add(year, new Dictionary<SurfaceSubtype, Dictionary<Treatment, Dictionary<int, List<RatingBRATETORPair>>>>());
                    Ranges.Add(year, new Dictionary<Tuple<int, int>, Treatment>());
                    foreach (SurfaceSubtype sub in strat.SubTypes.Where(s => s.Use)) {
                        decomp[year].Add(sub, new Dictionary<Treatment, Dictionary<int, List<RatingBRATETORPair>>>());
                        var pairs = new List<RatingBRATETORPair>();
                        // Min on an empty rating map throws, so each used subtype needs a curve
                        // with at least one pair.
                        pairs.AddRange(strat.RatingMap(sub.CurveID));
                            // The pairs at the curve's lowest BRATETOR are taken, and state entries
                            // below that BRATETOR at the same rating are appended, so conditions past
                            // the end of the curve still map to a rating.
                            var min = pairs.Where(e => e.BRATETOR == pairs.Min(f => f.BRATETOR)).First();
                            var ratings = strat.StateMatrix[year + strat.BaseYear].Where( sm => sm.SubTypeID == sub.ID && sm.Bratetor < min.BRATETOR && sm.Rating == min.Rating).Select(b => new RatingBRATETORPair(b.Bratetor, (byte)b.Rating));
                        pairs.AddRange(ratings);
                        foreach (Treatment treat in strat.TreatmentsOptimized.Where(t => t.SubTypeID == sub.ID).Distinct()) {
                            decomp[year][sub].Add(treat, new Dictionary<int, List<RatingBRATETORPair>>());
                            int treatsize = (treat.MaxTrig - treat.MinTrig + 1);
                            // The span width equals the number of ratings filled below, so the
                            // blocks tile the columns with no gaps.
                            Ranges[year].Add(new Tuple<int, int>(rlength, rlength + treatsize) , treat);
                            foreach (int bratetor in Enumerable.Range(treat.MinTrig, (treat.MaxTrig - treat.MinTrig + 1))) {
                                decomp[year][sub][treat].Add(bratetor, new List<RatingBRATETORPair>());
                                foreach (var pair in pairs) {
                                    if (pair.Rating == bratetor) {
                                        decomp[year][sub][treat][bratetor].Add(pair);
                                    }
                                }
                            }
                            rlength += treatsize;
                        }
                    }
                }
            }

            /// <summary>
            /// The subtype is found through the block's treatment and its SubTypeID.
            /// </summary>
            public SurfaceSubtype IndexToSubtype(int index, int year) {
                Treatment treat = IndexToTreatment(index, year);
                return decomp[year].Keys.Where(s => s.ID == treat.SubTypeID).FirstOrDefault();
            }
            public Treatment IndexToTreatment(int index, int year) {
                // An index beyond every block yields a null range, and the dictionary lookup then
                // throws.
                var range = Ranges[year].Keys.Where(r => r.Item1 <= index && index < r.Item2).FirstOrDefault();
                return Ranges[year][range];
            }

            /// <summary>
            /// Walks decomp in the order it was filled, which is the order of the Ranges blocks,
            /// and emits one coefficient per trigger rating of each treatment.
            /// </summary>
            public double[] Process(int year) {
                List<double> coeffs = new List<double>();
                // State entries for each used subtype in the year being solved, read when Process
                // is called rather than at construction.
                var surfsum = decomp[year].Keys.ToDictionary(kvp => kvp, kvp => strat.StateMatrix[year + strat.BaseYear].Where( sm => sm.SubTypeID == kvp.ID) );
                // Produces lane-miles per BRATETOR for the treatment's trigger ratings, and also seeds
                // an entry for every BRATETOR the treatment resets to.
                Func<SurfaceSubtype, Treatment, List<RatingBRATETORPair>, Dictionary<int, double[]>> calc = (sub, treat, resets) => {
                    // Keys are the BRATETORs of state entries whose rating lies in the trigger
                    // range, plus every reset BRATETOR. Slot 0 sums lane-miles and slot 1 is left
                    // for calculate. A reset BRATETOR with no triggering state keeps 0 lane-miles.
                    Dictionary<int, double[]> tmiles = surfsum[sub].Where(_s => _s.Rating >= treat.MinTrig && _s.Rating <= treat.MaxTrig && _s.SubTypeID == sub.ID).Select(_s => _s.Bratetor).Union(resets.Select(q => q.BRATETOR)).Distinct().ToDictionary(k => k, k => new double[2]);
                    foreach (var LN in surfsum[sub].Where(_s => _s.Rating >= treat.MinTrig && _s.Rating <= treat.MaxTrig && _s.SubTypeID == sub.ID)) {
                        tmiles[LN.Bratetor][0] += (double)LN.LaneMiles;
                    }
                    return tmiles;
                };
                Func<Dictionary<int, double[]>, List<RatingBRATETORPair>, List<RatingBRATETORPair>, Dictionary<int, double[]>> calculate = (arg, triggers, resets) => {
                    // Copies slot 0 and zeroes slot 1, so each call starts from the same shared
                    // tmiles without carrying results over.
                    Dictionary<int, double[]> tmiles = arg.ToDictionary(kvp => kvp.Key, kvp => new double[] { kvp.Value[0], 0 });
                    // Lane-miles taken from the trigger RSLs are shared out evenly across the
                    // distinct reset RSLs. For example, 10 miles over 2 reset RSLs adds 5 to each.
                    // No reset BRATETOR makes the divisor zero.
                    int divisor = resets.Select(q => q.BRATETOR).Distinct().Count();
                    // ToDictionary throws if two trigger pairs share a BRATETOR.
                    Dictionary<int, double> penalties = triggers.ToDictionary( kvp => kvp.BRATETOR , kvp => tmiles[kvp.BRATETOR][0]/divisor);
                    foreach (int t in triggers.Select(t => t.BRATETOR)) {
                        // The trigger BRATETOR lookup throws if a trigger BRATETOR has no entry in tmiles.
                        tmiles[t][1] -= tmiles[t][0];
                    }
                    var penalty = penalties.Values.Sum();
                    foreach (int r in resets.Select(pair => pair.BRATETOR)) {
                        tmiles[r][1] += penalty;
                    }

                    return tmiles;
                };
                foreach (SurfaceSubtype sub in decomp[year].Keys) {
                    foreach (Treatment treat in decomp[year][sub].Keys) {
                        // The reset pairs are the curve points whose rating equals the treatment's
                        // Reset rating.
                        var resets = strat.RatingMap(sub.CurveID).Where(r => r.Rating == treat.Reset).ToList();
                        Dictionary<int, double[]> tmiles = calc(sub, treat, resets);
                        var pairs = decomp[year][sub][treat];
                        // Each trigger rating gets its own coefficient from only the pairs at that
                        // rating. For trigger BRATETOR 4 with 10 lane-miles and reset BRATETORs 18
                        // and 20, slot 1 is -10 at 4 and +5 at 18 and 20, so the coefficient is
                        // 18*5 + 20*5 - 4*10 = 150.
                        var results = pairs.Keys.ToDictionary(key => key, key => {
                            var cal = calculate(tmiles, pairs[key], resets);
                            // A coefficient is the net change in BRATETOR times lane-miles, meaning the
                            // BRATETOR gained by moving miles from trigger RSLs to reset RSLs.
                            return cal.Keys.Select(bratetor => bratetor * cal[bratetor][1]).Sum();
                        });
                        foreach (int k in results.Keys) {
                            coeffs.Add(results[k]);
                        }
                    }
                }
                
                return coeffs.ToArray();
            }
        }

        /// <summary>
        /// Builds one year's constraint rows. For each subtype it emits a bound row per column,
        /// minimum and maximum budget rows per treatment and for the subtype, and rows linking
        /// treatments that share a trigger rating. It ends with one overall budget row spanning all
        /// columns.
        /// </summary>
        private class Inequalities {
            private Dictionary<int, Dictionary<SurfaceSubtype, Dictionary<Treatment, Dictionary<int, List<RatingBRATETORPair>>>>> decomp;
            /// <summary>
            /// subtype, treats and overall hold the constraint found for each year, subtype and
            /// treatment, or null when none matches.
            /// </summary>
            private Dictionary<Tuple<int, SurfaceSubtype>, OptimizerConstraint> subtype;
            private Dictionary<Tuple<int, SurfaceSubtype, Treatment>, OptimizerConstraint> treats;
            /// <summary>
            /// For each year and subtype, maps each pair BRATETOR to the treatments recorded
            /// against it; IneqSubtype uses its keys to seed the shared-rating lists.
            /// </summary>
            private Dictionary<int, Dictionary<SurfaceSubtype, Dictionary<int, List<Treatment>>>> dupes;
            private Strategy strat;
            private Dictionary<int, OptimizerConstraint> overall;

            public Inequalities(Strategy strat) {
                this.decomp = new Dictionary<int, Dictionary<SurfaceSubtype, Dictionary<Treatment, Dictionary<int, List<RatingBRATETORPair>>>>>();
                this.overall = new Dictionary<int, OptimizerConstraint>();
                this.subtype = new Dictionary<Tuple<int, SurfaceSubtype>, OptimizerConstraint>();
                this.treats = new Dictionary<Tuple<int, SurfaceSubtype, Treatment>, OptimizerConstraint>();
                this.dupes = new Dictionary<int, Dictionary<SurfaceSubtype, Dictionary<int, List<Treatment>>>>();
                this.strat = strat;
                foreach (int year in Enumerable.Range(0, strat.Years)) {
                    decomp.Add(year, new Dictionary<SurfaceSubtype, Dictionary<Treatment, Dictionary<int, List<RatingBRATETORPair>>>>());
                    dupes.Add(year, new Dictionary<SurfaceSubtype, Dictionary<int, List<Treatment>>>());
                    var subs = strat.SubTypes.Where(s => s.Use).Distinct();
                    // Takes the first constraint for that plan year, whatever its subtype or
                    // treatment. If there is none, the entry is null and Process fails when it
                    // reads MaxBudget.
                    OptimizerConstraint yearBudget = strat.ConstraintsOptimizer.Where(o => o.Year == year + 1).FirstOrDefault();
                    foreach (SurfaceSubtype sub in subs) {
                        decomp[year].Add(sub, new Dictionary<Treatment, Dictionary<int, List<RatingBRATETORPair>>>());
                        dupes[year].Add(sub, new Dictionary<int, List<Treatment>>());
                        var pairs = new List<RatingBRATETORPair>();
                        pairs.AddRange(strat.RatingMap(sub.CurveID));
                        var min = pairs.Where(e => e.BRATETOR == pairs.Min(f => f.BRATETOR)).First();
                        var ratings = strat.StateMatrix[year + strat.BaseYear].Where(sm => sm.SubTypeID == sub.ID && sm.Bratetor < min.BRATETOR && sm.Rating == min.Rating).Select(b => new RatingBRATETORPair(b.Bratetor, (byte)b.Rating));
                        pairs.AddRange(ratings);
                        List<Treatment> treatments = new List<Treatment>();
                        foreach (Treatment treatment in strat.TreatmentsOptimized.Where(_t => _t.SubTypeID == sub.ID)) {
                            treatments.Add(treatment);
                        }
                        // The subtype and treatment constraints can be null. The budget builders
                        // read fields from them, so each optimized subtype and treatment needs a
                        // matching constraint for the year.
                        OptimizerConstraint subBudget = strat.ConstraintsOptimizer.Where(t => t.Year == year + 1 && t.SubTypeID == sub.ID).FirstOrDefault();
                        foreach (Treatment treat in treatments.Where(t => t.SubTypeID == sub.ID).Distinct()) {
                            decomp[year][sub].Add(treat, new Dictionary<int, List<RatingBRATETORPair>>());
                            foreach (int rating in Enumerable.Range(treat.MinTrig, treat.MaxTrig - treat.MinTrig + 1)) {
                                decomp[year][sub][treat].Add(rating, new List<RatingBRATETORPair>());
                                foreach (var pair in pairs) {
                                    if (!dupes[year][sub].ContainsKey(pair.BRATETOR)) {
                                        dupes[year][sub].Add(pair.BRATETOR, new List<Treatment>());
                                    }
                                    // Every pair's BRATETOR gets the treatment once per trigger rating,
                                    // not once per rating that matches.
                                    dupes[year][sub][pair.BRATETOR].Add(treat);
                                    if (pair.Rating == rating) {
                                        decomp[year][sub][treat][rating].Add(pair);
                                    }
                                }
                            }
                            OptimizerConstraint treatBudget = strat.ConstraintsOptimizer.Where(t => t.Year == year + 1 && t.SubTypeID == sub.ID && t.TreatmentID == treat.TreatmentID).FirstOrDefault();
                            treats.Add(new Tuple<int, SurfaceSubtype, Treatment>(year, sub, treat), treatBudget);
                        }
                        subtype.Add(new Tuple<int, SurfaceSubtype>(year, sub), subBudget);
                    }
                    overall.Add(year, yearBudget);
                }
            }

            /// <summary>
            /// Joins the per-subtype coefficient arrays in column order and appends the budget as
            /// the right-hand side. The row has the full width only because the arrays cover every
            /// column.
            /// </summary>
            private double[] BuildEntireBudgetConstraints(List<double[]> surfs, double budget) {
                List<double> row = new List<double>();
                foreach (double[] surf in surfs) {
                    row.AddRange(surf);
                }
                row.Add(budget);
                return row.ToArray();
            }

            /// <summary>
            /// Columns are laid out subtype after subtype. Each subtype's rows are built in local
            /// columns and then shifted by lAppend into the full width.
            /// </summary>
            public double[][] Process(int year) {
                List<double[]> surfaces = new List<double[]>();
                // subtypes is a deferred query, so each enumeration builds fresh IneqSubtype
                // objects. Lookups such as distances[ineq] still succeed because equality and
                // hashing go by SurfaceSubtype. InflationMultiplier must hold year + 1 here,
                // unlike in Plannerize.
                IEnumerable<IneqSubtype> subtypes = decomp[year].Keys.Select(sub => new IneqSubtype(sub, decomp[year][sub], dupes[year][sub], strat.InflationMultiplier[year + 1]));
                Dictionary<IneqSubtype, IEnumerable<Summary>> summary = subtypes.ToDictionary(kvp => kvp, kvp => strat.StateMatrix[year + strat.BaseYear].Where(sm => sm.SubTypeID == kvp.SurfaceSubtype.ID));
                // Lane-miles per rating for the subtype, summed over all its state entries rather
                // than only the trigger ratings.
                Func<IneqSubtype, Dictionary<int, double>> breakdown = key => {
                    Dictionary<int, double> miles = new Dictionary<int, double>();
                    foreach (Summary ml in summary[key]) {
                        if (!miles.ContainsKey(ml.Rating)) {
                            miles.Add(ml.Rating, 0);
                        }
                        miles[ml.Rating] += (double)ml.LaneMiles;
                    }
                    return miles;
                };
                Dictionary<IneqSubtype, Dictionary<int, double>> distances = summary.ToDictionary(kvp => kvp.Key, kvp => breakdown(kvp.Key));
                int lAppend = 0;
                // Aggregate throws when there are no used subtypes. remaining counts the columns
                // from lAppend to the end, so lAppend + remaining always equals the total column
                // count.
                int remaining = subtypes.Select(s => s.Size).Aggregate((a, b) => a + b);
                List<double[]> rows = new List<double[]>();
                // Spreads a sparse column-to-value map into a dense row of the subtype's width and
                // keeps the right-hand side alongside; a column at or past size throws.
                Func<Tuple<Dictionary<int, double>, double>, int, Tuple<double[], double>> expand = (pair, size) => {
                    double[] row = new double[size];
                    foreach (int mx in pair.Item1.Keys) {
                        row[mx] = pair.Item1[mx];
                    }
                    return new Tuple<double[], double>(row, pair.Item2);
                };
                // With blocks of 3 and 4 columns, the second subtype has lAppend 3 and remaining
                // 4. The row is then 8 long, the coefficients land at 3 to 6 and the right-hand
                // side at 7. The offset comes from the captured lAppend, which equals head at each
                // call.
                Func<int, int, Tuple<double[], double>, double[]> place = (head, tail, torso) => {
                    double[] row = new double[head + tail + 1];
                    foreach (int on in Enumerable.Range(0, torso.Item1.Length)) {
                        row[on + lAppend] = torso.Item1[on];
                    }
                    row[head + tail] = torso.Item2;
                    return row;
                };
                // Subtypes with no treatments have Size 0, so skipping them shifts no columns.
                foreach (IneqSubtype ineq in subtypes.Where(s => s.Treatments.Count() > 0).Distinct()) {
                    Tuple<int, SurfaceSubtype> key = new Tuple<int, SurfaceSubtype>(year, ineq.SurfaceSubtype);
                    Dictionary<IneqTreatment, OptimizerConstraint> budgets = new Dictionary<IneqTreatment, OptimizerConstraint>();
                    foreach (IneqTreatment it in ineq.Treatments) {
                        Tuple<int, SurfaceSubtype, Treatment> treatKey = new Tuple<int, SurfaceSubtype, Treatment>(year, ineq.SurfaceSubtype, it.Treatment);
                        // The indexer throws if the constructor did not record this year, subtype
                        // and treatment.
                        budgets.Add(it, treats[treatKey]);
                    }
                    var basic = ineq.GetTreatmentBasicConstraints();
                    var treat = ineq.GetTreatmentBudgetConstraints(budgets, distances[ineq]);
                    // The surface rows reuse the treatment rows' coefficient maps: the minimum
                    // maps hold positive costs and the maximum maps hold negated costs.
                    var surface = ineq.BuildSurfaceTypeMinMaxBudgetConstraints(subtype[key], treat.Keys.ToDictionary(k => k, k => new Tuple<Dictionary<int, double>, Dictionary<int, double>>(treat[k].Item1.Item1, treat[k].Item2.Item1)));
                    var duplicateTriggers = ineq.BuildDuplicateTriggerConstraints();
                    List<Tuple<double[], double>> basicRows = new List<Tuple<double[], double>>();
                    List<Tuple<double[], double>> duplicateRows = new List<Tuple<double[], double>>();
                    List<Tuple<double[], double>> budgetRows = new List<Tuple<double[], double>>();
                    List<Tuple<double[], double>> surfaceRows = new List<Tuple<double[], double>>();
                    foreach (int idx in basic.Keys) {
                        Dictionary<int, double> single = new Dictionary<int, double>();
                        single.Add(idx, basic[idx].Item1);
                        basicRows.Add(expand(new Tuple<Dictionary<int, double>, double>(single, basic[idx].Item2), ineq.Size));
                    }
                    foreach (IneqTreatment t in treat.Keys) {
                        budgetRows.Add(expand(treat[t].Item1, ineq.Size));
                        budgetRows.Add(expand(treat[t].Item2, ineq.Size));
                    }
                    foreach (var dup in duplicateTriggers) {
                        duplicateRows.Add(expand(dup, ineq.Size));
                    }
                    surfaceRows.Add(expand(surface.Item1, ineq.Size));
                    surfaceRows.Add(expand(surface.Item2, ineq.Size));
                    foreach (var part in basicRows.Concat(budgetRows).Concat(duplicateRows).Concat(surfaceRows)) {
                        double[] row = place(lAppend, remaining, part);
                        // A row that is zero everywhere, right-hand side included, is dropped.
                        if (row.Any(v => v != 0)) {
                            rows.Add(row);
                        }
                    }
                    // The last surface row is the maximum row, so the overall row carries each
                    // subtype's negated cost coefficients.
                    surfaces.Add(surfaceRows.Last().Item1);
                    lAppend += ineq.Size;
                    remaining -= ineq.Size;
                }
                double[] overallRow = BuildEntireBudgetConstraints(surfaces, overall[year].MaxBudget);
                rows.Add(overallRow);
                return rows.ToArray();
            }

            /// <summary>
            /// Lays out one subtype's columns, giving each treatment a contiguous block that starts
            /// at its offset in treatments. The builders return maps from local column to
            /// coefficient. Equality and hashing go by SurfaceSubtype alone, which lets
            /// dictionaries and Distinct treat separately built instances as one.
            /// </summary>
            private class IneqSubtype : IEnumerable<IneqTreatment>, IEnumerable<int>, IEqualityComparer<IneqSubtype>, IEquatable<IneqSubtype> {
                private Dictionary<IneqTreatment, int> treatments;
                /// <summary>
                /// After construction, only trigger ratings claimed by more than one treatment
                /// remain.
                /// </summary>
                private Dictionary<int, List<IneqTreatment>> duplicates;
                private SurfaceSubtype subtype;
                private int size;
                public IneqSubtype(SurfaceSubtype sub, Dictionary<Treatment,Dictionary<int,List<RatingBRATETORPair>>> decomp, Dictionary<int,List<Treatment>> dupes, double inflation) {
                    this.treatments = new Dictionary<IneqTreatment, int>();
                    this.duplicates = new Dictionary<int, List<IneqTreatment>>();
                    foreach (int i in dupes.Keys) {
                        this.duplicates.Add(i, new List<IneqTreatment>());
                    }
                    int size = 0;
                    foreach (Treatment t in decomp.Keys) {
                        IneqTreatment newt = new IneqTreatment(this, t, decomp[t], inflation);
                        this.treatments.Add(newt, size);
                        size += newt.Size;
                        foreach (int k in decomp[t].Keys) {
                            // k is a trigger rating and must already be a key taken from dupes, or
                            // the lookup throws.
                            this.duplicates[k].Add(newt);
                        }
                    }
                    this.duplicates = this.duplicates.Where(l => l.Value.Count > 1).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
                    this.size = size;
                    this.subtype = sub;
                }
                public SurfaceSubtype SurfaceSubtype { get { return subtype; } }
                public int Size { get { return size; } }
                public IEnumerable<IneqTreatment> Treatments { get { return this.treatments.Keys; } }
                public IEnumerator<IneqTreatment> GetEnumerator() {
                    return Treatments.GetEnumerator();
                }
                System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
                    return Treatments.GetEnumerator();
                }

                System.Collections.Generic.IEnumerator<int> System.Collections.Generic.IEnumerable<int>.GetEnumerator() {
                    return Indexes.GetEnumerator();
                }

                /// <summary>
                /// The treatments' block offsets; this is what the IEnumerable&lt;int&gt; view
                /// yields.
                /// </summary>
                public IEnumerable<int> Indexes {
                    get {
                        return treatments.Values;
                    }
                }
                
                /// <summary>
                /// Maps each local column to (-1, 1), which Process turns into a row with -1 at
                /// that column and right-hand side 1. A block at offset 3 with ratings 5 to 7 gives
                /// columns 3, 4 and 5.
                /// </summary>
                public Dictionary<int, Tuple<double,double>> GetTreatmentBasicConstraints() {
                    Dictionary<int, Tuple<double,double>> result = new Dictionary<int, Tuple<double,double>>();
                    foreach (var t in this.Treatments) {
                        var bc = t.BuildBasicConstraint();
                        var resinc = new Dictionary<int, Tuple<double,double>>();
                        var min = bc.Keys.Min();
                        foreach (var key in bc.Keys) {
                            int key2 = this.treatments[t] + key - min;
                            resinc.Add(key2, bc[key]);
                        }
                        result = result.Union(resinc).ToDictionary(l => l.Key, l => l.Value);
                    }

                    return result;
                }
                
                public Dictionary<IneqTreatment, Tuple< Tuple<Dictionary<int,double>,double>, Tuple<Dictionary<int,double>,double> >> GetTreatmentBudgetConstraints(Dictionary<IneqTreatment,OptimizerConstraint> budgets, Dictionary<int, double> distance) {
                    Dictionary< IneqTreatment , Tuple< Tuple<Dictionary<int,double>,double>, Tuple<Dictionary<int,double>,double> >> result = new Dictionary<IneqTreatment, Tuple< Tuple<Dictionary<int,double>,double>, Tuple<Dictionary<int,double>,double> >>();
                    foreach (var treat in budgets.Keys) {
                        OptimizerConstraint budget = budgets[treat];
                        var budgetconst = GetTreatmentBudgetConstraint(treat, budget, distance);
                        result.Add(treat, budgetconst);
                    }
                    return result;
                }
                /// <summary>
                /// The minimum row keeps the costs and has right-hand side -TR_MinBudget; the
                /// maximum row negates the costs and has right-hand side TR_MaxBudget. A cost of
                /// 80,000 with budgets 10,000 and 50,000 gives 80,000 against -10,000 and -80,000
                /// against 50,000.
                /// </summary>
                private Tuple<Tuple<Dictionary<int, double>, double>, Tuple<Dictionary<int, double>, double>> GetTreatmentBudgetConstraint(IneqTreatment treatment, OptimizerConstraint budget, Dictionary<int, double> distance) {
                    var constraints = treatment.BuildTreatmentsBudgetConstraint(budget, distance);
                    Func<Dictionary<int, double>, double, bool, Tuple<Dictionary<int, double>, double>> build21 = (indexes, budgeted, invert) => {
                        var min = indexes.Keys.Min();
                        return new Tuple<Dictionary<int, double>, double>(indexes.ToDictionary(i => i.Key + this.treatments[treatment]-min, i => i.Value*(invert ? -1 : 1)), budgeted * (invert ? 1 : -1));
                    };
                    var mint21 = build21(constraints.Item1, constraints.Item2, false);
                    var maxt21 = build21(constraints.Item1, constraints.Item3, true);
                    return new Tuple<Tuple<Dictionary<int, double>, double>, Tuple<Dictionary<int, double>, double>>(mint21, maxt21);
                }

                /// <summary>
                /// Merges the treatments' maps, which occupy disjoint blocks, into one row with
                /// right-hand side -ST_MinBudget and one row with right-hand side ST_MaxBudget.
                /// </summary>
                public Tuple<Tuple<Dictionary<int, double>, double>, Tuple<Dictionary<int, double>, double>> BuildSurfaceTypeMinMaxBudgetConstraints(OptimizerConstraint budget, Dictionary<IneqTreatment, Tuple<Dictionary<int, double>, Dictionary<int, double>>> treatments) {
                    Dictionary<int, double> mins = new Dictionary<int, double>();
                    Dictionary<int, double> maxs = new Dictionary<int, double>();
                    foreach (IneqTreatment t in treatments.Keys) {
                        mins = mins.Union(treatments[t].Item1).ToDictionary(d => d.Key, d => d.Value);
                        maxs = maxs.Union(treatments[t].Item2).ToDictionary(d => d.Key, d => d.Value);
                    }
                    var mint = new Tuple<Dictionary<int, double>, double>(mins, (double)(-1 * budget.ST_MinBudget));
                    var maxt = new Tuple<Dictionary<int, double>, double>(maxs, (double)(budget.ST_MaxBudget));
                    return new Tuple<Tuple<Dictionary<int, double>, double>, Tuple<Dictionary<int, double>, double>>(mint,maxt);
                }
                
                /// <summary>
                /// With treatment A at offset 0 over ratings 3 to 6 and treatment B at offset 4
                /// over ratings 5 to 7, the shared rating 5 yields one row with -1 at columns 2 and
                /// 4.
                /// </summary>
                public IEnumerable<Tuple<Dictionary<int, double>, double>> BuildDuplicateTriggerConstraints() {
                    // The column index is the BRATETOR offset by the block start minus the lowest
                    // rating, and the row has -1 entries with a right-hand side of 1.
                    return duplicates.Keys.Select(r => new Tuple<Dictionary<int,double>, double>(duplicates[r].ToDictionary(i => r + this.treatments[i] - i.Range.Min(), i => -1.0), 1));
                }
                
                /// <summary>
                /// Two instances are equal when their SurfaceSubtype values are equal; the
                /// treatments are not compared.
                /// </summary>
                public bool Equals(IneqSubtype other) {
                    return this.SurfaceSubtype.Equals(other.SurfaceSubtype);
                }
                public bool Equals(IneqSubtype x, IneqSubtype y) {
                    if (x == null && y == null)
                        return true;
                    return x.Equals(y);
                }
                public int GetHashCode(IneqSubtype obj) {
                    return obj.SurfaceSubtype.GetHashCode();
                }
                public override int GetHashCode() {
                    return GetHashCode(this);
                }
                public override bool Equals(object obj) {
                    IneqSubtype ineqObj = obj as IneqSubtype;
                    return Equals(ineqObj);
                }
            }
            /// <summary>
            /// One treatment's block inside a subtype. Its width is the number of trigger ratings,
            /// enumerating it yields those ratings, and Cost applies the year's inflation
            /// multiplier to the base cost.
            /// </summary>
            private class IneqTreatment : IEnumerable<int> {
                private IneqSubtype subtype;
                private Treatment treatment;
                private Dictionary<int, List<RatingBRATETORPair>> columns;
                private double inflate;
                public int Size;
                public IneqTreatment(IneqSubtype sub, Treatment treat, Dictionary<int, List<RatingBRATETORPair>> decomp, double inflation) {
                    this.subtype = sub;
                    this.treatment = treat;
                    this.columns = decomp;
                    Size = this.columns.Count();
                    this.inflate = inflation;
                }
                public double Cost { get {
                        return this.treatment.Cost*this.inflate;
                } }
                public Treatment Treatment { get { return this.treatment; } }
                public IEnumerable<int> Range { get { return this.columns.Keys; } }
                public IEnumerator<int> GetEnumerator() {
                    return Range.GetEnumerator();
                }
                System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
                    return Range.GetEnumerator();
                }
                public Dictionary<int, Tuple<double,double>> BuildBasicConstraint() {
                    return Range.ToDictionary(k => k, k => new Tuple<double,double>(-1, 1));
                }
                /// <summary>
                /// For each trigger rating, multiplies Cost by the subtype's lane-miles at that
                /// rating; 2,000 and 40 give 80,000. A rating with no lane-miles is added to the
                /// caller's map as 0, so that shared map grows across treatments. The treatment's
                /// TR_MinBudget and TR_MaxBudget are returned alongside.
                /// </summary>
                public Tuple< Dictionary<int, double> , double , double > BuildTreatmentsBudgetConstraint(OptimizerConstraint budget ,Dictionary<int, double> distance) {
                    Dictionary<int, double> budgets = new Dictionary<int, double>();
                    foreach (int k in Range) {
                        if (!distance.ContainsKey(k)) {
                            distance.Add(k, 0);
                        }
                        double dist = (double)(this.Cost * distance[k]);
                        budgets.Add(k, dist);
                    }
                    var mins = budget.TR_MinBudget;
                    var maxs = budget.TR_MaxBudget;
                    return new Tuple<Dictionary<int, double>, double, double>(budgets,mins,maxs);
                }
            }
        }
    }
}
