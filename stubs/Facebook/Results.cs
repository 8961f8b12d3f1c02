// Stand-in for the Facebook SDK for Unity (not the real product): the result of a Graph API call as
// the game reads it. Nothing here logs in or calls Facebook, so no such result is ever produced.
using System.Collections.Generic;

namespace Facebook.Unity
{
	public interface IResult
	{
		string Error { get; }

		IDictionary<string, object> ResultDictionary { get; }

		string RawResult { get; }
	}

	public interface IGraphResult : IResult
	{
	}
}
