/*
 * Sets Instance in Awake and holds the game state plus a static restart flag.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public static bool isRestart;
    public GameState GameState;
    private void Awake() {
        Instance=this;
    }
}
