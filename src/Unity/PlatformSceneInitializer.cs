namespace WelroRix.Unity
{
	/// <summary>
	/// Initializer for the Platform scene
	/// </summary>
	public class PlatformSceneInitializer : OrderedInitializer<PlatformSceneInitializer>
	{
	}
}
