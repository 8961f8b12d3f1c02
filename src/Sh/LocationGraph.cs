using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sh.Rooms;
using static Sh.Settings.Room;
using Sh.Utils.Log;
using Sh.Waypoints;
using UnityEngine;

namespace Sh {
	public class LocationGraph {
		public delegate void Changed();
		public Changed OnChanged { get; set; }
		
		/// <summary>
		/// We store rooms divided by floors. To quickly get the floor we can use this formula in the context 4 meters per floor:
		/// if y is 0 then floor is 0
		/// -4 < y < 0 then floor is -1
		/// 0 < y < 4 then floor is 0
		/// float (y + 0.2f) / 4f as int has next results
		/// if y is less then 0: -2 - (-1.2f; -0.8f] [(-1; 0.8f]
		/// if y is equal or large then 0: 0 - [0; 0.8f] [0.8f; 1.6f]
		/// </summary>
		private Floor[] floors = new Floor[0];
		/// <summary>
		/// This is the array slot of floor 0, so floor n lives at floors[n + floorShift]. It grows
		/// when rooms are added below the lowest stored floor.
		/// </summary>
		private int floorShift;
		
		/// <summary>
		/// Null means the staircase links are stale. AddRoom and RemoveRoom clear it, and GetPath
		/// rebuilds it lazily before searching.
		/// </summary>
		private Dictionary<RoomBase, HashSet<RoomBase>> staircaseToChildren = null;

		/// <summary>
		/// The cast truncates toward zero, so negative heights need an extra -1. For example, y = 5
		/// gives (5.2 / 4) = 1.3, which becomes floor 1. y = -1 gives (-0.8 / 4) = -0.2, which
		/// truncates to 0 and is then corrected to -1.
		/// </summary>
		private int GetFloorIndex(float y) {
			int index = (int) ((y + 0.2f) / 4f);
			return y < 0 ? index - 1 : index;
		}

		private Floor GetFloor(float y) {
			int index = GetFloorIndex(y);
			// Returns null for floors outside the stored range instead of throwing.
			return index + floorShift >= 0 && index + floorShift < floors.Length ? floors[index + floorShift] : null;
		}

		/**Returns true if there is a room on the left side of the input room without space*/
		public bool HasRoomLeftOf(RoomBase room) {
			Vector3 pos = room.transform.position;
			// Callers pass a room's y plus 0.2 so the lookup lands inside the floor band rather
			// than on its lower edge.
			var floor = GetFloor(pos.y + 0.2f);
			if (floor == null) {
				return false;
			}
			int index = floor.GetRoomIndex(room);
			// A room that is first on its floor or not found has no left neighbour.
			if (index == 0 || index == -1) {
				return false;
			}

			RoomBase left = floor[index - 1];
			if (left == null) {
				return false;
			}

			Vector3 roomPos = left.transform.position;
			// There is a 0.1 m tolerance, so a gap smaller than that still counts as touching.
			return roomPos.x + left.GetWidthInMeters() + 0.1f > room.transform.position.x;
		}
		
		/**Returns true if there is a room on the right side of the input room without space*/
		public bool HasRoomRightOf(RoomBase room) {
			Vector3 pos = room.transform.position;
			Floor floor = GetFloor(pos.y + 0.2f);
			if (floor == null) {
				return false;
			}
			int index = floor.GetRoomIndex(room);
			if (index == floor.Count - 1 || index == -1) {
				return false;
			}

			RoomBase right = floor[index + 1];
			Vector3 roomPos = right.transform.position;
			return roomPos.x < room.transform.position.x + room.GetWidthInMeters() + 0.1f;
		}

