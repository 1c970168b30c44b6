/*
 * Static helpers that enable or disable the NGUI widgets under a container by toggling their
 * colliders and alpha, and that format seconds as minutes and seconds.
 */
using UnityEngine;

public class UIUtils
{
    public static void EnableWidgets(GameObject widgetContainer, bool isEnabled)
    {
        EnableWidgetColliders(widgetContainer, isEnabled);
        // Disabled widgets are drawn at half alpha.
        SetWidgetsAlpha(widgetContainer, isEnabled ? 1f : 0.5f);
    }

    public static void SetWidgetsAlpha(GameObject widgetContainer, float newAlpha)
    {
        // No include-inactive flag is passed, so only active children are affected.
        UIWidget[] widgets = widgetContainer.GetComponentsInChildren<UIWidget>();
        foreach (var widgetItem in widgets)
        {
            widgetItem.alpha = newAlpha;
        }
    }

    public static void EnableWidgetColliders(GameObject widgetContainer, bool isEnabled)
    {
        Collider[] colliders = widgetContainer.GetComponentsInChildren<Collider>();
        foreach (var item in colliders)
        {
            item.enabled = isEnabled;
        }
    }

    public static string FormatSeconds(int totalSeconds)
    {
        // 125 seconds gives "2:05"; minutes are not capped at 60.
        var seconds = totalSeconds % 60;
        var minutes = totalSeconds / 60;

        return minutes + ":" + seconds.ToString("00");
    }
}
