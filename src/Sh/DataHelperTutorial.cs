/*
 * Exposes tutorial data from three sources, each bound to its own section of the shared data
 * reader: one settings message holding the list of tutorials, a plain list of assistants and an
 * id-keyed table of tutorial battles. SetDataReader and Clear forward to all three together, so
 * they always share the same reader and are emptied together.
 */
using System.Collections.Generic;
using Sh.Settings;


namespace Sh
{
	public class DataHelperTutorial : IDataHelperElement
	{
		public DataHelperTutorial()
		{
			_data = MessagesReaderFactory.CreateForMessage< TutorialSettings >( TutorialSettings.DefaultInstance, 322U );
			_assistantsData = MessagesReaderFactory.CreateForRepeated< TutorialAssistant >( TutorialAssistant.DefaultInstance, 330U );
			_battlesData = MessagesReaderFactory.CreateForRepeatedWithId< TutorialBattle >( TutorialBattle.DefaultInstance, 442U );
		}

		public void SetDataReader(LazyCodedInputStreamReader reader)
		{
			_data.SetDataReader( reader );
			_assistantsData.SetDataReader( reader );
			_battlesData.SetDataReader( reader );
		}

		public void Clear()
		{
			_data.Clear();
			_assistantsData.Clear();
			_battlesData.Clear();
		}

		public Settings.Tutorial GetTutorial(int id)
		{
			TutorialSettings message = _data.GetMessage();
			// Linear scan of the tutorials list; the first tutorial with the id is returned, and
			// an unknown id gives null.
			for ( int i = 0; i < message.TutorialsList.Count; i++ )
			{
				Settings.Tutorial tutorial = message.TutorialsList[ i ];
				if ( tutorial.Id == id )
				{
					return tutorial;
				}
			}
			return null;
		}

		public IList< Settings.Tutorial > GetAllTutorials()
		{
			return _data.GetMessage().TutorialsList;
		}

		public IList< TutorialAssistant > GetTutorialAssistantList()
		{
			return _assistantsData.GetCollection();
		}

		public TutorialBattle GetTutorialBattle(int battleId)
		{
			TutorialBattle result;
			// An unknown battle id gives null rather than an exception.
			if ( !_battlesData.TryGetValue( battleId, out result ) )
			{
				return null;
			}
			return result;
		}

		private readonly IMessageWrapper< TutorialSettings > _data;

		private readonly IMessagesCollection< TutorialAssistant > _assistantsData;

		private readonly IMessagesDictionary< TutorialBattle > _battlesData;
	}
}
