namespace WelroRix.Unity
{
	/// <summary>
	/// Initializer for the Core scene
	/// </summary>
	public class CoreSceneInitializer : OrderedInitializer<CoreSceneInitializer>
	{
	}
}
