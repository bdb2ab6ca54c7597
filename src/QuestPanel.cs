using UnityEngine;

/// <summary>
/// Shows the active quest on the level UI.
/// </summary>
public class QuestPanel : MonoBehaviour
{
	public UILabel label;

	/// <summary>
	/// The text comes from the key "Quest" + goal, with {0} the amount, {1} the colour, {2} the
	/// whole seconds left and {3} the progress so far.
	/// </summary>
	public void Show(Quest quest)
	{
		string colorText = Localization.Get("Color" + quest.color);
		this.label.text = string.Format(Localization.Get("Quest" + quest.goal), quest.amount, colorText, (int)System.Math.Ceiling(quest.TimeLeft()), quest.progress);
		base.gameObject.SetActive(true);
	}

	public void Deactivate()
	{
		this.label.text = string.Empty;
		base.gameObject.SetActive(false);
	}
}
