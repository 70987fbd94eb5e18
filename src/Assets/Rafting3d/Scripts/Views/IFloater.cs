/*
 * Small view contracts: floating things with a speed and a transform, ice that can change
 * direction, and nodes that can be shown or hidden, optionally at once.
 */
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Views
{
    public interface IFloater
    {
        float Speed { get; }

        Transform transform { get; }
    }

    public interface IFloaterIce
    {
        void ChangeDirection();
    }

    public interface INode
    {
        void Show(bool fast = false);

        void Hide(bool fast = false);
    }
}
