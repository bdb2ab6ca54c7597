using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level UI's button for one spell: shows how many the player has and whether it can be cast.
/// </summary>
public class BoosterButton : MonoBehaviour
{
    public static List<BoosterButton> all = new List<BoosterButton>();

    public SpellKind spell;
    public int count;
    public bool interactable;
    public UILabel label;
    /// <summary>
    /// The effect played when a temporary booster arrives (optional).
    /// </summary>
    public GameObject particlesPrefab;

    private void Awake()
    {
        all.Add(this);
    }

    private void OnDestroy()
    {
        all.Remove(this);
    }

    public static void UpdateBoosterButton(SpellKind spell)
    {
        foreach (BoosterButton button in all)
        {
            if (button.spell == spell)
            {
                button.Refresh();
            }
        }
    }

    public static void UpdateAllBoosterButtons()
    {
        foreach (BoosterButton button in all)
        {
            button.Refresh();
        }
    }

    /// <summary>
    /// Temporary Random boosters count only while a level runs.
    /// </summary>
    private void Refresh()
    {
        bool inLevel = The.level != null;
        count = GlobalLogic.GetBoosterCount(spell);
        if (inLevel && spell == SpellKind.Random)
        {
            count += The.level.TemporaryBoosters;
        }
        interactable = GlobalLogic.CanCastNow(spell) || (inLevel && GameLogic.TemporaryBoosterAvailable(spell));
        if (label != null)
        {
            label.text = count.ToString();
        }
    }

    /// <summary>
    /// Refreshed first, as the level may have ended since the last refresh.
    /// </summary>
    public void OnClick()
    {
        Refresh();
        if (interactable)
        {
            The.gameLogic.CastBooster(spell);
        }
    }

    public void ShootParticles()
    {
        if (particlesPrefab != null)
        {
            Destroy(Instantiate(particlesPrefab, transform.position, Quaternion.identity), 1f);
        }
    }
}
