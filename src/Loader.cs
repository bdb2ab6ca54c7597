using UnityEngine;

/// <summary>
/// The loader scene's start: checks the project config, hands the campaign its levels and opens the
/// menu.
/// </summary>
public class Loader : MonoBehaviour
{
    public AllLevels levelsPrefab;

    private void Start()
    {
        GlobalSetup.CheckProjectSettings();
        levelsPrefab.Check();
        ScenesLogic.SetCampaignGameType();
    }
}
