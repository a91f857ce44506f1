namespace WelroRix.Unity
{
	/// <summary>
	/// An asset that can be identified by its GUID.
	/// </summary>
	public interface IAssetGuidProvider
	{
		/// <summary>
		/// Gets the GUID of the asset.
		/// </summary>
		string strGuid { get; }
	}
}
