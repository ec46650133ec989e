/*
 * Checks the menu scene through the host's commands, each test starting from GameTest's fresh
 * scene. Where a test saves PlayerPrefs first, it calls Open again so that the rebuilt scene's
 * Start reads them. Panels and buttons are judged by which Row objects are active, a button's use
 * by its Button, and the score by the GameScoreText text.
 */
using UnityEngine;
using Xunit;

/// <summary>The menu scene's jobs (GUIManager), the turntable and the back key.</summary>
public class MenuTests : GameTest
{
    [Fact]
    public void OpensWithSavedScoreAndSound()
    {
        PlayerPrefs.SetInt("GameScore", 700);
        PlayerPrefs.SetInt("sound", 2);
        Open();
        Assert.Equal("700", ScoreText);
        Assert.True(AudioListener.pause);
        Assert.Equal(new[] { "SoundBtn[1]" }, Shown("SoundBtn"));
    }

    [Fact]
    public void PlayAndSwipesShowEachVehicleWithItsButtonAndLock()
    {
        Do("Buttons Play");
        Assert.Equal(new[] { "Panels[4]", "Panels[5]", "Panels[8]" }, Shown("Panels"));
        // The prefix matches vehicles, vehiclesnNavBtn and VehicleSlectBtn in any case, in
        // creation order. The first vehicle shows only vehiclesnNavBtn[1] and its own select
        // button.
        Assert.Equal(new[] { "vehicles[0]", "vehiclesnNavBtn[1]", "VehicleSlectBtn[0]" }, Shown("vehicle"));
        Do("Vehicleselection SwipeRight");
        // For the second and third vehicles (n = 1, 2), the select button is VehicleSlectBtn[n]
        // and the lock is VehicleSlectBtn[n + 2]. The middle vehicle shows both navigation
        // buttons.
        Assert.Equal(new[] { "vehicles[1]", "vehiclesnNavBtn[0]", "vehiclesnNavBtn[1]", "VehicleSlectBtn[1]", "VehicleSlectBtn[3]" }, Shown("vehicle"));
        Do("Vehicleselection SwipeRight");
        Assert.Equal(new[] { "vehicles[2]", "vehiclesnNavBtn[0]", "VehicleSlectBtn[2]", "VehicleSlectBtn[4]" }, Shown("vehicle"));
        Do("Vehicleselection SwipeLeft", "Vehicleselection SwipeLeft");
        Assert.Equal(new[] { "vehicles[0]", "vehiclesnNavBtn[1]", "VehicleSlectBtn[0]" }, Shown("vehicle"));
    }

    [Fact]
    public void BuyingVehiclesSpendsScoreAndKeepsThemUsable()
    {
        PlayerPrefs.SetInt("GameScore", 30500);
        Open();
        Do("Buttons Play", "Vehicleselection SwipeRight", "UnlockBtn vehcile2");
        // Vehicle 2 costs 10000 (30500 down to 20500), and vehicle 3 costs 20000 (20500 down to
        // 500).
        Assert.Equal("20500", ScoreText);
        Assert.False(On("VehicleSlectBtn[3]"));
        Assert.True(Usable("VehicleSlectBtn[1]"));
        Do("Vehicleselection SwipeRight", "UnlockBtn vehcile3");
        Assert.Equal("500", ScoreText);
        Assert.False(On("VehicleSlectBtn[4]"));
        Assert.True(Usable("VehicleSlectBtn[2]"));

        // A rebuilt scene still shows both vehicles bought, so the purchase is kept in
        // PlayerPrefs.
        Open();
        Do("Buttons Play", "Vehicleselection SwipeRight");
        Assert.True(Usable("VehicleSlectBtn[1]"));
        Assert.False(On("VehicleSlectBtn[3]"));
        Do("Vehicleselection SwipeRight");
        Assert.True(Usable("VehicleSlectBtn[2]"));
        Assert.False(On("VehicleSlectBtn[4]"));
    }

    [Fact]
    public void SwipingBackToABoughtVehicleHidesTheOtherVehiclesLock()
    {
        PlayerPrefs.SetInt("GameScore", 10000);
        Open();
        Do("Buttons Play", "Vehicleselection SwipeRight", "UnlockBtn vehcile2", "Vehicleselection SwipeRight", "Vehicleselection SwipeLeft");
        // Back on the bought vehicle 2 after visiting vehicle 3, neither lock may stay shown; the
        // second half checks the same the other way round.
        Assert.Equal(new[] { "VehicleSlectBtn[1]" }, Shown("VehicleSlectBtn"));

        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("GameScore", 20000);
        Open();
        Do("Buttons Play", "Vehicleselection SwipeRight", "Vehicleselection SwipeRight", "UnlockBtn vehcile3", "Vehicleselection SwipeLeft", "Vehicleselection SwipeRight");
        Assert.Equal(new[] { "VehicleSlectBtn[2]" }, Shown("VehicleSlectBtn"));
    }

