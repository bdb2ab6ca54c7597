/// <summary>
/// How a timed booster acts on the chain: its path speed multiplier while it runs, how long it
/// runs, and its priority over another active booster.
/// </summary>
public class BoosterConfig
{
	public SpellKind type;
	public int priority;
	public float duration;
	public float speedMult;
}
