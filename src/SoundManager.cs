/*
 * Is reached through Instance, set in Awake, and plays each clip once through the same object's
 * AudioSource.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    public AudioClip unlock;
    public AudioClip button;
    private void Awake() {
        Instance=this;
    }
    public void PlaySound(AudioClip clip,bool oneShot){
        GetComponent<AudioSource>().PlayOneShot(clip);
    }
}