		/**Adds room to the graph*/
		public void AddRoom(RoomBase room) {
			staircaseToChildren = null;
			
			Vector3 pos = room.transform.position;
			int index = GetFloorIndex(pos.y);
			// For example, with floorShift 0 and a room on floor -2, two empty floors are inserted
			// at the front and floorShift becomes 2.
			if (index < 0 && floorShift < -index) {
				//Now a tricky part: we need to add floors before the first floor:
				int countOfInsertedFloors = -floorShift - index;
				Array.Resize(ref floors, floors.Length + countOfInsertedFloors);
				// This moves the existing floors up by countOfInsertedFloors slots. Array.Copy
				// handles the overlapping source and target correctly.
				Array.Copy(floors, 0, floors, countOfInsertedFloors, floors.Length - countOfInsertedFloors);

				for (int i = 0; i < countOfInsertedFloors; i++) {
					// The freed front slots still hold the old references after the copy, so they
					// must be cleared.
					floors[i] = null;
				}

				floorShift = -index;
			} else if (floors.Length <= index + floorShift) {
				//When we add room above the last floor
				Array.Resize(ref floors, index + floorShift + 1);
			}

			// The slot may be null for a floor that was skipped over by a resize. Floors are
			// created on first use.
			Floor floor = floors[index + floorShift];
			if (floor == null) {
				floor = new Floor();
				floors[index + floorShift] = floor;
			}

			floor.AddRoom(room);
			OnChanged?.Invoke();
		}

		private void RebuildStaircaseGraph() {
			if (staircaseToChildren != null) {
				// Rebuilding over an existing graph would keep old links, so rebuilding is only
				// allowed after the graph was cleared.
				Sh.Utils.Log.Logger.Error("It's wrong to rebuild staircase graph when it's not null");
				return;
			}

			staircaseToChildren = new Dictionary<RoomBase, HashSet<RoomBase>>();

			foreach (var floor in floors) {
				if (floor == null) {
					continue;
				}

				for (int i = 0; i < floor.Count; i++) {
					RoomBase room = floor[i];
					// Only ELEVATOR rooms become nodes of the staircase graph.
					if (room.Room.Type != Types.Type.ELEVATOR) {
						continue;
					}
					
					List<RoomBase> staircases = new List<RoomBase>();

					//Try to add staircase up and down
					RoomBase roomAbove = GetRoom(room.transform.position + new Vector3(0.2f, 6f));
					if (roomAbove != null && roomAbove.Room.Type == Types.Type.ELEVATOR) {
						staircases.Add(roomAbove);
					}
					RoomBase roomBelow = GetRoom(room.transform.position + new Vector3(0.2f, -2f));
					if (roomBelow != null && roomBelow.Room.Type == Types.Type.ELEVATOR) {
						staircases.Add(roomBelow);
					}

					//Try to add staircase on left and right
					RoomBase left = floor.GetStaircaseLeftOf(i);
					if (left != null) {
						staircases.Add(left);
					}
					RoomBase right = floor.GetStaircaseRightOf(i);
					if (right != null) {
						staircases.Add(right);
					}

					if (staircases.Count == 0) {
						continue;
					}

					// Links are added in both directions, so the graph is undirected.
					foreach (var staircase in staircases) {
						AddChildToGraph(room, staircase);
						AddChildToGraph(staircase, room);
					}
				}
			}
		}

		private void AddChildToGraph(RoomBase parent, RoomBase child) {
			HashSet<RoomBase> children;
			if (staircaseToChildren.ContainsKey(parent)) {
				children = staircaseToChildren[parent];
			} else {
				children = new HashSet<RoomBase>();
				staircaseToChildren[parent] = children;
			}

			children.Add(child);
		}

		/**Checks if the input room is already exists on the graph*/
		public bool ContainsRoom(RoomBase room) {
			// This is a linear scan over all floors, independent of the room's current position.
			return floors.Any(floor => floor != null && floor.Contains(room));
		}

		/**Removes room from the floor*/
		public void RemoveRoom(RoomBase room) {
			staircaseToChildren = null;
			
			// The floor is looked up by the room's current position. If the room moved after it
			// was added, it will be searched on the wrong floor.
			Floor floor = GetFloor(room.transform.position.y + 0.2f);
			if (floor == null) {
				Sh.Utils.Log.Logger.Error("Cannot find floor for removing room.");
				return;
			}
			floor.RemoveRoom(room);
			OnChanged?.Invoke();
		}

