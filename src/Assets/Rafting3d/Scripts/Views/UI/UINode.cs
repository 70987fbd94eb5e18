/*
 * Base for UI nodes that show or hide; fast defaults to false when they are called through a
 * UINode reference.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Views
{
    public abstract class UINode : View, INode
    {
        public abstract void Show(bool fast = false);

        public abstract void Hide(bool fast = false);
    }
}
