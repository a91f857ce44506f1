namespace WelroRix.Unity
{
	/// <summary>
	/// Initializer for the PersistentManagers
	/// </summary>
	public class PersistentManagersInitializer : OrderedInitializer<PersistentManagersInitializer>
	{
	}
}