    [Fact]
    public void BuyingWithTooLittleScoreShowsTheMessageAndSpendsNothing()
    {
        // One short of vehicle 2's price. VehicleSlectBtn[5] shows as the message, a swipe hides
        // it, and the locks stay.
        PlayerPrefs.SetInt("GameScore", 9999);
        Open();
        Do("Buttons Play", "Vehicleselection SwipeRight", "UnlockBtn vehcile2");
        Assert.True(On("VehicleSlectBtn[5]"));
        Assert.True(On("VehicleSlectBtn[3]"));
        Do("Vehicleselection SwipeRight");
        Assert.False(On("VehicleSlectBtn[5]"));
        Do("UnlockBtn vehcile3");
        Assert.True(On("VehicleSlectBtn[5]"));
        Assert.False(Usable("VehicleSlectBtn[2]"));
        Assert.Equal(9999, PlayerPrefs.GetInt("GameScore"));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    public void ChoosingAVehicleOpensLevelSelectionWithLevelOne(int prado)
    {
        Do("Buttons Play", "PradoSelection Prado" + prado);
        Assert.Equal(new[] { "Panels[1]", "Panels[5]", "Panels[6]", "Panels[7]" }, Shown("Panels"));
        Assert.Empty(Shown("vehicles["));
        Assert.Equal(new[] { "1" }, UsableLevels());
        // The chosen vehicle's number is kept in a static for the level scene.
        Assert.Equal(prado, GUIManager.PradoSelected);
    }

    [Fact]
    public void ChoosingALevelShowsLoadingThenLoadsItAfterTheDelay()
    {
        Do("Buttons Play", "PradoSelection Prado1", "Onlvlselect 2");
        Assert.Equal(new[] { "Panels[3]", "Panels[5]", "Panels[6]", "Panels[7]" }, Shown("Panels"));
        // Onlvlselect already ran one frame, so the load comes after more than 4.6 and by 5.1
        // seconds.
        Do("wait 4.5");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Do("wait 0.5");
        Assert.Equal("Levels", Application.loadedLevelName);
        Assert.Equal(new[] { "levels[1]" }, Shown("levels"));
    }

    [Theory]
    [InlineData("Buttons Back Button")]
    [InlineData("back")]
    public void BackReturnsToTheMainPanelWithTheScoreRedrawn(string back)
    {
        // The score changes after the menu drew it, so the assertion checks that going back reads
        // it again.
        Do("Buttons Play", "PradoSelection Prado1");
        PlayerPrefs.SetInt("GameScore", 300);
        // The bare back command calls a public method named back; it is not the Escape key.
        Do(back);
        Assert.Equal(new[] { "Panels[0]", "Panels[5]", "Panels[6]", "Panels[7]" }, Shown("Panels"));
        Assert.Equal("300", ScoreText);
    }

    [Fact]
    public void QuitDialogOpensClosesAndQuits()
    {
        Do("Buttons Quit");
        Assert.True(On("Panels[2]"));
        Assert.False(On("Panels[0]"));
        Do("Buttons no");
        Assert.False(On("Panels[2]"));
        Assert.True(On("Panels[0]"));
        Do("Buttons yes");
        Assert.True(Player.Quit);
    }

    [Fact]
    public void SoundButtonsTurnAudioOffAndOnAndTheChoiceHoldsInTheLevel()
    {
        Assert.Equal(new[] { "SoundBtn[0]" }, Shown("SoundBtn"));
        Do("sound Soundon");
        // Soundon pauses the listener and Soundoff resumes it, and the button shown swaps each
        // time.
        Assert.True(AudioListener.pause);
        Assert.Equal(new[] { "SoundBtn[1]" }, Shown("SoundBtn"));
        Do("sound Soundoff");
        Assert.False(AudioListener.pause);
        Assert.Equal(new[] { "SoundBtn[0]" }, Shown("SoundBtn"));
        Assert.Equal(3, PlayerPrefs.GetInt("sound"));
        Do("sound Soundon");
        // Unpausing by hand lets the last assertion show the level scene pausing audio again from
        // the saved choice.
        AudioListener.pause = false;
        ToLevel("Prado1", 1);
        Assert.True(AudioListener.pause);
    }

    [Fact]
    public void RateUsAndTheOtherGameOpenTheirStorePages()
    {
        Do("RateUs", "Gif1");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.offroadpark", log.ToString());
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.bowshooter", log.ToString());
    }

    [Fact]
    public void FreeCashAsksForARewardedAd()
    {
        Do("rewarded");
        Assert.True(GUIManager.FreeCash);
        Assert.Contains("ShowRewardedUnityApplovinNew requested", log.ToString());
    }

    [Fact]
    public void TurntableTurnsTwentyDegreesPerScaledSecondAtHalfSpeed()
    {
        float before = O("Turntable").transform.rotation.eulerAngles.y;
        Do("wait 1");
        Assert.Equal(0.5f, Time.timeScale);
        // The menu sets timeScale to 0.5. Ten frames of 0.1 s give 0.5 scaled seconds, and at 20
        // degrees per scaled second the turntable turns 10 degrees, compared to three decimals.
        Assert.Equal(before + 10, O("Turntable").transform.rotation.eulerAngles.y, 3);
    }

    [Fact]
    public void BackKeyQuitsWhenStartAppDoesNotTakeIt()
    {
        // Escape reads as released for one frame. onBackPressed returns false, and the test
        // expects the game to quit.
        Do("key Escape");
        Assert.True(Player.Quit);
    }
}
