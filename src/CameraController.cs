/*
 * Each frame, while playing or not restarting, moves the camera to the player's x and y, keeping
 * its own z.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    [SerializeField]
    private GameObject player;
    private void Update() {
        if(GameManager.Instance.GameState==GameState.Playing || !GameManager.isRestart){
            Vector3 newPosition=new Vector3(player.transform.position.x,player.transform.position.y,transform.position.z);
            transform.position=newPosition;
        }
    }
}
