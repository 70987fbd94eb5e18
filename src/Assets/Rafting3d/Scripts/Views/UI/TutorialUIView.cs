/*
 * Close handler for the tutorial screen: it asks to return to the previous UI state, then plays
 * the button tap sound.
 */
using Assets.Rafting3d.Scripts.Models;
using Assets.Rafting3d.Scripts.Views;
using strange.extensions.mediation.impl;

public class TutorialUIView : View
{
    [Inject]
    public UISignals.PreviousUISignal PreviousUISignal { get; set; }

    [Inject]
    public UISignals.PlayAudioSignal AudioSignal { get; set; }

    public void OnCloseClicked()
    {
        PreviousUISignal.Dispatch();
        AudioSignal.Dispatch(AudioClips.ButtonTap);
    }
}
