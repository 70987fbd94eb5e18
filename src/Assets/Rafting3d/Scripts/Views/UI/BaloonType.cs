/*
 * Kinds of UI balloon: a gift, hero unlocks and rewarded-video circles.
 */
namespace Assets.Rafting3d.Scripts.Views.UI
{
    public enum BaloonType
    {
        Gift,
        HeroToUnlock,
        HeroUnlocked,
        RewardedVideoCircle,
        AfterRewardedVideoCircle,
        RewardedVideoIdleCircle
    }
}
