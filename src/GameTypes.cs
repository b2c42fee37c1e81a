/// <summary>
/// Records which mode is running. LevelManager sets it to Levels when it wakes.
/// </summary>
public class GameTypes {

	//manage the game instance instead ofthe levelmanager
	public static GameType currentGameType;

	public enum GameType{
		Endless,
		Levels,
		PaperPets
	}
}
