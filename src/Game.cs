/// <summary>
/// Holds the one GameManager of the whole run; every script reaches the game through it.
/// </summary>
public static class Game {
	public static GameManager Manager = new GameManager();
}
