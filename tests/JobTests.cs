/*
 * Drives the game's scenes through a text-command host and asserts on named scene objects, saved
 * PlayerPrefs values and animator flags to check each gameplay job end to end. The constructor
 * clears saved prefs, forces Android, an online network and finished ads, registers the scenes and
 * loads the main menu, so every test starts as a first launch at the menu. Tests then load a
 * level, play commands such as clicks, taps, trigger enters and waits through Run, and read
 * objects back by name through O and C. Parallel runs are disabled because the platform, network,
 * ad result and prefs are shared static state.
 */
using System;
using System.IO;
using GooglePlayGames;
using TMPro;
using UnityEngine;
using UnityEngine.Monetization;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each of the game's jobs, run from the menu through the scenes as example/ lays them out, with its commands.
public class JobTests
{
    public JobTests()
    {
        // Wiping prefs first keeps counts, flags and purchases saved by an earlier test from
        // leaking in; the first BallStock test relies on an empty store to see the first-launch
        // value of 200.
        PlayerPrefs.DeleteAll();
        Application.platform = RuntimePlatform.Android;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // Rewarded ads default to a finished view. The second half of
        // RewardedAd_OfflineOrSkippedGivesNothing switches this static to Skipped, and this line
        // puts it back for the next test.
        ShowAdPlacementContent.result = ShowResult.Finished;
        Scenes.Register();
        Load("Main Scene");
    }

