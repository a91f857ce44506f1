using System;
using UnityEngine;

namespace WelroRix.Unity
{
	/// <summary>
	/// Serializable class for storing references to assets by their GUID.
	/// </summary>
	/// <typeparam name="T">The type of asset to reference.</typeparam>
	[Serializable]
	public class AssetGuidProviderReference<T> : IEquatable<IAssetGuidProvider> where T : UnityEngine.Object, IAssetGuidProvider
	{
		/// <summary>
		/// Stores the GUID of the asset, editable in the inspector.
		/// </summary>
		[SerializeField]
		private string m_strGuid;

		/// <summary>
		/// Gets the GUID of the asset.
		/// </summary>
		public string strGUID => m_strGuid;

		/// <summary>
		/// Implicitly converts an AssetReference to its GUID.
		/// </summary>
		/// <param name="_reference">The AssetReference instance.</param>
		/// <returns>The GUID of the asset.</returns>
		public static implicit operator string(AssetGuidProviderReference<T> _reference)
		{
			// A null reference converts to null instead of throwing, so it can be compared
			// directly with GUID strings.
			if (_reference == null)
			{
				return null;
			}
			return _reference.m_strGuid;
		}

		/// <summary>
		/// Gets the hash code for the AssetReference instance.
		/// </summary>
		/// <returns>The hash code.</returns>
		public override int GetHashCode()
		{
			// Null and empty GUIDs share the hash 0. Equals still tells them apart, which hash
			// codes allow.
			if (string.IsNullOrEmpty(m_strGuid))
			{
				return 0;
			}
			return m_strGuid.GetHashCode();
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current instance.
		/// </summary>
		/// <param name="_other">The object to compare with.</param>
		/// <returns>True if the objects are equal, otherwise false.</returns>
		public override bool Equals(object _other)
		{
			//Check for null and compare run-time types.
			if (_other == null)
			{
				return false;
			}
			// Another reference compares by its GUID, like a provider does; anything else is false.
			AssetGuidProviderReference<T> reference = _other as AssetGuidProviderReference<T>;
			if (reference != null)
			{
				return reference.m_strGuid == m_strGuid;
			}
			IAssetGuidProvider iGuidProvider = _other as IAssetGuidProvider;
			if (iGuidProvider == null)
			{
				return false;
			}
			return Equals(iGuidProvider);
		}

		/// <summary>
		/// Determines whether the specified IAssetGuidProvider is equal to the current instance.
		/// </summary>
		/// <param name="_other">The IAssetGuidProvider to compare with.</param>
		/// <returns>True if the objects are equal, otherwise false.</returns>
		public bool Equals(IAssetGuidProvider _other)
		{
			if (_other == null)
			{
				return false;
			}
			// The GUIDs are compared as ordinal strings, so GUIDs that differ only in letter case
			// are not equal.
			return _other.strGuid == m_strGuid;
		}
	}
}
