namespace VELVATEC.Roadsoft.PavementMark.OM.Linear
{
    /// <summary>A route (PR) the linear markings run along: its number and full name.</summary>
    public class PR
    {
        public PR(int prNo, string name)
        {
            PRNo = prNo;
            Name = name;
        }

        /// <summary>The route with this number (its name is not read).</summary>
        public PR(int prNo) : this(prNo, null)
        {
        }

        public int PRNo { get; set; }
        public string Name { get; set; }
    }
}
