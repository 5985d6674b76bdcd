// Plays the Unity engine's part: builds the scenes, sends Start and Update, feeds the player's hand.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using BeltezaGames;

/// <summary>
/// Main and the tests rely on this order: index 0 is the player, 1 the camera, and 2 onwards the
/// clouds.
/// </summary>
public static class Program
{
    /// <summary>
    /// Holds the objects already sent Start. It is static, so it outlives each call to Frame and
    /// every test in the process, and an object gets Start only once.
    /// </summary>
    static HashSet<GameObject> started=new();

    /// <summary>
    /// Each AddComponent runs Awake at once, so every manager's Instance is set before this
    /// returns. Calling it again replaces the instances and writes 500 coins afresh.
    /// </summary>
    public static void BuildManagers() {
        new GameObject("GameManager").AddComponent<GameManager>();
        GameObject sound=new GameObject("SoundManager");
        sound.AddComponent<AudioSource>();
        SoundManager soundManager=sound.AddComponent<SoundManager>();
        soundManager.unlock=new AudioClip{name="unlock"};
        soundManager.button=new AudioClip{name="button"};
        new GameObject("CoinManager").AddComponent<CoinManager>().Coins=500;
        // Builds nine characters, Character0 to Character8, priced i × 100. Character0 costs 0 and
        // so counts as unlocked, and Character8 costs 800. The names feed CharacterInfo's saved
        // unlock keys.
        new GameObject("CharacterManager").AddComponent<CharacterManager>().characters=Enumerable.Range(0,9).Select(i=>{
            GameObject character=new GameObject("Character"+i);
            character.AddComponent<SpriteRenderer>().sprite=new Sprite();
            character.AddComponent<CharacterInfo>().characterPrice=i*100;
            return character;
        }).ToArray();
    }

    // The player, the camera, then three clouds.
    public static GameObject[] BuildGameplay() {
        GameObject player=new GameObject("Player");
        player.AddComponent<PlayerController>();
        GameObject camera=new GameObject("Camera");
        camera.transform.position=new Vector3(0,0,-10);
        // Set looks up a private instance field by name, so CameraController needs a field called
        // player.
        Set(camera.AddComponent<CameraController>(),"player",player);
        // Places clouds 5, 15 and 20 units from the origin. Each name embeds its position, as in
        // Cloud(5, 0, 0).
        return new[]{player,camera}.Concat(new[]{new Vector3(5,0,0),new Vector3(0,15,0),new Vector3(-20,0,0)}.Select(position=>{
            GameObject cloud=new GameObject("Cloud"+position);
            cloud.transform.position=position;
            cloud.AddComponent<CloudController>();
            return cloud;
        })).ToArray();
    }

    public static CharacterShop BuildShop() {
        // Builds one template button with a fixed child order: Character 0, Coin 1, Outline 2, and
        // Tag 3 with Lock 0 and Price 1 under it. Tag and the tests reach these by index.
        GameObject button=new GameObject("CharacterButton");
        button.AddComponent<Button>();
        button.AddComponent<CharacterButtonInfo>();
        Child(button,"Character").AddComponent<Image>();
        Child(button,"Coin");
        Child(button,"Outline").SetActive(false);
        GameObject tag=Child(button,"Tag");
        tag.AddComponent<Image>();
        Child(tag,"Lock");
        Child(tag,"Price").AddComponent<Text>();
        CharacterShop shop=new GameObject("Panel").AddComponent<CharacterShop>();
        Set(shop,"characterButton",button);
        // The tests expect a 50-unit swipe to leave the page as it is and a 100-unit swipe to turn
        // it.
        Set(shop,"swipeThreshold",50f);
        Set(shop,"swipeSmoothing",1f);
        // The coin text sits on the panel itself, which is where Main and the tests read it.
        Set(shop,"totalCoinsTxt",shop.gameObject.AddComponent<Text>());
        return shop;
    }

