/*
 * Shows and hides a screen together with every UIElementTransition beneath it, including the
 * inactive children collected in Awake. Show activates the object, cancels a pending deactivation
 * and plays the transitions, but only once Start has run. Hide plays the transitions and, if the
 * object is active, deactivates it after MAX_TRANSITION_TIME. Both completion callbacks fire after
 * that same fixed delay, not when the transitions actually end.
 */
using System;
using System.Collections;
using UnityEngine;

public class ScreenBase : MonoBehaviour
{
    /// <summary>
    /// A fixed wait in seconds, used for both the show and the hide completion.
    /// </summary>
    private const float MAX_TRANSITION_TIME = 0.5f;
    public Action OnShowComplete;
    public Action OnHideComplete;

    private UIElementTransition[] _elements;
    private bool _isStarted;
    private Coroutine _hideCoroutine;

    public bool showOnStart = true;

    protected virtual void Awake()
    {
        var IncludeInactive = true;
        this._elements = gameObject.GetComponentsInChildren<UIElementTransition>(IncludeInactive);
    }

    protected virtual IEnumerator Start()
    {
        _isStarted = true;
        // Defers the automatic Show to the next frame after Start.
        yield return null;
        if (showOnStart)
        {
            this.Show();
        }
    }

    public virtual void Show()
    {
        try
        {
            if (this.gameObject != null)
                this.gameObject.SetActive(true);
        }
        catch (Exception)
        {
            throw;
        }
        // A hide still pending from a recent Hide would deactivate the screen just shown.
        if (_hideCoroutine != null)
            StopCoroutine(_hideCoroutine);
        // Before Start has run the object is only activated; Start then shows it if showOnStart is
        // set.
        if (!_isStarted)
            return;

        SendMessage("ShowMsg", SendMessageOptions.DontRequireReceiver);
        
        foreach (var uiET in _elements)
        { 
            uiET.Show();
        }
        
        StartCoroutine(OnShowTransitionsCompleteCoroutine());
    }

    public virtual void Hide()
    {
        SendMessage("HideMsg", SendMessageOptions.DontRequireReceiver);
        
        if (_elements != null) 
        { 
            foreach (var uiET in _elements)
            {
                uiET.Hide();
            }
        }
        // Coroutines cannot be started on an inactive object, so the delayed deactivation is only
        // scheduled while it is active.
        if (this.gameObject.activeSelf)
            _hideCoroutine = StartCoroutine(OnHideTransitionsCompleteCoroutine());
    }

    #region Private helpers

    private IEnumerator OnShowTransitionsCompleteCoroutine()
    {
        yield return new WaitForSeconds(MAX_TRANSITION_TIME);
        if (OnShowComplete != null)
        {
            OnShowComplete();
        }
    }

    private IEnumerator OnHideTransitionsCompleteCoroutine()
    {
        yield return new WaitForSeconds(MAX_TRANSITION_TIME);
        if (OnHideComplete != null)
        {
            OnHideComplete();
        }

        foreach (var item in _elements)
        {
            // Stops any iTween animation still running on each element before the screen is
            // deactivated.
            iTween.Stop(item.gameObject);
        }
        
        gameObject.SetActive(false);
    }

    #endregion
}
