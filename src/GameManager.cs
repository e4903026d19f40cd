/*
 * Holds the game state and the player ball. It places the ball at the start point, frees its
 * Rigidbody and enters IN_GAME on a menu click, and puts the ball back at the start when gameOver
 * is called.
 */
using UnityEngine;

public enum GameStates
{
    MAIN_MENU,
    IN_GAME
}

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public GameStates gameState;
    public MyPlayer player;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        player.resetPosition(new Vector3(0, 1.8f, -20));
    }

    void Update()
    {
        if (gameState == GameStates.MAIN_MENU && Input.GetMouseButtonDown(0))
        {
            player.GetComponent<Rigidbody>().isKinematic = false;
            gameState = GameStates.IN_GAME;
        }
    }

    public void gameOver(bool won)
    {
        Debug.Log("Game over, won: " + won);
        player.resetPosition(new Vector3(0, 1.8f, -20));
    }
}
