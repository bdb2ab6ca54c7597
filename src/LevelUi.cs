using UnityEngine;

/// <summary>
/// The level's UI: score, level number, energy bar, booster buttons and progress, quest panel, and
/// the paused and Random-booster overlays. Overlays and the level label are optional.
/// </summary>
public class LevelUi : MonoBehaviour
{
    public EnergyBar energyBar;
    public BoosterButton randomBooster;
    public QuestPanel questPanel;
    public UILabel scoreLabel;
    public UILabel levelLabel;
    public UISlider progressBar;
    public GameObject pausedOverlay;
    public GameObject randomBoosterOverlay;

    public bool paused;
    private bool randomOverlayActive;

    private void Awake()
    {
        The.ui = this;
    }

    public void SyncScore()
    {
        scoreLabel.text = string.Format(Localization.Get("Score"), GameLogic.GetCurrentScore());
    }

    public void SetLevelIndex(int index)
    {
        if (levelLabel != null)
        {
            levelLabel.text = string.Format(Localization.Get("LevelNumber"), index);
        }
    }

    /// <summary>
    /// The points show for a second where they were won.
    /// </summary>
    public void AddScore(Vector2 position, int score, ColorKind color, int combo)
    {
        UILabel label = new GameObject("Score").AddComponent<UILabel>();
        label.transform.position = position;
        label.text = combo > 1 ? string.Format(Localization.Get("ScoreCombo"), score, combo) : string.Format(Localization.Get("ScoreAdded"), score);
        Destroy(label.gameObject, 1f);
    }

    /// <summary>
    /// value is the share of the active booster used up; the bar shows what is left.
    /// </summary>
    public void SetProgress(float value)
    {
        progressBar.value = Mathf.Clamp01(1f - value);
    }

    public QuestPanel GetQuestPanel()
    {
        return questPanel;
    }

    public void SetRandomBoosterOverlay(bool active)
    {
        randomOverlayActive = active;
        if (randomBoosterOverlay != null)
        {
            randomBoosterOverlay.SetActive(active);
        }
    }

    public bool RandomBoosterOverlayActive()
    {
        return randomOverlayActive;
    }

    public void Pause()
    {
        SetPaused(true);
    }

    public void Unpause()
    {
        SetPaused(false);
    }

    private void SetPaused(bool value)
    {
        paused = value;
        if (pausedOverlay != null)
        {
            pausedOverlay.SetActive(value);
        }
    }

    private void OnGUI()
    {
        ServerLevels.InGameMenu();
    }
}
