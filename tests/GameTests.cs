/*
 * Checks the game scripts against the engine imitation. xUnit makes a fresh instance for each
 * test, whose constructor wipes PlayerPrefs, clears the restart flag, captures console output and
 * rebuilds the managers with 500 coins. Gameplay tests build a new scene, place the player and run
 * one frame. Shop tests build the shop, run its first frame, then swipe or tap and read the
 * buttons through Show. Program's started set is not reset, so each test works on newly built
 * objects.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using BeltezaGames;
using Xunit;

// One class, as the tests share the engine's static state.
public class GameTests
{
    StringWriter output=new StringWriter();

    public GameTests() {
        // DeleteAll must come first, so the 500 coins land in an empty store and no unlock flag or
        // selected index carries over from another test.
        PlayerPrefs.DeleteAll();
        GameManager.isRestart=false;
        Console.SetOut(output);
        Program.BuildManagers();
    }

    [Fact]
    public void BulletCountIsSavedAndReadBack() {
        DataController.ChangeBulletCount(3);
        DataController.ChangeBulletCount(2);
        // With the fire count at 0, the total is expected to be the saved 3 + 2 = 5.
        DataController.bulletFireCount=0;
        Assert.Equal(5,DataController.GetBulletCount());
    }

    [Fact]
    public void ShieldStartsAtLevelOneAndAddsFiveALevel() {
        // The first read is expected both to return 1 and to store the key.
        Assert.Equal(1,DataController.Get_ST_Level());
        Assert.True(PlayerPrefs.HasKey("ST_LEVEL_KEY"));
        DataController.Increase_ST_Level(2);
        // Raising level 1 by 2 gives level 3, and 3 × 5 = 15.
        Assert.Equal(15f,DataController.GetShieldTime());
    }

    [Fact]
    public void TurningSpeedStaysAtItsMaximum() {
        DataController.Increase_TS_Level(1);
        Assert.Equal((20,500f),(DataController.Get_TS_Level(),DataController.GetTurningSpeed()));
    }

    [Fact]
    public void CameraFollowsThePlayerAndKeepsItsZ() {
        // With the player at (3, 4), the camera is expected to take that x and y and keep its z of
        // -10.
        Assert.Equal("(3, 4, -10)",Move(3,4)[1].transform.position.ToString());
    }

    [Fact]
    public void CloudsTwentyOrMoreUnitsAwaySwitchOff() {
        // With the player at the origin, the clouds 5 and 15 away stay on and the one 20 away goes
        // off.
        Assert.Equal(new[]{true,true,false},Move(0,0).Skip(2).Select(cloud=>cloud.activeSelf));
    }

    [Fact]
    public void CameraAndCloudsRestWhenRestartingAfterGameOver() {
        GameManager.Instance.GameState=GameState.GameOver;
        GameManager.isRestart=true;
        // After game over with a restart, the camera is expected to stay at the origin even though
        // the player is at (3, 4), and nothing is switched off.
        GameObject[] gameplay=Move(3,4);
        Assert.Equal("(0, 0, -10)",gameplay[1].transform.position.ToString());
        Assert.All(gameplay,o=>Assert.True(o.activeSelf));
    }

    [Fact]
    public void ShopOpensOnTheSelectedCharactersPage() {
        // Character1 costs 100, which leaves 400 of the 500 coins, the value the coin text is
        // expected to show.
        CharacterManager.Instance.characters[1].GetComponent<CharacterInfo>().Unlock();
        CharacterManager.Instance.SelectedIndex=6;
        CharacterShop shop=OpenShop();
        Vector2 slot=shop.transform.GetChild(6).GetComponent<RectTransform>().anchoredPosition;
        Assert.Equal((380f,-100f,1,"400"),(slot.x,slot.y,shop.currentSetIndex,shop.GetComponent<Text>().text));
        // Show gives the tag text, then whether the coin, the lock and the outline are on.
        Assert.Equal("Unlocked False False False",Show(shop,1));
        Assert.Equal(Color.green,shop.transform.GetChild(1).GetChild(3).GetComponent<Image>().color);
        Assert.Equal("600 True True True",Show(shop,6));
    }

    [Fact]
    public void SwipesTurnPagesWithinBounds() {
        CharacterShop shop=OpenShop();
        // Each pair is a swipe and the page expected after it: -50 stays on page 0, each -100
        // moves on until page 2 holds, and each +100 walks back until page 0 holds. The panel's x
        // is expected at -480 per page.
        foreach((float dx,int page) in new[]{(-50f,0),(-100f,1),(-100f,2),(-100f,2),(100f,1),(100f,0),(100f,0)}){
            Program.Swipe(dx,shop.gameObject);
            Assert.Equal((page,-480f*page),(shop.currentSetIndex,shop.GetComponent<RectTransform>().anchoredPosition.x));
        }
    }

    [Fact]
    public void TapsBuyOrSelectCharacters() {
        CharacterShop shop=OpenShop();
        Tap(shop,1);
        // Character8 costs 800, more than the 400 left after Character1, so it stays locked.
        Tap(shop,8);
        Assert.Equal("Unlocked False False False",Show(shop,1));
        Assert.Equal(("400","800 True True False"),(shop.GetComponent<Text>().text,Show(shop,8)));
        // Tapping the owned Character1 again selects it, and the frame lets the outline move from
        // Character0 to it.
        Tap(shop,1);
        Program.Frame(shop.gameObject);
        Assert.Equal((1,"Unlocked False False True","Unlocked False False False"),(CharacterManager.Instance.SelectedIndex,Show(shop,1),Show(shop,0)));
        // The purchase's unlock clip is expected to be the first thing printed.
        Assert.StartsWith("plays unlock",output.ToString());
    }

    [Fact]
    public void BackButtonLoadsGameplay() {
        OpenShop().BackBtn();
        Assert.Equal("plays button\nloads scene Gameplay\n",output.ToString());
    }

    /// <summary>
    /// Builds a new scene each time, so these fresh objects receive Start in their single frame.
    /// </summary>
    static GameObject[] Move(float x,float y) {
        GameObject[] gameplay=Program.BuildGameplay();
        gameplay[0].transform.position=new Vector3(x,y,0);
        Program.Frame(gameplay);
        return gameplay;
    }

    static CharacterShop OpenShop() {
        CharacterShop shop=Program.BuildShop();
        Program.Frame(shop.gameObject);
        return shop;
    }

    /// <summary>
    /// Only invokes the listeners and runs no frame.
    /// </summary>
    static void Tap(CharacterShop shop,int index) => shop.transform.GetChild(index).GetComponent<Button>().onClick.Invoke();

    // The tag's text; whether the coin, lock and outline are on.
    static string Show(CharacterShop shop,int index) {
        Transform button=shop.transform.GetChild(index);
        bool On(Transform child) => child.gameObject.activeSelf;
        return string.Join(" ",Program.Tag(button),On(button.GetChild(1)),On(button.GetChild(3).GetChild(0)),On(button.GetChild(2)));
    }
}
