// Replacement for the RCC car-controller asset's settings: the shared behaviour type.
public class RCC_Settings
{
	static RCC_Settings instance;

	public static RCC_Settings Instance
	{
		get
		{
			if (instance == null)
				instance = new RCC_Settings();
			return instance;
		}
	}

	public BehaviorType behaviorType;

	public enum BehaviorType
	{
		Custom,
		Drift
	}
}