    // On each active object and its children: Start on the first frame, then Update.
    public static void Frame(params GameObject[] roots) {
        // Walks depth first, parent before children. An inactive object is skipped together with
        // its whole subtree.
        foreach(GameObject gameObject in roots.Where(o=>o.activeSelf)){
            // HashSet.Add returns false for an object already present, so Start goes out on the
            // first frame only, and Update follows it in that same frame.
            if(started.Add(gameObject)){
                gameObject.SendMessage("Start");
            }
            gameObject.SendMessage("Update");
            // childCount is read on each pass, so children added by a Start or Update during this
            // frame are visited too.
            for(int i=0;i<gameObject.transform.childCount;i++){
                Frame(gameObject.transform.GetChild(i).gameObject);
            }
        }
    }

    // A press at x 0 and, a frame later, a release at x dx.
    public static void Swipe(float dx,params GameObject[] roots) {
        // Each flag is cleared after its frame, so GetMouseButtonDown and GetMouseButtonUp read
        // true for exactly one frame. With dx -100 the press is at x 0 and the release at x -100.
        Input.mousePosition=Vector3.zero;
        Input.mouseDown=true;
        Frame(roots);
        Input.mouseDown=false;
        Input.mousePosition=new Vector3(dx,0,0);
        Input.mouseUp=true;
        Frame(roots);
        Input.mouseUp=false;
    }

    /// <summary>
    /// Reads commands until input ends. A blank line splits into nothing, FirstOrDefault gives null
    /// and no case runs, just as for an unknown word.
    /// </summary>
    public static void Main() {
        BuildManagers();
        GameObject[] gameplay=BuildGameplay();
        CharacterShop shop=BuildShop();
        // The shop comes last, so the gameplay objects update before it in each frame.
        GameObject[] roots=gameplay.Append(shop.gameObject).ToArray();
        Frame(roots);
        Console.WriteLine($"shop page {shop.currentSetIndex}, coins {shop.GetComponent<Text>().text}, selected {CharacterManager.Instance.SelectedIndex}, tags: "+string.Join(" ",Enumerable.Range(0,9).Select(i=>Tag(shop.transform.GetChild(i)))));
        for(string line;(line=Console.ReadLine())!=null;){
            string[] words=line.Split(' ',StringSplitOptions.RemoveEmptyEntries);
            switch(words.FirstOrDefault()){
                case "move":
                    gameplay[0].transform.position=new Vector3(float.Parse(words[1]),float.Parse(words[2]),0);
                    Frame(roots);
                    Console.WriteLine($"camera {gameplay[1].transform.position}, clouds on: "+string.Join(" ",gameplay.Skip(2).Where(c=>c.activeSelf).Select(c=>c.name)));
                    break;
                case "swipe":
                    Swipe(float.Parse(words[1]),roots);
                    Console.WriteLine($"page {shop.currentSetIndex}, panel x {shop.GetComponent<RectTransform>().anchoredPosition.x}");
                    break;
                case "tap":
                    Transform tapped=shop.transform.GetChild(int.Parse(words[1]));
                    // Runs the click listeners as a press would, then a frame lets Update redraw.
                    tapped.GetComponent<Button>().onClick.Invoke();
                    Frame(roots);
                    Console.WriteLine($"coins {CoinManager.Instance.Coins}, selected {CharacterManager.Instance.SelectedIndex}, tag {Tag(tapped)}");
                    break;
                case "back":
                    shop.BackBtn();
                    Frame(roots);
                    break;
            }
        }
    }

    /// <summary>
    /// Reads the Tag at child 3 and then the Price at its child 1, per BuildShop's layout.
    /// </summary>
    public static string Tag(Transform button) => button.GetChild(3).GetChild(1).GetComponent<Text>().text;

    static GameObject Child(GameObject parent,string name) {
        GameObject child=new GameObject(name);
        // Children keep the order they were added in, which every index-based lookup depends on.
        child.transform.SetParent(parent.transform);
        return child;
    }

    // As the engine's scene loader sets private serialized fields.
    static void Set(object script,string field,object value) => script.GetType().GetField(field,BindingFlags.Instance|BindingFlags.NonPublic).SetValue(script,value);
}
