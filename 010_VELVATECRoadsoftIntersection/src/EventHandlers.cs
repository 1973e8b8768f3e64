/*
 * Declares three internal event delegates; two pass a sender and arguments, while the update
 * delegate passes only arguments.
 */
namespace VELVATEC.Roadsoft.Intersection
{
    internal delegate void FlashSegmentOnMinimapRequestedEventHandler(object sender, FlashSegmentOnMinimapRequestedEventArgs e);
    internal delegate void PrintIntersectionRequestedEventHandler(object sender, PrintIntersectionRequestedEventArgs e);
    internal delegate void UpdateIntersectionEventHandler(UpdateIntersectionEventArgs e);
}
