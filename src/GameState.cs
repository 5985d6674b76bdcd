/// <summary>
/// Lists the two game states; Playing, as value 0, is a GameState field's default.
/// </summary>
public enum GameState { Playing, GameOver }
