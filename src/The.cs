/// <summary>
/// Holds static state shared across scenes: the current and next level, game kind, save progress,
/// UI and services, plus a config loaded from the ProjectConfig resource on first access.
/// </summary>
public static class The
{
	public static AbstractPaymentService paymentService;
	public static LevelConfig nextLevel;
	public static LevelConfig level;
	public static GameLogic gameLogic;
	public static Progress progress;
	public static GameKind gameKind;
	private static ProjectConfig _config;
	public static LevelUi ui;
	public static SetupZuma setup = new SetupZuma();

	public static ProjectConfig config
	{
		get
		{
			if (_config == null)
				_config = (UnityEngine.Resources.Load("ProjectConfig") as UnityEngine.GameObject).GetComponent<ProjectConfig>();
			return _config;
		}
	}
}
