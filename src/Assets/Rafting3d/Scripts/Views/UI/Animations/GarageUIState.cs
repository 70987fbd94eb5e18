/*
 * Garage screen state: the constructor switches the garage GameObject on, and every transition
 * switches it off first. The next state is then built from the requested type.
 */
using Assets.Rafting3d.Scripts.Models;

namespace Assets.Rafting3d.Scripts.Views
{
    internal class GarageUIState : UIState
    {
        public GarageUIState(UIManagerView context)
        {
            this.context = context;
            context.uiNodes.GarageUI.SetActive(true);
        }

        public override void TransitionTo(UIStateType type)
        {
            context.uiNodes.GarageUI.SetActive(false);
            switch (type)
            {
                case UIStateType.GameOver:
                    // true reaches GameOverUI.Show as its fast flag, as in the other menu states;
                    // among the shown states, only GameUIState passes false.
                    context.uiState = new GameOverUIState(context, true);
                    break;
                case UIStateType.Start:
                    context.uiState = new StartUIState(context);
                    break;
                case UIStateType.Missions:
                    context.uiState = new MissionsUIState(context);
                    break;
                case UIStateType.Shop:
                    context.uiState = new ShopUIState(context);
                    break;
            }
        }
    }
}
