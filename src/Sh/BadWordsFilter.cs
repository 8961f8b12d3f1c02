/*
 * Censors offensive words in player text by replacing each match with "***". ReplaceBadWords
 * lazily loads per-language bad-word lists and a shared good-word set from a JSON resource. It
 * normalises a copy of the text and fuzzy-matches its words against the lists for the detected
 * language and for English. Each hit is then censored in the original text with SetCensor. A
 * second pass over a space-free copy of the result catches bad words that are split up or embedded
 * in longer words, sparing matches covered by a good word.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Utils.Log;
using SimpleJSON;

namespace Sh
{
	public static class BadWordsFilter
	{
		public const string FileName = "localization/badWords.bytes";
		/// <summary>
		/// A word matches only when its edit distance divided by the longer of the two lengths is
		/// below this value.
		/// </summary>
		private const float Threshold = 0.2f;

		private static readonly char[] Punctuations = {'!', ',', '.', ':', ';', '_', '-'};
		/// <summary>
		/// Keyed by language code; each list is used both for whole-word fuzzy matching and for
		/// substring search.
		/// </summary>
		private static readonly Dictionary<string, List<string>> BadWords = new Dictionary<string, List<string>>();
		private static readonly HashSet<string> GoodWords = new HashSet<string>();
		private static bool _initialized;

		public static string ReplaceBadWords(this string text)
		{
			if (string.IsNullOrEmpty(text)) return string.Empty;
			if (!_initialized)
			{
				// Init runs before the flag is set, so if loading throws, the next call tries
				// again.
				Init();
				_initialized = true;
			}
			var wtmp = text.ToLower();
			foreach (var c in Punctuations) wtmp = wtmp.Replace(c, ' ');
			// Collapsing repeats turns "baaad" into "bad", so stretched spellings reach the same
			// word.
			wtmp = DoubleLettersDelete(wtmp);
			// Spelled-out letters are joined: "b a d" becomes "bad", because a space after a run
			// shorter than two characters is removed when another lone character or the end
			// follows.
			wtmp = SpaceDeleteBetweenLoneSymbols(wtmp);
			wtmp = wtmp.Trim();

			var words = wtmp.Split(' ');
			var lang = DeviceUtils.GetSystemLanguage();
			if (lang == "en")
			{
				var systemName = UnityEngine.Application.systemLanguage.ToString();
				var locale = Localization.Locales.FirstOrDefault(v => v.Name == systemName);
				if (locale != null) lang = locale.Code;
			}
			var detectedBadWords = DetectedBadWords(words, lang);
			// English lists are checked in addition for every other language.
			if (lang != "en") detectedBadWords.AddRange(DetectedBadWords(words, "en"));
			string newText = text;
			// SetCensor replaces only the first unshielded occurrence per call, so a word reported
			// twice censors two occurrences.
			detectedBadWords.ForEach(word => newText = SetCensor(newText, word));
			// The second pass searches a lowercase copy with all spaces removed and repeats
			// collapsed, so it finds bad words inside longer words or spread across spaces.
			wtmp = newText.ToLower();
			wtmp = wtmp.Replace(" ", string.Empty);
			wtmp = DoubleLettersDelete(wtmp);
			
			newText = RemoveAtherBadWords(lang, wtmp, newText);
			if (lang != "en") newText = RemoveAtherBadWords("en", wtmp, newText);
			
			return newText;
		}

		/// <summary>
		/// Words shielded by a good word that covers the whole match are left alone.
		/// </summary>
		private static string RemoveAtherBadWords(string lang, string wtmp, string newText)
		{
			if (!BadWords.ContainsKey(lang))
			{
				Logger.LogFormat("Unknown language: {0}", lang);
				return newText;
			}

			foreach (var badWord in BadWords[lang])
			{
				var i = wtmp.IndexOf(badWord, StringComparison.InvariantCultureIgnoreCase);
				while (i != -1)
				{
					var flag = false;
					// Only the first occurrence of each good word in wtmp is tested for covering
					// the match.
					foreach (var l in GoodWords)
					{
						var indexOf = wtmp.IndexOf(l, StringComparison.InvariantCultureIgnoreCase);
						if (indexOf == -1) continue;
						if (indexOf <= i && indexOf + l.Length >= i + badWord.Length) flag = true;
					}
					if (!flag)
					{
						newText = SetCensor(newText, badWord);
						// Censoring wtmp too keeps later search positions aligned with the "***"
						// now in it; the search resumes past those three characters, or past a
						// shielded match.
						wtmp = SetCensor(wtmp, badWord);
					}
					var step = flag ? badWord.Length : "***".Length;
					i = i + step < wtmp.Length ? wtmp.IndexOf(badWord, i + step, StringComparison.InvariantCultureIgnoreCase) : -1;
				}
			}

			return newText;
		}

		private static List<string> DetectedBadWords(string[] words, string lang)
		{
			var list = new List<string>();
			foreach (var word in words)
			{
				// Exact good words are never reported, whatever their distance to a bad word.
				if (GoodWords.Contains(word)) continue;
				if (!BadWords.ContainsKey(lang))
				{
					Logger.LogFormat("Unknown language: {0}", lang);
					continue;
				}
				foreach (var badWord in BadWords[lang])
				{
					var distance = StringUtils.LevenshteinDistance(word, badWord);
					// Example: a six-letter word one edit away from a bad word gives 1/6 ≈ 0.17
					// and matches, while a five-letter word one edit away gives exactly 0.2 and
					// does not, so words of five letters or fewer must match exactly.
					var difference = (float) distance / (float) UnityEngine.Mathf.Max(word.Length, badWord.Length);
					if (difference >= Threshold) continue;
					list.Add(word);
					break;
				}
			}

			return list;
		}

		private static void Init()
		{
			// Expects an object with "badWords", mapping language codes to string arrays, and a
			// "goodWords" string array.
			var text = Main.Instance.ResourcesManager.GetLocal<string>(FileName);
			BadWords.Clear();
			GoodWords.Clear();
			var badWordsNode = JSON.Parse(text);
			foreach (var language in badWordsNode["badWords"].AsObject.Dict)
			{
				var words = language.Value.AsArray.Cast<JSONNode>().Select(value => value.AsString).ToList();
				BadWords.Add(language.Key, words);
			}
			foreach (var jsonNode in badWordsNode["goodWords"].AsArray) GoodWords.Add(jsonNode.AsString);
		}

		private static string SetCensor(string text, string badWord)
		{
			var k = 0;
			var startCensor = 0;
			var endCensor = 0;
			for (var i = 0; i < text.Length; i++)
			{
				// k counts the bad-word characters matched so far. A mismatch resets it only when
				// the current character is a letter that differs from the previous letter, so
				// "baad" and "b.a.d" both still match "bad".
				if (char.ToLowerInvariant(text[i]) != char.ToLowerInvariant(badWord[k]))
				{
					if (k == badWord.Length)
					{
						endCensor = i = i + 1;
						break;
					}

					if (char.IsLetter(text[i]) && i != 0 && char.IsLetter(text[i - 1]) &&
					    char.ToLowerInvariant(text[i]) != char.ToLowerInvariant(text[i - 1]))
					{
						k = 0;
					}
				}
				else
				{
					if (k == 0) startCensor = i;
					if (k < badWord.Length - 1)
					{
						k++;
						continue;
					}

					endCensor = i + 1;
					var num2 = 0;
					var j = 0;
					// Leaves num2 equal to startCensor.
					while (j != startCensor)
					{
						num2++;
						j++;
					}

					var flag = false;
					foreach (var l in GoodWords)
					{
						var indexOf = text.IndexOf(l, StringComparison.InvariantCultureIgnoreCase);
						// A good word shields the match when its first occurrence starts at or
						// before the match and ends at or after the match start plus the bad
						// word's length.
						if (indexOf == -1 || indexOf > num2 || indexOf + l.Length < num2 + badWord.Length) continue;
						flag = true;
					}

					// A shielded match keeps the scan going for a later one.
					if (flag) continue;
					var stringBuilder = new System.Text.StringBuilder(text);
					stringBuilder.Remove(startCensor, endCensor - startCensor);
					// The whole matched span, including any skipped characters, becomes exactly
					// three asterisks.
					stringBuilder.Insert(startCensor, "***");
					return stringBuilder.ToString();
				}
			}

			return text;
		}

		private static string SpaceDeleteBetweenLoneSymbols(string text)
		{
			var num = 0;
			var i = 0;
			while (i < text.Length)
			{
				if (text[i] != ' ')
				{
					num++;
					i++;
					continue;
				}

				if (i < text.Length - 1 && text[i + 1] == ' ')
				{
					text = text.Remove(i, 1);
					continue;
				}

				if (num < 2 && (i < text.Length - 2 && text[i + 2] == ' ' && num < 2 || i >= text.Length - 2))
				{
					text = text.Remove(i, 1);
				}
				else
				{
					i++;
				}

				num = 0;
			}

			return text;
		}

		private static string DoubleLettersDelete(string text)
		{
			for (var i = 0; i < text.Length - 1;)
			{
				if (char.ToLowerInvariant(text[i]) == char.ToLowerInvariant(text[i + 1])) text = text.Remove(i, 1);
				else i++;
			}

			return text;
		}
	}
}
