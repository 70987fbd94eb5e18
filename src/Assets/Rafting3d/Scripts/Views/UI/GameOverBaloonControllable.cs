/*
 * Abstract contract that the game-over screen uses to place, show, reset and open its reward
 * balloons.
 */
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Views.UI
{
    public abstract class GameOverBaloonControllable : MonoBehaviour
    {
        public abstract void BringElementsToUI();

        public abstract void HideElementsFromUI();

        public abstract void ShowBaloon(BaloonType type);

        public abstract void ResetAllBaloons();

        public abstract void OpenGift();
    }
}
