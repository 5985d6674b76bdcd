using UnityEngine;
using Xunit;

// One class, as the tests share the engine's static state.
public class GameTests
{
    public GameTests() {
        PlayerPrefs.DeleteAll();
    }

    [Fact]
    public void BulletCountIsSavedAndReadBack() {
        DataController.ChangeBulletCount(3);
        DataController.ChangeBulletCount(2);
        DataController.bulletFireCount=0;
        Assert.Equal(5,DataController.GetBulletCount());
    }

    [Fact]
    public void ShieldStartsAtLevelOneAndAddsFiveALevel() {
        Assert.Equal(1,DataController.Get_ST_Level());
        Assert.True(PlayerPrefs.HasKey("ST_LEVEL_KEY"));
        DataController.Increase_ST_Level(2);
        Assert.Equal(15f,DataController.GetShieldTime());
    }

    [Fact]
    public void TurningSpeedStaysAtItsMaximum() {
        DataController.Increase_TS_Level(1);
        Assert.Equal((20,500f),(DataController.Get_TS_Level(),DataController.GetTurningSpeed()));
    }
}
