using System;
using System.Reflection;

namespace WelroRix
{
	/// <summary>
	/// Provides methods for reflection operations.
	/// </summary>
	public static class ReflectionHelper
	{
		/// <summary>
		/// Recursively gets the method with the specified name and binding flags, including base types.
		/// </summary>
		/// <param name="_type">The type to inspect.</param>
		/// <param name="_strName">The name of the method to retrieve.</param>
		/// <param name="_eBindingFlags">The binding flags specifying search criteria.</param>
		/// <returns>The MethodInfo representing the method, or null if not found.</returns>
		public static MethodInfo GetMethodWithBaseTypes(this Type _type, string _strName, BindingFlags _eBindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
		{
			// Type.GetMethod does not return private methods declared on base types, so the search
			// climbs one BaseType per call. The most derived match wins, and null comes back once
			// a type without a base is reached.
			MethodInfo result = _type.GetMethod(_strName, _eBindingFlags);
			if (result == null)
			{
				if (_type.BaseType == null)
				{
					return null;
				}
				return GetMethodWithBaseTypes(_type.BaseType, _strName, _eBindingFlags);
			}
			return result;
		}

		/// <summary>
		/// Gets the custom attribute of the specified type applied to the field with the specified name.
		/// </summary>
		/// <typeparam name="TAttribute">The type of the custom attribute to retrieve.</typeparam>
		/// <param name="_type">The type containing the field.</param>
		/// <param name="_strFieldName">The name of the field to inspect.</param>
		/// <returns>The custom attribute of the specified type applied to the field, or null if not found.</returns>
		public static Attribute GetCustomAttribute<TAttribute>(this Type _type, string _strFieldName) where TAttribute : Attribute
		{
			// GetField with no flags finds only public fields. For an unknown name it returns
			// null, and the attribute lookup on that null throws.
			return _type.GetField(_strFieldName).GetCustomAttribute<TAttribute>();
		}
	}
}
