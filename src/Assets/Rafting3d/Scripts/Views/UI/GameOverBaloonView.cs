/*
 * Implements the balloon contract by toggling one GameObject per circle. Hiding moves the hub 4000
 * units up and shrinks two circles to 0.4 scale. Bringing the hub back only re-centres it and
 * leaves those scales as they are. ResetAllBaloons deactivates all six objects. ShowBaloon
 * activates one object, and for three types it also turns off the circle that comes before it.
 */
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Views.UI
{
    internal class GameOverBaloonView : GameOverBaloonControllable
    {
        [SerializeField]
        private RectTransform baloonsHub;
        [SerializeField]
        public GameObject Gift;
        [SerializeField]
        private GameObject heroBuyCircle;
        [SerializeField]
        private GameObject heroTakenCircle;
        [SerializeField]
        private GameObject rewardedVideoCircle;
        [SerializeField]
        private GameObject afterRewardedVideoCircle;
        [SerializeField]
        private GameObject rewardedVideoIdleCircle;

        [SerializeField]
        private Animator giftAnimator;


        public override void BringElementsToUI()
        {
            baloonsHub.anchoredPosition = Vector2.zero;
        }

        public override void HideElementsFromUI()
        {
            rewardedVideoCircle.transform.localScale = Vector3.one * 0.4f;
            // The 4000-unit offset places the hub out of view instead of deactivating it, so the
            // active state of each circle survives hide and show.
            baloonsHub.anchoredPosition = Vector2.up * 4000;
            heroBuyCircle.transform.localScale = Vector3.one * 0.4f;
        }

        public override void ShowBaloon(BaloonType type)
        {
            // Three pairs form sequences: HeroToUnlock then HeroUnlocked, and RewardedVideoCircle
            // then RewardedVideoIdleCircle then AfterRewardedVideoCircle. A type outside the six
            // listed changes nothing.
            switch (type)
            {
                case BaloonType.Gift:
                    Gift.SetActive(true);
                    break;
                case BaloonType.HeroToUnlock:
                    heroBuyCircle.SetActive(true);
                    break;
                case BaloonType.HeroUnlocked:
                    heroBuyCircle.SetActive(false);
                    heroTakenCircle.SetActive(true);
                    break;
                case BaloonType.RewardedVideoCircle:
                    rewardedVideoCircle.SetActive(true);
                    break;
                case BaloonType.AfterRewardedVideoCircle:
                    rewardedVideoIdleCircle.SetActive(false);
                    afterRewardedVideoCircle.SetActive(true);
                    break;
                case BaloonType.RewardedVideoIdleCircle:
                    rewardedVideoCircle.SetActive(false);
                    rewardedVideoIdleCircle.SetActive(true);
                    break;
            }
        }

        public override void ResetAllBaloons()
        {
            Gift.SetActive(false);
            heroTakenCircle.SetActive(false);
            heroBuyCircle.SetActive(false);
            rewardedVideoIdleCircle.SetActive(false);
            rewardedVideoCircle.SetActive(false);
            afterRewardedVideoCircle.SetActive(false);
        }

        public override void OpenGift()
        {
            // Fires the animator's "Open" trigger; the gift object must already be active for the
            // animation to be seen.
            giftAnimator.SetTrigger("Open");
        }
    }
}
