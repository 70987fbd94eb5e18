/*
 * Keeps one background under this object that matches the location type of the boat's current
 * sector, and cross-fades when that type changes. Init subscribes to sector and game-state changes
 * and builds the first background. On a type change the old background fades out over about two
 * seconds and is destroyed, while the new one is created and faded in; Forest appears at full
 * alpha at once. Entering PreGame rebuilds from the first backgroundMedia entry. Fading adjusts
 * the _Color alpha on every material of each child MeshRenderer.
 */
using System.Collections;
using Assets.Rafting3d.Scripts.Models;
using Assets.Rafting3d.Scripts.Models.GameLevelModel;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Views.LevelCreators
{
    public class BackgroundView : View
    {
        [SerializeField]
        private BackgroundData[] backgroundMedia;

        private GameObject instancedBack;
        /// <summary>
        /// Location type of the last background swapped in; Reset does not change it.
        /// </summary>
        private LocationType instancedType;

        [Inject]
        public GameStateModelBase GameStateModel { get; set; }

        [Inject]
        public ILevelTypeResolver LevelTypeResolver { get; set; }

        [PostConstruct]
        public void Init()
        {
            GameStateModel.CurrentBoatSector.ValueChangedEvent += OnBoatSectorChanged;
            GameStateModel.CurrentGameState.ValueChangedEvent += ResetOnPreGame;
            Reset();
        }

        private void OnBoatSectorChanged()
        {
            var type = LevelTypeResolver.GetLevelTypeForPositionWithoutTransitions(GameStateModel.CurrentBoatSector.Value);
            if (instancedType != type)
            {
                instancedType = type;
                // Running fades are stopped first, then every child except the current background
                // is destroyed, so no more than two backgrounds exist during a swap.
                StopAllCoroutines();
                foreach (Transform old in transform)
                    if (old.gameObject != instancedBack) Destroy(old.gameObject);
                // instancedBack still holds the old background here; CreateAndFadeInBackGround
                // reassigns it before its first yield, so the fade-out must be started first to
                // capture the old one.
                StartCoroutine(FadeOutBackGround(instancedBack));
                StartCoroutine(CreateAndFadeInBackGround(type));
            }
        }

        private void ResetOnPreGame()
        {
            if (GameStateModel.CurrentGameState.Value == GameState.PreGame)
            {
                Reset();
            }
        }

        private void Reset()
        {
            StopAllCoroutines();
            foreach (Transform old in transform)
                if (old.gameObject != instancedBack) Destroy(old.gameObject);
            if (instancedBack != null)
            {
                Destroy(instancedBack);
            }
            // Always uses entry 0 of backgroundMedia, whatever the boat's sector.
            instancedBack = Instantiate(backgroundMedia[0].Prefab);
            instancedBack.transform.SetParent(transform);
            // After parenting, the prefab's own world position is copied into localPosition, so
            // its authored offset becomes relative to this object.
            instancedBack.transform.localPosition = instancedBack.transform.position;
        }

        private IEnumerator CreateAndFadeInBackGround(LocationType type)
        {
            // backgroundMedia is indexed by the enum's integer value, so its order has to follow
            // LocationType.
            instancedBack = Instantiate(backgroundMedia[(int) type].Prefab);
            instancedBack.transform.SetParent(transform);
            instancedBack.transform.localPosition = instancedBack.transform.position;
            var renderers = instancedBack.GetComponentsInChildren<MeshRenderer>();
            var toWork = 1f;
            if (type != LocationType.Forest)
            {
                // Alpha drops by 1 first (from 1 to 0), then rises by deltaTime/2 each frame,
                // taking about 2 s; at 60 fps that is about 0.0083 per frame.
                AddAlphaToRenderers(renderers, -1f);
                while (toWork > 0)
                {
                    AddAlphaToRenderers(renderers, Time.deltaTime / 2);
                    yield return new WaitForEndOfFrame();
                    toWork -= Time.deltaTime / 2;
                }
            }
            // Setting exactly 1 at the end removes any drift left by the per-frame additions.
            SetAlphaToRenderers(renderers, 1);
        }

        private IEnumerator FadeOutBackGround(GameObject g)
        {
            var renderers = g.GetComponentsInChildren<MeshRenderer>();
            var toWork = 1f;
            while (toWork > 0)
            {
                AddAlphaToRenderers(renderers, -Time.deltaTime / 2);
                yield return new WaitForEndOfFrame();
                toWork -= Time.deltaTime / 2;
            }
            // The old background is destroyed only after the full fade-out; StopAllCoroutines in a
            // later swap or Reset skips this line.
            Destroy(g);
        }

        private void AddAlphaToRenderers(MeshRenderer[] c, float alpha)
        {
            foreach (var renderer in c)
            {
                // Renderer.materials returns per-renderer material instances, so fading does not
                // change the prefab's shared materials.
                foreach (var m in renderer.materials)
                {
                    // Materials without a _Color property are skipped, since Material.color reads
                    // and writes that property.
                    if (m != null && m.HasProperty("_Color"))
                    {
                        m.color += new Color(0, 0, 0, alpha);
                    }
                }
            }
        }

        private void SetAlphaToRenderers(MeshRenderer[] c, float alpha)
        {
            foreach (var renderer in c)
            {
                foreach (var m in renderer.materials)
                {
                    if (m != null && m.HasProperty("_Color"))
                    {
                        var col = m.color;
                        col.a = alpha;
                        m.color = col;
                    }
                }
            }
        }

        [System.Serializable]
        public struct BackgroundData
        {
            public GameObject Prefab;
            public Material[] MaterialsToFade;
        }
    }
}
