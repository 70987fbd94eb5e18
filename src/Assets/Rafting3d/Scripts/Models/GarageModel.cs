/*
 * Tracks which garage positions are bought and saves that state to PlayerPrefs. Init loads the
 * GarageCollection asset from Resources and then restores a BoughtData snapshot, stored as a
 * Base64 string of a BinaryFormatter stream, copying each entry onto the position with the same
 * id. The positions' ItemType values hold the live state, and boughtData is only rebuilt from them
 * in Save. For that reason Buy saves before raising BoughtItemsChanged, and GetBoughtCount reads
 * the snapshot.
 */
using System;
using Assets.Rafting3d.Scripts.Views;
using UnityEngine;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Debug = UnityEngine.Debug;

namespace Assets.Rafting3d.Scripts.Models
{
    public sealed class GarageModel : IGarageModel
    {
        #region PREFAB_PATH

        const string garageSaveKey = "garageCollectionValue";
        const string prefabDataPath = "Assets\\Rafting3d\\Resources\\";
        const string prefabDataName = "GarageCollectionScriptableObject.asset";
        const string prefabDataNameNoExt = "GarageCollectionScriptableObject";

        #endregion

        private GarageCollection scritableObject;
        /// <summary>
        /// Snapshot of id and item type pairs, rebuilt from every position on each Save.
        /// </summary>
        private BoughtData boughtData;

        [Inject]
        public IHeroSelectionModel HeroSelectionModel { get; set; }

        [Inject]
        public UISignals.PlayAudioSignal PlayAudioSignal { get; set; }

        [PostConstruct]
        public void Init()
        {
            scritableObject = Resources.Load<GarageCollection>(prefabDataNameNoExt);
            Load();
        }

        /// <summary>
        /// With nothing saved, the snapshot starts with one Bought entry whose id is left at 0, and
        /// no change event is raised. After a real load, BoughtItemsChanged is raised once the
        /// positions are updated.
        /// </summary>
        void Load()
        {
            string savedString = PlayerPrefs.GetString(garageSaveKey);
            if (string.IsNullOrEmpty(savedString))
            {
                boughtData = new BoughtData { boughtItems = new BoughtItem[] { new BoughtItem { itemType = GarageItemType.Bought } } };
                PasteFromBoughtToGarageData();
                return;
            }
            var bytes = Convert.FromBase64String(savedString);
            MemoryStream stream = new MemoryStream(bytes);
            BinaryFormatter bf = new BinaryFormatter();
            // The binder controls which types the stream may name during deserialization. Any
            // other type aborts the load with a SerializationException.
            bf.Binder = new BoughtDataBinder();
            boughtData = bf.Deserialize(stream) as BoughtData;

            PasteFromBoughtToGarageData();
            BoughtItemsChanged();
        }

        /// <summary>
        /// Rebuilds boughtData from every position first, so the stored string matches the current
        /// ItemType values, including positions still Empty.
        /// </summary>
        public void Save()
        {
            CopyFromGarageDataToBought();
            var stream = new MemoryStream();
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(stream, boughtData);
            var strVal = Convert.ToBase64String(stream.ToArray());
            PlayerPrefs.SetString(garageSaveKey, strVal);
        }

        /// <summary>
        /// Entries whose id matches no position are logged and skipped. Positions missing from the
        /// snapshot keep their current ItemType.
        /// </summary>
        private void PasteFromBoughtToGarageData()
        {
            foreach (var boughtItem in boughtData.boughtItems)
            { 
                var position = scritableObject.garagePositions.FirstOrDefault(x => x.id == boughtItem.id);
                if (position != null)
                {
                    position.ItemType.Value = boughtItem.itemType;
                }
                else
                {
                    Debug.LogError("Wrong Buy iD");
                }
            }
        }
		
        private void CopyFromGarageDataToBought()
        {
            var boughtItemList = new List<BoughtItem>();
            foreach (var garagePosition in scritableObject.garagePositions)
            {
                boughtItemList.Add(new BoughtItem { id = garagePosition.id, itemType = garagePosition.ItemType.Value });
            }
            boughtData.boughtItems = boughtItemList.ToArray();
        }

        #region Signals

        public event Action BoughtItemsChanged = () => { };


        #endregion

        GarageCollection IGarageModel.GarageCollect {
            get { return scritableObject; }
            set { scritableObject = value; }
        }

        /// <summary>
        /// Marks the position Bought, saves, notifies listeners and, if asked, plays the buy sound.
        /// An unknown id only logs an error. Buying an id that is already bought saves and notifies
        /// again.
        /// </summary>
        void IGarageModel.Buy(int id, bool withSound)
        {
            var position = scritableObject.garagePositions.FirstOrDefault(x => x.id == id);
            if (position != null)
            {
                position.ItemType.Value = GarageItemType.Bought;
                Save();
                BoughtItemsChanged();
                if(withSound)PlayAudioSignal.Dispatch(AudioClips.BuyHero);
            }
            else
            {
                Debug.LogError("Wrong Buy iD");
            }
        }

        /// <summary>
        /// Counts from the snapshot, which Save keeps in step with the positions after each Buy.
        /// </summary>
        int IGarageModel.GetBoughtCount()
        {
            return (from item in boughtData.boughtItems where item.itemType == GarageItemType.Bought select item).Count();
        }

        /// <summary>
        /// return positions count
        /// </summary>
        /// <param name="buyType"></param>
        /// <param name="currentCurrencyCount"></param>
        /// <returns>can buy count</returns>
        int IGarageModel.GetAlaliableToBuyCount(GarageItemBuyType buyType, int currentCurrencyCount)
        {
            // A position counts when it is still Empty, has the requested buy type and costs no
            // more than the given amount. With 100 currency, a position costing 100 counts and one
            // costing 101 does not.
            return (from p in scritableObject.garagePositions where p.ItemType.Value == GarageItemType.Empty && p.BuyType == buyType && p.cost <= currentCurrencyCount select p).Count();
        }

        /// <summary>
        /// Resolves each type name from the stream and accepts it only if, after unwrapping array
        /// element types, it is in the BoughtData assembly, is a primitive or is string.
        /// </summary>
        private sealed class BoughtDataBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                var type = Type.GetType(typeName + ", " + assemblyName);
                if (type != null && IsAllowed(type)) return type;
                throw new SerializationException("Unexpected type in garage data: " + typeName);
            }

            private static bool IsAllowed(Type type)
            {
                while (type.IsArray) type = type.GetElementType();
                return type.Assembly == typeof(BoughtData).Assembly || type.IsPrimitive || type == typeof(string);
            }
        }
    }
}
