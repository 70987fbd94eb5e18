/*
 * StrangeIoC mediator that receives the scene scroll view by injection but adds no behaviour.
 */
using strange.extensions.mediation.impl;

namespace Assets.Rafting3d.Scripts.Views
{
    public sealed class ScreenScrollMediator : Mediator
    {
        [Inject] public SceneScrollView view { get; set; }

        [PostConstruct]
        public void Init()
        {
        }
    }
}
