/*
 * One tile in the garage list: it shows a garage position's picture, a localized cost line and one
 * of three overlays chosen by lock state and buy type, and it reports clicks to its owning
 * GarageUIView. The owner sets view and then GaragePosition right after instantiating the tile.
 * The setter captures the cost label's authored text as a localization key and hooks the item
 * type's change event. Start then marks the tile ready and draws the picture and text.
 */
using Assets.Rafting3d.Scripts.Models;
using GameHelpers.Localize;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Rafting3d.Scripts.Views.UI
{
    public class GarageItemView : strange.extensions.mediation.impl.View, IPointerClickHandler
    {
        public GarageUIView view;

        private GaragePosition garagePosition;

        #region Injects

        [Inject]
        public IWordsCasesModel wordCaser { get; set; }

        public GaragePosition GaragePosition
        {
            get { return garagePosition; }
            set
            {
                garagePosition = value;
                // Each assignment adds one more handler; through it, every change of the
                // position's type re-runs SetLocked.
                garagePosition.ItemType.ValueChangedEvent += TypeChanged;

                // The label's text as authored in the prefab serves as the localization key, so it
                // has to be read before Redraw replaces it with the localized cost.
                MissionCostKey = MissionsCostText.text;
                // Before Start has run, the redraw is left to Start.
                if (inited) Redraw();
                TypeChanged();
            }
        }

        #endregion

        [SerializeField]
        private GameObject LockedObjects;
        [SerializeField]
        private GameObject MissionLockedObjects;
        [SerializeField]
        private Text MissionsCostText;
        [SerializeField]
        private GameObject UnlockedObjects;
        [SerializeField]
        private GameObject SelectedBackGround;
        [SerializeField]
        public Image image;

        bool inited;

        private string MissionCostKey;

        public void SetSelected(bool toTrue)
        {
            SelectedBackGround.SetActive(toTrue);
        }

        #region Initialization

        private void Redraw()
        {
            // The localized string is passed with the cost and the device's system language to
            // wordCaser, whose result becomes the label text.
            var text = GameHelpers.Localize.Localizer.Instance.GetString(MissionCostKey);

            text = wordCaser.CorrectlyPlugToString(text, garagePosition.cost, Application.systemLanguage);
            MissionsCostText.text = text;

            image.sprite = garagePosition.Image;
        }

        protected override void Start()
        {
            base.Start();
            // Setting inited lets any later GaragePosition assignment redraw immediately.
            inited = true;
            garagePosition.ItemType.ValueChangedEvent += TypeChanged;
            TypeChanged();
            Redraw();
        }

        #endregion

        #region Callbacks

        private void TypeChanged()
        {
            var type = garagePosition.ItemType.Value;
            SetLocked(type == GarageItemType.Locked);
        }

        private void SetLocked(bool toTrue)
        {
            // A locked item shows the crystal overlay or the mission overlay depending on BuyType,
            // and a locked item with any other buy type shows neither. An unlocked item shows only
            // UnlockedObjects.
            LockedObjects.SetActive(toTrue && garagePosition.BuyType == GarageItemBuyType.Crystals);

            MissionLockedObjects.SetActive(toTrue && garagePosition.BuyType == GarageItemBuyType.Missions);

            UnlockedObjects.SetActive(!toTrue);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            view.ItemClicked(this);
        }

        #endregion
    }
}
