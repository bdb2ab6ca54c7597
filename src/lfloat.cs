/// <summary>
/// A per-level value of an artifact setting; no setting holds one yet.
/// </summary>
public class lfloat
{
}
