using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A lasting object that survives scene loads, so coroutines started on it keep running.
/// </summary>
public class Integration : MonoBehaviour
{
    private static Integration current;

    /// <summary>
    /// Created on first use.
    /// </summary>
    public static Integration instance
    {
        get
        {
            Init();
            return current;
        }
    }

    /// <summary>
    /// Creates the object once; again only if the old one was destroyed.
    /// </summary>
    public static void Init()
    {
        if (current == null)
        {
            GameObject go = new GameObject("Integration");
            DontDestroyOnLoad(go);
            current = go.AddComponent<Integration>();
        }
    }

    /// <summary>
    /// Keeps one device id in PlayerPrefs, a new GUID the first time.
    /// </summary>
    public static void SetDeviceID()
    {
        string id = PlayerPrefs.GetString("deviceId");
        if (string.IsNullOrEmpty(id))
        {
            id = Guid.NewGuid().ToString();
            PlayerPrefs.SetString("deviceId", id);
            PlayerPrefs.Save();
        }
        GlobalSetup.deviceID = id;
    }

    public static new Coroutine StartCoroutine(IEnumerator routine)
    {
        return ((MonoBehaviour)instance).StartCoroutine(routine);
    }
}
