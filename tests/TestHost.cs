// The host's part for the tests: builds objects as scene data would and captures the console log.
using System;
using System.IO;
using UnityEngine;
using WelroRix.Unity;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelroRix.Tests
{
	internal static class TestHost
	{
		/// <summary>
		/// Adds T to a new inactive GameObject, sets its serialized fields, then activates it, so
		/// Awake runs as when a scene loads.
		/// </summary>
		public static T Create<T>(params (string, object)[] _arFields) where T : Component
		{
			GameObject gameObject = new GameObject(typeof(T).Name);
			gameObject.SetActive(false);
			T component = gameObject.AddComponent<T>();
			SetFields(component, _arFields);
			gameObject.SetActive(true);
			return component;
		}

		/// <summary>Sets private or public fields, declared on the target's class or a base class, as scene data does.</summary>
		public static void SetFields(object _target, params (string, object)[] _arFields)
		{
			foreach ((string strField, object value) in _arFields)
			{
				_target.GetType().GetFieldWithBaseTypes(strField).SetValue(_target, value);
			}
		}

		/// <summary>Equal within a ten-thousandth in each axis.</summary>
		public static void AssertNear(Vector3 _v3Expected, Vector3 _v3Actual)
		{
			Assert.True((_v3Expected - _v3Actual).magnitude < 1E-4f, $"Expected {_v3Expected}, got {_v3Actual}");
		}

		public static void AssertNear(Vector3[] _arExpected, Vector3[] _arActual)
		{
			Assert.Equal(_arExpected.Length, _arActual.Length);
			for (int i = 0; i < _arExpected.Length; i++)
			{
				AssertNear(_arExpected[i], _arActual[i]);
			}
		}

		/// <summary>Runs the action and returns what it wrote to the console.</summary>
		public static string strCaptureLog(Action _action)
		{
			TextWriter previous = Console.Out;
			StringWriter writer = new StringWriter();
			Console.SetOut(writer);
			try
			{
				_action();
			}
			finally
			{
				Console.SetOut(previous);
			}
			return writer.ToString();
		}
	}
}
