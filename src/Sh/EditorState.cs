using System.Collections.Generic;
using Sh.Rooms;
using Sh.Utils.Log;
using UnityEngine;

namespace Sh
{
	/// <summary>
	/// Editor layout saved as JSON; field names are the stored keys, so renaming any breaks saved
	/// states.
	/// </summary>
	[System.Serializable]
	public class EditorState
	{
		//This property is used by JSON library to preserver object names. Do not rename it!
		public List<Room> Location;

		//This property is used by JSON library to preserver object names. Do not rename it!
		public List<EditorAction> Actions;

		[System.Serializable]
		public struct Room
		{
			//This property is used by JSON library to preserver object names. Do not rename it!
			private readonly int _id;

			//This property is used by JSON library to preserver object names. Do not rename it!
			private readonly RoomProto _proto;

			//This property is used by JSON library to preserver object names. Do not rename it!
			private readonly Position _position;

			public Room(RoomBase room)
			{
				_id = room.Id;
				_proto = new RoomProto(room.Room);
				// Only x and y of the room transform are kept; z is dropped.
				_position = new Position(room.transform.position.x, room.transform.position.y);
			}

			public int Id
			{
				get { return _id; }
			}

			public RoomProto Proto
			{
				get { return _proto; }
			}

			public Position Position
			{
				get { return _position; }
			}
		}

		[System.Serializable]
		public struct RoomProto
		{
			//This property is used by JSON library to preserver object names. Do not rename it!
			private readonly int _articleId;

			//This property is used by JSON library to preserver object names. Do not rename it!
			private readonly int _grade;

			//This property is used by JSON library to preserver object names. Do not rename it!
			private readonly int _size;

			public RoomProto(Sh.Settings.Room room)
			{
				// Room settings id is stored as the article id, stack size as size.
				_articleId = room.Id;
				_grade = room.Grade;
				_size = room.StackSize;
			}

			public int ArticleId
			{
				get { return _articleId; }
			}

			public int Grade
			{
				get { return _grade; }
			}

			public int Size
			{
				get { return _size; }
			}
		}

		[System.Serializable]
		public struct Position
		{
			//This property is used by JSON library to preserver object names. Do not rename it!
			private readonly int _x;

			//This property is used by JSON library to preserver object names. Do not rename it!
			private readonly int _y;

			/// <summary>
			/// Casts truncate toward zero, e.g. 3.9 becomes 3 and -3.9 becomes -3, so positions
			/// load on whole units.
			/// </summary>
			public Position(float x, float y)
			{
				_x = (int) x;
				_y = (int) y;
			}

			public int X
			{
				get { return _x; }
			}

			public int Y
			{
				get { return _y; }
			}

			public Vector3 Pos
			{
				// Z is always 0 when converted back.
				get { return new Vector2(_x, _y);}
			}
		}

		[System.Serializable]
		public struct EditorAction
		{
			//This property is used by JSON library to preserver object names. Do not rename it!
			private readonly List<Room> _sourceRooms;

			//This property is used by JSON library to preserver object names. Do not rename it!
			private readonly List<Room> _resultList;

			//This property is used by JSON library to preserver object names. Do not rename it!
			private int _order;

			//This property is used by JSON library to preserver object names. Do not rename it!
			private readonly ActionType _type;

			/// <summary>
			/// Order starts at 0 and is set afterwards with SetOrder; the lists are kept by
			/// reference, not copied.
			/// </summary>
			public EditorAction(List<Room> source, List<Room> result, ActionType type)
			{
				_sourceRooms = source;
				_resultList = result;
				_order = 0;
				_type = type;
			}

			public List<Room> SourceRooms
			{
				get { return _sourceRooms; }
			}

			public List<Room> ResultList
			{
				get { return _resultList; }
			}

			public int Order
			{
				get { return _order; }
			}

			public ActionType Type
			{
				get { return _type; }
			}

			public void SetOrder(int order)
			{
				_order = order;
			}
		}

		[System.Serializable]
		public enum ActionType
		{
			/// <summary>
			/// Stored by name or value in JSON, so reordering or renaming members can break saved
			/// actions.
			/// </summary>
			STACK,
			UNSTACK
		}
	}
}
