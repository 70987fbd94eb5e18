/*
 * Game-over screen. Init records where each fly-in object sits by default, notes which one is the
 * restart button, keeps the crystal text as a format string and subscribes to model changes. A
 * normal Show fills in the scores and lets ProcessBigCircles pick at most one balloon: a hero
 * purchase, a rewarded video, a random gift, or otherwise an enlarged restart button. It then
 * lifts the objects above the screen and eases them back down. A fast Show snaps them into place.
 * Update wobbles three icons continuously.
 */
using System.Collections;
using UnityEngine;
using System;
using GameHelpers.Localize;
using Assets.Rafting3d.Scripts.Models;
using Assets.Rafting3d.Scripts.Models.Missions;
using Assets.Rafting3d.Scripts.Models.GameDesignData;
using Assets.Rafting3d.Scripts.Signals.ViewSignals;
using GameAnalyticsSDK;
using Assets.Rafting3d.Scripts.Views;
using Assets.Rafting3d.Scripts.Views.UI;
using System.Linq;
using UnityEngine.UI;

public class GameOverUIView : UINode
{
    [SerializeField] private GameObject ButtonShopIcon;
    [SerializeField] private Animator videoShownAnimator;

    [SerializeField]
    private Image lastheroOpened;

    [SerializeField] private ParticleSystem emitter;

    [SerializeField] private GameOverBaloonControllable gameOverBaloonControl;

    /// <summary>
    /// Distance above its default position at which each object starts before it falls in.
    /// </summary>
    private const float objectsYPaddingInHide = 1400;


    /// <summary>
    /// Starts at 0, while the shop timer starts at 0.33 and the video timer at 0.46, so the three
    /// icons wobble out of phase.
    /// </summary>
    float rotationTimerShare;

    private bool afterShowAnimShown;
    /// <summary>
    /// Set each time the game state becomes Game and cleared by the first gift click, so each run
    /// grants at most one gift.
    /// </summary>
    private bool mayGiftBeGiven;

    public Text score;
    public Text bestScore;
    public Text scoreLabel;
    public Text bestScoreLabel;

    public Text crystalsForHero;

    public Animation Animat;
    public AnimationClip AnimationWave;
    public AnimationClip AnimationWaweDef;

    public RectTransform[] ObjectsToHideManually;
    public Vector2[] ObjectsToHideDefPosition;
    public Animator newHeroAnimator;

    [SerializeField]
    private RectTransform RestartGameButtonTransform;
    /// <summary>
    /// Stays 0 if the restart button is not in ObjectsToHideManually; ProcessBigCircles then edits
    /// the first object's position.
    /// </summary>
    int restartPositionsIndex;
    private string crystalsForHeroKey;

    [Inject] public UISignals.ChangeUIStateSignal ChangeUIStateSignal { get; set; }

    [Inject] public UISignals.OpenShareSignal OpenShareSignal { get; set; }

    [Inject] public UISignals.RemoveAdsSignal RemoveAdsSignal { get; set; }

    [Inject] public UISignals.RestartGameSignal RestartGameSignal { get; set; }

    [Inject] public UISignals.GoToMenuSignal EndGameSignal { get; set; }

    [Inject] public GameStateModelBase GameStateModel { get; set; }

    [Inject] public UISignals.PlayAudioSignal AudioSignal { get; set; }

    [Inject] public IGarageModel GarageModel { get; set; }

	[Inject] public IMissionsDataModel MissionsDataModel { get; set; }

    [Inject] public IDesignDataModel DesignDataModel { get; set; }

    [Inject] public ViewTryChangeCrystalsCountSignal ViewTryChangeCrystalsCountSignal { get; set; }

    [Inject] public IHeroSelectionModel HeroSelectionModel { get; set; }

    [Inject] public UISignals.CompleteMissionShownSignal ShownSignal { get; set; }

    [Inject] public UISignals.PressedRewardedVideoSignal PressedRewardedVideoSignal { get; set; }

    [Inject] public UISignals.OpenViralLinkSignal OpenViralLinkSignal { get; set; }
    [Inject] public UISignals.VideoRewardReceivedSignal VideoRewardReceivedSignal { get; set; }

    [Inject] public UISignals.PlayAudioSignal PlayAudioSignal { get; set; }

