using strange.extensions.command.impl;
using strange.extensions.context.impl;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Commands
{
    /// <summary>Puts the game's prefabs under the root: the level (river, boat, camera) and the UI.</summary>
    public class CreatePrefabsCommand : Command
    {
        private static readonly string[] Prefabs = { "Level", "UI" };

        [Inject]
        public ContextView ContextView { get; set; }

        public override void Execute()
        {
            foreach (var prefab in Prefabs)
                Object.Instantiate(Resources.Load<GameObject>(prefab)).transform.SetParent(ContextView.transform);
        }
    }
}
