using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace WelroRix.Unity
{
	public static class UnityReflectionHelper
	{
		/// <summary>
		/// Recursively gets the field with the specified name and binding flags, including base types.
		/// </summary>
		/// <param name="_type">The type to inspect.</param>
		/// <param name="_strName">The name of the field to retrieve.</param>
		/// <param name="_eBindingFlags">The binding flags specifying search criteria.</param>
		/// <returns>The FieldInfo representing the field, or null if not found.</returns>
		public static FieldInfo GetFieldWithBaseTypes(this Type _type, string _strName, BindingFlags _eBindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
		{
			// Type.GetField does not return private fields declared on base types, so the search
			// climbs one BaseType per call. The most derived match wins.
			FieldInfo result = _type.GetField(_strName, _eBindingFlags);
			if (result == null)
			{
				if (_type.BaseType == null)
				{
					return null;
				}
				return GetFieldWithBaseTypes(_type.BaseType, _strName, _eBindingFlags);
			}
			return result;
		}

		/// <summary>
		/// Gets an array of fields with the specified binding flags, including base types, excluding fields marked with any of the specified ignore attributes.
		/// </summary>
		/// <param name="_type">The type to inspect.</param>
		/// <param name="_ignoreAttributes">Attributes to exclude from the results.</param>
		/// <returns>An array of FieldInfo representing the fields.</returns>
		public static FieldInfo[] GetFieldsWithBaseTypes(this Type _type, params Type[] _ignoreAttributes)
		{
			// The default flags cover instance fields only; static fields are not included.
			return _type.GetFieldsWithBaseTypes(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, _ignoreAttributes);
		}

		/// <summary>
		/// Gets an array of fields with the specified binding flags, including base types, excluding fields marked with any of the specified ignore attributes.
		/// </summary>
		/// <param name="_type">The type to inspect.</param>
		/// <param name="_eBindingFlags">The binding flags specifying search criteria.</param>
		/// <param name="_ignoreAttributes">Attributes to exclude from the results.</param>
		/// <returns>An array of FieldInfo representing the fields.</returns>
		public static FieldInfo[] GetFieldsWithBaseTypes(this Type _type, BindingFlags _eBindingFlags, params Type[] _ignoreAttributes)
		{
			List<FieldInfo> liFields = new List<FieldInfo>();
			_type.GetFieldsWithBaseTypes(ref liFields, _eBindingFlags);
			// Removing an entry steps the index back so the following field is not skipped. The
			// break stops testing further attributes once a field is removed.
			for (int iField = 0; iField < liFields.Count; iField++)
			{
				for (int iAttribute = 0; iAttribute < _ignoreAttributes.Length; iAttribute++)
				{
					if (liFields[iField].GetCustomAttribute(_ignoreAttributes[iAttribute], inherit: true) != null)
					{
						liFields.RemoveAt(iField);
						iField--;
						break;
					}
				}
			}
			return liFields.ToArray();
		}

		/// <summary>
		/// Gets an array of fields with the specified binding flags, including base types.
		/// </summary>
		/// <param name="_type">The type to inspect.</param>
		/// <param name="_eBindingFlags">The binding flags specifying search criteria.</param>
		/// <returns>An array of FieldInfo representing the fields.</returns>
		public static FieldInfo[] GetFieldsWithBaseTypes(this Type _type, BindingFlags _eBindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
		{
			List<FieldInfo> liFields = new List<FieldInfo>();
			_type.GetFieldsWithBaseTypes(ref liFields, _eBindingFlags);
			return liFields.ToArray();
		}

		/// <summary>
		/// Recursively adds fields of the specified binding flags to the provided list, including base types.
		/// </summary>
		/// <param name="_type">The type to inspect.</param>
		/// <param name="r_liFields">The list to store the retrieved fields.</param>
		/// <param name="_eBindingFlags">The binding flags specifying search criteria.</param>
		public static void GetFieldsWithBaseTypes(this Type _type, ref List<FieldInfo> r_liFields, BindingFlags _eBindingFlags)
		{
			// Base types are visited first, so base fields come before derived fields in the
			// result.
			if (_type.BaseType != null)
			{
				_type.BaseType.GetFieldsWithBaseTypes(ref r_liFields, _eBindingFlags);
			}
			FieldInfo[] arFields = _type.GetFields(_eBindingFlags);
			for (int i = 0; i < arFields.Length; i++)
			{
				// Fields are matched by name and declaring type. This drops the inherited public and
				// protected fields that GetFields returns again for each derived type, while a derived
				// field with the same name as a base field is a field of its own and is added too.
				if (r_liFields.Find(e => e.Name == arFields[i].Name && e.DeclaringType == arFields[i].DeclaringType) == null)
				{
					r_liFields.Add(arFields[i]);
				}
			}
		}
	}
}