    [PostConstruct]
    public void Init()
    {
        // Captures the positions as laid out in the scene; later code moves objects relative to
        // these and ProcessBigCircles edits only the restart entry.
        ObjectsToHideDefPosition = new Vector2[ObjectsToHideManually.Length];
        for (int i = 0; i < ObjectsToHideManually.Length; i++)
        {
            ObjectsToHideDefPosition[i] = ObjectsToHideManually[i].anchoredPosition;

            if (RestartGameButtonTransform == ObjectsToHideManually[i])
                restartPositionsIndex = i;
        }

        // The text as authored becomes the format; its {0} placeholder, if present, receives the
        // crystal count.
        crystalsForHeroKey = crystalsForHero.text;

        GameStateModel.LastHeroOpenedByButton.ValueChangedEvent += ChangeOpenIcon;
        GameStateModel.CurrentUIState.ValueChangedEvent += OnScreenStateChanged;
        GameStateModel.CrystalsCount.ValueChangedEvent += OnCrystalsChanged;
        GameStateModel.CurrentGameState.ValueChangedEvent += OnGameStateChanged;
        // Fills the text once now, because the handler otherwise runs only after the count
        // changes.
        OnCrystalsChanged();

        VideoRewardReceivedSignal.AddListener(RewardReceived);

    }


    [ContextMenu("RewardReceived")]
    void RewardReceived()
    {
        // Rewards that arrive while this screen is inactive are dropped.
        if (!gameObject.activeInHierarchy)
            return;

		// The coroutine runs on the balloon controller, but its delayed blow sound is started on
		// this view.
		gameOverBaloonControl.StartCoroutine(StartGivingReward());
	}

    void OnGameStateChanged()
    {
        if (GameStateModel.CurrentGameState.Value == GameState.Game)
            mayGiftBeGiven = true;
    }

    IEnumerator StartGivingReward()
    {
        StartCoroutine(PlayBlowSound(0.9f));

        gameOverBaloonControl.ShowBaloon(BaloonType.AfterRewardedVideoCircle);
        emitter.Play();
        yield return null;
    }

    void OnCrystalsChanged()
    {
        crystalsForHero.text = string.Format(crystalsForHeroKey, GameStateModel.CrystalsCount.Value.ToString());
    }

    void OnScreenStateChanged()
    {
        // Any UI state change re-arms the one-shot trigger in VideoAfterShowButtonPressed.
        afterShowAnimShown = false;
    }

    public void OnRestartClicked()
    {
        ChangeUIStateSignal.Dispatch(UIStateType.Game);
        RestartGameSignal.Dispatch();
        AudioSignal.Dispatch(AudioClips.ButtonTap);
    }

    public void OnHomeClicked()
    {
        ChangeUIStateSignal.Dispatch(UIStateType.Start);
        EndGameSignal.Dispatch();
        AudioSignal.Dispatch(AudioClips.ButtonTap);
    }

    public void OnShareClicked()
    {
        OpenShareSignal.Dispatch();
        AudioSignal.Dispatch(AudioClips.ButtonTap);
    }

    public void OnAdsClicked()
    {
        RemoveAdsSignal.Dispatch();
        AudioSignal.Dispatch(AudioClips.ButtonTap);
    }

    public void OnGarageClicked()
    {
        ChangeUIStateSignal.Dispatch(UIStateType.Garage);
        AudioSignal.Dispatch(AudioClips.ButtonTap);
    }

    public void OnSettingsClicked()
    {
        ChangeUIStateSignal.Dispatch(UIStateType.Settings);
        AudioSignal.Dispatch(AudioClips.ButtonTap);
    }

    public void OnGiftClicked()
    {
        // Ignores clicks once the gift for this run has been opened, or before any run has
        // started.
        if (!mayGiftBeGiven)
            return;
        mayGiftBeGiven = false;

        gameOverBaloonControl.OpenGift();
        emitter.Play();
        StartCoroutine(PlayBlowSound(1f));
        // The blow sound and the 10-crystal grant both fire after 1 s. Both run as coroutines on
        // this view, so deactivating it first cancels them.
        StartCoroutine(GiveCrystalsDelayed());
    }

