/*
 * Scrolls the nearest parent ScrollRect of a named UI object vertically so that the object comes
 * into view, all at once when the action starts. A missing object, an object without a
 * RectTransform, or no parent ScrollRect fails the action. Content that already fits in the
 * viewport completes the action without scrolling.
 */
using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.Tutorial
{
    public class TutorialActionScrollToUiElement : BaseTutorialAction
    {
        private readonly string _gameObjectName;

        private bool _isComplete;

        private bool _isFailed;

        public TutorialActionScrollToUiElement(TutorialAction action)
        {
            _gameObjectName = action.GetExtension(TutorialScrollToUiElement.Ext).GameObjectName;
        }

        protected override void OnStart()
        {
            GameObject gameObject = GameObject.Find(_gameObjectName);

            if (gameObject == null)
            {
                _isFailed = true;
                return;
            }

            RectTransform rectTransform = gameObject.transform as RectTransform;
            if (rectTransform == null)
            {
                _isFailed = true;
                return;
            }

            ScrollRect scrollRect = rectTransform.gameObject.GetComponentInParent<ScrollRect>();
            if (scrollRect == null)
            {
                _isFailed = true;
                return;
            }

            // Обязательно принуждаем пересчитать Layout(!) перед скроллом, т.к. в противном случае вы можем получить неверные координаты.
            // https://stackoverflow.com/questions/40508143/unity-ugui-how-to-get-componentscrollrect-to-scroll-to-child-element
            scrollRect.gameObject.GetComponent<RectTransform>().ForceRebuild();

            Rect viewportRect = scrollRect.viewport.rect;
            float viewPortHeight = viewportRect.height;

            Rect contentRect = scrollRect.content.rect;
            float contentHeight = contentRect.height;

            if (viewPortHeight >= contentHeight)
            {
                _isComplete = true;
                return;
            }

            // The target offset is the content's position minus the target's position in the
            // scroll view's local space, shifted by half the target's height.
            float targetX = 0;
            Rect target = rectTransform.rect;
            float targetAxisY = target.height * 0.5f;
            Vector2 newPos = (Vector2)scrollRect.transform.InverseTransformPoint(scrollRect.content.position) - (Vector2)scrollRect.transform.InverseTransformPoint(rectTransform.position) - new Vector2(targetX, targetAxisY);

            // The offset is clamped to the scrollable range: content 1000 high in a viewport 400
            // high allows 0 to 600, so 750 becomes 600. The x value keeps its current setting, so
            // only vertical scrolling happens.
            float minHeight = 0;
            Rect contentRect2 = scrollRect.content.rect;
            float maxHeight = contentRect2.height - scrollRect.viewport.rect.height;

            newPos.x = scrollRect.content.anchoredPosition.x;
            newPos.y = Mathf.Clamp(newPos.y, minHeight, maxHeight);
            scrollRect.content.anchoredPosition = newPos;

            _isComplete = true;
        }

        protected override void OnStop()
        {
        }

        public override bool IsComplete()
        {
            return _isComplete;
        }

        public override bool IsFailed()
        {
            return _isFailed;
        }
    }
}
