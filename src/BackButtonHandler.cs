/*
 * Routes the Escape key to the most recently registered back action. Each enabled BackButton that
 * has a button pushes its UnityEvent onto a static list, and BackButtonHandler.Update invokes the
 * last entry when Escape is pressed. The button's interactable flag records whether that entry is
 * still on the list, so disabling, Finish and DefaultAction pop it at most once. Escape is only
 * read while some BackButtonHandler is active, but pushes and pops work without one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

public class BackButton : MonoBehaviour
{
    [Header("On Back Button")] public Button buttonToCall;
    [Header("On Back Action")] public UnityEvent action;

    void Awake()
    {
        // Without a button nothing is registered, and the action runs once on wake instead.
        if(buttonToCall != null) return;
        action.Invoke();
    }

    void OnEnable()
    {
        if(buttonToCall == null) return;
        buttonToCall.interactable = true;
        BackButtonHandler.PushEvent(action);
    }

    void OnDisable()
    {
        if(buttonToCall == null) return;
        // Popped already (by Finish or DefaultAction): a second pop would empty the whole list.
        if(buttonToCall.interactable)
            BackButtonHandler.PopEvent(action);
        buttonToCall.interactable = false;
    }

    public void Finish(bool success = true)
    {
        if(success)
            buttonToCall.onClick.Invoke();

        if(buttonToCall.interactable)
            BackButtonHandler.PopEvent(action);

        buttonToCall.interactable = false;
    }

    public void DefaultAction()
    {
        LocalBack();
    }

    void LocalBack()
    {
        // Popped already (on disable): a second pop would empty the whole list.
        if(!buttonToCall.interactable) return;
        buttonToCall.interactable = false;
        BackButtonHandler.PopEvent(action);
    }
}

public class BackButtonHandler : MonoBehaviour
{
    private static LinkedList<UnityEvent> actions = new LinkedList<UnityEvent>();
    
    void Update()
    {
        if (actions == null) return;
        
        if (actions.Last != null)
        {
            Debug.Log("count");
            Debug.Log(actions.Count);
        }
        
        if(actions.Last == null) return;
        
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            actions.Last.Value.Invoke();
        }
    }
    
    public static void PushEvent(UnityEvent action)
    {
        actions.AddLast(action);
    }

    /// <summary>
    /// Removes entries from the end up to and including the last occurrence of the action: with [A,
    /// B, C], popping B leaves [A]. An action not in the list empties it.
    /// </summary>
    public static void PopEvent(UnityEvent action)
    {
        if(actions.Last == null) return;

        while (actions.Last != null)
        {
            if (actions.Last.Value == action)
            {
                actions.RemoveLast();
                break;
            }

            actions.RemoveLast();
        }
    }
}