    /// <summary>
    /// Every load is followed by a 0.05 second wait, which the tests count on before they read the
    /// new scene's objects.
    /// </summary>
    static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Run("wait 0.05");
    }

    /// <summary>
    /// Commands go to Host.Run one at a time in the order given, so a list like "tap", "enter Hoop"
    /// plays out as one sequence.
    /// </summary>
    static void Run(params string[] commands)
    {
        foreach (string command in commands) Host.Run(command);
    }

    /// <summary>
    /// Looks up a scene object by name through Host.Named; C then takes a component of type T from
    /// that object.
    /// </summary>
    static GameObject O(string name) => Host.Named(name);

    static T C<T>(string name) => O(name).GetComponent<T>();

    // A later launch with this many balls saved
    static void Balls(int count)
    {
        // A "1stPlay" value of 2 marks the launch as not the first, so the saved ballCount is
        // loaded rather than the first-launch 200.
        PlayerPrefs.SetInt("1stPlay", 2);
        PlayerPrefs.SetInt("ballCount", count);
    }

    // The store's answer to a paid purchase, which only a test gives
    static void BuyNoAds()
    {
        // Hands a purchase event for product id "noads" straight to ProcessPurchase. The tests
        // then expect noAdsBought to be saved as 2 and the main scene to be loaded.
        IAPManager.Instance.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition { id = "noads" })));
        Run("wait 0.05");
    }

    /// <summary>
    /// Reads a bool parameter from the named object's Animator.
    /// </summary>
    static bool Flag(string character, string name) => C<Animator>(character).GetBool(name);

    [Fact]
    public void BallStock_FirstLaunchSaves200AndLaterLaunchesKeepTheCount()
    {
        Load("Level 1");
        Assert.Equal(200, PlayerPrefs.GetInt("ballCount"));
        // Overwriting the saved count before the next load shows that later launches read 120 back
        // instead of resetting to 200.
        PlayerPrefs.SetInt("ballCount", 120);
        Load("Level 2");
        Assert.Equal("120", C<TextMeshProUGUI>("Ball Count").text);
        Assert.Equal(120, PlayerPrefs.GetInt("ballCount"));
    }

    /// <summary>
    /// A saved 250 is cut down to 200 and a saved -5 is raised to 0. Both the component's field and
    /// the saved pref must hold the clamped value.
    /// </summary>
    [Theory]
    [InlineData(250, 200)]
    [InlineData(-5, 0)]
    public void BallStock_ClampsTheLoadedCountAndSavesIt(int saved, int kept)
    {
        Balls(saved);
        Load("Level 1");
        Assert.Equal(kept, C<BallCount>("Ball Count").ballCount);
        Assert.Equal(kept, PlayerPrefs.GetInt("ballCount"));
    }

    [Fact]
    public void Round_StartRunsTheTimerAndEndsAtSixtySeconds()
    {
        Load("Level 1");
        Run("click Timer.StartGame");
        Assert.False(O("Start Panel").activeSelf);
        Assert.True(O("Restart Button").activeSelf && O("Settings Button").activeSelf);
        // Halfway through the 60 second round, the TextMeshPro timer reads as minutes ("0:30") and
        // the legacy text as seconds ("30"). At 60 seconds the timer reads "01:00", the ball rack
        // hides and the score card shows.
        Run("wait 30");
        Assert.StartsWith("0:30", C<TextMeshProUGUI>("Timer").text);
        Assert.StartsWith("30", C<Text>("Timer Text").text);
        Assert.True(O("Basket Balls").activeSelf);
        Assert.False(O("Score Card").activeSelf);
        Run("wait 30");
        Assert.Equal("01:00", C<TextMeshProUGUI>("Timer").text);
        Assert.False(O("Basket Balls").activeSelf);
        Assert.True(O("Score Card").activeSelf);
    }

    [Fact]
    public void Throw_ATapThrowsTheNextBallOnlyOnceTheRoundHasStarted()
    {
        Load("Level 1");
        // A tap before StartGame must not throw a ball.
        Run("tap");
        Assert.False(O("Ball 1").activeSelf);
        Run("click Timer.StartGame", "tap");
        Assert.True(O("Ball 1").activeSelf);
        // A thrown ball is non-kinematic and moving along +z, and each tap activates the next ball
        // in order.
        Assert.False(C<Rigidbody>("Ball 1").isKinematic);
        Assert.True(C<Rigidbody>("Ball 1").velocity.z > 0);
        Assert.False(O("Ball 2").activeSelf);
        Run("tap");
        Assert.True(O("Ball 2").activeSelf);
    }

    [Fact]
    public void Basket_ScoresCheersAndTheCharactersDanceByStreak()
    {
        Load("Level 1");
        GoalArea goal = C<GoalArea>("Hoop");
        Run("click Timer.StartGame", "tap", "enter Hoop");
        Assert.True(C<ShotBall>("Ball 1").scored);
        Assert.Equal(1, goal.score);
        Assert.Contains(C<PlayCheersMusic>("Crowd").crownCheers, c => c.isPlaying);
        Assert.Contains(C<PlayVictoryMusic>("Victory Music").victoryMusic, m => m.isPlaying);
        Assert.All(goal.confetti, c => Assert.True(c.isPlaying));
        Assert.True(Flag("Character 1", "Victory") && Flag("Character 2", "Victory"));
        // The Victory flags on both characters must clear within 0.5 seconds, before the next
        // basket.
        Run("wait 0.5");
        Assert.False(Flag("Character 1", "Victory") || Flag("Character 2", "Victory"));
        // Presetting the score picks the dance. For example, a score of 10 plus this basket makes
        // 11, and character 2 then gets ScoreAbove10 instead of Victory; the same holds for 20 and
        // 30.
        foreach (int streak in new[] { 10, 20, 30 })
        {
            goal.score = streak;
            Run("tap", "enter Hoop");
            Assert.True(Flag("Character 2", "ScoreAbove" + streak));
            Assert.False(Flag("Character 2", "Victory"));
            Run("wait 0.5");
        }
    }

    [Fact]
    public void Basket_ABallScoresOnce()
    {
        Load("Level 2");
        // The same ball leaving and re-entering the hoop must not count a second time.
        Run("click Timer.StartGame", "tap", "enter Hoop", "exit Hoop", "enter Hoop");
        Assert.Equal(1, C<GoalArea>("Hoop").score);
    }

    [Fact]
    public void Miss_AnUnscoredBallOnTheFloorResetsTheStreakAndStopsTheParty()
    {
        Load("Level 4");
        GoalArea goal = C<GoalArea>("Hoop");
        // In Level 4, a first ball scores, then a second ball lands on the floor unscored. The
        // score drops to 0, the victory music and confetti stop, and both characters get
        // BallMissed for under 0.5 seconds.
        Run("click Timer.StartGame", "tap", "enter Hoop", "wait 0.5", "tap", "enter Floor");
        Assert.Equal(0, goal.score);
        Assert.DoesNotContain(C<PlayVictoryMusic>("Victory Music").victoryMusic, m => m.isPlaying);
        Assert.All(goal.confetti, c => Assert.False(c.isPlaying));
        Assert.True(Flag("Character 1", "BallMissed") && Flag("Character 2", "BallMissed"));
        Run("wait 0.5");
        Assert.False(Flag("Character 1", "BallMissed"));

        // Level 3 also resets the score and confetti but raises no BallMissed flag on character 1.
        Load("Level 3");
        Run("click Timer.StartGame", "tap", "enter Hoop", "wait 0.5", "tap", "enter Floor");
        Assert.Equal(0, C<GoalArea>("Hoop").score);
        Assert.All(C<GoalArea>("Hoop").confetti, c => Assert.False(c.isPlaying));
        Assert.False(Flag("Character 1", "BallMissed"));
    }

    [Fact]
    public void Miss_AScoredBallOnTheFloorResetsNothing()
    {
        Load("Level 1");
        // A ball that already scored and then lands on the floor keeps the score at 1 and the
        // party running.
        Run("click Timer.StartGame", "tap", "enter Hoop", "enter Floor");
        Assert.Equal(1, C<GoalArea>("Hoop").score);
        Assert.All(C<GoalArea>("Hoop").confetti, c => Assert.True(c.isPlaying));
        Assert.False(Flag("Character 1", "BallMissed"));
    }

    [Fact]
    public void BallOut_CostsABallAndTheBallGoesBackToTheRack()
    {
        // Starting from 51 balls, losing one to the court edge saves 50. At 50 the reward ad
        // button appears, where it was hidden at 51.
        Balls(51);
        Load("Level 1");
        Run("wait 1");
        Assert.False(O("Reward Ad Button").activeSelf);
        Run("click Timer.StartGame", "tap", "exit Court Edge");
        Assert.Equal(50, PlayerPrefs.GetInt("ballCount"));
        Assert.True(O("Reward Ad Button").activeSelf);
        // An out ball sits under Thrown Balls. After 3 seconds it is back under Basket Balls,
        // inactive, with leftCourt cleared.
        Assert.Same(O("Thrown Balls").transform, O("Ball 1").transform.parent);
        Run("wait 3");
        Assert.False(O("Ball 1").activeSelf);
        Assert.Same(O("Basket Balls").transform, O("Ball 1").transform.parent);
        Assert.False(C<ShotBall>("Ball 1").leftCourt);

        // Losing the last ball (1 to 0) shows No More Balls and hides the rack.
        Balls(1);
        Load("Level 1");
        Run("click Timer.StartGame", "tap", "exit Court Edge");
        Assert.Equal(0, PlayerPrefs.GetInt("ballCount"));
        Assert.True(O("No More Balls").activeSelf);
        Assert.False(O("Basket Balls").activeSelf);
    }

    [Fact]
    public void BallOut_WithNoAdsBoughtTakesNoBall()
    {
        // With no-ads bought, a lost ball leaves the first-launch count of 200 untouched.
        BuyNoAds();
        Load("Level 1");
        Run("click Timer.StartGame", "tap", "exit Court Edge");
        Assert.Equal(200, PlayerPrefs.GetInt("ballCount"));
    }

    [Fact]
    public void ScoreCard_OffersTheAdAt100BallsOrFewer()
    {
        // The score card ad offer shows at 100 balls and stays hidden at 200.
        Balls(100);
        Load("Level 1");
        Run("click Timer.StartGame", "wait 61");
        Assert.True(O("Score Card Ad Offer").activeSelf);
        Assert.True(O("Rewards Text").activeSelf);
        Assert.True(O("Balls Left Text").activeSelf && O("Earn Balls Text").activeSelf);

        Balls(200);
        Load("Level 1");
        Run("click Timer.StartGame", "wait 61");
        Assert.False(O("Score Card Ad Offer").activeSelf);
        Assert.False(O("Rewards Text").activeSelf);
    }

    [Fact]
    public void ScoreCard_WithNoAdsBoughtHidesBothTexts()
    {
        BuyNoAds();
        Balls(150);
        Load("Level 1");
        Run("click Timer.StartGame", "wait 61");
        Assert.False(O("Balls Left Text").activeSelf || O("Earn Balls Text").activeSelf);
    }

    [Fact]
    public void RewardedAd_GivesBallsAndShowsTheReward()
    {
        // The reward is capped at 200 balls: 60 goes to 160 and shows "+100", then 160 goes to 200
        // and shows "+40", the amount actually added. The animation hides within 4.1 seconds.
        Balls(60);
        Load("Level 1");
        Run("click Admanager.ShowRewardAd");
        Assert.Equal(160, PlayerPrefs.GetInt("ballCount"));
        Assert.Equal("160", C<TextMeshProUGUI>("Ball Count").text);
        Assert.Equal("+100", C<TextMeshProUGUI>("Reward Anim").text);
        Assert.True(O("Reward Anim").activeSelf);
        Run("wait 4.1");
        Assert.False(O("Reward Anim").activeSelf);
        Run("click Admanager.ShowRewardAd");
        Assert.Equal(200, PlayerPrefs.GetInt("ballCount"));
        Assert.Equal("+40", C<TextMeshProUGUI>("Reward Anim").text);
    }

    [Fact]
    public void RewardedAd_OfflineOrSkippedGivesNothing()
    {
        Balls(60);
        Load("Level 1");
        // Offline, a failed-ad notice shows for under 2 seconds and the count stays at 60. A
        // skipped ad adds nothing and shows neither notice.
        Run("offline", "click Admanager.ShowRewardAd");
        Assert.True(O("Ad Failed Notice").activeSelf);
        Assert.Equal(60, PlayerPrefs.GetInt("ballCount"));
        Run("wait 2");
        Assert.False(O("Ad Failed Notice").activeSelf);

        ShowAdPlacementContent.result = ShowResult.Skipped;
        Run("online", "click Admanager.ShowRewardAd");
        Assert.Equal(60, PlayerPrefs.GetInt("ballCount"));
        Assert.False(O("Reward Anim").activeSelf || O("Ad Failed Notice").activeSelf);
    }

    [Fact]
    public void Restart_CountsThenShowsTheBannerTheReviewOrTheLoadingScreen()
    {
        Load("Level 2");
        // A restart counts both ad and review requests as 1 and shows the loading screen with
        // exactly one tip. The scene is still Level 2 after 1 second and becomes a different
        // level, build index 1 to 4, by 3.1 seconds.
        Run("click RestartScene.SceneReStart");
        Assert.Equal(1, PlayerPrefs.GetInt(Admanager.ShowAdCount));
        Assert.Equal(1, PlayerPrefs.GetInt(Admanager.ShowReviewRequestCount));
        Assert.True(O("Loading Screen").activeSelf);
        Assert.Single(C<LoadingScreenTips>("Loading Screen").tipTexts, t => t.activeSelf);
        Run("wait 1");
        Assert.True(O("Loading Icon").transform.eulerAngles.z > 0);
        Assert.Equal("Level 2", SceneManager.GetActiveScene().name);
        Run("wait 2.1");
        Assert.NotEqual("Level 2", SceneManager.GetActiveScene().name);
        Assert.InRange(SceneManager.GetActiveScene().buildIndex, 1, 4);

        // A banner count of 5 makes the restart show the banner with one ad active and reset the
        // count to 0.
        PlayerPrefs.SetInt(Admanager.ShowAllavikAdCount, 5);
        Load("Level 1");
        Run("click RestartScene.SceneReStart");
        Assert.True(O("Allavik Banner").activeSelf);
        Assert.Single(C<AllavikBannerAds>("Allavik Banner").BannerAds, b => b.gameObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt(Admanager.ShowAllavikAdCount));
        // Console output is captured around the banner click so the store link it writes can be
        // checked, then restored so later output is not swallowed.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Run("click Admanager.ShowAllavikBannerAds");
        Console.SetOut(console);
        Assert.Contains("play.google.com", output.ToString());

        PlayerPrefs.SetInt(Admanager.ShowAdCount, 0);
        // A review count of 14 makes the restart open the review panel instead of the loading
        // screen and reset that count to 0.
        PlayerPrefs.SetInt(Admanager.ShowReviewRequestCount, 14);
        Load("Level 1");
        Run("click RestartScene.SceneReStart");
        Assert.True(O("Review Panel").activeSelf);
        Assert.False(O("Loading Screen").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt(Admanager.ShowReviewRequestCount));
    }

    [Fact]
    public void Menu_PlaysTheTracksInTurnOpensSettingsAndPlayLoadsALevel()
    {
        Run("wait 45");
        // Tracks start 45 seconds in and change every 90 seconds. The loop runs to 8 so that the
        // step after track 8 checks the wrap: 8 % 8 + 1 = 1.
        for (int track = 0; track <= 8; track++)
        {
            Assert.True(C<AudioSource>("Track " + (track % 8 + 1)).isPlaying);
            Run("wait 90");
        }
        Run("click RestartScene.SettingsOptionsOn");
        Assert.True(O("Settings Menu").activeSelf);
        // Opening settings the first time sets no On flag. Only after Off does a later open set
        // On.
        Assert.False(Flag("Settings Menu", "On"));
        Run("click RestartScene.SettingsOptionsOff");
        Assert.True(Flag("Settings Menu", "Off"));
        Run("click RestartScene.SettingsOptionsOn");
        Assert.True(Flag("Settings Menu", "On"));
        Run("click RestartScene.SceneReStart", "wait 0.05");
        Assert.InRange(SceneManager.GetActiveScene().buildIndex, 1, 4);
    }

    [Fact]
    public void NoAds_TheStoreAnswersUnpaidAndAPurchaseHidesTheAds()
    {
        // Pressing the button in tests gets no paid answer from the store, so noAdsBought stays
        // below 2 and the ads remain.
        Run("click BuyNoAds.BuyNoAdsButton");
        Assert.NotEqual(2, PlayerPrefs.GetInt(IAPManager.noAdsBought));
        Assert.True(O("No Ads Button").activeSelf && O("Allavik Banner").activeSelf);
        Assert.False(O("Restore Button").activeSelf);
        BuyNoAds();
        Assert.Equal(2, PlayerPrefs.GetInt(IAPManager.noAdsBought));
        Assert.Equal("Main Scene", SceneManager.GetActiveScene().name);
        Assert.False(O("No Ads Button").activeSelf || O("Allavik Banner").activeSelf);

        PlayerPrefs.DeleteAll();
        // The restore button shows only on iPhone, and restoring returns to Main Scene.
        Application.platform = RuntimePlatform.IPhonePlayer;
        Load("Level 1");
        Assert.True(O("Restore Button").activeSelf);
        Run("click IAPManager.RestorePurchases", "wait 0.05");
        Assert.Equal("Main Scene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void StartUp_InitializesTheServicesForThePlatform()
    {
        // Start-up sets 60 fps, activates Play Games with an id token request and picks the
        // Monetization game id by platform.
        Assert.Equal(60, Application.targetFrameRate);
        Assert.True(PlayGamesPlatform.activated && PlayGamesPlatform.configuration.requestIdToken);
        Assert.Equal("YOUR_ANDROID_GAME_ID", Monetization.gameId);
        Application.platform = RuntimePlatform.IPhonePlayer;
        Load("Main Scene");
        Assert.Equal("YOUR_IOS_GAME_ID", Monetization.gameId);
    }

    [Fact]
    public void Sounds_ABallSoundsOnAllButTheStageAndSplashesInTheWater()
    {
        Load("Level 1");
        // A hit on the stage stays silent, while a hit on the floor plays the ball's sound.
        Run("click Timer.StartGame", "tap", "hit Stage");
        Assert.False(C<AudioSource>("Ball 1").isPlaying);
        Run("hit Floor");
        Assert.True(C<AudioSource>("Ball 1").isPlaying);
        // Entering water moves Splash 1 to the ball's position and plays both its particles and
        // its sound.
        Run("enter Water");
        Assert.True(C<ParticleSystem>("Splash 1").isPlaying && C<AudioSource>("Splash 1").isPlaying);
        Assert.Equal(O("Ball 1").transform.position, O("Splash 1").transform.position);
    }
}