    IEnumerator GiveCrystalsDelayed()
    {
        yield return new WaitForSeconds(1f);
        ViewTryChangeCrystalsCountSignal.Dispatch(10);
    }

    public void OnVideoButtonPressed()
    {
        PressedRewardedVideoSignal.Dispatch();

        // Swaps the visible circle from RewardedVideoCircle to its idle form; RewardReceived later
        // turns it into AfterRewardedVideoCircle.
        gameOverBaloonControl.ShowBaloon(BaloonType.RewardedVideoIdleCircle);
    }

    public void VideoAfterShowButtonPressed()
    {
        if (afterShowAnimShown)
            return;

        // Fires the "Open" trigger only once until the next UI state change.
        afterShowAnimShown = true;
        videoShownAnimator.SetTrigger("Open");
    }

    public void OnMissionsClicked()
    {
        ChangeUIStateSignal.Dispatch(UIStateType.Missions);
        AudioSignal.Dispatch(AudioClips.ButtonTap);
    }

	public void OnFacebookClicked()
	{
		OpenViralLinkSignal.Dispatch(UISignals.ViralType.Facebook);
	}

	public void OnTwitterClicked()
	{
		OpenViralLinkSignal.Dispatch(UISignals.ViralType.Twitter);
	}


	public void OnMissionCompleteClicked()
	{
	}

	public override void Hide(bool fast = false)
    {
        // The balloons are moved off-screen before the view is deactivated.
        gameOverBaloonControl.HideElementsFromUI();
        gameObject.SetActive(false);
    }

    public override void Show(bool fast)
    {
        gameObject.SetActive(true);

        // Each label's text is used as a localization key, and the localized string is the format
        // that receives the value.
        score.text = string.Format(GameHelpers.Localize.Localizer.Instance.GetString(scoreLabel.text),
            GameStateModel.CurrentScore.Value.ToString());
        bestScore.text = string.Format(GameHelpers.Localize.Localizer.Instance.GetString(bestScoreLabel.text),
            GameStateModel.BestScore.Value.ToString());

        gameOverBaloonControl.BringElementsToUI();

        // ProcessBigCircles must run before ShowGOFloated, because it rewrites the restart
        // button's default position that the fall animation uses.
        if (!fast)
        {
            if (MissionsDataModel.ToShowLastComplete)
            {
                ShownSignal.Dispatch();
            }

            ProcessBigCircles();
        }

        if (!fast)
        {
            StartCoroutine(ShowGOFloated());

			AudioSignal.Dispatch(AudioClips.WindowBubbles);
        }
        else
        {
            // A fast show skips the balloon choice, the mission signal and the sound, and simply
            // restores the default positions.
            SetDefaultStateFast();
        }

    }

    IEnumerator ShowGOFloated()
    {
        HideObjectsManually();
        
        Animat.Play(AnimationWave.name);
        
        // Objects start falling a third of the way into the wave clip.
        yield return new WaitForSeconds(AnimationWave.length / 3);

        StartCoroutine(GameOverItemsFalling());
    }

    private void SetDefaultStateFast()
    {
        SetObjectsDefPosition();
        Animat.Play(AnimationWaweDef.name);
    }
    
    private void HideObjectsManually() 
    {
        for (int i = 0; i < ObjectsToHideManually.Length; i++)
        {
            // A default of (0, -208) becomes (0, 1192).
            var pos = ObjectsToHideDefPosition[i] + Vector2.up * objectsYPaddingInHide;
            ObjectsToHideManually[i].anchoredPosition = pos;
        }
    }

    private void SetObjectsDefPosition()
    {
        for (int i = 0; i < ObjectsToHideManually.Length; i++)
        {
            ObjectsToHideManually[i].anchoredPosition = ObjectsToHideDefPosition[i];
        }
    }

