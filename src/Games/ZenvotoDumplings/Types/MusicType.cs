/*
 * MusicManager builds each clip path from these names, so renaming a value means renaming its clip
 * asset too.
 */
namespace Games.ZenvotoDumplings.Types
{
    public enum MusicType
    {
        BackgroundMusic,
        EmptySpaceTap,
        DumplingFallsIntoThePan,
        TimerTap,
        GoldenDumplingTap,
        DumplingTap,
        CollectableObjectInGlowArea,
        CollectableObjectTap,
        MaskShowGlowHelper,
        MaskMoveAside
    }
}
