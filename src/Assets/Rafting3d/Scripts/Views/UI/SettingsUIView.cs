/*
 * Backs the settings screen: each button sends one signal (rate, no-ads purchase, purchase
 * restore, achievements, ranking or back) and then a tap sound. The sound button's sprite mirrors
 * the model's SoundOn flag; it is updated from the change event and refreshed on every enable.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using Assets.Rafting3d.Scripts.Models;

public class SettingsUIView : View
{
    [SerializeField]
    private Image soundButtonImage;
    [SerializeField]
    private Sprite soundButtonOnSprite;
    [SerializeField]
    private Sprite soundButtonOffSprite;

    #region Injects

    [Inject]
    public UISignals.ChangeUIStateSignal ChangeUIStateSignal { get; set; }
    [Inject]
    public UISignals.PreviousUISignal PreviousUiSignal { get; set; }

    [Inject]
    public UISignals.RestorePurchasesSignal RestorePurchasesSignal { get; set; }
    [Inject]
    public UISignals.InnAppPurchaseInvokeSignal InnAppPurchaseInvokeSignal { get; set; }
    [Inject]
    public UISignals.OpenRateUsSignal OpenRateUsSignal { get; set; }
    [Inject]
    public UISignals.OpenRankSignal OpenRankSignal { get; set; }
    [Inject]
    public GameStateModelBase GameStateModel { get; set; }
    [Inject]
    public UISignals.PlayAudioSignal AudioSignal { get; set; }
    [Inject]
    public UISignals.SoundTurnSignal soundTurnSignal { get; set; }
    [Inject]
    public UISignals.OpenAchievementsSignal OpenAchievementsSignal { get; set; }
    #endregion
  
    #region Initialization

    [PostConstruct]
    public void Init()
    {       
        // Kept for the object's lifetime, so the sprite also updates while the screen is inactive.
        GameStateModel.SoundOn.ValueChangedEvent += OnSoundOnChanged;
    }

    public void OnEnable()
    {
        // Makes the icon match SoundOn whenever the screen is shown.
        OnSoundOnChanged();
    }

    public void OnSoundOnChanged()
    {
        if (GameStateModel.SoundOn.Value)
        {

            soundButtonImage.sprite = soundButtonOnSprite;
        }
        else
        {
            soundButtonImage.sprite = soundButtonOffSprite;
        }
    }

    #endregion

    #region Callbacks

    public void OnRateClicked()
    {
        OpenRateUsSignal.Dispatch();
        AudioSignal.Dispatch(AudioClips.ButtonTap);
    }

    public void OnAdsClicked()
    {
        // Buying and restoring both go through the purchase signal and differ only in the
        // InAppType passed.
        InnAppPurchaseInvokeSignal.Dispatch(UISignals.InAppType.NoAdds);
        AudioSignal.Dispatch(AudioClips.ButtonTap);
    }
    public void OnRestoreClicked()
    {
        InnAppPurchaseInvokeSignal.Dispatch(UISignals.InAppType.RestoreNoAdds);
        AudioSignal.Dispatch(AudioClips.ButtonTap);
    }

    public void OnAchievementsClicked()
    {
        OpenAchievementsSignal.Dispatch();
        AudioSignal.Dispatch(AudioClips.ButtonTap);
    }

    public void OnRankClicked()
    {
        OpenRankSignal.Dispatch();
        AudioSignal.Dispatch(AudioClips.ButtonTap);
    }

    public void OnCloseClicked()
    {
        // Back goes to whatever screen the previous-UI signal restores, not to a fixed state.
        PreviousUiSignal.Dispatch();
        AudioSignal.Dispatch(AudioClips.ButtonTap);
    }
    public void OnSoundClicked()
    {
        // No tap sound plays here; the sprite changes through OnSoundOnChanged once SoundOn flips.
        soundTurnSignal.Dispatch();
    }

    #endregion
}
