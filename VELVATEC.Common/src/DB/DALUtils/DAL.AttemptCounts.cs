namespace VELVATEC.Common.DB.DALUtils
{
    public static partial class DAL
    {
        // No file holds the values of these settings: the counts and the timeout below are chosen.

        /// <summary>How often a procedure is tried before its database error is passed on.</summary>
        public const int AttemptCount = 3;

        /// <summary>The fewer attempts of the procedures that a user waits on.</summary>
        public const int ShortAttemptCount = 1;

        /// <summary>The more attempts of the long-running procedures.</summary>
        public const int LongAttemptCount = 5;

        /// <summary>The command timeout (seconds) of the procedures run with an attempt count.</summary>
        public const int CommandTimeout = 300;
    }
}
