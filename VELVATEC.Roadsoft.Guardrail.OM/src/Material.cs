namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// A material row of a guardrail (beam, post or block); saved and deleted through the module's
    /// material DAL.
    /// </summary>
    public class Material
    {
        public int ID { get; set; }
        public int GuardrailID { get; set; }
        public int Quantity { get; set; }
        public string Size { get; set; } = "";
        public string Description { get; set; } = "";

        /// <summary>
        /// Writes this row as a material of the given type code.
        /// </summary>
        public void Save(int type)
        {
            DAL.OMDAL.Material.Save(this, type);
        }

        public void Delete()
        {
            DAL.OMDAL.Material.Delete(this);
        }
    }

    public class Beam : Material
    {
    }

    public class Block : Material
    {
    }

    public class Post : Material
    {
    }
}
