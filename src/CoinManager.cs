/*
 * Keeps the coin total in PlayerPrefs under "Coins", default 0, behind an Instance set in Awake.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour
{
    public static CoinManager Instance;
    public int Coins {
        get { return PlayerPrefs.GetInt("Coins",0); }
        set { PlayerPrefs.SetInt("Coins",value); }
    }
    private void Awake() {
        Instance=this;
    }
}
