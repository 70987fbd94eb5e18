/*
 * Backs the pause menu: each button sends a UI state change plus whichever pause, menu, restart or
 * audio signals it needs. The sound button's sprite follows the model's SoundOn flag. Init
 * subscribes to SoundOn changes and OnEnable refreshes the sprite, so the icon is right both when
 * the flag changes and whenever the menu opens.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using Assets.Rafting3d.Scripts.Models;
using Assets.Rafting3d.Scripts.Views;
using System.Collections;
using Assets.Rafting3d.Scripts;

public class PauseUIView : UINode
{
    [SerializeField]
    private Image soundButtonImage;
    [SerializeField]
    private Sprite soundButtonOnSprite; 
    [SerializeField]
    private Sprite soundButtonOffSprite; 
    [SerializeField]
    private Animation anim;

    #region Injects

    [Inject]
    public UISignals.ChangeUIStateSignal ChangeUIStateSignal { get; set; }

    [Inject]
    public UISignals.PauseSignal PauseSignal { get; set; }
    [Inject]
    public UISignals.GoToMenuSignal GoToMenuSignal { get; set; }
    [Inject]
    public UISignals.RestartGameSignal RestartGameSignal { get; set; }
    [Inject]
    public UISignals.PlayAudioSignal AudioSignal { get; set; }
    [Inject]
    public UISignals.SoundTurnSignal soundTurnSignal { get; set; }
    [Inject]
    public Assets.Rafting3d.Scripts.Models.GameStateModelBase GameStateModel { get; set; }

    #endregion

    #region Initialization

    [PostConstruct]
    public void Init()
    {
        // Subscribed for the object's lifetime; the handler is never removed.
        GameStateModel.SoundOn.ValueChangedEvent += OnSoundOnChanged;

    }
 
    public void OnEnable()
    {
        // Brings the icon back in line with SoundOn each time the menu appears.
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

    public void OnResumeClicked()
    {
        ChangeUIStateSignal.Dispatch(UIStateType.Game);
        // Resume, home and restart all send true on the pause signal; the HUD's pause button sends
        // false.
        PauseSignal.Dispatch(true);
        AudioSignal.Dispatch(AudioClips.ButtonTap);
    }

    public void OnHomeClicked()
    {
        // Home switches to the Start screen and also dispatches GoToMenuSignal.
        ChangeUIStateSignal.Dispatch(UIStateType.Start);
        PauseSignal.Dispatch(true);
        GoToMenuSignal.Dispatch();
        AudioSignal.Dispatch(AudioClips.ButtonTap);
    }

    public void OnRestartClicked()
    {
        // Restart switches to the Game screen before RestartGameSignal fires.
        ChangeUIStateSignal.Dispatch(UIStateType.Game);
        PauseSignal.Dispatch(true);
        RestartGameSignal.Dispatch();
        AudioSignal.Dispatch(AudioClips.ButtonTap);
    }

    public void OnMissionsClicked()
    {
        // Missions opens the missions screen without dispatching the pause signal.
        ChangeUIStateSignal.Dispatch(UIStateType.Missions);
        AudioSignal.Dispatch(AudioClips.ButtonTap);
    }
    
    #endregion

    /// <summary>
    /// The fast flag is ignored here.
    /// </summary>
    public override void Show(bool fast = false)
    {
        gameObject.SetActive(true);
    }

    public override void Hide(bool fast = false)
    {
        gameObject.SetActive(false);
    }

    IEnumerator DisableAfterSeconds(float sec)
    {
        yield return new WaitForSeconds(sec);
        this.gameObject.SetActive(false);
    }

    public void OnSoundClicked()
    {
        // This only sends the toggle signal; the sprite changes once SoundOn's change event
        // reaches OnSoundOnChanged.
        soundTurnSignal.Dispatch();
    }
}
