namespace PrireTec.Libraries.Math.Optimization.MultiDimensional;

// Constants used to pick the Annealing Algorithm search direction to follow.

/**
* List of available methods for getting the search direction in
* {@link Annealing}.
* <LI> {@link Annealing#STEEPEST_DESCENT};
* <LI> {@link Annealing#FLETCHER_POWELL}
* <LI> {@link Annealing#BFGS}
* <LI> {@link Annealing#POLAK_RIVIERE}
* <LI> {@link Annealing#FLETCHER_REEVES}
*
*/
public sealed class AnnealingAlgorithmTypes
{
    /// <summary>
    /// The stored number is private with no public accessor, so the instances are told apart only
    /// by reference.
    /// </summary>
    private int value_Renamed_Field = 0;

    /// <summary>
    /// The private constructor means the five static fields below are the only instances that can
    /// exist.
    /// </summary>
    private AnnealingAlgorithmTypes(int value_Renamed)
    {
        this.value_Renamed_Field = value_Renamed;
    }

    private int value_Renamed()
    {
        return value_Renamed_Field;
    }

    /**
	* Steepest descent method as a search direction method in {@link Annealing}
    */
    public static readonly AnnealingAlgorithmTypes STEEPEST_DESCENT = new AnnealingAlgorithmTypes(0);

    /**
	* Fletcher-Powell's method for getting the search direction. Often refered
    * to simply as DFP (Davidon-Fletcher-Powell's) method.
    */
    public static readonly AnnealingAlgorithmTypes FLETCHER_POWELL = new AnnealingAlgorithmTypes(1);

    /**
	* BFGS (Broyden-Fletcher-Goldfarb-Shanno's) method for getting
    * the search direction.
    */
    public static readonly AnnealingAlgorithmTypes BFGS = new AnnealingAlgorithmTypes(2);

    /**
	* Polak-Ribiere conjugate gradient method for getting the search direction
    */
    public static readonly AnnealingAlgorithmTypes POLAK_RIVIERE = new AnnealingAlgorithmTypes(3);

    /**
	* Fletcher-Reeves conjugate gradient method for getting the search direction
    */
    public static readonly AnnealingAlgorithmTypes FLETCHER_REEVES = new AnnealingAlgorithmTypes(4);
}
