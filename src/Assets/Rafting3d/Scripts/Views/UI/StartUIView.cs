/*
 * Main menu view: each button handler dispatches a signal, usually a UI state change that the
 * UIManagerView turns into a state transition, together with the button tap sound. Play also
 * dispatches StartGameSignal after the state change. Show and Hide switch the menu object on and
 * off, with an optional show animation.
 */
using Assets.Rafting3d.Scripts.Models;
using Assets.Rafting3d.Scripts.Views;
using Assets.Rafting3d.Scripts.Views.UI;
using UnityEngine;

public class StartUIView : UINode
{
    [SerializeField]
    private Animation anim;

    [Inject]
    public UISignals.ChangeUIStateSignal ChangeUIStateSignal { get; set; }

    [Inject]
    public UISignals.OpenAchievementsSignal OpenAchievementsSignal { get; set; }

    [Inject]
    public UISignals.OpenRankSignal OpenRankSignal { get; set; }


    [Inject]
    public UISignals.StartGameSignal StartGameSignal { get; set; }

    [Inject]
    public UISignals.PlayAudioSignal AudioSignal { get; set; }

    [Inject]
    public UISignals.PressedRewardedVideoSignal PressedRewardedVideoSignal { get; set; }

    [Inject]
    public UISignals.OpenViralLinkSignal OpenViralLinkSignal { get; set; }

    [Inject]
    public GameStateModelBase GameStateModel { get; set; }

    [Inject]
    public IGarageModel GarageModel { get; set; }

    [PostConstruct]
    public void Init()
    {
    }

    public void OnPlayClicked()
    {
        ChangeUIStateSignal.Dispatch(UIStateType.Game);
        // Dispatched after the state change, so the game HUD state is requested before the game
        // start signal goes out.
        StartGameSignal.Dispatch();
        AudioSignal.Dispatch(AudioClips.ButtonTap);
    }

    public void OnTutorialClicked()
    {
        ChangeUIStateSignal.Dispatch(UIStateType.Tutorial);
        AudioSignal.Dispatch(AudioClips.ButtonTap);
    }


    public void OnMissionsClicked()
    {
        ChangeUIStateSignal.Dispatch(UIStateType.Missions);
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

    public void OnShopClicked()
    {
        ChangeUIStateSignal.Dispatch(UIStateType.Shop);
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

    public void OnFacebookClicked()
    {
        // The viral link handlers play the tap sound before dispatching, the reverse of the other
        // handlers.
        AudioSignal.Dispatch(AudioClips.ButtonTap);
        OpenViralLinkSignal.Dispatch(UISignals.ViralType.Facebook);
    }

    public void OnTwitterClicked()
    {
        AudioSignal.Dispatch(AudioClips.ButtonTap);
        OpenViralLinkSignal.Dispatch(UISignals.ViralType.Twitter);
    }

    public override void Show(bool fast)
    {
        gameObject.SetActive(true);
        // StartUIState calls Show(true), so entering the menu through that state skips the "show"
        // animation.
        if (!fast)
            anim.Play("show");
    }

    public override void Hide(bool fast)
    {
        // The menu is deactivated at once whatever fast is.
        gameObject.SetActive(false);
    }
}
