using UnityEngine;

namespace BeltezaGames
{
    public class CharacterManager : MonoBehaviour
    {
        public static CharacterManager Instance;
        public GameObject[] characters;
        // Saved, so the choice holds after the shop loads Gameplay.
        public int SelectedIndex {
            get { return PlayerPrefs.GetInt("SelectedIndex",0); }
            set { PlayerPrefs.SetInt("SelectedIndex",value); }
        }
        private void Awake() {
            Instance=this;
        }
    }
}
