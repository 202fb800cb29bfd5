// Stand-in for the NCMB (NIFTY Cloud mobile backend) server: an in-process store of objects per class, answering on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NCMB
{
	public static class NCMBStore
	{
		// Saved objects per class name (the stored copies, not the caller's objects).
		static readonly Dictionary<string, List<NCMBObject>> s_Classes = new Dictionary<string, List<NCMBObject>>();
		static DateTime s_LastStamp;
		static int s_NextId;

		// When true, requests get no answer at all (the network is down: callers' own timeouts fire).
		public static bool Offline;

		static NCMBStore() { Reset(); }

		// Empties the store and puts back the one "NowTime" object the game's backend holds.
		public static void Reset()
		{
			s_Classes.Clear();
			Offline = false;
			var now = new NCMBObject("NowTime");
			now["field"] = 0;
			Save(now);
		}

		internal static List<NCMBObject> Class(string className)
		{
			List<NCMBObject> list;
			if (!s_Classes.TryGetValue(className, out list)) s_Classes[className] = list = new List<NCMBObject>();
			return list;
		}

		// Inserts (new objectId, createDate) or updates the stored copy; stamps updateDate with a strictly increasing UTC time.
		internal static void Save(NCMBObject obj)
		{
			DateTime now = DateTime.UtcNow;
			if (now <= s_LastStamp) now = s_LastStamp.AddTicks(1);
			s_LastStamp = now;
			List<NCMBObject> list = Class(obj.ClassName);
			int index = obj.ObjectId == null ? -1 : list.FindIndex(o => o.ObjectId == obj.ObjectId);
			if (index < 0)
			{
				obj.ObjectId = (++s_NextId).ToString("x8");
				obj.CreateDate = now;
			}
			obj.UpdateDate = now;
			if (index < 0) list.Add(obj.Clone()); else list[index] = obj.Clone();
		}

		// Runs the answer on the next frame, as the SDK answers later from its own thread.
		internal static void Answer(Action answer)
		{
			if (Offline) return;
			Dispatcher.Post(answer);
		}

		class Dispatcher : MonoBehaviour
		{
			static Dispatcher s_Instance;
			List<Action> m_Queue = new List<Action>();

			internal static void Post(Action answer)
			{
				if (s_Instance == null)
				{
					var go = new GameObject("NCMBDispatcher");
					DontDestroyOnLoad(go);
					s_Instance = go.AddComponent<Dispatcher>();
				}
				s_Instance.m_Queue.Add(answer);
			}

			void Update()
			{
				Action[] due = m_Queue.ToArray();
				m_Queue.Clear();
				foreach (Action answer in due)
				{
					try { answer(); }
					catch (Exception e) { Debug.LogException(e); }
				}
			}
		}
	}
}
