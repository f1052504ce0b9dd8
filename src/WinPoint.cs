/*
 * When a collider on the player layer enters this trigger, marks the game as won and switches that
 * Player to its win state.
 */
using UnityEngine;

public class WinPoint : MonoBehaviour
{
    private void Start()
    {
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Data.self.playerLayer)
        {
            Player player = other.GetComponent<Player>();
            Data.self.isGameWin = true;
            player.SetWinState();
        }
    }
}
