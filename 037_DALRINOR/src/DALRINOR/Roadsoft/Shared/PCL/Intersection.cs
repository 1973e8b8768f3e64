/*
 * Plain data holder with six settable properties and no logic. The strings start as null and the
 * numbers start at zero.
 */
namespace DALRINOR.Roadsoft.Shared.PCL
{
    public class Intersection
    {
        public int PRNo { get; set; }
        public string PtID { get; set; }
        public byte PtType { get; set; }
        public byte GS { get; set; }
        public decimal MP { get; set; }
        public string Name { get; set; }
    }
}