    private IEnumerator GameOverItemsFalling()
    {
        float[] timePadd = new float[ObjectsToHideManually.Length];

        for (int i = 0; i < timePadd.Length; i++)
        {
            // Each object gets its own start delay between 0 and 0.3 s, so they do not land in
            // unison.
            timePadd[i] = UnityEngine.Random.Range(0, 0.3f);
        }

        float timeLeft = 2;
        float timeCapacity = timeLeft;

        while (timeLeft > 0)
        {
            timeLeft -= Time.deltaTime;

            int i = 0;
            for (; i < ObjectsToHideManually.Length; i++)
            {
                // Object i stays put until the elapsed time reaches its delay; with a 0.2 s delay
                // it starts moving after 0.2 s.
                if (timePadd[i] > timeCapacity - timeLeft)
                    continue;
                var go = ObjectsToHideManually[i];

                // Moves a fraction of the remaining gap each frame (about 5% at 60 fps), so the
                // approach eases out over the 2 s loop.
                Vector2 v2 = Vector2.Lerp(go.anchoredPosition, ObjectsToHideDefPosition[i], Time.deltaTime * 3);
                go.anchoredPosition = v2;
            }

            yield return null;
        }

        yield return null;
    }

    /// <summary>
    /// rotationPeriod is a const, so this initialiser resolves to 0.33.
    /// </summary>
    float rotationTimerShop = rotationPeriod * 1.1f;
    float rotationTimerVideo = 0.46f;
    const float rotationPeriod = 0.3f;
    const float rotationAngle = 15f;

	void Update()
    {
        rotationTimerShop += Time.deltaTime;

        // Maps time within each 0.3 s period onto a ramp from -7.5 to 7.5 degrees. For example, a
        // timer of 0.1 gives -2.5.
        float angle = (rotationTimerShop % rotationPeriod) / rotationPeriod * rotationAngle - rotationAngle / 2f;
        // Flips every other period, which turns the ramp into a triangle wave of ±7.5 degrees with
        // a 0.6 s cycle; at 0.1 the result is 2.5.
        angle *= rotationTimerShop % (rotationPeriod * 2f) > rotationPeriod ? 1 : -1;
        ButtonShopIcon.transform.localRotation = Quaternion.Euler(0, 0, angle);

        rotationTimerShare += Time.deltaTime;

        angle = (rotationTimerShare % rotationPeriod) / rotationPeriod * rotationAngle - rotationAngle / 2f;
        angle *= rotationTimerShare % (rotationPeriod * 2f) > rotationPeriod ? 1 : -1;
        ButtonShareScore.transform.localRotation = Quaternion.Euler(0, 0, angle);

        rotationTimerVideo += Time.deltaTime;

        angle = (rotationTimerVideo % rotationPeriod) / rotationPeriod * rotationAngle - rotationAngle / 2f;
        angle *= rotationTimerVideo % (rotationPeriod * 2f) > rotationPeriod ? 1 : -1;
        ButtonShareVideo.transform.localRotation = Quaternion.Euler(0, 0, angle);
    }

    public GameObject ButtonShareScore;

    public GameObject ButtonShareVideo;

    [ContextMenu("ProcessBigCircles")]
    private void ProcessBigCircles()
    {
        gameOverBaloonControl.ResetAllBaloons();

        int crystals = GameStateModel.CrystalsCount.Value;

        #region heroes circle

        // Despite its name, this is true when at least one crystal-priced garage item is still
        // locked.
        bool HasUnlockedHeroes = GarageModel.GarageCollect.garagePositions
            .Where(item => item.ItemType.Value == GarageItemType.Locked && item.BuyType == GarageItemBuyType.Crystals)
            .Any();

        // Restores the restart button's normal slot and scale each time, because the branch at the
        // end may have raised and enlarged it.
        ObjectsToHideDefPosition[restartPositionsIndex].y = -208;
        RestartGameButtonTransform.transform.localScale = Vector3.one;

        if (!HasUnlockedHeroes)
        {
            crystalsForHero.gameObject.SetActive(false);
        }
        else
        {
            // With 100 or more crystals only the hero balloon appears. The return skips the video
            // and gift checks and leaves the video skip counter untouched.
            if (crystals >= 100)
            {
                StartCoroutine(PlayNewCircleSound(1.5f));
                gameOverBaloonControl.ShowBaloon(BaloonType.HeroToUnlock);
                crystalsForHero.gameObject.SetActive(false);
                return;
            }
            else
            {
                crystalsForHero.gameObject.SetActive(true);
            }
        }

        #endregion
        
        // The video needs the skip counter to reach the design limit and the incentivized ad to
        // report availability for "default". With a limit of 3, a counter at 3 shows the video and
        // resets the counter to 0.
        bool rewardedVideoCanBeShown = GameStateModel.TimesVideoRewardSkipped.Value >= DesignDataModel.Data.otherDesignData.TimesVideoRewardSkippedLimit && HZIncentivizedAd.isAvailable("default");

        if(rewardedVideoCanBeShown) {
            GameStateModel.TimesVideoRewardSkipped.Value = 0;
            StartCoroutine(PlayNewCircleSound(1.5f));
        }

        if (rewardedVideoCanBeShown)
        {
            gameOverBaloonControl.ShowBaloon(BaloonType.RewardedVideoCircle);
        }
        else
        {
            // A uniform draw above 90 gives roughly a 10% chance of a free gift.
            if (UnityEngine.Random.Range(0f, 100f) > 90f)
            {
                GameAnalytics.NewDesignEvent("FreeGift");
                StartCoroutine(PlayNewCircleSound(1.5f));
                gameOverBaloonControl.ShowBaloon(BaloonType.Gift);
            }
            else
            {
                // When no balloon is shown, the restart button's target moves up to y 0 and grows
                // to 1.5 times its size.
                ObjectsToHideDefPosition[restartPositionsIndex].y = 0;
                RestartGameButtonTransform.transform.localScale = Vector3.one * 1.5f;
            }
        }
    }