		public RoomBase GetRoom(Vector3 point) {
			Floor floor = GetFloor(point.y + 0.2f);
			return floor?.GetRoom(point.x);
		}

		public LocationGraph Clone() {
			LocationGraph newLocation = new LocationGraph();
			foreach (var floor in floors) {
				if (floor == null) {
					continue;
				}

				foreach (var room in floor) {
					// The clone gets its own floor arrays but refers to the same room objects. Its
					// staircase graph starts empty and OnChanged is not copied.
					newLocation.AddRoom(room);
				}
			}

			return newLocation;
		}

		private Path GetNearestInvertedWaypoints(Vector3 fromPos, RoomBase from) {
			// A position already on the walking line (z between 0.9 and 1.72, and within 0.05 of
			// floor height) needs no waypoints, so a single point is returned.
			if (fromPos.z >= GameSettings.DoorwayZMin && fromPos.z <= GameSettings.DoorwayZMax && Mathf.Abs(fromPos.y - (from.transform.position.y + 0.2f)) <= 0.05f) {
				//Position is near the start line:
				Path pw = new Path();
				pw.points = new Point[1];
				pw.points[0] = new Point(fromPos);
				return pw;
			}

			var paths = Main.Instance.PathsContainer.GetForRoom(from);
			var pathAndNearest = paths.GetClosestPathAndIndex(fromPos - from.transform.position);
			Path path = pathAndNearest.Key;
			if (path == null) {
				return null;
			}

			// Converts the nearest index into the reversed path. For example, with 5 points and
			// nearest 1, the result is 3.
			int nearest = path.points.Length - 1 - pathAndNearest.Value;
			Path result = path.Reversed().Subpath(nearest);
			// Waypoints are stored relative to the room, so they are moved into world space here.
			paths.ShiftPath(result, from.transform.position);
			// The final point is placed on the walking line at z = 1.
			result.Last().position.z = 1;
			return result;
		}

		private Path GetPathOnSameFloor(Vector3 fromPos, RoomBase from, Vector3 toPos, RoomBase to) {
			//Get connection from point to the closest waypoint.
			Path path = GetNearestInvertedWaypoints(fromPos, from);
			if (path == null) {
				return null;
			}
			
			//Get point inside room.
			Vector3 topPos = new Vector3(to.transform.position.x + to.GetWidthInMeters() / 2, to.transform.position.y + 0.2f, 1);
			Vector3 endPos = topPos;
			endPos.x = fromPos.x > topPos.x
				? topPos.x + to.GetWidthInMeters() / 2
				: topPos.x - to.GetWidthInMeters() / 2;

			path.Add(new Point(endPos));

			return path;
		}

