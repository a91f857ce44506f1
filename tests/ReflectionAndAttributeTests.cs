/*
 * Tests reflection helpers that search a type and its base types for methods, fields and
 * attributes, and also checks the marker attributes and the plain Singleton. Base and Derived each
 * declare a private m_iOwn and strName, so the tests can tell which declaration a lookup returns.
 */
using System;
using System.Linq;
using System.Reflection;
using WelroRix.Singletons;
using WelroRix.Unity;
using WelroRix.Unity.EasySave3;
using Xunit;

namespace WelroRix.Tests
{
	public class ReflectionAndAttributeTests
	{
		private class Base
		{
			private int m_iHidden = 1;
			public int m_iShared;
			[ES3NonSerializable]
			public int m_iSkipped;

			private int m_iOwn;

			private string strName() => "base" + m_iHidden + m_iOwn;
			private string strOnlyBase() => "only base";
		}

		private class Derived : Base
		{
			[Layer]
			public string m_strLayer;
			private int m_iOwn;

			private string strName() => "derived" + m_iOwn;
		}

		private class DerivedReadme : README { }

		[Fact]
		public void GetMethodWithBaseTypes_FindsPrivateBaseMethods_MostDerivedFirst()
		{
			// Derived's own strName is found before the one in Base. strOnlyBase is private to
			// Base yet is still found and can be invoked on a Derived.
			Assert.Equal(typeof(Derived), typeof(Derived).GetMethodWithBaseTypes("strName").DeclaringType);
			Assert.Equal("only base", typeof(Derived).GetMethodWithBaseTypes("strOnlyBase").Invoke(new Derived(), null));
			Assert.Null(typeof(Derived).GetMethodWithBaseTypes("strMissing"));
		}

		[Fact]
		public void GetFieldsWithBaseTypes_ListsBaseFieldsFirstOnce_WithoutIgnoredOnes()
		{
			Assert.Equal(typeof(Base), typeof(Derived).GetFieldWithBaseTypes("m_iHidden").DeclaringType);
			Assert.Null(typeof(Derived).GetFieldWithBaseTypes("m_iMissing"));

			string[] arAll = typeof(Derived).GetFieldsWithBaseTypes().Select((FieldInfo f) => f.Name).ToArray();
			// Base fields come first in declaration order, then Derived's. Both m_iOwn fields
			// appear because they are separate fields, while the inherited m_iShared is listed
			// once.
			Assert.Equal(new[] { "m_iHidden", "m_iShared", "m_iSkipped", "m_iOwn", "m_strLayer", "m_iOwn" }, arAll);
			string[] arKept = typeof(Derived).GetFieldsWithBaseTypes(typeof(ES3NonSerializableAttribute)).Select((FieldInfo f) => f.Name).ToArray();
			// Passing an attribute type leaves out fields marked with it, so m_iSkipped is
			// dropped.
			Assert.Equal(new[] { "m_iHidden", "m_iShared", "m_iOwn", "m_strLayer", "m_iOwn" }, arKept);
		}

		[Fact]
		public void MarkerAttributes_AreReadableThroughReflection()
		{
			Assert.IsType<LayerAttribute>(typeof(Derived).GetCustomAttribute<LayerAttribute>("m_strLayer"));
			Assert.IsAssignableFrom<UnityEngine.PropertyAttribute>(new LayerAttribute());
			Assert.NotNull(typeof(Derived).GetCustomAttribute<ES3NonSerializableAttribute>("m_iSkipped"));
			Assert.Null(typeof(Derived).GetCustomAttribute<ES3NonSerializableAttribute>("m_iShared"));
			Assert.NotNull(typeof(README).GetCustomAttribute<DoNotIncludeInBuildsAttribute>());
			// DerivedReadme has the attribute only through inheritance, so the lookup passes true.
			Assert.NotNull(typeof(DerivedReadme).GetCustomAttribute<DoNotIncludeInBuildsAttribute>(true));
		}

		private class Counter
		{
			public static int s_iCreated;
			public Counter() { s_iCreated++; }
		}

		[Fact]
		public void Singleton_CreatesItsInstanceOnce()
		{
			Counter first = Singleton<Counter>.Instance;
			Assert.Same(first, Singleton<Counter>.Instance);
			// s_iCreated is static, so the count of 1 covers every read of
			// Singleton<Counter>.Instance in the process.
			Assert.Equal(1, Counter.s_iCreated);
		}
	}
}
