// Stand-in for Unity 4's networking with one peer: the host sets the role, connects and disconnects the
// other player and delivers its RPCs; RPCs meant for the other peer are kept as sent for the host to read.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum RPCMode { Server, Others, All }

	public struct NetworkPlayer
	{
		internal int id;
		public string ipAddress { get { return "127.0.0.1"; } }
		public int port { get { return 25000 + id; } }
		public static bool operator ==(NetworkPlayer a, NetworkPlayer b) { return a.id == b.id; }
		public static bool operator !=(NetworkPlayer a, NetworkPlayer b) { return a.id != b.id; }
		public override bool Equals(object o) { return o is NetworkPlayer && ((NetworkPlayer)o).id == id; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return id.ToString(); }
	}

	public struct NetworkMessageInfo
	{
		public NetworkPlayer sender;
	}

	public static class Network
	{
		public static bool isServer, isClient, isMessageQueueRunning;
		public static int sendRate;
		public static NetworkPlayer player { get { return new NetworkPlayer { id = isClient ? 1 : 0 }; } }
		internal static Dictionary<GameObject, NetworkPlayer> owners = new Dictionary<GameObject, NetworkPlayer>();

		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			Object copy = Object.Instantiate(prefab, position, rotation);
			owners[(GameObject)copy] = player;
			return copy;
		}

		public static void RemoveRPCs(NetworkPlayer player, int group) { Host.sent.RemoveAll(s => s.StartsWith("to " + player + " ")); }

		public static void DestroyPlayerObjects(NetworkPlayer player)
		{
			foreach (GameObject g in owners.Where(o => o.Value == player).Select(o => o.Key).ToList())
			{
				Object.Destroy(g);
				owners.Remove(g);
			}
		}
	}

	public class NetworkView : Behaviour
	{
		public void RPC(string name, RPCMode mode, params object[] args)
		{
			bool here = mode == RPCMode.All || (mode == RPCMode.Server && Network.isServer);
			if (here) Invoke(name, Network.player, args);
			if (mode != RPCMode.Server || !Network.isServer) Host.Sent(mode.ToString(), name, args);
		}

		public void RPC(string name, NetworkPlayer target, params object[] args) { Host.Sent("to " + target, name, args); }

		// Runs an [RPC] method of the scripts on this object, adding the message info where it is asked for.
		internal void Invoke(string name, NetworkPlayer sender, object[] args)
		{
			foreach (Component c in gameObject.components.ToList())
			{
				MethodInfo m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m == null || m.GetCustomAttribute<RPC>() == null) continue;
				object[] all = m.GetParameters().Length > args.Length ? args.Concat(new object[] { new NetworkMessageInfo { sender = sender } }).ToArray() : args;
				m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, all, null);
			}
		}
	}
}
