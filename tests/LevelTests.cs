/*
 * Drives the level scene with the host's own commands. ToLevel plays through the menu and waits
 * six seconds, which is past the delayed scene load. Each test then enters triggers, clicks panel
 * buttons and waits. It checks the GamePAnel objects shown, the vehicle and the camera,
 * Time.timeScale, the saved GameScore and Unlock, and the native ads.
 */
using UnityEngine;
using Xunit;

/// <summary>The level scene's jobs (Gamemanager), the way back to the menu, and the ads.</summary>
public class LevelTests : GameTest
{
    [Theory]
    [InlineData("Prado1", 0)]
    [InlineData("Prado2", 1)]
    [InlineData("Prado3", 2)]
    public void ChosenVehicleStandsAtTheSpawnPointFollowedByTheCamera(string prado, int car)
    {
        // Level 3 is levels[2], and its child 0 is the Spawn point. PradoN is Prado[N-1], and it
        // must be the only vehicle left active.
        ToLevel(prado, 3);
        var spawn = O("levels[2]").transform.GetChild(0);
        var chosen = O($"Prado[{car}]").transform;
        Assert.Equal(new[] { $"Prado[{car}]" }, Shown("Prado"));
        Assert.Equal(spawn.position, chosen.position);
        Assert.Equal(spawn.rotation, chosen.rotation);
        // The camera follows the chosen car's own transform.
        Assert.Same(chosen, GameObject.FindGameObjectWithTag("target").GetComponent<RCC_Camera>().playerCar);
    }

    [Fact]
    public void ControlSwitchCyclesSteeringWheelAccelerometerNeither()
    {
        ToLevel("Prado1", 1);
        var settings = RCC_Settings.Instance;
        Do("ControlSwitch");
        // Starting from wheel steering, each press moves on: accelerometer, then neither, then the
        // wheel again.
        Assert.Equal((false, true), (settings.useSteeringWheelForSteering, settings.useAccelerometerForSteering));
        Do("ControlSwitch");
        Assert.Equal((false, false), (settings.useSteeringWheelForSteering, settings.useAccelerometerForSteering));
        Do("ControlSwitch");
        Assert.Equal((true, false), (settings.useSteeringWheelForSteering, settings.useAccelerometerForSteering));
    }

