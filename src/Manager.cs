/*
 * Battle state that outlives a scene: gameOver (the battle is lost), victory (the enemy castle
 * fell) and the count of enemies killed.
 */
public class Manager
{
	public static bool gameOver;

	public static bool victory;

	public static int enemiesKilled;
}
