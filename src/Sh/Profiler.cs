/*
 * Collects named timing blocks and memory reports for debugging. Static Enter and Leave calls go
 * to one instance that is created on first use and keeps a BlockInfo per name. Each block totals
 * elapsed milliseconds and completed calls. Print schedules a single log of all blocks, sorted by
 * total time, one second later. TestMemoryUsage lists every loaded Unity object with its size and,
 * from the second call on, logs what was added, removed or resized since the previous call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sh.Utils.Log;
using Logger = Sh.Utils.Log.Logger;
using Object = UnityEngine.Object;

namespace Sh
{
	class Profiler
	{
		static Profiler _instance;

		const string LineEnding = "\n";

		/// <summary>
		/// Keyed by block name; entries stay until Clear, so totals accumulate across prints.
		/// </summary>
		private readonly IDictionary<string, BlockInfo> _blocks;
		/// <summary>
		/// Result of the previous TestMemoryUsage call, used as the base for the next comparison.
		/// </summary>
		private MemoryState _lastManualMemoryState = null;

		/// <summary>
		/// Time and summed byte size of the last full object scan; a recorded size of 0 forces a
		/// rescan.
		/// </summary>
		private float _lastUnityObjectsSizeRecountTime = 0f;
		private long _lastUnityObjectsSize = 0;

		Profiler()
		{
			_blocks = new Dictionary<string, BlockInfo>();
		}

		public static void EnterIf(bool value, string name)
		{
			if (value)
				GetInstance().EnterBlock(name);
		}

		public static void LeaveIf(bool value, string name)
		{
			if (value)
				GetInstance().LeaveBlock(name);
		}

		public static void Enter(string name)
		{
			GetInstance().EnterBlock(name);
		}

		public static void Leave(string name)
		{
			GetInstance().LeaveBlock(name);
		}

		/// <summary>
		/// Leave runs only if the action returns normally; an exception leaves that enter time on
		/// the block's stack.
		/// </summary>
		public static void Block(string name, System.Action action)
		{
			Enter(name);
			action();
			Leave(name);
		}

		/// <summary>
		/// Non-null while a print is pending, so repeated Print calls within that second produce
		/// one log.
		/// </summary>
		static IEnumerator _printCoroutine = null;
		public static void Print()
		{
			if (_printCoroutine == null)
			{
				_printCoroutine = DelayedPrint();
				Main.Instance.StartCoroutine(_printCoroutine);
			}
		}

		static IEnumerator DelayedPrint()
		{
			yield return new WaitForSeconds(1.0f);

			GetInstance().PrintInfo();
			_printCoroutine = null;
		}

		static Profiler GetInstance()
		{
			if (_instance == null)
				_instance = new Profiler();
			return _instance;
		}

		/// <summary>
		/// Creates the block on first entry, then records the current time.
		/// </summary>
		void EnterBlock(string name)
		{
			if (!_blocks.ContainsKey(name))
			{
				_blocks.Add(name, new BlockInfo(name));
			}
			_blocks[name].Enter();
		}

		/// <summary>
		/// Leaving a name that was never entered logs an error and changes nothing.
		/// </summary>
		void LeaveBlock(string name)
		{
			if (!_blocks.ContainsKey(name))
			{
				Logger.Error("Profiler.Leave block no block for " + name);
				return;
			}
			_blocks[name].Leave();
		}

		/// <summary>
		/// Lists blocks in dictionary order; PrintInfo sorts them instead.
		/// </summary>
		string GetInfo()
		{
			var result = "Profiler info" + LineEnding;
			foreach (var kvp in _blocks)
				result += kvp.Value.GetInfo() + LineEnding;
			return result;
		}

		void PrintInfo()
		{
			var list = new List<BlockInfo>();

			foreach (var kvp in _blocks)
				list.Add(kvp.Value);

			// Largest total first: totals 120 and 40 compare as 40 - 120 = -80, so the 120 block
			// comes first.
			list.Sort((a, b) => (int) (b.GetTotalTime() - a.GetTotalTime()));

			string ss = "Profiler info";
			foreach (var el in list)
				ss += "\n" + el.GetInfo();

			PrintString(ss);
		}

		public static void Clear()
		{
			GetInstance()._blocks.Clear();
		}

		private static void PrintString(string s)
		{
			Logger.Warning(s);
		}

		/// <summary>
		/// Runs only in debug builds. It logs the current state with its 100 largest objects,
		/// compares it with the previous call's state, then keeps the new state.
		/// </summary>
		public static void TestMemoryUsage()
		{
			if (!Debug.isDebugBuild)
			{
				return;
			}

			MemoryState state = MemoryState.CreateFromCurrentState();

			PrintString(state.GetInfo(100));

			Profiler profiler = GetInstance();
			if (profiler._lastManualMemoryState != null)
			{
				state.CompareTo(profiler._lastManualMemoryState, 100);
			}
			profiler._lastManualMemoryState = state;
		}

		/// <summary>
		/// Rescans when forced, when at least 5 seconds of scaled game time have passed, or when no
		/// size has been recorded. The result is the sum of the runtime memory sizes of all loaded
		/// Unity objects.
		/// </summary>
		private void AutoRecountUnityObjectsSize(bool force = false)
		{
			if (!GameSettings.AutoProfileUnityObjects)
			{
				return;
			}
			if (!Debug.isDebugBuild)
			{
				return;
			}

			if (force || Time.time - _lastUnityObjectsSizeRecountTime >= 5.0f || _lastUnityObjectsSize == 0)
			{
				var objects = Resources.FindObjectsOfTypeAll(typeof (Object));

				_lastUnityObjectsSize = 0;
				foreach (var o in objects)
				{
					_lastUnityObjectsSize += UnityEngine.Profiling.Profiler.GetRuntimeMemorySizeLong(o);
				}
				_lastUnityObjectsSizeRecountTime = Time.time;
			}
		}

		public static void PrintMemoryInfo()
		{
			PrintString(GetMemoryDescription());
		}

		/// <summary>
		/// Returns fixed text; nothing is measured here.
		/// </summary>
		public static string GetMemoryDescription()
		{
			return "Mem: NA (release)";
		}
		
 		/// <summary>
 		/// Starts at float.MinValue so the first Snapshot call always refreshes.
 		/// </summary>
 		private static float _lastSnapshotTime = float.MinValue;
		private static long _lastRequestForOSMemory = 0;
		private static double _lastOSMemory = 0d;
		private static MemorySnapshot _lastSnapshot;

		/// <summary>
		/// Calls within 0.01 s of unscaled time return the cached struct unless forced. A refresh
		/// sets every field to zero.
		/// </summary>
		public static MemorySnapshot Snapshot(bool force = false)
		{
			if (!force
			    && Time.unscaledTime - _lastSnapshotTime < 0.01f)
			{
				return _lastSnapshot;
			}
			_lastSnapshotTime = Time.unscaledTime;
			_lastSnapshot.Os = 0.0f;
			_lastSnapshot.UnityObjects = 0.0f;
			_lastSnapshot.MonoHeap = 0.0f;
			_lastSnapshot.MonoUsed = 0.0f;
			_lastSnapshot.TotalAllocated = 0.0f;
			_lastSnapshot.TotalReserved = 0.0f;
			return _lastSnapshot;
		}

		/// <summary>
		/// 1048576 is 1024 * 1024, so 2097152 bytes gives 2.
		/// </summary>
		static float ToMegabytes(long bytes)
		{
			return bytes / 1048576.0f;
		}

		/// <summary>
		/// Whole megabytes; with the "###" pattern a value below 0.5 gives an empty string.
		/// </summary>
		static string FormatMegabytes(float value)
		{
			return value.ToString("###");
		}

		public struct MemorySnapshot
		{
			public float Os;
			public float UnityObjects;
			public float MonoUsed;
			public float MonoHeap;
			public float TotalAllocated;
			public float TotalReserved;
		}

		/// <summary>
		/// Timer for one name. _enterTimes works as a stack, so nested entries of the same name
		/// pair each Leave with the most recent Enter.
		/// </summary>
		class BlockInfo
		{
			readonly List<long> _enterTimes = new List<long>();
			readonly string _name;
			int _calls;
			long _totalTime;
			public BlockInfo(string name)
			{
				_name = name;
			}

			public void Enter()
			{
				_enterTimes.Add(GameTime.MillisecondsFromStart);
			}
			/// <summary>
			/// Example: entering at 1000 and again at 1200, then leaving at 1500, adds 300 and
			/// removes 1200; the next Leave pairs with 1000.
			/// </summary>
			public void Leave()
			{
				var leaveTime = GameTime.MillisecondsFromStart;
				if (_enterTimes.Count == 0)
				{
					Logger.Error("Profiler.BlockInfo.Leave block no enter time for " + _name);
					return;
				}
				++_calls;
				_totalTime += leaveTime - _enterTimes[_enterTimes.Count - 1];
				_enterTimes.RemoveAt(_enterTimes.Count - 1);
			}

			public string GetInfo()
			{
				// Format is "name: total / calls (average)". A block that was entered but never
				// left has zero calls, and 0f / 0 gives NaN.
				return _name + ": " + _totalTime + " / " + _calls + " (" + ((float) _totalTime / _calls) + ")";
			}

			public long GetTotalTime()
			{
				return _totalTime;
			}
		}

		/// <summary>
		/// List of every loaded Unity object's label and runtime size, sorted largest first, plus
		/// their total size.
		/// </summary>
		class MemoryState
		{
			readonly List<NameWithSize> _sortedObjects;
			readonly long _size;

			private MemoryState(List<NameWithSize> sortedObjects, long size)
			{
				_sortedObjects = sortedObjects;
				_size = size;
			}

			public static MemoryState CreateFromCurrentState()
			{
				var objects = Resources.FindObjectsOfTypeAll(typeof (Object));

				var sortedObjects = new List<NameWithSize>();
				long totalSize = 0;
				foreach (var o in objects)
				{
					// The label joins the object name and type, and comparisons match on it.
					var record = new NameWithSize(o.name + " (" + o.GetType() + ")",
						UnityEngine.Profiling.Profiler.GetRuntimeMemorySizeLong(o));
					sortedObjects.Add(record);
					totalSize += record.Size;
				}

				// Larger sizes come first; equal sizes fall back to descending name order.
				sortedObjects.Sort((a1, a2) =>
				{
					if (a2.Size == a1.Size)
					{
						return a2.Name.CompareTo(a1.Name);
					}

					return a2.Size.CompareTo(a1.Size);
				});

				return new MemoryState(sortedObjects, totalSize);
			}

			public string GetInfo(int maxObjectsToPrint)
			{
				 return ToString(maxObjectsToPrint);
			}

			public long GetSize()
			{
				return _size;
			}

			private string ToString(int maxObjectsToPrint, string prefix = "")
			{
				return ToString(_sortedObjects, maxObjectsToPrint, prefix);
			}

			/// <summary>
			/// Prints at most maxObjectsToPrint records, but the total and the count cover every
			/// record.
			/// </summary>
			private static string ToString(List<NameWithSize> objects, int maxObjectsToPrint, string prefix = "")
			{
				var result = string.Empty;
				int index = 0;
				long totalSize = 0;
				foreach (var record in objects)
				{
					if (index < maxObjectsToPrint)
					{
						result = result + prefix + record.Name + " => " + Profiler.ToMegabytes(record.Size) + "\n";
					}
					totalSize += record.Size;
					++index;
				}
				return prefix + "Total size: " + Profiler.ToMegabytes(totalSize) + " in " + objects.Count + " objects" + "\n" + result;
			}

			/// <summary>
			/// Removes pairs with equal label and size from both lists. Each match uses up one
			/// record on each side, so duplicates pair one to one. --i keeps the index on the item
			/// that shifted into the freed slot.
			/// </summary>
			private static void RemoveAbsolutelySimilar(List<NameWithSize> from, List<NameWithSize> to)
			{
				for (int i = 0; i < from.Count; i++)
				{
					var record = from[i];
					var foundRecord = to.Find(otherRecord => otherRecord.Name == record.Name && otherRecord.Size == record.Size);
					if (foundRecord != null)
					{
						to.Remove(foundRecord);
						from.RemoveAt(i);
						--i;
					}
				}
			}

			/// <summary>
			/// Pairs records by label only. Each pair leaves both lists and adds one entry whose
			/// size is sizeMultiplier times (list1 size minus list2 size).
			/// </summary>
			private static void FindModified(List<NameWithSize> list1, List<NameWithSize> list2, List<NameWithSize> target, int sizeMultiplier)
			{
				for (int i = 0; i < list1.Count; i++)
				{
					var record = list1[i];
					var foundRecord = list2.Find(otherRecord => otherRecord.Name == record.Name);
					if (foundRecord != null)
					{
						list2.Remove(foundRecord);
						list1.RemoveAt(i);
						var difference = sizeMultiplier * (record.Size - foundRecord.Size);
						target.Add(new NameWithSize(record.Name, difference));
						--i;
					}
				}
			}

			/// <summary>
			/// Works on copies, so neither state is changed. Unchanged objects are stripped first,
			/// and the rest are paired by label as modified. Whatever remains in addedList exists
			/// only now, and whatever remains in removedList existed only before.
			/// </summary>
			public void CompareTo(MemoryState previousState, int maxObjectToPrint)
			{
				var addedList = new List<NameWithSize>(_sortedObjects);
				var removedList = new List<NameWithSize>(previousState._sortedObjects);
				var modifiedList = new List<NameWithSize>();

				RemoveAbsolutelySimilar(addedList, removedList);
				RemoveAbsolutelySimilar(removedList, addedList);
				FindModified(addedList, removedList, modifiedList, 1);
				FindModified(removedList, addedList, modifiedList, -1);

				var added = ToString(addedList, maxObjectToPrint, "+");
				var removed = ToString(removedList, maxObjectToPrint, "-");
				var modified = ToString(modifiedList, maxObjectToPrint, "~");
				// Total change in bytes, logged in megabytes with a plus sign only when memory
				// grew.
				var metricsSize = GetSize() - previousState.GetSize();
				Profiler.PrintString("Memory diff: " + (metricsSize > 0 ? "+" : string.Empty) + Profiler.ToMegabytes(metricsSize));
				Profiler.PrintString("Added:\n" + added);
				Profiler.PrintString("Removed:\n" + removed);
				Profiler.PrintString("Modified:\n" + modified);
			}

			private class NameWithSize
			{
				public readonly string Name;
				public readonly long Size;

				public NameWithSize(string name, long size)
				{
					Name = name;
					Size = size;
				}
			}
		}
	}
}
