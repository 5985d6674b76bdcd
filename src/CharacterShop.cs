/*
 * Builds a paged character shop. Start spawns one button per character, four per page in a 2x2
 * grid, and fills in each button's sprite, price and unlocked state. Update turns horizontal mouse
 * swipes into a page index and eases the container toward that page. Clicking a button either
 * selects an unlocked character and shows its outline, or tries to unlock it and refreshes the
 * button and the coin total. Button children are read by position: 0 sprite, 1 coin icon, 2
 * outline, 3 price panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using BeltezaGames;

public class CharacterShop : MonoBehaviour
{
    [SerializeField, Tooltip("Button Prefab")]
    private GameObject characterButton;
    [SerializeField, Tooltip("Minimum distance to register a swipe")]
    private float swipeThreshold;
    [SerializeField, Tooltip("Factor to smoothen the swipe transition")]
    private float swipeSmoothing;
    [SerializeField, Tooltip("Reference to the total coins")]
    private Text totalCoinsTxt;
    /// <summary>
    /// Highest page index, raised in Start as buttons are placed; swipes cannot move past it.
    /// </summary>
    public   int setIndex=0;
    public int currentSetIndex;

    /// <summary>
    /// Horizontal distance between pages, used both to place buttons and to scroll the container.
    /// </summary>
    private float screenWidth=480f;

    private Vector3 touchStartPos;
    private Vector3 touchEndPos;
    private Vector2 finalPosition;
    private RectTransform rect;

    private void Start() {
        totalCoinsTxt.text=CoinManager.Instance.Coins.ToString();
        // Opens on the page holding the selected character; for example, index 6 gives page 1.
        currentSetIndex=CharacterManager.Instance.SelectedIndex/4;

        rect=GetComponent<RectTransform>();

        for(int i=0;i<CharacterManager.Instance.characters.Length;i++){
            GameObject character=Instantiate(characterButton,Vector3.zero,Quaternion.identity,transform);
            // Copied so each listener keeps its own index rather than sharing the loop variable.
            int index=i;
            character.GetComponent<Button>().onClick.AddListener(()=>
                CharacterButtonOnClick(index,character)
            );
            character.GetComponent<CharacterButtonInfo>().charIndex=index;

            // This is the button's own RectTransform, not the container's field of the same name.
            RectTransform rect=character.GetComponent<RectTransform>();
            int slot=i%4;
            int page=i/4;

            // Slots form a 2x2 grid at ±100 around each page's centre; for example, i=5 is slot 1
            // on page 1, placed at (580,100).
            switch(slot){
                case 0:
                    rect.anchoredPosition=new Vector2(-100+(page*screenWidth),100);
                    break;
                   case 1:
                    rect.anchoredPosition=new Vector2(100+(page*screenWidth),100);
                    break;
                     case 2:
                    rect.anchoredPosition=new Vector2(-100+(page*screenWidth),-100);
                    break;
                     case 3:
                    rect.anchoredPosition=new Vector2(100+(page*screenWidth),-100);
                    break;
            }

            Image image=character.transform.GetChild(0).GetComponent<Image>();
            GameObject characterObj=CharacterManager.Instance.characters[i];
            image.sprite=characterObj.GetComponent<SpriteRenderer>().sprite;
            CharacterInfo characterInfo=characterObj.GetComponent<CharacterInfo>();
            Text text=character.transform.GetChild(3).GetChild(1).GetComponent<Text>();
            text.text=characterInfo.characterPrice.ToString();

            if(characterInfo.IsUnlocked){
                character.transform.GetChild (3).GetComponent<Image> ().color = Color.green;
                character.transform.GetChild (3).GetChild (0).gameObject.SetActive (false);
                text.text="Unlocked";
                GameObject coin=character.transform.GetChild(1).gameObject;
                coin.SetActive(false);
            }
            if(i==CharacterManager.Instance.SelectedIndex){
                GameObject outline=character.transform.GetChild(2).gameObject;
                outline.SetActive(true);
            }
            if(page>setIndex){
                setIndex=page;
            }
        }

    }

    private void Update() {
        if(Input.GetMouseButtonDown(0)){
            touchStartPos=Input.mousePosition;
        }
        if(Input.GetMouseButtonUp(0)){
            touchEndPos=Input.mousePosition;
            if(Mathf.Abs(touchEndPos.x-touchStartPos.x)>swipeThreshold){
                // A leftward swipe moves to the next page, and a rightward one moves to the
                // previous page.
                if(touchEndPos.x-touchStartPos.x<0){
                    if(currentSetIndex<setIndex){
                        currentSetIndex++;
                    }
                }else{
                    if(currentSetIndex>0){
                        currentSetIndex--;
                    }
                }
            }
        }

        finalPosition=new Vector2(-currentSetIndex*screenWidth,0);
        // Each frame covers the swipeSmoothing fraction of the remaining distance to the page
        // target at -currentSetIndex*480.
        rect.anchoredPosition=Vector2.Lerp(rect.anchoredPosition,finalPosition,swipeSmoothing);

    }

    public void CharacterButtonOnClick(int index,GameObject characterButton){
        SoundManager.Instance.PlaySound(SoundManager.Instance.unlock,true);
        GameObject character=CharacterManager.Instance.characters[index];
        CharacterInfo characterInfo=character.GetComponent<CharacterInfo>();

        // Other buttons' outlines are hidden by their CharacterButtonInfo once SelectedIndex
        // changes.
        if(characterInfo.IsUnlocked){
            GameObject outline=characterButton.transform.GetChild(2).gameObject;
            outline.SetActive(true);
            CharacterManager.Instance.SelectedIndex=index;
        }else if(!characterInfo.IsUnlocked&&characterInfo.Unlock()){
            characterButton.transform.GetChild (3).GetComponent<Image> ().color = Color.green;
            Text text=characterButton.transform.GetChild(3).GetChild(1).GetComponent<Text>();
            text.text="Unlocked";
            characterButton.transform.GetChild(3).GetChild(0).gameObject.SetActive(false);
            totalCoinsTxt.text=CoinManager.Instance.Coins.ToString();
            GameObject coin=characterButton.transform.GetChild(1).gameObject;
            coin.SetActive(false);
        }
    }

    public void BackBtn(){
        SoundManager.Instance.PlaySound(SoundManager.Instance.button,true);
        SceneManager.LoadScene("Gameplay");
    }
    
}