    [Fact]
    public void PauseAndResume()
    {
        ToLevel("Prado1", 1);
        Do("Pause");
        Assert.Equal(new[] { "GamePAnel[2]", "GamePAnel[5]" }, Shown("GamePAnel"));
        Assert.Equal(0.0001f, Time.timeScale);
        Do("Resume");
        Assert.Equal(new[] { "GamePAnel[3]", "GamePAnel[5]" }, Shown("GamePAnel"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void FinishShowsTheWaitPanelThenCompletesWith500More()
    {
        // Completing a level adds 500, so 9500 becomes 10000.
        PlayerPrefs.SetInt("GameScore", 9500);
        ToLevel("Prado1", 1);
        Do("enter Finish");
        Assert.Equal(new[] { "GamePAnel[3]", "GamePAnel[4]", "GamePAnel[5]" }, Shown("GamePAnel"));
        Do("wait 3.8");
        Assert.False(On("GamePAnel[0]"));
        // The completion panel comes between the two waits, about four seconds after the finish
        // frame.
        Do("wait 0.4");
        Assert.Equal(new[] { "GamePAnel[0]", "GamePAnel[4]", "GamePAnel[5]" }, Shown("GamePAnel"));
        Assert.Equal(10000, PlayerPrefs.GetInt("GameScore"));
        Assert.Equal(0.0001f, Time.timeScale);
    }

    [Fact]
    public void FailShowsTheFailPanelAfterTwoSeconds()
    {
        ToLevel("Prado1", 1);
        Do("enter Fail", "wait 1.8");
        Assert.False(On("GamePAnel[1]"));
        Do("wait 0.4");
        Assert.Equal(new[] { "GamePAnel[1]", "GamePAnel[5]" }, Shown("GamePAnel"));
        Assert.Equal(0.0001f, Time.timeScale);
    }

    [Fact]
    public void NextLevelReturnsToLevelSelectionWithTheNextLevelUsable()
    {
        ToLevel("Prado1", 1);
        // Goes Home from the pause panel and reaches level 1 again, so the completed run starts
        // from a menu scene that the level scene loaded.
        Do("Pause", "Home", "wait 1");
        ToLevel("Prado1", 1);
        Do("enter Finish", "wait 5", "nextlevel", "wait 0.2");
        Assert.Equal(new[] { "Panels[1]", "Panels[5]", "Panels[6]", "Panels[7]" }, Shown("Panels"));
        // Completing level 1 saves Unlock 1, and levels up to Unlock plus one become usable.
        Assert.Equal(new[] { "1", "2" }, UsableLevels());
        Assert.Equal(1, PlayerPrefs.GetInt("Unlock"));
    }

    [Fact]
    public void HomeAfterACompletedLevelOpensTheMainPanelAndStillUnlocks()
    {
        ToLevel("Prado1", 2);
        Do("enter Finish", "wait 5", "Home", "wait 0.2");
        Assert.Equal(new[] { "Panels[0]", "Panels[5]", "Panels[6]", "Panels[7]" }, Shown("Panels"));
        Assert.Equal(2, PlayerPrefs.GetInt("Unlock"));
    }

    [Fact]
    public void ReplayingAnEarlierLevelDoesNotLowerUnlock()
    {
        PlayerPrefs.SetInt("Unlock", 3);
        ToLevel("Prado1", 1);
        Do("enter Finish", "wait 5", "nextlevel", "wait 0.2");
        // Unlock keeps the larger value, and 3 still makes levels 1 to 4 usable.
        Assert.Equal(3, PlayerPrefs.GetInt("Unlock"));
        Assert.Equal(new[] { "1", "2", "3", "4" }, UsableLevels());
    }

    [Fact]
    public void RestartReloadsTheSameLevelWithTheSameVehicle()
    {
        // With Prado2 on level 4, levels[3] and Prado[1] must come back after the reload.
        ToLevel("Prado2", 4);
        Do("enter Fail", "wait 3", "Restart", "wait 0.2");
        Assert.Equal(new[] { "GamePAnel[3]", "GamePAnel[5]" }, Shown("GamePAnel"));
        Assert.Equal(new[] { "levels[3]" }, Shown("levels"));
        Assert.Equal(new[] { "Prado[1]" }, Shown("Prado"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void NativeAdsCloseWhileNoResultOrPausePanelIsUp()
    {
        ToLevel("Prado1", 1);
        Do("Pause", "wait 1");
        Assert.True(AdsManager.Instance.largeOpen && AdsManager.Instance.smallOpen);
        Do("Resume");
        Assert.False(AdsManager.Instance.largeOpen || AdsManager.Instance.smallOpen);
    }

    [Theory]
    [InlineData(0, true)]
    [InlineData(1, false)]
    public void AdsAreAskedForOnlyWhileRemoveadsIsZero(int removeads, bool ads)
    {
        PlayerPrefs.SetInt("removeads", removeads);
        // Cleared before Open, so the assertion below shows whether this menu opened the large
        // native ad.
        AdsManager.Instance.largeOpen = false;
        Open();
        Assert.Equal(ads, AdsManager.Instance.largeOpen);
        void Step(bool natives, params string[] lines)
        {
            // Reads only the log written by these commands. A request line contains requested, and
            // opened appears only when a native ad goes from closed to open.
            int from = log.ToString().Length;
            Do(lines);
            Assert.Equal(ads, log.ToString()[from..].Contains("requested"));
            Assert.Equal(ads && natives, log.ToString()[from..].Contains("opened"));
        }
        // Only the quit dialog, the pause panel and the result panels are expected to open native
        // ads.
        Step(true, "Buttons Quit");
        Step(false, "Buttons no", "back");
        Step(false, "Buttons Play", "PradoSelection Prado1", "Onlvlselect 1");
        Step(true, "wait 6", "Pause");
        Step(true, "Resume", "enter Fail", "wait 3");
        Step(true, "Restart", "wait 0.2", "enter Finish", "wait 5");
    }
}
