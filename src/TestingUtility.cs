/// <summary>
/// Switches for testing a build; all of them are off in the game.
/// </summary>
public class TestingUtility
{
    public static readonly TestingUtility Instance = new TestingUtility();

    public bool UnlimitedHints = false;
}
