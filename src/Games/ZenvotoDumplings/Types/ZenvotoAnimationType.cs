/*
 * MusicManager loads each voice clip by this name, so renaming a value means renaming its clip
 * asset too.
 */
namespace Games.ZenvotoDumplings.Types
{
    public enum ZenvotoAnimationType
    {
        ZenvotoIdle1,
        ZenvotoIdle2,
        ZenvotoIdle3,
        ZenvotoIdle4,
        ZenvotoFunny1,
        ZenvotoFunny2,
        ZenvotoFunny3,
        ZenvotoFunny4,
        ZenvotoSad1,
        ZenvotoSad2,
        ZenvotoSad3,
        ZenvotoSad4
    }
}
