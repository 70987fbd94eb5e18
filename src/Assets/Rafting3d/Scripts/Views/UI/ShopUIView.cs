/*
 * Builds the shop screen: one purchase button per configured item, plus a restore button and a
 * crystal counter kept in sync with the game state model. Button clicks come back through
 * OnBuyClicked, which turns the button id into an in-app purchase signal. The close button returns
 * to the previous UI state.
 */
using System;
using Assets.Rafting3d.Scripts.Models;
using Assets.Rafting3d.Scripts.Views;
using Assets.Rafting3d.Scripts.Views.UI;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class ShopUIView : View
{
    [SerializeField]
    private GameObject buttonPrefab;

    [SerializeField]
    private Text crystalsCount;

    [SerializeField]
    private GameObject RestoreShopButtonsPrefab;

    [SerializeField]
    private GameObject buttonAnchor;

    [SerializeField]
    private ShopItemValues[] itemValues;

    [Inject]
    public GameStateModelBase ModelBase { get; set; }

    [Inject]
    public UISignals.PreviousUISignal PreviousUISignal { get; set; }

    [Inject]
    public UISignals.ChangeUIStateSignal ChangeUIStateSignal { get; set; }

    [Inject]
    public UISignals.PlayAudioSignal AudioSignal { get; set; }

    [Inject]
    public UISignals.InnAppPurchaseInvokeSignal InnAppPurchaseInvokeSignal { get; set; }

    /// <summary>
    /// Sentinel id given to the restore button. It must differ from every value the item index can
    /// take, and that index starts at 0.
    /// </summary>
    private const int RestorePurchasesInteger = -323;

    [PostConstruct]
    public void Init()
    {

        var i = 0;
        foreach (var item in itemValues)
        {
            var go = Instantiate(buttonPrefab);
            go.transform.SetParent(buttonAnchor.transform);
            var script = go.GetComponent<ShopItemView>();
            var crystals = item.crystalAmount.ToString();
            // Puts a space before the last three digits of numbers with five or more digits: 12000
            // becomes "12 000", while 5000 stays "5000".
            if (crystals.Length > 4)
                crystals = crystals.Insert(crystals.Length - 3, " ");
            // The running index i becomes the button id, so the order of itemValues decides which
            // UISignals.InAppType a button requests. A discount of 0 gives an empty label, and 15
            // gives "-15%".
            script.Init(this, "+" + crystals, item.discount == 0 ? string.Empty : "-" + item.discount + "%", i++);
        }

        var go2 = Instantiate(RestoreShopButtonsPrefab);
        go2.transform.SetParent(buttonAnchor.transform);
        var script2 = go2.GetComponent<ShopItemView>();
        script2.Init(this, RestorePurchasesInteger);

        ModelBase.CrystalsCount.ValueChangedEvent += OnCrystalsAmountChanged;
        // Called once after subscribing so the counter shows the current value before any change
        // event arrives.
        OnCrystalsAmountChanged();
    }

    public void OnCloseClicked()
    {
        PreviousUISignal.Dispatch();
        AudioSignal.Dispatch(AudioClips.ButtonTap);
    }


    public void OnBuyClicked(int id)
    {
        if (id != RestorePurchasesInteger)
            InnAppPurchaseInvokeSignal.Dispatch((UISignals.InAppType) id);
        else
            RestorePurchses();
    }

    private void OnCrystalsAmountChanged()
    {
        crystalsCount.text = ModelBase.CrystalsCount.Value.ToString();
    }


    private void RestorePurchses()
    {
        InnAppPurchaseInvokeSignal.Dispatch(UISignals.InAppType.NoAdds);
    }

    [Serializable]
    public class ShopItemValues
    {
        public int crystalAmount;
        public int discount;
    }
}
