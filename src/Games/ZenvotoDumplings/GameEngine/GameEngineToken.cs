namespace Games.ZenvotoDumplings.GameEngine
{
    /// <summary>
    /// Passed by the game engine to the parts it drives; only the engine makes one.
    /// </summary>
    public sealed class GameEngineToken
    {
        internal GameEngineToken()
        {
        }
    }
}