		public Path GetPath(Vector3 fromPos, Vector3 toPos) {
			if (staircaseToChildren == null) {
				RebuildStaircaseGraph();
			}

			RoomBase from = GetRoom(fromPos);
			//This path is needed to pass from the entrance to the first room of the floor.
			Path entrancePath = new Path();
			entrancePath.points = new Point[0];
			// A start point outside any room begins at the entrance path, then continues from the
			// first room of floor 0 (the leftmost one).
			if (from == null && floorShift < floors.Length && floors[floorShift] != null && floors[floorShift].Count > 0) {
				//From is outside:
				var paths = Main.Instance.PathsContainer.GetForRoom("Entrance");
				if (paths != null && paths.Count > 0) {
					entrancePath = paths[0].Clone();
				}

				entrancePath.Add(new Point(new Vector3(1, 0.2f, 1)));
				// The first room of floor 0 stands in as the start room, and the search continues
				// from the end of the entrance path.
				from = floors[floorShift][0];
				fromPos = entrancePath.points.Last().position;
			}

			if (from == null) {
				Sh.Utils.Log.Logger.Error("Cannot find start room.");
				return null;
			}
			
			RoomBase to = GetRoom(toPos);
			//This path is needed to get the player out of the building.
			Path exitPath = new Path();
			exitPath.points = new Point[0];
			if (to == null && floorShift < floors.Length && floors[floorShift] != null && floors[floorShift].Count > 0) {
				//To is outside:
				var findPaths = Main.Instance.PathsContainer.GetForRoom("Entrance");
				if (findPaths != null && findPaths.Count > 0) {
					// When the target is outside, the route ends by walking the entrance path
					// backwards.
					exitPath = findPaths[0].Reversed();
				}

				to = floors[floorShift][0];
			}

			if (to == null) {
				Sh.Utils.Log.Logger.Error("Cannot find end room.");
				return null;
			}

			Path path = null;
			// Start and target in the same room give a single point at the room centre.
			if (from == to) {
				//We are in the same room:
				path = new Path();
				path.points = new Point[1];
				path.points[0] = new Point(from.transform.position + new Vector3(from.GetWidthInMeters() / 2, 0.2f, 1));
			} else {
				Floor fromFloor = GetFloor(from.transform.position.y);
				int from1 = fromFloor.GetRoomIndex(from);
				Floor toFloor = GetFloor(to.transform.position.y);
				int to1 = toFloor.GetRoomIndex(to);

				// Rooms that touch without gaps on one floor are walked directly. Anything else
				// goes through staircases.
				if (fromFloor == toFloor && fromFloor.IsReachable(from1, to1)) {
					path = GetPathOnSameFloor(fromPos, from, toPos, to);
				} else {
					path = GetPathInternal(fromPos, from, to, fromFloor, from1, toFloor, to1);
				}
			}

			if (path == null) {
				return null;
			}

			// The route is assembled as entrance, then body, then exit. Either outer part may be
			// empty.
			entrancePath.Add(path);
			entrancePath.Add(exitPath);
			return entrancePath;
		}

