using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Scripts.UnityUI.Dialogs.AdminMessages
{
    /// <summary>
    /// Lays a message out as a header and paragraphs: a one-line message goes to the simple label;
    /// otherwise the first line is the header and each further line becomes a paragraph view in the
    /// container (views already in the list are reused, missing ones made from the prefab, extra
    /// ones hidden).
    /// </summary>
    public static class ParagraphedMessageBuilder
    {
        public static void BuildMessage(string message, Text header, Text simpleMessage, RectTransform container,
            List<NewsParagraphView> paragraphs, NewsParagraphView paragraphPrefab)
        {
            string[] lines = message.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            bool simple = lines.Length <= 1;
            simpleMessage.gameObject.SetActive(simple);
            header.gameObject.SetActive(!simple);
            container.gameObject.SetActive(!simple);
            if (simple)
            {
                simpleMessage.text = message;
                return;
            }

            header.text = lines[0];
            for (int i = 1; i < lines.Length; i++)
            {
                if (paragraphs.Count < i)
                {
                    paragraphs.Add(UnityEngine.Object.Instantiate(paragraphPrefab, container, false));
                }
                paragraphs[i - 1].gameObject.SetActive(true);
                paragraphs[i - 1].SetText(lines[i]);
            }
            for (int i = lines.Length - 1; i < paragraphs.Count; i++)
            {
                paragraphs[i].gameObject.SetActive(false);
            }
        }
    }
}
