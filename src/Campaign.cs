/*
 * Names a None value and two campaign values, FirstCampaign and Update.
 */
using UnityEngine;

public enum Campaign
{
	None,
	FirstCampaign,
	Update
}
