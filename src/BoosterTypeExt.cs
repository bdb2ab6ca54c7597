public static class BoosterTypeExt
{
	/// <summary>
	/// Rewind runs the chain backwards, Pause stops it and Slow halves its speed. Random and the
	/// other spells are not timed boosters and have no config.
	/// </summary>
	public static BoosterConfig GetConfig(this SpellKind type)
	{
		switch (type)
		{
		case SpellKind.Rewind:
			return new BoosterConfig { type = type, priority = 3, duration = 3f, speedMult = -3f };
		case SpellKind.Pause:
			return new BoosterConfig { type = type, priority = 2, duration = 5f, speedMult = 0f };
		case SpellKind.Slow:
			return new BoosterConfig { type = type, priority = 1, duration = 10f, speedMult = 0.5f };
		default:
			return null;
		}
	}
}
