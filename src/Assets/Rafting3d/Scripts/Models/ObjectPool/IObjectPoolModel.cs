/*
 * Creates prefab copies and takes them back so they can be reused.
 */
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Models.ObjectPool
{
    public interface IObjectPoolModel
    {
        GameObject CreateObject(GameObject prefab);

        void DestroyObject(GameObject obj);
    }
}
