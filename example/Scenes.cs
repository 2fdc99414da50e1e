/*
 * Builds each scene's objects in code when the engine loads it. Register fills the build list with
 * name and layout pairs in build order: the menu at index 0 and the four levels after it. The menu
 * and every level start with Common, which builds the shared ad, purchase, loading and restart
 * objects and returns the Admanager so the caller can wire further fields. The levels share one
 * generic layout and differ only in the character controller type and the number of characters.
 * Objects join Engine.objects as they are constructed, so creation order is the order in which
 * Start and Update run.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The five scenes in build order, laid out with the game's components wired as the inspector would.
/// Blank objects stand for art, and silent clips for sounds.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Clearing first keeps a second Register from duplicating entries and shifting build
        // indexes.
        Engine.buildList.Clear();
        Engine.buildList.Add(("Main Scene", MainScene));
        // The type argument is the controller that the level's characters carry; GoalArea reaches
        // it only through messages sent by method name.
        Engine.buildList.Add(("Level 1", () => Level<Level1CharAnimController>(2)));
        Engine.buildList.Add(("Level 2", () => Level<Level2CharAnimController>(2)));
        Engine.buildList.Add(("Level 3", () => Level<Level3CharAnimController>(1)));
        Engine.buildList.Add(("Level 4", () => Level<Level4CharAnimController>(2)));
    }

    /// <summary>
    /// A new object is already active, so SetActive(true) returns early and calls no Awake here.
    /// Engine.Load enables every active object after the layout has finished, when all fields are
    /// wired.
    /// </summary>
    static GameObject New(string name, GameObject parent = null, bool active = true)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent?.transform;
        o.SetActive(active);
        return o;
    }

    // Objects named name 1..count under parent, switched off
    static GameObject[] Many(string name, int count, GameObject parent = null) =>
        Enumerable.Range(1, count).Select(i => New(name + " " + i, parent, false)).ToArray();

    /// <summary>
    /// The clip has only a length, so isPlaying stays true for that many seconds after Play.
    /// </summary>
    static AudioSource Sound(GameObject o, float seconds)
    {
        AudioSource source = o.AddComponent<AudioSource>();
        source.clip = new AudioClip { length = seconds };
        return source;
    }

    static void MainScene()
    {
        Admanager adman = Common();
        // After IAP: its Start runs last, so a saved purchase hides the ads that CheckProd shows without a receipt
        New("Ad Free").AddComponent<BuyNoAds>().adfree = new[] { New("No Ads Button"), adman.restorePurchase, adman.allavikBannerAds };
        // Eight tracks of 90 seconds each, none of them parented, so each is active on its own.
        New("Music").AddComponent<MainSceneMusicPlayer>().music = Many("Track", 8).Select(t => Sound(t, 90)).ToArray();
        New("Menu").AddComponent<MonetizationInitialize>();
    }

    // What the menu and the levels share
    static Admanager Common()
    {
        New("Internet").AddComponent<InternetChecker>();
        // The banner starts off; its eight images are children that Many also switches off, so
        // they stay hidden even when the banner is shown.
        GameObject banner = New("Allavik Banner", null, false);
        AllavikBannerAds bannerAds = banner.AddComponent<AllavikBannerAds>();
        banner.AddComponent<Image>();
        bannerAds.BannerAds = Many("Android Banner", 4, banner).Select(o => o.AddComponent<Image>()).ToArray();
        bannerAds.iPhoneBannerAds = Many("iPhone Banner", 4, banner).Select(o => o.AddComponent<Image>()).ToArray();

        Admanager adman = New("Ads").AddComponent<Admanager>();
        adman.allavikBannerAds = banner;
        adman.restorePurchase = New("Restore Button");
        adman.reviewRequestAds = New("Review Panel", null, false);
        adman.failedToLoadAds = New("Ad Failed Notice", null, false);
        adman.noMoreBallsLeft = New("No More Balls", null, false);
        adman.awardText = New("Reward Anim", null, false).AddComponent<TextMeshProUGUI>();
        // The reward animation and the award text are the same object, so switching one on shows
        // the other.
        adman.rewardAnim = adman.awardText.gameObject;
        New("IAP").AddComponent<IAPManager>();

        GameObject loading = New("Loading Screen", null, false);
        // The tips are children of the loading screen, which starts off, so they are inactive in
        // the hierarchy whatever their own state.
        loading.AddComponent<LoadingScreenTips>().tipTexts = Many("Tip", 4, loading);
        // Under an inactive parent, RotateLoading gets no Start or Update until the loading screen
        // is switched on.
        New("Loading Icon", loading).AddComponent<RotateLoading>().rotateSpeed = 180;
        RestartScene restart = New("Scene Control").AddComponent<RestartScene>();
        restart.loadingScreenTips = loading;
        restart.SettingsMenu = New("Settings Menu", null, false);
        restart.SettingsMenu.AddComponent<Animator>();
        return adman;
    }

    /// <summary>
    /// The new() constraint is needed because AddComponent creates T itself.
    /// </summary>
    static void Level<T>(int characters) where T : MonoBehaviour, new()
    {
        Admanager adman = Common();
        adman.rewardsText = New("Rewards Text");
        GameObject rack = New("Basket Balls");
        GameObject thrown = New("Thrown Balls");
        // Five balls, all switched off: Shooter throws the first inactive one, so at most five can
        // be in flight.
        GameObject[] balls = Many("Ball", 5, rack);
        foreach (GameObject ball in balls)
        {
            ball.tag = "bBall";
            // Each ball starts kinematic, in the rack.
            ball.AddComponent<Rigidbody>().isKinematic = true;
            ball.AddComponent<Collider>();
            ball.AddComponent<ShotBall>();
            Destroy destroy = ball.AddComponent<Destroy>();
            destroy.time = 3;
            // realParent is the rack, while DeactivationTrigger below gets a separate Thrown Balls
            // parent.
            destroy.realParent = rack;
            ball.AddComponent<PlayAudio>().clip = Sound(ball, 0.5f);
        }
        Shooter shooter = New("Shooter").AddComponent<Shooter>();
        shooter.basketBalls = rack;
        shooter.balls = balls;
        shooter.throwForce = 8;
        // The stub's forward is (0, 0, 1), so a throw with throwForce 8 gets a velocity of (0, 0,
        // 8).
        shooter.transform.position = new Vector3(0, 1.5f, -4);
        New("Stage").tag = "Stage";

        // Characters are named Character 1 to n and each gets an Animator beside its controller;
        // GoalArea reaches them through this same array.
        GameObject[] people = Enumerable.Range(1, characters).Select(i => New("Character " + i)).ToArray();
        foreach (GameObject person in people)
        {
            person.AddComponent<Animator>();
            person.AddComponent<T>();
        }
        New("Crowd").AddComponent<PlayCheersMusic>().crownCheers = Enumerable.Range(1, 4).Select(i => Sound(New("Cheer " + i), 2)).ToArray();
        // Two victory clips of 8 seconds each; GoalArea plays one chosen at random for each
        // basket.
        New("Victory Music").AddComponent<PlayVictoryMusic>().victoryMusic = new[] { Sound(New("Victory 1"), 8), Sound(New("Victory 2"), 8) };
        GoalArea goal = New("Hoop").AddComponent<GoalArea>();
        goal.characters = people;
        goal.confetti = new[] { New("Confetti 1").AddComponent<ParticleSystem>(), New("Confetti 2").AddComponent<ParticleSystem>() };
        New("Floor").AddComponent<FloorTrigger>();
        WaterSplashTrigger water = New("Water").AddComponent<WaterSplashTrigger>();
        // Each splash object holds both a particle system and a sound, so index i of both arrays
        // refers to the same splash.
        GameObject[] splashes = { New("Splash 1"), New("Splash 2") };
        water.waterSplash = splashes.Select(s => s.AddComponent<ParticleSystem>()).ToArray();
        water.waterSplashAudio = splashes.Select(s => Sound(s, 1)).ToArray();

        DeactivationTrigger court = New("Court Edge").AddComponent<DeactivationTrigger>();
        court.parent = thrown;
        court.basketBalls = rack;
        court.noMoreBallsLeft = adman.noMoreBallsLeft;
        // The reward ad button starts on, unlike the no-balls notice that comes from Admanager and
        // starts off.
        court.adsButtonWhenBelow50 = New("Reward Ad Button");

        GameObject clock = New("Timer");
        clock.AddComponent<TextMeshProUGUI>();
        // The Timer component shares its object with the TextMeshProUGUI it can read through
        // GetComponent.
        Timer timer = clock.AddComponent<Timer>();
        timer.panel = New("Start Panel");
        timer.restartButton = New("Restart Button", null, false);
        timer.settings = New("Settings Button", null, false);
        // A level builds its own "No Ads Button", since Common makes none; Host.Named returns the
        // first object with a given name.
        timer.adFreeButton = New("No Ads Button");
        timer.basketBalls = rack;
        // The score card starts off, and the children made under it below stay hidden with it.
        GameObject card = timer.scoreCard = New("Score Card", null, false);
        card.AddComponent<ScoreCardAdsCheck>().rewardsAd = New("Score Card Ad Offer", card, false);
        card.AddComponent<AdLimitWhenMax>();
        BallTextCheck texts = card.AddComponent<BallTextCheck>();
        texts.text1 = New("Balls Left Text", card);
        texts.text2 = New("Earn Balls Text", card);
        GameObject timerText = New("Timer Text");
        timerText.AddComponent<Text>();
        timerText.AddComponent<DestroyTimerText>();
        GameObject ballCount = New("Ball Count");
        ballCount.AddComponent<TextMeshProUGUI>();
        ballCount.AddComponent<BallCount>();
        // As in the menu, this is created last; in a level its list also holds the reward ad
        // button and the rewards text.
        New("Ad Free").AddComponent<BuyNoAds>().adfree =
            new[] { timer.adFreeButton, adman.restorePurchase, court.adsButtonWhenBelow50, adman.rewardsText, adman.allavikBannerAds };
    }
}
