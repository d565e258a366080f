using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// Each test starts on an empty scene, at time zero, with no saved settings.
	/// </summary>
	public abstract class EngineTest : IDisposable
	{
		protected EngineTest()
		{
			Engine.Reset();
			PlayerPrefs.DeleteAll();
		}

		public void Dispose()
		{
			Engine.Reset();
		}

		/// <summary>
		/// A new object with the component, its serialized references filled as a scene would.
		/// </summary>
		protected static T Make<T>(string name, int arrayLength = 1) where T : Component
		{
			GameObject obj = new GameObject(name);
			obj.SetActive(false);
			T component = obj.AddComponent<T>();
			Engine.FillSerializedFields(component, arrayLength);
			return component;
		}
	}
}