		private Path GetPathInternal(Vector3 fromPos, RoomBase from, RoomBase to, Floor fromFloor,
			int fromIndex, Floor toFloor, int toIndex) {

			// The staircases nearest the target on its floor are the search goals.
			RoomBase staircaseLeft = toFloor.GetStaircaseLeftOf(toIndex);
			RoomBase staircaseRight = toFloor.GetStaircaseRightOf(toIndex);

			Dictionary<RoomBase, PathNode> mapper = new Dictionary<RoomBase, PathNode>();
			List<PathNode> queue = new List<PathNode>();
			PathNode fromNode = new PathNode(from, 0f, null);
			mapper[fromNode.current] = fromNode;

			// A staircase start is searched from directly. Otherwise the search is seeded with the
			// nearest staircases on each side, at their centre distance.
			if (from.Room.Type == Types.Type.ELEVATOR) {
				//We are in a staircase
				queue.Add(fromNode);
			} else {
				//Add Top left and right nodes
				RoomBase staircaseLeftFrom = fromFloor.GetStaircaseLeftOf(fromIndex);
				if (staircaseLeftFrom != null) {
					RoomBase tl = staircaseLeftFrom;
					PathNode tln = new PathNode(tl, (from.GetCenter() - staircaseLeftFrom.GetCenter()).magnitude, fromNode);
					queue.Add(tln);
					mapper[tln.current] = tln;
				}

				RoomBase staircaseRightFrom = fromFloor.GetStaircaseRightOf(fromIndex);
				if (staircaseRightFrom != null) {
					RoomBase tp = staircaseRightFrom;
					PathNode tpn = new PathNode(tp, (from.GetCenter() - staircaseRightFrom.GetCenter()).magnitude, fromNode);
					queue.Add(tpn);
					mapper[tpn.current] = tpn;
				}
			}

			// A target that is itself a staircase serves as its own goal.
			if (staircaseLeft == null && to.Room.Type == Types.Type.ELEVATOR) {
				staircaseLeft = to;
			}

			if (staircaseLeft != null) {
				// Goals start at MaxValue with no parent and are never queued. They get a parent
				// only when a neighbour relaxes them, so a null parent means unreachable.
				PathNode bln = new PathNode(staircaseLeft, float.MaxValue, null);
				mapper[bln.current] = bln;
			}

			if (staircaseRight != null) {
				PathNode brn = new PathNode(staircaseRight, float.MaxValue, null);
				mapper[brn.current] = brn;
			}

			HashSet<RoomBase> visitedNodes = new HashSet<RoomBase>();
			visitedNodes.Add(from);

			while (queue.Count != 0) {
				// The queue is re-sorted every pass so the closest unfinished node is always taken
				// next, as in Dijkstra's algorithm.
				queue.Sort((x, y) => {
					if (x.distance > y.distance) {
						return 1;
					}

					if (x.distance < y.distance) {
						return -1;
					}

					return 0;
				});
				
				PathNode node = queue[0];
				queue.RemoveAt(0);

				// Once a node is taken from the queue its distance is final, and it is never
				// revisited.
				visitedNodes.Add(node.current);

				if (!staircaseToChildren.ContainsKey(node.current)) {
					continue;
				}

				foreach (RoomBase child in staircaseToChildren[node.current]) {
					if (visitedNodes.Contains(child)) {
						continue;
					}
					
					if (mapper.ContainsKey(child)) {
						//We have this node in the queue so we should check its path.
						PathNode cn = mapper[child];
						// Relax the edge: keep the shorter distance and remember the node it came
						// through.
						float pathSum = node.distance + (node.current.GetCenter() - child.GetCenter()).magnitude;
						if (cn.distance > pathSum) {
							cn.distance = pathSum;
							cn.parent = node;
						}
					} else {
						//We don't have this node so we should add it.
						//We should ignore staircaseLeft and staircaseRight because it was already processed
						if (child != staircaseLeft && child != staircaseRight) {
							float pathSum = node.distance + (node.current.GetCenter() - child.GetCenter()).magnitude;
							PathNode cn = new PathNode(child, pathSum, node);
							queue.Add(cn);
							mapper[cn.current] = cn;
						}
					}
				}
			}

			PathNode endNode = null;
			// If both goals were reached, the shorter one is used. Equal distances pick the left
			// goal.
			if (staircaseLeft != null && mapper.ContainsKey(staircaseLeft) && staircaseRight != null && mapper.ContainsKey(staircaseRight)) {
				//We have two ways
				endNode = mapper[staircaseLeft].distance > mapper[staircaseRight].distance
					? mapper[staircaseRight]
					: mapper[staircaseLeft];
			} else if (staircaseRight != null && mapper.ContainsKey(staircaseRight)) {
				endNode = mapper[staircaseRight];
			} else if (staircaseLeft != null && mapper.ContainsKey(staircaseLeft)) {
				endNode = mapper[staircaseLeft];
			}

			if (endNode == null || endNode.parent == null) {
				return null;
			}

			//Building path.
			List<RoomBase> pathList = new List<RoomBase>();
			pathList.Add(to);
			pathList.Add(endNode.current);
			for (PathNode node = endNode; node.parent != null; node = node.parent) {
				pathList.Add(node.parent.current);
			}

			List<Point> points = new List<Point>();

			for (int i = pathList.Count - 1; i >= 0; i--) {
				var node = pathList[i];
				// The start room contributes its waypoints to the exit line, or its centre if none
				// are found.
				if (node == from && node.Room.Type != Types.Type.ELEVATOR) {
					var pathClosest = GetNearestInvertedWaypoints(fromPos, from);
					if (pathClosest == null) {
						points.Add(new Point(new Vector3(node.transform.position.x + node.GetWidthInMeters() / 2, node.transform.position.y + 0.2f, 1)));
					} else {
						points.AddRange(pathClosest.points);
					}
				} else if (node == to && points.Count > 0 && node.Room.Type != Types.Type.ELEVATOR) {
					Vector3 topPos = new Vector3(node.transform.position.x + node.GetWidthInMeters() / 2, node.transform.position.y + 0.2f, 1);
					Vector3 endPos = topPos;
					endPos.x = points.Last().position.x > topPos.x
						? topPos.x + node.GetWidthInMeters() / 2
						: topPos.x - node.GetWidthInMeters() / 2;

					points.Add(new Point(endPos));
				} else if (i != 0 && node.Room.Type == Types.Type.ELEVATOR) {
					//we are on a staircase but not in the end
					RoomBase next = i + 1 <= pathList.Count - 1 ? pathList[i + 1] : null;
					RoomBase previous = pathList[i - 1];
					/*
					 Because we have one model for two paths we should check:
					 | from
					 | where we are from:
					 | bottom - from bottom path
					 | top - from top path
					 | center - from the only path
					 */
					if (previous.transform.position.y != node.transform.position.y && next != null && next.transform.position.y == node.transform.position.y) {
						//We can understand where we are from but we shouldn't I use next room.
						points.Add(new Point(new Vector3(node.transform.position.x + node.GetWidthInMeters() / 2, node.transform.position.y + 0.2f, 1)));
					}
					// Coming from above uses the downward staircase path. Rooms with four or more
					// paths use indices 2 and 3 instead of 0 and 1.
					if (previous.transform.position.y > node.transform.position.y) {
						Paths staircasePaths = Main.Instance.PathsContainer.GetForRoom(node);
						points.AddRange(staircasePaths[staircasePaths.Count < 4 ? 0 : 2].Clone().Shift(node.transform.position).points);
					} else if (previous.transform.position.y < node.transform.position.y) {
						Paths staircasePaths = Main.Instance.PathsContainer.GetForRoom(node);
						points.AddRange(staircasePaths[staircasePaths.Count < 4 ? 1 : 3].Clone().Shift(node.transform.position).points);
					} else {
						points.Add(new Point(new Vector3(node.transform.position.x + node.GetWidthInMeters() / 2, node.transform.position.y + 0.2f, 1)));
					}
				} else {
					points.Add(new Point(new Vector3(node.transform.position.x + node.GetWidthInMeters() / 2, node.transform.position.y + 0.2f, 1)));
				}
			}

			Path result = new Path();
			result.points = points.ToArray();

			// Only the first and last points keep their animation. All intermediate points have
			// theirs cleared.
			for (int i = 1; i < result.points.Length - 1; i++) {
				result.points[i].SetAnimation(null);
			}

			return result;
		}

