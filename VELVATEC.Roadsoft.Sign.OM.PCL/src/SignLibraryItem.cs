using System;
using System.ComponentModel;

namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>
    /// An entry of the sign library (SIGN_MUTCD): a code with its description, type, colors and
    /// image bytes.
    /// </summary>
    public class SignLibraryItem : INotifyPropertyChanged, IDisposable
    {
        protected SignLibraryItem() { }

        public SignLibraryItem(byte[] image, string mutcdCode, string description, SignType signType, FunctionalClass functionClass,
            BackgroundColor backColor, LegendColor legColor, LegendColor auxColor1, LegendColor auxColor2, bool boldSymbol, SheetShape sheetShape)
        {
            _Image = image;
            MUTCDCode = mutcdCode;
            MUTCDDescription = description;
            Type = signType;
            FunctionalCategory = functionClass;
            BackgroundColor = backColor;
            LegendColor = legColor;
            AuxColor1 = auxColor1;
            AuxColor2 = auxColor2;
            BoldSymbol = boldSymbol;
            SheetShape = sheetShape;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private byte[] _Image;
        public byte[] Image
        {
            get { return _Image; }
            set
            {
                if (_Image != value)
                {
                    _Image = value;
                    OnPropertyChanged("Image");
                }
            }
        }

        public string MUTCDCode { get; set; }
        public string MUTCDDescription { get; set; }
        public SignType Type { get; set; }
        public FunctionalClass FunctionalCategory { get; set; }
        public BackgroundColor BackgroundColor { get; set; }
        public LegendColor LegendColor { get; set; }
        public LegendColor AuxColor1 { get; set; }
        public LegendColor AuxColor2 { get; set; }
        public bool BoldSymbol { get; set; }
        public SheetShape SheetShape { get; set; }

        private SignLibraryItem _Stored;

        /// <summary>Whether a new image was given since the edit began.</summary>
        [Browsable(false)]
        public bool ImageUpdated { get; set; }

        /// <summary>Keeps the current values, so that ChangesPending can compare with them.</summary>
        public void BeginEdit()
        {
            _Stored = (SignLibraryItem)MemberwiseClone();
            ImageUpdated = false;
        }

        /// <summary>Whether the entry changed since BeginEdit.</summary>
        public bool ChangesPending()
        {
            return ImageUpdated || (_Stored != null && DetailsState.Differs(this, _Stored));
        }

        /// <summary>Saves the entry with its image.</summary>
        public void EndEdit()
        {
            DAL.OMDAL.SignLibraryItem.Save(this, Image);
            _Stored = null;
            ImageUpdated = false;
        }

        /// <summary>The number of inventory signs that use the code mutcd.</summary>
        public static int CountOfSignsUsingCode(string mutcd)
        {
            return DAL.OMDAL.SignLibraryItem.CountOfSignsUsingCode(mutcd);
        }

        /// <summary>Removes the code mutcd from the library.</summary>
        public static void DeleteMUTCD(string mutcd)
        {
            DAL.OMDAL.SignLibraryItem.Delete(mutcd);
        }

        /// <summary>Whether the library already holds the code mutcd.</summary>
        public static bool MutcdExists(string mutcd)
        {
            return DAL.OMDAL.SignLibraryItem.MutcdExists(mutcd);
        }

        [Browsable(false)]
        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && !IsDisposed)
            {
                _Image = null;
                IsDisposed = true;
            }
        }
    }
}
