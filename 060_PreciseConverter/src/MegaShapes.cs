/*
 * Gathers several DRAROVEL shapes into one combined shape and later writes it to a shapefile layer
 * with attribute fields. The first MergeShapesInOne call strips diacritics from the name and
 * stores color, type and thickness. It then takes a copy of the incoming shape as Mega_shape,
 * appends a line with its first point to "noLabel_<name>.trk" beside fullfilepath, and clears
 * PrimeiraVezConvertendo. Later calls append the parts and points of each incoming shape and
 * ignore the other arguments. Save adds Mega_shape to a layer and sets its Color, Width, Name,
 * Type and Depth fields.
 */
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using LorlaRel.RENNORIX;

namespace PreciseConverter
{
    class MegaShapes
    {
        /// <summary>
        /// The constructor's value is replaced by a copy on the first merge.
        /// </summary>
        public DRAROVEL_Shape Mega_shape;
        /// <summary>
        /// These defaults reach Save only if no merge ran first.
        /// </summary>
        public int Color = 7;
        public string Espessura = "1";
        public string Type = "Track";
        public bool PrimeiraVezConvertendo = true;
        public string Name = "";
        public MegaShapes(DRAROVEL_Shape mega_shape)
        {
            Mega_shape = mega_shape; // Set the field value in the constructor
        }
        public void MergeShapesInOne(DRAROVEL_Shape shape_atual, string fullfilepath, string espessura, int color, string type, string name)
        {
            if (PrimeiraVezConvertendo)//PrimeiraVezConvertendo, faz o processo e redefine em false
            {
                // FormD splits accented letters into base letter plus mark, and the regex drops
                // the marks, so "São" becomes "Sao".
                string textonormalizedForm = name.Normalize(NormalizationForm.FormD);
                Regex reg = new Regex("[\\p{IsCombiningDiacriticalMarks}]");
                string textonormalizedForm2 = reg.Replace(textonormalizedForm, String.Empty).Normalize(NormalizationForm.FormC);
                this.Name = textonormalizedForm2;
                this.Color = color;
                this.Type = type;
                this.Espessura = espessura;


                Mega_shape = shape_atual.CreateCopy();

                // AppendText creates the file if it is missing and appends to it otherwise, so
                // repeated runs add lines.
                using (System.IO.StreamWriter file =
                            System.IO.File.AppendText(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(fullfilepath), "noLabel_" + textonormalizedForm2 + ".trk")))
                {
                    DRAROVEL_Point p2 = Mega_shape.GetPoint(0, 0);
                    // InvariantCulture keeps '.' as the decimal sign. X 12.3456, Y -4.5, Color 7
                    // and Espessura "1" give "12.35\t-4.50\t0.00\t0.00 /7,-1".
                    string lineToAdd = p2.X.ToString("F2", CultureInfo.InvariantCulture) + '\t' + p2.Y.ToString("F2", CultureInfo.InvariantCulture) + '\t' + "0.00" + '\t' + "0.00 /" + Color + ",-" + this.Espessura;
                    file.WriteLine(lineToAdd);
                }
                PrimeiraVezConvertendo = false;

                return;
            }


            //Adding the Shapes:
            for (int index_each_file = 0; index_each_file < shape_atual.GetNumParts(); index_each_file++)//aqui ao entrar no mwb já addpart() para cada parte
            {
                // One new part per source part, followed by that part's points in order.
                Mega_shape.AddPart();
                shape_atual.GetNumParts();
                for (int j = 0; j < shape_atual.GetPartSize(index_each_file); j++)
                {
                    shape_atual.GetPartSize(index_each_file);
                    DRAROVEL_Point pts = shape_atual.GetPoint(index_each_file, j);
                    Mega_shape.AddPoint(pts);
                }
            }
        }
        public void Save(DRAROVEL_LayerSHP LayerSHPToSave)
        {
            //Save the .SHP:
            LayerSHPToSave.AddShape(Mega_shape);

            // Fields are set on the shape fetched back by the last uid, the one just added.
            DRAROVEL_Shape a = LayerSHPToSave.GetShape(LayerSHPToSave.GetLastUid());

            //Add the color, name, espessura and type here because the shp was already added so getShape will be the same.
            a.SetField("Color", Color);
            // Width is stored with a leading "-", as in the .trk line.
            a.SetField("Width", "-" + Espessura);
            a.SetField("Name", Name + ".trk");
            a.SetField("Type", Type);
            a.SetField("Depth", "");
        }
    }
}
