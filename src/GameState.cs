/// <summary>
/// The two states, home and pause, that GameMgr.GameState can hold.
/// </summary>
public enum GameState
{
    HOME,
    PAUSE
}
