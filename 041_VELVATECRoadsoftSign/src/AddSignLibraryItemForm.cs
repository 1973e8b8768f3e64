using System;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;

using System.Windows.Forms;

using VELVATEC.Roadsoft.Sign.PCL.OM;
using VELVATEC.Roadsoft.Sign.Properties;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Common.DB.DALUtils;

using DALRINOR.Common.Extensions.PCL;
using DALRINOR.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Sign
{
    public partial class AddSignLibraryItemForm : RSLDCBaseForm
    {

        #region Nested Enums

        internal enum SignLibraryFields
        {
            Mutcd = 1,
            Description = 2,
            FuncCategory = 3,
            SignType = 4,
            Image = 5,
            BackgroundColor = 6,
            LegendColor = 7,
            BoldSymbol = 8,
            SheetShape = 9,
            AuxColor1 = 10,
            AuxColor2 = 11,
            BlankLine = 99
        }

        #endregion

        #region Class Fields

        /// <summary>
        /// These are the bounds applied by GetResizedImage. Images within both limits are kept at
        /// their own size.
        /// </summary>
        private const int MAX_IMAGE_WIDTH = 350;
        private const int MAX_IMAGE_HEIGHT = 350;

        private string _currMutcd;
        private SignLibraryItemWindows _NewSign;

        /// <summary>
        /// This is a hash of the placeholder image saved as BMP. Save compares the chosen image,
        /// also saved as BMP, against it to detect that no image was picked. Both sides must use
        /// the same format for the hashes to match.
        /// </summary>
        private string _EmptySignImageHash;

        #endregion

        #region Constructors

        /// <summary>
        /// Class constructor that intializes the class fields
        /// </summary>
        public AddSignLibraryItemForm()
        {
            this.InitializeComponent();
            this._CancelButton.Image = Shared.Properties.Resources.cancel;
            this._SaveButton.Image = Shared.Properties.Resources.accept;

            this._SmartPropertyGrid.SetStyle(DALRINOR.SmartPropertyGrid.SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);


            //Take a resource image (this._SmartPropertyGrid.FindProperty((int)SignLibraryFields.Image).Property.Value.GetValue()) where an image cannot be found and create a byte array from it.
            //This way we can easily compare user defined images with this byte array in order to determine if a user clicked cancel when given the chance to select their image.
            //When they cancel, we don't want it to update the database with the empty image but rather leave it null
            using (var testStream = new System.IO.MemoryStream())
            {
                byte[] bytesEmpty = null;
                Resources.EmptySignImage.Save(testStream, System.Drawing.Imaging.ImageFormat.Bmp);
                bytesEmpty = testStream.ToArray();
                //image has been stored as byte[]

                _EmptySignImageHash = DALRINOR.Common.PCL.Security.Security.CreateHashString(bytesEmpty);
            }//using
        }

        /// <summary>
        /// This constructor fills the grid itself. The parameterless constructor leaves the grid
        /// empty until PopulateGrid is called.
        /// </summary>
        public AddSignLibraryItemForm(string currSelection) : this()
        {
            this._currMutcd = currSelection;
            this.PopulateGrid();
        }

        #endregion

        #region Properties

        internal SignLibraryItemWindows NewSign
        {
            get
            {
                return this._NewSign;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// This method creates a resized version of the image with
        /// 350 being the arbitrary width and height limitation.  It will also
        /// maintain the aspect ratio of the original image and
        /// dispose the original image.
        ///
        /// If the image doesn't exceed the given height or width, it
        /// should simply return the original image (no change).
        /// </summary>
        /// <param name="image">Image - the param image for resizing</param>
        /// <returns>Image - the resized image</returns>
        private Image GetResizedImage(Image image)
        {
            //width and height limitation of the resized image
            int width = MAX_IMAGE_WIDTH;
            int height = MAX_IMAGE_HEIGHT;

            Image img;

            //verify that the image size fits within the given parameters
            if (image.Width > width || image.Height > height)
            {
                //get the ratios to determine the best scaled fit
                double wRatio = (double)width / (double)image.Width;
                double hRatio = (double)height / (double)image.Height;

                //determine the best scaling ratio to maintain as
                //the least amount of image distortion from the original
                double ratio = (wRatio < hRatio) ? wRatio : hRatio;

                //get the ratio of the original width and heights to
                //set the new size of the resized image
                int h = Convert.ToInt32(image.Height * ratio);
                int w = Convert.ToInt32(image.Width * ratio);

                //resize the image
                Image resized = image.GetThumbnailImage(w, h, null, new IntPtr());
                using (MemoryStream ms = new MemoryStream())
                {
                    //resize to a 'png' to make it a smaller db size
                    resized.Save(ms, ImageFormat.Png);
                    ms.Seek(0, SeekOrigin.Begin);
                    using (Image loaded = Image.FromStream(ms))
                    {
                        img = new Bitmap(loaded);
                    }
                    image.Dispose();	//dispose the current image in memory
                }
            }
            else
            {
                img = image;
            }

            return img;
        }

        /// <summary>
        /// Appends the form's SmartPropertyGrid with all the required property items
        /// </summary>
        public void PopulateGrid()
        {
            // Clearing first lets PopulateGrid be called again without duplicating rows.
            this._SmartPropertyGrid.Clear();

            VisualHint.SmartPropertyGrid.PropertyEnumerator pEnum = this._SmartPropertyGrid.AppendRootCategory(
                0, "Enter New Sign to Add to Sign Library");
            this._SmartPropertyGrid.AppendManagedProperty(
                pEnum,
                (int)SignLibraryFields.Mutcd, "MUTCD", typeof(string), "", "");
            VisualHint.SmartPropertyGrid.PropertyEnumerator descr_pEnum = this._SmartPropertyGrid.AppendManagedProperty(
                pEnum,
                (int)SignLibraryFields.Description, "Description", typeof(string), "", "");
            descr_pEnum.Property.HeightMultiplier = 3; //vs 3.5 w/o arrows
            descr_pEnum.Property.Look = new VisualHint.SmartPropertyGrid.PropertyMultilineEditLook();
            descr_pEnum.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("multilineedit");
            this._SmartPropertyGrid.AppendManagedProperty(
                pEnum,
                (int)SignLibraryFields.FuncCategory, "Functional Category", typeof(FunctionalClass), FunctionalClass.Unknown, "");
            SmartPropertyGridExtensions.SetPropertyReadOnly(
                this._SmartPropertyGrid.AppendManagedProperty(
                    pEnum,
                    (int)SignLibraryFields.SignType, "Sign Type", typeof(string), "User Defined", "")
            );
            this._SmartPropertyGrid.AppendManagedProperty(
                pEnum,
                (int)SignLibraryFields.BackgroundColor, "Background Color", typeof(BackgroundColor), BackgroundColor.Undefined, "");
            this._SmartPropertyGrid.AppendManagedProperty(
                pEnum,
                (int)SignLibraryFields.LegendColor, "Legend Color", typeof(LegendColor), LegendColor.Undefined, "");
            VisualHint.SmartPropertyGrid.PropertyEnumerator bold_pEnum = this._SmartPropertyGrid.AppendManagedProperty(
                pEnum,
                (int)SignLibraryFields.BoldSymbol, "Bold Symbol", typeof(bool), false, "");
            bold_pEnum.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("checkbox");
            bold_pEnum.Property.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
            this._SmartPropertyGrid.AppendManagedProperty(
                pEnum,
                (int)SignLibraryFields.SheetShape, "Sheet Shape", typeof(SheetShape), SheetShape.Undefined, "");

            //auxillary colors to fix the full beveled romoved stop signs (serial 19322)
            this._SmartPropertyGrid.AppendManagedProperty(
                pEnum,
                (int)SignLibraryFields.AuxColor1, "Auxiliary Color 1", typeof(LegendColor), LegendColor.Undefined, "");
            this._SmartPropertyGrid.AppendManagedProperty(
                pEnum,
                (int)SignLibraryFields.AuxColor2, "Auxiliary Color 2", typeof(LegendColor), LegendColor.Undefined, "");

            
            SmartPropertyGridExtensions.SetPropertyReadOnly(this._SmartPropertyGrid.AppendManagedProperty(
                pEnum,
                (int)SignLibraryFields.BlankLine, "   ", typeof(string), "", ""));
            this._SmartPropertyGrid.AppendManagedProperty(
                pEnum,
                (int)SignLibraryFields.Image, "Sign Image", typeof(Image), Resources.EmptySignImage, "");
            this._SmartPropertyGrid.AdjustLabelColumn();
        }

        #endregion

        #region Events Handling

        private void _SaveButton_Click(object sender, EventArgs e)
        {
            Object valMutcd = this._SmartPropertyGrid.FindProperty((int)SignLibraryFields.Mutcd).Property.Value.GetValue();
            // ToSafeString is applied before Trim so an empty grid value does not fail.
            // Whitespace-only entries count as empty.
            string newMutcd = valMutcd.ToSafeString().Trim();

            Object valDescr = this._SmartPropertyGrid.FindProperty((int)SignLibraryFields.Description).Property.Value.GetValue();
            string newDescr = valDescr.ToSafeString().Trim();

            if (String.IsNullOrEmpty(newMutcd) || String.IsNullOrEmpty(newDescr))
            {
                MessageBox.Show(this, "MUTCD and description must be filled.", "Missing Data", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }


            //Verify the Sign does not already exist
            if (SignLibraryItem.MutcdExists(newMutcd))
            {
                MessageBox.Show(this, "MUTCD already exists.", "Duplicate Sign", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            FunctionalClass newFuncCat = (FunctionalClass)this._SmartPropertyGrid.FindProperty((int)SignLibraryFields.FuncCategory).Property.Value.GetValue();
            BackgroundColor newBackColor = (BackgroundColor)this._SmartPropertyGrid.FindProperty((int)SignLibraryFields.BackgroundColor).Property.Value.GetValue();
            LegendColor newLegColor = (LegendColor)this._SmartPropertyGrid.FindProperty((int)SignLibraryFields.LegendColor).Property.Value.GetValue();
            SheetShape newSheet = (SheetShape)this._SmartPropertyGrid.FindProperty((int)SignLibraryFields.SheetShape).Property.Value.GetValue();
            Boolean newBoldSymbol = (Boolean)this._SmartPropertyGrid.FindProperty((int)SignLibraryFields.BoldSymbol).Property.Value.GetValue();

            //auxillary colors for full beveled removed stop signs (serial 19322)
            LegendColor newAux1Color = (LegendColor)this._SmartPropertyGrid.FindProperty((int)SignLibraryFields.AuxColor1).Property.Value.GetValue();
            LegendColor newAux2Color = (LegendColor)this._SmartPropertyGrid.FindProperty((int)SignLibraryFields.AuxColor2).Property.Value.GetValue();

            Image picture = (Image)this._SmartPropertyGrid.FindProperty((int)SignLibraryFields.Image).Property.Value.GetValue();
            // This resizes before hashing. The placeholder has to pass through the resize
            // unchanged, or it will not match the stored hash.
            picture = this.GetResizedImage(picture);

            byte[] bytePic = null;
            MemoryStream stream = new MemoryStream();
            picture.Save(stream, ImageFormat.Bmp);
            bytePic = stream.ToArray();

            //Check to see if image is empty
            if (DALRINOR.Common.PCL.Security.Security.CreateHashString(bytePic) == _EmptySignImageHash)
                bytePic = null;

            DAL.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo
                , "dbo.SIGN_Mutcd_Insert"
                , "@MUTCD", newMutcd
                , "@Descr", newDescr
                , "@SignPic", string.Empty
                , "@SignType", SignType.UserDefined
                , "@FuncCat", newFuncCat
                , "@SignImage", bytePic
                , "@BackColor", newBackColor
                , "@LegColor", newLegColor
                , "@AuxColor1", newAux1Color
                , "@AuxColor2", newAux2Color
                , "@BoldSymbol", newBoldSymbol
                , "@SheetShape", newSheet
                );

            // NewSign is set only after the insert succeeds. Callers can read it after the dialog
            // closes, and it stays null if the dialog was cancelled.
            this._currMutcd = newMutcd;
            this._NewSign = new SignLibraryItemWindows(
                                bytePic,
                                newMutcd,
                                newDescr,
                                SignType.UserDefined,
                                newFuncCat,
                                newBackColor,
                                newLegColor,
                                newAux1Color,
                                newAux2Color,
                                newBoldSymbol,
                                newSheet
            );

            this.Close();
        }

        #endregion

    }
}