		#region Inner

		private class Floor : IEnumerable<RoomBase> {
			/// <summary>
			/// Rooms are kept sorted by x so BinarySearch and the neighbour scans work.
			/// </summary>
			private RoomBase[] rooms = new RoomBase[0];

			public IEnumerator<RoomBase> GetEnumerator() {
				return ((IEnumerable<RoomBase>) rooms).GetEnumerator();
			}

			IEnumerator IEnumerable.GetEnumerator() {
				return rooms.GetEnumerator();
			}

			public RoomBase this[int index] {
				get => rooms[index];
			}

			public int Count {
				get => rooms.Length;
			}

			private static RoomBase BinarySearch(RoomBase[] inputArray, float x) {
				return BinarySearchInternal(inputArray, x, 0, inputArray.Length - 1);
			}

			private static RoomBase BinarySearchInternal(RoomBase[] inputArray, float x, int min, int max) {
				if (min > max)
					return null;

				int mid = (min + max) / 2;
				if (x < inputArray[mid].transform.position.x)
					return BinarySearchInternal(inputArray, x, min, mid - 1);
				// A room matches any x from its left edge to its right edge, both edges included.
				if (x > inputArray[mid].transform.position.x + inputArray[mid].GetWidthInMeters())
					return BinarySearchInternal(inputArray, x, mid + 1, max);
				else
					return inputArray[mid];
			}

