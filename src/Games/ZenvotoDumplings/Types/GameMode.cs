namespace Games.ZenvotoDumplings.Types
{
    /// <summary>
    /// DumplingsGame: dumplings pop up to be tapped into the pan. Challenge_1x1: the wanted object
    /// is found behind masks and put into its cell.
    /// </summary>
    public enum GameMode
    {
        DumplingsGame,
        Challenge_1x1
    }
}
