/*
 * Empty StrangeIoC mediator paired with RiffManagerView; it adds no behaviour.
 */
using strange.extensions.mediation.impl;

namespace Assets.Rafting3d.Scripts.Views.LevelCreators
{
    public sealed class RiffManagerViewMediator : Mediator
    {
    }
}
