/*
 * One shop entry: the owning ShopUIView sets it up with cost text, discount text and an index, and
 * its buy button passes that index back through OnBuyClicked.
 */
using GameHelpers.Localize;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Rafting3d.Scripts.Views.UI
{
    public class ShopItemView : MonoBehaviour
    {
        [SerializeField]
        private Text costText;
        [SerializeField]
        private Text discText;
        [SerializeField]
        private GameObject Corner;
        [SerializeField]
        private Vector3 Scale;
        [SerializeField]
        private GameObject[] crystals;

        private ShopUIView view;
        private int id;

        /// <summary>
        /// The index also sets how many crystal icons appear: index 2 turns on crystals[0] through
        /// crystals[2], so the array needs at least ident+1 entries.
        /// </summary>
        public void Init(ShopUIView view, string cost, string discount, int ident)
        {
            costText.text = cost;
            discText.text = discount;

            Init(view, ident);

            for (int i = 0; i < ident + 1; i++)
            {
                crystals[i].SetActive(true);
            }

            // An empty discount hides the corner badge when one is assigned. Icons beyond ident
            // are not turned off here.
            if (discount == string.Empty && Corner != null) Corner.SetActive(false);
        }

        /// <summary>
        /// Sets only the owner and index, with no texts or icons.
        /// </summary>
        public void Init(ShopUIView view, int ident)
        {
            this.view = view;
            id = ident;
        }

        public void BuyClick()
        {
            view.OnBuyClicked(id);
        }

        public void OnEnable()
        {
            // The configured scale is applied again every time the entry is enabled.
            gameObject.transform.localScale = Scale;
        }
    }
}
