using UnityEngine;
using System;
using DG.Tweening;
using Random = UnityEngine.Random;
#if UNITY_EDITOR
using UnityEditor;
#endif

namespace ZenriLix.Utils
{
    [ExecuteInEditMode]
    public class EditorTools : MonoBehaviour {

        int peepsToAdd;

        public void AddPeeps()
        {
#if UNITY_EDITOR
            if (peepsToAdd == 0)
                return;

            for(var i = 0; i < peepsToAdd; i ++)
            {
                var prefab = PrefabUtility.GetCorrespondingObjectFromSource(gameObject);
                var instance = PrefabUtility.InstantiatePrefab(prefab, gameObject.scene) as GameObject;
                instance.SetActive(false);
            }
#endif
        }

        public void AddPeeps(int count)
        {
            peepsToAdd = count;
            AddPeeps();
        }
    }
}
