/*
 * Each frame, hides this shop button's outline child whenever its character is not the currently
 * selected one.
 */
using UnityEngine;
using BeltezaGames;

public class CharacterButtonInfo : MonoBehaviour
{
    public int charIndex;
    void Update()
    {
        if(charIndex!=CharacterManager.Instance.SelectedIndex){
            GameObject outline=transform.GetChild(2).gameObject;
            outline.SetActive(false);
        }
    }
}
