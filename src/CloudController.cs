/*
 * Each frame, while playing or not restarting, deactivates this cloud once it is 20 or more units
 * from the player.
 */
using UnityEngine;

public class CloudController : MonoBehaviour
{
    private void Update() {
        if(GameManager.Instance.GameState==GameState.Playing || !GameManager.isRestart){
            float distance=Vector2.Distance(transform.position,PlayerController.Instance.transform.position);
            if(distance>=20f)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
