/*
 * The three answers to a ripping failure: abort, retry or skip.
 */
namespace iPodRip.model.ripper
{
    public enum FailureResponseEnum
    {
        Abort,
        Retry,
        Skip
    }
}
