/*
 * Main menu state: shows the start node with fast set to true on entry and, for each requested
 * type, hides it and builds the next state. UIManagerView.Init installs it first, and from here
 * every other screen except Pause and GameOver can be reached.
 */
using Assets.Rafting3d.Scripts.Models;

namespace Assets.Rafting3d.Scripts.Views
{
    internal class StartUIState : UIState
    {
        public StartUIState(UIManagerView context, bool firstCreation = false)
        {
            this.context = context;
            context.uiNodes.StartUI.Show(true);
        }

        public override void TransitionTo(UIStateType type)
        {
            switch (type)
            {
                case UIStateType.Game:
                    // Only the Game case hides with fast set to true; the menu screens leave fast
                    // false. StartUIView.Hide deactivates the node the same way whichever flag it
                    // gets.
                    context.uiNodes.StartUI.Hide(true);
                    context.uiState = new GameUIState(context);
                    break;
                case UIStateType.Garage:
                    context.uiNodes.StartUI.Hide();
                    context.uiState = new GarageUIState(context);
                    break;
                case UIStateType.Settings:
                    context.uiNodes.StartUI.Hide();
                    context.uiState = new SettingsUIState(context);
                    break;
                case UIStateType.Shop:
                    context.uiNodes.StartUI.Hide();
                    context.uiState = new ShopUIState(context);
                    break;
                case UIStateType.Missions:
                    context.uiNodes.StartUI.Hide();
                    context.uiState = new MissionsUIState(context);
                    break;
                case UIStateType.Tutorial:
                    context.uiNodes.StartUI.Hide();
                    context.uiState = new TutorialUIState(context);
                    break;
            }
        }
    }
}
