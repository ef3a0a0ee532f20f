/// <summary>
/// Holds a single static coin speed setting, cfg_coinSpeed, defaulting to 50.
/// </summary>
public class ConfigManager
{
	public ConfigManager (){}
	
	public static float cfg_coinSpeed = 50;
	
};
