using System;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace Internal
{
    /// <summary>
    /// Internal Feature class.
    /// </summary>
    internal class VpfFeatureType
    {
        /**
         * Constructor.
         * @param featureClass owning feature class
         * @param row record of the 'char.vdt' table
         */
        public VpfFeatureType(VpfFeatureClass featureClass, VPFFeature row) :
  base()
        {
            this.featureClass = featureClass;
            categoryValue = LorlaRel.RTL.__Global.Trim(row.GetAttr("value").GetAsString());
            tableName = LorlaRel.RTL.__Global.Trim(row.GetAttr("table").GetAsString());
            description = LorlaRel.RTL.__Global.Trim(row.GetAttr("description").GetAsString());
            string name;
            name = description;
            string ext;
            ext = LorlaRel.RTL.__Global.UpperCase(LorlaRel.RENNORIX.__Global.GetFileExt(TableName));
            if (!(LorlaRel.RTL.__Global.IsStringEmpty(ext)))
            {
                // The second character of the extension decides the geometry, since GetFileExt
                // includes the leading dot: ".AFT" gives Polygon, ".LFT" Arc, ".PFT" Point;
                // anything else is Point labelled as text.
                if (ext[1] == 'A')
                {
                    shapeType = DRAROVEL_ShapeType.Polygon;
                    name = name + " Area";
                }
                else
                {
                    if (ext[1] == 'L')
                    {
                        shapeType = DRAROVEL_ShapeType.Arc;
                        name = name + " Line";
                    }
                    else
                    {
                        if (ext[1] == 'P')
                        {
                            shapeType = DRAROVEL_ShapeType.Point;
                            name = name + " Point";
                        }
                        else
                        {
                            shapeType = DRAROVEL_ShapeType.Point;
                            name = name + " Text";
                        }
                    }
                }
            }
            // The id is uppercased and space, '/', '(' and ')' are replaced by '_' so it can form
            // a layer name.
            name = LorlaRel.RTL.__Global.UpperCase(name);
            name = LorlaRel.RTL.__Global.StringReplace(name, new string(' ',
             1), new string('_', 1), 1);
            name = LorlaRel.RTL.__Global.StringReplace(name, new string('/',
             1), new string('_', 1), 1);
            name = LorlaRel.RTL.__Global.StringReplace(name, new string('(',
             1), new string('_', 1), 1);
            name = LorlaRel.RTL.__Global.StringReplace(name, new string(')',
             1), new string('_', 1), 1);
            featureId = name;
        }

        public VpfFeatureType(VpfFeatureClass featureClass) :
     base()
        {
            this.featureClass = featureClass;
            categoryValue = "";
            featureId = LorlaRel.RTL.__Global.UpperCase(featureClass.GetFeatureClassName());
        }

        /**
        * Scan feature class for particular category.
        * @param file VPF file to be filled
        * @param abort abort flag
        */
        public void Scan(DRAROVEL_FileVPF file, ref bool abort)
        {
            // Progress is advanced once per feature type before reading, even if it yields no
            // features.
            file.BusyPos = file.BusyPos + 1;
            file.MVOH.Invoke(file, new DRAROVEL_BusyEventArgs((long)(file.BusyPos), (long)(file.BusyCount), abort));

            int count;
            count = 0;
            VpfFeatureTypeReader reader;
            reader = new VpfFeatureTypeReader(this);
            try
            {
                while (reader.mVP6())
                {
                    VPFFeature feature;
                    feature = reader.eVPd();
                    count++;
                    // The layer is created on the first feature only, so feature types without
                    // features add no layer.
                    if (count == 1)
                    {
                        file.hVOA(GetFeatureClass().Coverage.Name + "_" + GetId(),
                         (GetFeatureClass().Coverage.GetDescription() +
                         "\\" + GetDescription()),
                         (GetFeatureClass().Coverage.Name + "\\" + tableName),
                         shapeType);
                    }
                    feature.Flush(file);
                }
            }
            finally
            {
                object obj = reader;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                reader = (VpfFeatureTypeReader)obj;
            }
        }

        /**
        * Dump feature class table and ID.
        */
        public string Dump()
        {
            string result = TableName + " (" +
  GetId() + ")";
            return result;
        }

        /**
        * Returns Feature Class value.
        * @return Returns Feature Class value.
        */
        [System.Runtime.CompilerServices.SpecialName]
        public string GetValue()
        {
            return categoryValue;
        }

        /**
        * Returns Feature Class ID.
        * @return Returns Feature Class ID.
        */
        [System.Runtime.CompilerServices.SpecialName]
        public string GetId()
        {
            return featureId;
        }

        /**
         * Returns Feature Type table name containig all instances of this component.
         * @return Returns Feature Type table name containig all instances of this component.
         */
        public string TableName
        {
            get
            {
                return tableName;
            }
        }

        /**
        * Returns Feature Class description.
        * @return Returns Feature Class description.
        */
        [System.Runtime.CompilerServices.SpecialName]
        public string GetDescription()
        {
            return description;
        }

        /**
        * Returns owning feature class object.
        * @return Returns owning feature class object.
        */
        [System.Runtime.CompilerServices.SpecialName]
        public VpfFeatureClass GetFeatureClass()
        {
            return featureClass;
        }

        /**
         * Returns Shape Type built in component class.
         * @return Returns Shape Type built in component class.
         */
        public DRAROVEL_ShapeType ShapeType
        {
            get
            {
                return shapeType;
            }
        }


        private string categoryValue;

        private string featureId;

        private string tableName;

        private string description;

        private VpfFeatureClass featureClass;

        private DRAROVEL_ShapeType shapeType;
    }
}
