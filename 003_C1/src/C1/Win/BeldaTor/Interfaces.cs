namespace C1.Win.BeldaTor
{
}
