/*
 * Settings screen state: switches the settings GameObject on in the constructor and off before
 * each transition. It then installs the Start, Tutorial or GameOver state for the requested type.
 */
using Assets.Rafting3d.Scripts.Models;

namespace Assets.Rafting3d.Scripts.Views
{
    internal class SettingsUIState : UIState
    {
        public SettingsUIState(UIManagerView context)
        {
            this.context = context;
            context.uiNodes.SettingsUI.SetActive(true);
        }

        public override void TransitionTo(UIStateType type)
        {
            context.uiNodes.SettingsUI.SetActive(false);
            switch (type)
            {
                case UIStateType.Start:
                    context.uiState = new StartUIState(context);
                    break;
                case UIStateType.Tutorial:
                    // Going to the tutorial from here lets TutorialUIState return to Settings when
                    // asked.
                    context.uiState = new TutorialUIState(context);
                    break;
                case UIStateType.GameOver:
                    context.uiState = new GameOverUIState(context, true);
                    break;
            }
        }
    }
}
