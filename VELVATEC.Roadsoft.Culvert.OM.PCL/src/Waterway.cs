using System;

namespace VELVATEC.Roadsoft.Culvert.OM.PCL
{
    /// <summary>
    /// One waterway of CULV_Water (ID, Name).
    /// </summary>
    public class Waterway : CulvertModelBase
    {
        private short _ID;
        private string _Name;

        public short ID { get { return _ID; } set { SetField(ref _ID, value, nameof(ID)); } }
        public string Name { get { return _Name; } set { SetField(ref _Name, value, nameof(Name)); } }
    }
}
