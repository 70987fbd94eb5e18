/*
 * Drives the in-game HUD: it mirrors the model's score and crystal count into two labels and turns
 * button presses into UI signals. Init subscribes to the model's change events once, and OnEnable
 * resets the score text each time the HUD is shown. After that the change handlers keep both
 * labels current, and the crystal label bounces on each change.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using Assets.Rafting3d.Scripts.Models;
using Assets.Rafting3d.Scripts.Views;
using Assets.Rafting3d.Scripts;
using Assets.Rafting3d.Scripts.Views.UI;
public sealed class GameUIView : UINode
{
    [SerializeField]
    private Animation anim;
    [SerializeField]
    private Text scoreLabel;
    [SerializeField]
    private Text crystalLabel;
    [SerializeField]
    private Animation crystalBounce;

    #region Injects

    [Inject]
    public UISignals.TurnBoatSignal TurnBoatSignal { get; set; }
    [Inject]
    public UISignals.ChangeUIStateSignal ChangeUIStateSignal { get; set; }
    [Inject]
    public UISignals.PauseSignal PauseSignal { get; set; }
    [Inject]
    public GameStateModelBase GameStateModel { get; set; }
    [Inject]
    public UISignals.PlayAudioSignal AudioSignal { get; set; }

    #endregion

    #region Initialization

    [PostConstruct]
    public void Init()
    {
        // These subscriptions last for the object's lifetime and nothing removes them, so the
        // handlers also run while the HUD is hidden.
        GameStateModel.CurrentScore.ValueChangedEvent += OnScoreChanged;
        GameStateModel.CrystalsCount.ValueChangedEvent += OnCrystalsChanged;
        // The crystal count is written here once because the event fires only on later changes.
        crystalLabel.text = GameStateModel.CrystalsCount.Value.ToString();
    }

    void OnEnable()
    {
        // The label shows zero until the next score change event rewrites it.
        scoreLabel.text = "0";
    }

    #endregion

    #region Callbacks

    public void OnPauseClicked()
    {
        ChangeUIStateSignal.Dispatch(UIStateType.Pause);
        // The HUD's pause button sends false, while the pause screen's resume, home and restart
        // buttons send true.
        PauseSignal.Dispatch(false);
        AudioSignal.Dispatch(AudioClips.ButtonTap);
    }

    public void OnLoseClicked()
    {
        ChangeUIStateSignal.Dispatch(UIStateType.GameOver);
    }

    public void OnScoreChanged()
    {
        scoreLabel.text = GameStateModel.CurrentScore.Value.ToString();
    }

    public void OnCrystalsChanged()
    {
        // StopAll restarts the bounce from its beginning if it is still playing from an earlier
        // change.
        crystalBounce.Play(PlayMode.StopAll);
        crystalLabel.text = GameStateModel.CrystalsCount.Value.ToString();
    }

    public void OnTurnClicked()
    {
        TurnBoatSignal.Dispatch();
    }
    #endregion

    /// <summary>
    /// The fast flag is ignored; showing and hiding only toggle the GameObject.
    /// </summary>
    public override void Show(bool fast = false)
    {
        gameObject.SetActive(true);
    }

    public override void Hide(bool fast = false)
    {
        gameObject.SetActive(false);
    }
}
