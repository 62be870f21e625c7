// Stand-in for UnityEngine (Unity's engine API), written from this game's calls: UnityEngine.Events (UnityEvent with
// 0 to 3 arguments, UnityAction), and the editor's UnityEventTools.AddPersistentListener, which the host uses where a
// scene would have a call set up in the inspector.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    // A call stored with the scene: a method of a target object, by name. It is copied with the object that holds it,
    // so an instantiated copy calls the copy of its target.
    [Serializable]
    public class PersistentCall
    {
        [SerializeField] internal Object m_Target;
        [SerializeField] internal string m_MethodName;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        // Listeners added at run time are not part of the scene: kept beside the event, so that a copy made by
        // Instantiate starts without them, as in Unity.
        static readonly ConditionalWeakTable<UnityEventBase, List<Delegate>> _runtime = new ConditionalWeakTable<UnityEventBase, List<Delegate>>();

        List<Delegate> Listeners => _runtime.GetValue(this, _ => new List<Delegate>());

        public int GetPersistentEventCount() => m_PersistentCalls?.Count ?? 0;

        public string GetPersistentMethodName(int index) =>
            index >= 0 && index < GetPersistentEventCount() ? m_PersistentCalls[index].m_MethodName ?? "" : "";

        public void RemoveAllListeners() => Listeners.Clear();

        private protected void AddCall(Delegate call) { if (call != null) Listeners.Add(call); }
        private protected void RemoveCall(Delegate call) => Listeners.Remove(call);

        internal void AddPersistentCall(Object target, string methodName) =>
            (m_PersistentCalls ??= new List<PersistentCall>()).Add(new PersistentCall { m_Target = target, m_MethodName = methodName });

        // Invoke runs the persistent calls first, then the listeners added at run time (those present when it began).
        private protected Delegate[] ListenersNow() => Listeners.ToArray();

        private protected void InvokePersistent(Type[] types, object[] args)
        {
            if (m_PersistentCalls != null)
                foreach (PersistentCall call in m_PersistentCalls.ToArray())
                {
                    if (call.m_Target == null || string.IsNullOrEmpty(call.m_MethodName)) continue;
                    const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                    const BindingFlags invoke = BindingFlags.DoNotWrapExceptions;
                    Type type = call.m_Target.GetType();
                    MethodInfo method = type.GetMethod(call.m_MethodName, flags, null, types, null);
                    if (method != null) method.Invoke(call.m_Target, invoke, null, args, null);
                    else if ((method = type.GetMethod(call.m_MethodName, flags, null, Type.EmptyTypes, null)) != null)
                        method.Invoke(call.m_Target, invoke, null, null, null);
                }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => AddCall(call);
        public void RemoveListener(UnityAction call) => RemoveCall(call);
        public void Invoke()
        {
            InvokePersistent(Type.EmptyTypes, Array.Empty<object>());
            foreach (Delegate d in ListenersNow()) ((UnityAction)d)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => AddCall(call);
        public void RemoveListener(UnityAction<T0> call) => RemoveCall(call);
        public void Invoke(T0 arg0)
        {
            InvokePersistent(new[] { typeof(T0) }, new object[] { arg0 });
            foreach (Delegate d in ListenersNow()) ((UnityAction<T0>)d)(arg0);
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) => AddCall(call);
        public void RemoveListener(UnityAction<T0, T1> call) => RemoveCall(call);
        public void Invoke(T0 arg0, T1 arg1)
        {
            InvokePersistent(new[] { typeof(T0), typeof(T1) }, new object[] { arg0, arg1 });
            foreach (Delegate d in ListenersNow()) ((UnityAction<T0, T1>)d)(arg0, arg1);
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) => AddCall(call);
        public void RemoveListener(UnityAction<T0, T1, T2> call) => RemoveCall(call);
        public void Invoke(T0 arg0, T1 arg1, T2 arg2)
        {
            InvokePersistent(new[] { typeof(T0), typeof(T1), typeof(T2) }, new object[] { arg0, arg1, arg2 });
            foreach (Delegate d in ListenersNow()) ((UnityAction<T0, T1, T2>)d)(arg0, arg1, arg2);
        }
    }
}

namespace UnityEditor.Events
{
    public static class UnityEventTools
    {
        // The call's target must be a UnityEngine.Object (a component or GameObject), as in the inspector.
        public static void AddPersistentListener(UnityEvent unityEvent, UnityAction call) => Add(unityEvent, call);
        public static void AddPersistentListener<T0>(UnityEvent<T0> unityEvent, UnityAction<T0> call) => Add(unityEvent, call);

        static void Add(UnityEventBase unityEvent, Delegate call)
        {
            if (!(call.Target is UnityEngine.Object target))
                throw new ArgumentException("A persistent listener must be a method of a UnityEngine.Object.");
            unityEvent.AddPersistentCall(target, call.Method.Name);
        }
    }
}
