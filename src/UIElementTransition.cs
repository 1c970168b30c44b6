/*
 * Slides a UI element with iTween between the position it had in the scene and hiddenPosition, and
 * can also fade all its child widgets. Start records the scene position as the shown position and
 * moves the element to hidden. Show and Hide tween between the two positions. The completion
 * callbacks turn the collider back on, deactivate the object after hiding, and raise
 * OnShowComplete or OnHideComplete. The collider stays off while a tween runs, so the element
 * cannot be clicked while it moves.
 */
using System;
using UnityEngine;

/// <summary>
/// Управление скроллингом UI элемента.
/// </summary>
public class UIElementTransition : MonoBehaviour
{
    /// <summary>
    /// Both tweens last half a second and ignore time scale, so they still run while the game is
    /// paused.
    /// </summary>
    private const float TRANSITION_IN_TIME = 0.5f;
    private const float TRANSITION_OUT_TIME = 0.5f;

    public Action OnShowComplete;
    public Action OnHideComplete;
    public Action OnHiding;

    public Vector3 hiddenPosition;

    public bool fadeInAndOut;

    private Vector3 _originalPosition;
    private Collider _collider;
    private UIWidget[] _widgets;

    /// <summary>
    /// Переопределение метода Start.
    /// </summary>
    void Start()
    {
        // _originalPosition stays zero until Start runs, so calling Show before Start tweens the
        // element toward its parent's origin.
        _originalPosition = transform.localPosition;
        transform.localPosition = hiddenPosition;
        _collider = GetComponent<Collider>();
    }

    /// <summary>
    /// Показать.
    /// </summary>
    public void Show()
    {
        // Stopping running tweens first keeps an unfinished hide from deactivating the object
        // after it has been shown.
        iTween.Stop(gameObject);
        gameObject.SetActive(true);
        if (_collider != null)
            _collider.enabled = false;
        // iTween finds the completion methods by their string names, so renaming
        // OniTweenShowFinished or OniTweenHideFinished stops the completion step from running.
        iTween.MoveTo(gameObject, iTween.Hash("islocal", true, "ignoretimescale", true, "time", TRANSITION_IN_TIME, "position", _originalPosition, "easetype",
                                             iTween.EaseType.easeOutBack, "oncompletetarget", gameObject, "oncomplete", "OniTweenShowFinished"));
        if (fadeInAndOut) FadeIn();
    }

    /// <summary>
    /// Скрыть.
    /// </summary>
    public void Hide()
    {
        // OnHiding fires at the start of the slide-out, before any movement.
        if (OnHiding != null) OnHiding();
        if (_collider != null)
            _collider.enabled = false;
        iTween.MoveTo(gameObject, iTween.Hash("islocal", true, "ignoretimescale", true, "time", TRANSITION_OUT_TIME, "position", hiddenPosition, "easetype",
                                             iTween.EaseType.easeInBack, "oncompletetarget", gameObject, "oncomplete", "OniTweenHideFinished"));
        if (fadeInAndOut) FadeOut();
    }

    private void OniTweenShowFinished()
    {
        if (_collider != null)
            GetComponent<Collider>().enabled = true;
        if (OnShowComplete != null) OnShowComplete();
    }

    private void OniTweenHideFinished()
    {
        // The object is deactivated only when the slide-out finishes.
        gameObject.SetActive(false);
        if (OnHideComplete != null) OnHideComplete();
    }

    private void OniTweenUpdateAlpha(float newAlpha)
    {
        UpdateWidgetsAlpha(newAlpha);
    }

    private void UpdateWidgetsAlpha(float newAlpha)
    {
        foreach (var w in _widgets)
        {
            w.alpha = newAlpha;
        }
    }

    private void FadeIn()
    {
        // Widgets are collected once, on the first fade-in, and made transparent so that the fade
        // starts from 0. Widgets added later are not faded.
        if (_widgets == null)
        {
            _widgets = GetComponentsInChildren<UIWidget>();
            UpdateWidgetsAlpha(0f);
        }
        if (_widgets.Length == 0) return;

        // The fade starts from the first widget's alpha, so an interrupted fade continues from
        // where it stopped.
        iTween.ValueTo(gameObject, iTween.Hash("from", _widgets[0].alpha, "to", 1, "time", TRANSITION_IN_TIME, "onupdate", "OniTweenUpdateAlpha", "onupdatetarget",
                                               gameObject));
    }

    private void FadeOut()
    {
        // A fade-out before any fade-in does nothing, because the widget list has not been built
        // yet.
        if (_widgets == null || _widgets.Length == 0) return;
        iTween.ValueTo(gameObject, iTween.Hash("from", _widgets[0].alpha, "to", 0, "time", TRANSITION_OUT_TIME, "onupdate", "OniTweenUpdateAlpha", "onupdatetarget",
                                               gameObject));
    }
}
