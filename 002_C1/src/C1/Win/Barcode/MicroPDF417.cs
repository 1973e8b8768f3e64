namespace C1.Win.Barcode
{
}
