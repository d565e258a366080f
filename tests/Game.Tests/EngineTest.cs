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

		/// <summary>
		/// Checks a game message line the client sent.
		/// </summary>
		protected static void AssertGameMessage(string line, string gameid, int subcmd, string privatedata)
		{
			ClientProto.CS_CMD_GAME_MESSAGE sent = JsonUtility.FromJson<ClientProto.CS_CMD_GAME_MESSAGE>(line);
			Assert.Equal(40, sent.cmd);
			Assert.Equal(gameid, sent.gameid);
			Assert.Equal(subcmd, sent.subcmd);
			Assert.Equal(privatedata, sent.body.privatedata);
		}
	}
}
