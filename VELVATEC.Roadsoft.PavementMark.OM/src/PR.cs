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

        public int PRNo { get; set; }
        public string Name { get; set; }
    }
}
