/*
 * Builds and runs the garage screen: Init fills a grid with one GarageItemView per garage
 * position, sorted by position, and keeps the selected-hero highlight and crystal counter in step
 * with the models. Tile clicks come back through ItemClicked, which selects unlocked items or
 * sends mission-locked ones to the missions screen. OnEnable records which screen opened the
 * garage so that closing can return there. It also scrolls the list toward the selected hero,
 * after a short delay on the very first enable.
 */
using UnityEngine;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using Assets.Rafting3d.Scripts.Models;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Assets.Rafting3d.Scripts.Views.UI
{
    public class GarageUIView : View
    {
        [SerializeField]
        private GameObject ItemPrefab;
        [SerializeField]
        private Text crystalsCount;
        [SerializeField]
        private Vector3 ItemScale;
        [SerializeField]
        private GameObject gridGameObject;
        [SerializeField]
        private ScrollRect scrollRect;

        #region Injects

        [Inject]
        public UISignals.PreviousUISignal PreviousUISignal { get; set; }
        [Inject]
        public GameStateModelBase ModelBase { get; set; }
        [Inject]
        public UISignals.PlayAudioSignal AudioSignal { get; set; }
        [Inject]
        public UISignals.ChangeUIStateSignal ChangeUIStateSignal { get; set; }
        [Inject]
        public IGarageModel GarageModel { get; set; }
        [Inject]
        public IHeroSelectionModel HeroSelectionModel { get; set; }
        [Inject]
        public GameStateModelBase GameStateModel { get; set; }
        [Inject]
        public Models.Missions.NeedRefreshForGarageItems NeedRefreshForGarageItems { get; set; }

        #endregion

        #region Init

        /// <summary>
        /// Tiles in sorted position order, filled once by Init.
        /// </summary>
        IList<GarageItemView> items = new List<GarageItemView>();

        /// <summary>
        /// Screen to return to on close; it stays null until OnEnable sees a previous state other
        /// than Missions or Shop.
        /// </summary>
        UIStateType? ActivatedFromState;

        bool firstStart = true;

        void OnEnable()
        {
            // Missions and Shop are skipped and the earlier value is kept, so after a detour
            // through them closing still returns to the screen the garage was first opened from.
            if (ModelBase.PreviousUIState.Value != UIStateType.Missions && ModelBase.PreviousUIState.Value != UIStateType.Shop)
            {
                ActivatedFromState = ModelBase.PreviousUIState.Value;
            }

            // The first enable waits 0.1 s of scaled time before placing the scroll; later enables
            // place it at once.
            if (firstStart)
                StartCoroutine(SetScrollPositionAtFirstStart());
            else
                scrollRect.verticalNormalizedPosition = GetScrollPosition();
        }

        /// <summary>
        /// The priority argument orders this among the object's post-construct methods.
        /// NeedRefreshForGarageItems is dispatched before the garage positions are read.
        /// </summary>
        [PostConstruct(2)]
        public void Init()
        {
            NeedRefreshForGarageItems.Dispatch();

            var list = new List<GaragePosition>();

            // The positions are copied into a new list, so sorting does not reorder the model's
            // array.
            list.AddRange(GarageModel.GarageCollect.garagePositions);

            // Sorts ascending by position. Equal positions compare as 0, and List.Sort is not
            // stable, so the order among equal positions is not fixed.
            list.Sort((a, b) =>
                {
                    if (a.position > b.position) return 1;
                    if (a.position < b.position) return -1;
                    return 0;
                });
            for (int i = 0; i < list.Count; i++)
            {
                var item = Instantiate(ItemPrefab);
                var view = item.GetComponentInChildren<GarageItemView>();
                // SetParent keeps world position by default, which can change the local scale, so
                // localScale is set afterwards.
                item.transform.SetParent(gridGameObject.transform);
                item.transform.localScale = ItemScale;
                // The tile's clicks call back into this screen through view.
                view.view = this;
                view.GaragePosition = list[i];

                items.Add(view);
            }

            HeroSelectionModel.CurrentSelectedHeroID.ValueChangedEvent += OnHeroSelected;
            // Both handlers are called directly once, so the highlight and counter are right
            // before any change event arrives.
            OnHeroSelected();

            ModelBase.CrystalsCount.ValueChangedEvent += OnCrystalsAmountChanged;
            OnCrystalsAmountChanged();
        }

        #endregion

        #region Actions

        /// <summary>
        /// Clicking the hero that is already selected does nothing. Any unlocked item becomes the
        /// selection, which reaches every tile through OnHeroSelected. A locked mission item opens
        /// the missions screen with a tap sound, and a locked crystal item is ignored here.
        /// </summary>
        public void ItemClicked(GarageItemView item)
        {
            if (HeroSelectionModel.CurrentSelectedHeroID.Value == item.GaragePosition.id)
            {
                return;
            }

            if (item.GaragePosition.ItemType.Value != GarageItemType.Locked)
            {
                HeroSelectionModel.CurrentSelectedHeroID.Value = item.GaragePosition.id;
                return;
            }

            if (item.GaragePosition.BuyType == GarageItemBuyType.Missions)
            {
                ChangeUIStateSignal.Dispatch(UIStateType.Missions);
                AudioSignal.Dispatch(AudioClips.ButtonTap);
            }
        }

        #endregion

        #region Callbacks

        /// <summary>
        /// Drag events are forwarded to the ScrollRect, so drags that begin over this object still
        /// scroll the list.
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData)
        {
            scrollRect.OnBeginDrag(eventData);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            scrollRect.OnEndDrag(eventData);
        }

        public void OnDrag(PointerEventData eventData)
        {
            scrollRect.OnDrag(eventData);
        }

        public void OnCloseClicked()
        {
            // Returns to the recorded screen when there is one; otherwise it leaves the choice to
            // the previous-UI signal.
            if (ActivatedFromState.HasValue)
                ChangeUIStateSignal.Dispatch(ActivatedFromState.Value);
            else
                PreviousUISignal.Dispatch();
            AudioSignal.Dispatch(AudioClips.ButtonTap);
        }

        void OnCrystalsAmountChanged()
        {
            crystalsCount.text = ModelBase.CrystalsCount.Value.ToString();
        }

        void OnHeroSelected()
        {
            foreach (var item in items)
            {
                item.SetSelected(item.GaragePosition.id == HeroSelectionModel.CurrentSelectedHeroID.Value);
            }
        }

        /// <summary>
        /// Maps the selected hero to a normalized vertical scroll value, where 1 is the top,
        /// counting positions in pairs. Example: 6 positions give lenght (6+1)/2 = 3 with integer
        /// division. Hero 0 gives position 1 and (3-1)/(3-1) = 1, the top, and hero 4 gives
        /// position 3 and a result of 0, the bottom.
        /// </summary>
        private float GetScrollPosition()
        {
            float position = HeroSelectionModel.CurrentSelectedHeroID.Value / 2 + 1;
            float lenght = (GarageModel.GarageCollect.garagePositions.Length + 1) / 2;

            return (lenght - position) / (lenght - 1);
        }

        System.Collections.IEnumerator SetScrollPositionAtFirstStart()
        {
            yield return new WaitForSeconds(0.1f);
            scrollRect.verticalNormalizedPosition = GetScrollPosition();
            // The flag is cleared only after the delayed placement, so an enable during the wait
            // starts another delayed placement.
            firstStart = false;
        }
        #endregion
    }
}
