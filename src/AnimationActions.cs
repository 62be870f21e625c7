/*
 * Lets an animation fire one of several serialized groups of UnityEvents by index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class AnimationActions : MonoBehaviour
{
    [Serializable]
    public struct Actions
    {
        public List<UnityEvent> events;
    }

    public List<Actions> actions;

    /// <summary>
    /// Invokes every event of group i in list order; an i outside the actions list throws.
    /// </summary>
    public void CallEvent( int i )
    {
        for( int e = 0; e < actions[i].events.Count; e++ )
        {
            actions[i].events[e].Invoke();
        }
    }
}
