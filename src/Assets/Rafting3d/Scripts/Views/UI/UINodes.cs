/*
 * Serialized set of UI screens: UINode entries are shown and hidden through their own Show and
 * Hide, and GameObject entries, including the input blocker, through SetActive.
 */
using System;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Views
{
    [Serializable]
    public sealed class UINodes
    {
        public UINode StartUI,
                      GameUI,
                      PauseUI,
                      GameOverUI,
                      MissionsUI;
        public GameObject GarageUI,
                          ShopUI,
                          SettingsUI,
                          TutorialUI,
                          BlockerNode;
    }
}
