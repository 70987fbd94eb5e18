/*
 * Empty StrangeIoC view with no members of its own.
 */
using strange.extensions.mediation.impl;
using UnityEngine.UI;

namespace Assets.Rafting3d.Scripts.Views
{
    public class TelbetorCrossPromoView : View
    {
    }
}
