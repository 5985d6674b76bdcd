/*
 * Prices a character and buys it. A price of 0 or a saved flag for the object's name means
 * unlocked, and Unlock spends the price only when coins suffice.
 */
using UnityEngine;

public class CharacterInfo : MonoBehaviour
{
    public int characterPrice;
    public bool IsUnlocked {
        get { return characterPrice==0||PlayerPrefs.GetInt(gameObject.name+"Unlocked",0)==1; }
    }
    public bool Unlock(){
        if(CoinManager.Instance.Coins<characterPrice){
            return false;
        }
        CoinManager.Instance.Coins-=characterPrice;
        PlayerPrefs.SetInt(gameObject.name+"Unlocked",1);
        return true;
    }
}
