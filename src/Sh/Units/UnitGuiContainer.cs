/*
 * Keeps the GUI objects attached above a unit in two parallel lists, one of their components and
 * one of their anchors, and re-stacks every anchor after each add or remove. Timers are built
 * through the GUI factory, shown, then enter the same stack. Removing an entry destroys its game
 * object and closes the gap it leaves.
 */
using System.Collections.Generic;
using Sh.UnityUI;
using Sh.UnityUI.LocationObjectsElements;
using UnityEngine;

namespace Sh.Units
{
    /// <summary>
    /// The GUI objects shown over a unit's head (icons, bubbles, timers), stacked upwards in the
    /// order they were added.
    /// </summary>
    public class UnitGuiContainer
    {
        private const float RowHeight = 0.5f;

        private readonly Unit _unit;
        /// <summary>
        /// _objects[i] and _anchors[i] belong to the same GUI object; every add and remove touches
        /// both lists at the same index so the pairing holds.
        /// </summary>
        private readonly List<MonoBehaviour> _objects = new List<MonoBehaviour>();
        private readonly List<AnchoredUiObject> _anchors = new List<AnchoredUiObject>();

        public UnitGuiContainer(Unit unit)
        {
            _unit = unit;
        }

        public void AddGuiObject<T>(AnchoredUiObjectWithComponent<T> guiObject) where T : MonoBehaviour
        {
            _objects.Add(guiObject.GetComponent());
            _anchors.Add(guiObject.GetAnchoredUiObject());
            Relayout();
        }

        /// <summary>
        /// Removes and destroys every object of this type.
        /// </summary>
        public void RemoveGuiObject<T>() where T : MonoBehaviour
        {
            // Iterates over a copy because Remove shrinks _objects during the loop.
            foreach (MonoBehaviour guiObject in _objects.ToArray())
            {
                if (guiObject is T)
                    Remove(guiObject);
            }
        }

        public void RemoveGuiObject<T>(T guiObject) where T : MonoBehaviour
        {
            Remove(guiObject);
        }

        public T AddTimer<T>(bool animated) where T : UnitWorkTimer
        {
            AnchoredUiObjectWithComponent<T> timer = Main.Instance.GuiFactory.CreateAnchoredUiObject<T>();
            timer.GetComponent().Show(animated);
            AddGuiObject(timer);
            return timer.GetComponent();
        }

        public void RemoveTimer(UnitWorkTimer timer)
        {
            Remove(timer);
        }

        public void Clear()
        {
            foreach (MonoBehaviour guiObject in _objects.ToArray())
            {
                Remove(guiObject);
            }
        }

        private void Remove(MonoBehaviour guiObject)
        {
            // An object that is not in the list, such as one already removed, is ignored.
            int index = _objects.IndexOf(guiObject);
            if (index < 0)
                return;
            _objects.RemoveAt(index);
            _anchors.RemoveAt(index);
            // A Unity object already destroyed compares equal to null, so only a live one is
            // destroyed; its list entries are dropped either way.
            if (guiObject != null)
                Object.Destroy(guiObject.gameObject);
            Relayout();
        }

        private void Relayout()
        {
            Transform follower = _unit.GetSkeletonFollower();
            // Row i sits RowHeight times i above the skeleton follower: with three objects the
            // offsets are 0, 0.5 and 1.0, and after removing the middle one the last moves down to
            // 0.5. A null anchor is skipped but still keeps its row.
            for (int i = 0; i < _anchors.Count; i++)
            {
                if (_anchors[i] != null)
                    _anchors[i].Init(follower, new Vector3(0f, RowHeight * i, 0f));
            }
        }
    }
}
