/*
 * Reasons a ripping run stops; None, the zero value, is the default.
 */
namespace iPodRip.model.ripper
{
    public enum StopReasonEnum
    {
        None,
        Cancelled,
        Completed,
        Error,
        Expired,
        NotConfigured,
        ConnectTimeout,
        ConnectFailed
    }
}
