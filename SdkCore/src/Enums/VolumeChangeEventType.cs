/*
 * Kinds of volume change passed to detection handlers; numbering starts at 1, so the default zero
 * names none.
 */
namespace Sdk.Core.Enums
{
    public enum VolumeChangeEventType
    {
        Inserted = 1,
        Removed = 2,
        Mount = 3,
        Unmount = 4
    }
}
