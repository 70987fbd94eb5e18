/*
 * StrangeIoC mediator with no members, so it adds no behaviour to its view.
 */
using strange.extensions.mediation.impl;

namespace Assets.Rafting3d.Scripts.Views
{
    public class EmptyViewMediator : Mediator
    {
    }
}