    private IEnumerator PlayNewCircleSound(float delay)
    {
        yield return new WaitForSeconds(delay);

        PlayAudioSignal.Dispatch(AudioClips.GameOverCircleShownSound);
    }

    private IEnumerator PlayBlowSound(float delay)
    {
        yield return new WaitForSeconds(delay);

        PlayAudioSignal.Dispatch(AudioClips.GameOverBlowEffectSound);
    }

    public void OnBuyHeroButtonClicked()
    {
        // Runs on the balloon controller. Its blow sound is started on this view, so it depends on
        // this view staying active.
        gameOverBaloonControl.StartCoroutine(GiveNewHero());
    }

    IEnumerator GiveNewHero()
    {
        if (GameStateModel.CrystalsCount.Value < 100)
        {
            Debug.Log("Warning!! GameStateModel.CrystalsCount.Value < 100");
            yield break;
        }

        // The 100 crystals are deducted before the purchase call.
        GameStateModel.CrystalsCount.Value -= 100;

        var GarageCollect = GarageModel.GarageCollect;

        var lockedArray = GarageCollect.garagePositions.Where(garagePos => garagePos.BuyType == GarageItemBuyType.Crystals && garagePos.ItemType.Value == GarageItemType.Locked).ToArray();

        // Picks uniformly among the locked crystal-priced heroes; Range with ints excludes the
        // upper bound.
        GaragePosition bought = lockedArray[UnityEngine.Random.Range(0, lockedArray.Length)];
        GarageModel.Buy(bought.id, false);
        GaragePosition hero = GarageModel.GarageCollect.garagePositions.FirstOrDefault(x => x.id == bought.id);
        if (hero != null) GameAnalytics.NewDesignEvent("gameover:herounlocked:" + hero.Name, GarageModel.GetBoughtCount());
        // Setting this raises ChangeOpenIcon, which shows the new hero's image.
        GameStateModel.LastHeroOpenedByButton.Value = bought.id;

        HeroSelectionModel.CurrentSelectedHeroID.Value = bought.id;

        // StartGameState reads this flag to choose the start-pose opening on the next run.
        GameStateModel.HaveNewHeroToShowOnBridge.Value = true;

        StartCoroutine(PlayBlowSound(1f));

        newHeroAnimator.SetTrigger("Open");
        emitter.Play();
        yield return new WaitForSeconds(1f);

        // The unlocked circle replaces the purchase circle 1 s after the open animation is
        // triggered.
        gameOverBaloonControl.ShowBaloon(BaloonType.HeroUnlocked);
    }

    private void ChangeOpenIcon()
    {
        // Looks up the garage entry by the id stored in LastHeroOpenedByButton and copies its
        // image to the icon.
        var bought = GarageModel.GarageCollect.garagePositions.FirstOrDefault(x => x.id == GameStateModel.LastHeroOpenedByButton.Value);
        var sprite = bought.Image;
        lastheroOpened.sprite = sprite;
    }
}
