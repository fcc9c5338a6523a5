/*
 * Ripping destination; the welcome window picks Folder when its folder option is checked.
 */
namespace iPodRip.model.ripper
{
    public enum RipToEnum
    {
        iTunes,
        Folder
    }
}
