using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The popups' base: each popup lives on its own GameObject, says its text and offers its buttons;
/// a pressed button closes the popup, then runs that button's callback.
/// </summary>
public class IngamePopup : MonoBehaviour
{
    /// <summary>
    /// Open popups, in the order they were opened.
    /// </summary>
    public static List<IngamePopup> shown = new List<IngamePopup>();

    public string text;
    public List<string> buttons = new List<string>();

    private List<Action> callbacks = new List<Action>();

    public static bool PopupsShown()
    {
        return shown.Count > 0;
    }

    /// <summary>
    /// Labels and callbacks go in pairs; a null callback only closes the popup.
    /// </summary>
    protected static T Open<T>(string text, string[] labels, params Action[] onPress) where T : IngamePopup
    {
        T popup = new GameObject(typeof(T).Name).AddComponent<T>();
        popup.text = text;
        for (int i = 0; i < labels.Length; i++)
        {
            popup.AddButton(labels[i], onPress[i]);
        }
        shown.Add(popup);
        return popup;
    }

    protected void AddButton(string label, Action onPress)
    {
        buttons.Add(label);
        callbacks.Add(onPress);
    }

    public void Press(string label)
    {
        Action callback = callbacks[buttons.IndexOf(label)];
        shown.Remove(this);
        Destroy(gameObject);
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// A popup whose scene is unloaded is no longer open.
    /// </summary>
    private void OnDestroy()
    {
        shown.Remove(this);
    }
}
