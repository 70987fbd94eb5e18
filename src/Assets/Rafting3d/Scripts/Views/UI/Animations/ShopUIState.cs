/*
 * Shop screen state: the constructor activates the shop GameObject, and every transition
 * deactivates it first. Start and Garage requests then build the matching state.
 */
using Assets.Rafting3d.Scripts.Models;

namespace Assets.Rafting3d.Scripts.Views
{
    internal class ShopUIState : UIState
    {
        public ShopUIState(UIManagerView context)
        {
            this.context = context;
            context.uiNodes.ShopUI.SetActive(true);
        }

        public override void TransitionTo(UIStateType type)
        {
            context.uiNodes.ShopUI.SetActive(false);
            switch (type)
            {
                case UIStateType.Start:
                    context.uiState = new StartUIState(context);
                    break;
                case UIStateType.Garage:
                    context.uiState = new GarageUIState(context);
                    break;
            }
        }
    }
}
