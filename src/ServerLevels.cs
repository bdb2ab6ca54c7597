/*
 * Talks to a level-sharing server over HTTP with Unity's WWW: it publishes levels, fetches random
 * checked or unchecked levels to play, and marks or rates played levels. Every request goes
 * through ServerAction, which builds a query carrying the action, an account made from the client
 * uid and partner, and the game group. ServerAction then stores the response body in lastResult
 * and a message in error. Callers run it as a coroutine on Integration, and
 * PlayRandomLevelCoroutine waits for it before parsing lastResult. InGameMenu draws the IMGUI
 * controls for editor and server-level plays and hides the server controls while requests are in
 * flight.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class ServerLevels
{
    /// <summary>
    /// Overwritten by each finished request with the WWW error and response text, or with the
    /// exception text if reading the response throws.
    /// </summary>
    public static string error = string.Empty;
    public static bool sending;
    /// <summary>
    /// Counts requests started but not yet returned; sending is derived from it, so overlapping
    /// requests keep sending true until the last one returns.
    /// </summary>
    private static int requestsInFlight;
    /// <summary>
    /// Shared by all requests, so the last one to finish wins; PlayRandomLevelCoroutine parses
    /// whatever is here once its own request returns.
    /// </summary>
    private static string lastResult;
    /// <summary>
    /// In the Unity editor the moderation buttons send the markAs actions; elsewhere they send the
    /// rateAs actions.
    /// </summary>
    internal static bool admin = Application.isEditor;
    public static bool currentLevelIsChecked;

    public static void Publish(LevelConfig level)
    {
        Integration.StartCoroutine(PublishCoroutine(level));
    }

    private static IEnumerator ServerAction(string action, DictionaryFixed<string, string> getParams, DictionaryFixed<string, string> postParams = null)
    {
        string serverPath = ServerSetup.LevelsServerAddress;
        // The account is the client uid and the partner joined by @; it is escaped below along
        // with the action.
        string account = string.Format("{0}@{1}", Auth.GetClientUid(), PartnerSetup.partner);
        StringBuilder url = new StringBuilder();
        url.AppendFormat("{0}?action={1}&account={2}&game={3}", serverPath, WWW.EscapeURL(action), WWW.EscapeURL(account), The.config.gameGroup);
        foreach (KeyValuePair<string, string> param in getParams)
        {
            url.AppendFormat("&{0}={1}", param.Key, param.Value);
        }
        string request = url.ToString();
        WWW www;
        // With post fields the request becomes a form POST; without them it is a plain GET.
        if (postParams != null)
        {
            WWWForm postData = new WWWForm();
            foreach (KeyValuePair<string, string> postParam in postParams)
            {
                postData.AddField(postParam.Key, postParam.Value);
            }
            www = new WWW(request, postData);
        }
        else
        {
            www = new WWW(request);
        }
        // While any request is in flight, InGameMenu hides the server-level buttons, so no new
        // request starts mid-flight.
        requestsInFlight++;
        sending = true;
        yield return www;
        // Example: two requests overlap, so the first return gives --2 = 1 and sending stays true,
        // and the second gives 0 and sending turns false.
        sending = --requestsInFlight > 0;
        // Reading the text can throw; then the exception text becomes error and the rest of the
        // response handling is skipped.
        try
        {
            lastResult = www.text;
            Debug.Log(lastResult);
            Debug.Log(www.error);
        }
        catch (System.Exception e)
        {
            error = e.ToString();
            yield break;
        }
        string status = string.Empty;
        www.responseHeaders.TryGetValue("STATUS", out status);
        error = string.Format("{0}\n{1}", www.error, www.text);
        Debug.Log(error);
    }

    private static IEnumerator PublishCoroutine(LevelConfig level)
    {
        DictionaryFixed<string, string> postParams = new DictionaryFixed<string, string>();
        postParams.Add("level", level.Serialize());
        yield return Integration.StartCoroutine(ServerAction("publish", new DictionaryFixed<string, string>(), postParams));
    }

    public static void PlayRandomLevel(bool checkedLevel)
    {
        Integration.StartCoroutine(PlayRandomLevelCoroutine(checkedLevel));
    }

    private static IEnumerator PlayRandomLevelCoroutine(bool checkedLevel)
    {
        yield return Integration.StartCoroutine(ServerAction(checkedLevel ? "getRandomChecked" : "getRandomUnchecked", new DictionaryFixed<string, string>(), null));
        // The downloaded level is deserialized into a LevelConfig component on a new GameObject;
        // DontDestroyOnLoad below lets it survive the scene load that it triggers.
        GameObject go = new GameObject();
        try
        {
            LevelConfig c = go.AddComponent<LevelConfig>();
            LevelConfig level = null;
            try
            {
                level = LevelConfig.Deserialize(lastResult, c);
            }
            catch (System.Exception e)
            {
                Debug.Log(e);
            }
            // A level counts as downloaded only if deserialization returned an object with a
            // non-empty id; a parse exception leaves level null and leads to the popup.
            if ((bool)level && !string.IsNullOrEmpty(level.id))
            {
                currentLevelIsChecked = checkedLevel;
                Object.DontDestroyOnLoad(go);
                ScenesLogic.LoadRandomServerLevel(c);
            }
            else
            {
                Debug.LogError("Error downloading level " + lastResult);
                // Both popup buttons call QuitGame, which for a server-level play returns to the
                // campaign menu.
                ConfirmPopup.ShowPopup(Localization.Get("NoRandomLevels"), string.Empty, ScenesLogic.QuitGame, ScenesLogic.QuitGame);
            }
        }
        catch (System.Exception e)
        {
            Object.Destroy(go);
            Debug.LogError(e);
        }
    }

    public static void MarkLevelAsChecked()
    {
        DictionaryFixed<string, string> getParams = new DictionaryFixed<string, string>();
        getParams.Add("uid", The.level.id);
        Integration.StartCoroutine(ServerAction(admin ? "markAsChecked" : "rateAsChecked", getParams, null));
    }

    public static void MarkLevelAsBanned()
    {
        DictionaryFixed<string, string> getParams = new DictionaryFixed<string, string>();
        getParams.Add("uid", The.level.id);
        Integration.StartCoroutine(ServerAction(admin ? "markAsBanned" : "rateAsBanned", getParams, null));
        // The ban request and the next random fetch start together, so fetching the next level
        // does not wait for the ban to finish.
        PlayRandomLevel(currentLevelIsChecked);
    }

    public static void RateLevel(int rating)
    {
        DictionaryFixed<string, string> getParams = new DictionaryFixed<string, string>();
        getParams.Add("uid", The.level.id);
        getParams.Add("rating", rating.ToString());
        Integration.StartCoroutine(ServerAction("rate", getParams, null));
    }

    /// <summary>
    /// Meant to be called during an OnGUI pass: each button returns true on the pass in which it is
    /// clicked, and the server controls disappear while sending is true.
    /// </summary>
    public static void InGameMenu()
    {
        switch (The.gameKind)
        {
            case GameKind.Editor:
                if (GUILayout.Button(Localization.Get("BackToEditor")))
                {
                    ScenesLogic.LoadEditor();
                }
                break;
            case GameKind.RandomServerLevel:
                if (!sending)
                {
                    GUILayout.BeginVertical();
                    GUILayout.Space(120f);
                    GUILayout.BeginHorizontal();
                    GUILayout.Label(The.level.author);
                    GUILayout.FlexibleSpace();
                    GUILayout.EndHorizontal();
                    GUILayout.BeginHorizontal();
                    GUILayout.Label(The.level.description);
                    GUILayout.EndHorizontal();
                    GUILayout.BeginHorizontal();
                    if (GUILayout.Button(Localization.Get("MarkAsChecked")))
                    {
                        MarkLevelAsChecked();
                    }
                    GUILayout.FlexibleSpace();
                    GUILayout.EndHorizontal();
                    GUILayout.BeginHorizontal();
                    if (GUILayout.Button(Localization.Get("MarkAsBanned")))
                    {
                        MarkLevelAsBanned();
                    }
                    GUILayout.FlexibleSpace();
                    GUILayout.EndHorizontal();
                    GUILayout.BeginHorizontal();
                    if (GUILayout.Button(Localization.Get("LoadNextChechedLevel")))
                    {
                        PlayRandomLevel(currentLevelIsChecked);
                    }
                    GUILayout.FlexibleSpace();
                    GUILayout.EndHorizontal();
                    GUILayout.Label(Localization.Get("RateLevel"));
                    // Ratings run from 1 to 5, with one button per row.
                    for (int i = 1; i <= 5; i++)
                    {
                        GUILayout.BeginHorizontal();
                        if (GUILayout.Button(i.ToString()))
                        {
                            RateLevel(i);
                        }
                        GUILayout.FlexibleSpace();
                        GUILayout.EndHorizontal();
                    }
                    GUILayout.FlexibleSpace();
                    GUILayout.EndVertical();
                }
                break;
        }
    }
}