			/**Returns -1 if not found*/
			public int GetRoomIndex(RoomBase room) {
				for (int i = 0; i < rooms.Length; i++) {
					if (rooms[i] == room) {
						return i;
					}
				}

				return -1;
			}

			public bool IsReachable(int from, int to) {
				if (from > to) {
					//swap
					int temp = from;
					from = to;
					to = temp;
				}

				for (int i = from; i < to; i++) {
					//Check current and next(i+1) rooms:
					//If there are no free meters between rooms: mark as reachable.
					Vector3 pos1 = rooms[i].transform.position;
					float width1 = rooms[i].GetWidthInMeters();
					// This uses exact float equality, so rooms must be placed on exact touching
					// coordinates to count as connected.
					if (pos1.x + width1 != rooms[i + 1].transform.position.x) {
						return false;
					}
				}

				return true;
			}
			
			/**Assumes that index is in a room without a left staircase;
			 * 
			 * Returns null if not found*/
			public RoomBase GetStaircaseLeftOf(int index) {
				float lastX = rooms[index].transform.position.x;
				for (int i = index - 1; i >= 0; i--) {
					RoomBase current = rooms[i];
					// Scanning stops at the first gap. Only staircases joined by an unbroken row
					// of rooms are found.
					if (current.transform.position.x + current.GetWidthInMeters() != lastX) {
						break;
					}
					if (current.Room.Type == Types.Type.ELEVATOR) {
						return current;
					}

					lastX = current.transform.position.x;
				}

				return null;
			}

			/**Assumes that index is in a room without a right staircase;
			 * 
			 * Returns null if not found*/
			public RoomBase GetStaircaseRightOf(int index) {
				float lastX = rooms[index].transform.position.x;
				float lastWidth = rooms[index].GetWidthInMeters();
				for (int i = index + 1; i < rooms.Length; i++) {
					RoomBase current = rooms[i];
					// Scanning stops at the first gap. Only staircases joined by an unbroken row
					// of rooms are found.
					if (current.transform.position.x != lastX + lastWidth) {
						break;
					}

					if (current.Room.Type == Types.Type.ELEVATOR) {
						return current;
					}

					lastX = current.transform.position.x;
					lastWidth = current.GetWidthInMeters();
				}

				return null;
			}

			/**Returns null if not found*/
			public RoomBase GetRoom(float x) {
				if (rooms == null || rooms.Length == 0) {
					return null;
				}

				return BinarySearch(rooms, x);
			}

			/**Adds room to the floor*/

			public void AddRoom(RoomBase room) {
				Array.Resize(ref rooms, rooms.Length + 1);
				rooms[rooms.Length - 1] = room;
				// The whole array is re-sorted on every insert. Rooms with equal x keep no
				// guaranteed order.
				Array.Sort(rooms, (x, y) => {
					if (x.gameObject.transform.position.x > y.gameObject.transform.position.x) {
						return 1;
					}

					if (x.gameObject.transform.position.x < y.gameObject.transform.position.x) {
						return -1;
					}

					return 0;
				});
			}

			/**Removes room from the floor*/
			public void RemoveRoom(RoomBase room) {
				var index = Array.FindIndex(rooms, item => item == room);
				if (index == -1) {
					Sh.Utils.Log.Logger.Error("Cannot find room on the floor.");
					return;
				}

				if (index != rooms.Length - 1) {
					// Closes the gap so the remaining rooms stay sorted and contiguous.
					Array.Copy(rooms, index + 1, rooms, index, rooms.Length - index - 1);
				}

				Array.Resize(ref rooms, rooms.Length - 1);
			}
		}
		
		private class PathNode {
			public PathNode parent;
			public readonly RoomBase current;
			public float distance;

			public PathNode(RoomBase current, float distance, PathNode parent) {
				this.current = current;
				this.distance = distance;
				this.parent = parent;
			}
		}

		#endregion
	}
}
