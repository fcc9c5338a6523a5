/*
 * Progress of one track; None, the zero value, is the default.
 */
namespace iPodRip.model.ripper
{
    public enum TrackStatusEnum
    {
        None,
        Queued,
        Ripping,
        Completed
    }
}
