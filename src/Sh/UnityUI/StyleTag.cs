/*
 * Serializable wrapper around a style name that compares by value against another tag or directly
 * against a string.
 */
using UnityEngine;

namespace Sh.UnityUI
{
    [System.Serializable]
    public class StyleTag
    {
        [SerializeField] private string _value;

        public StyleTag(string value)
        {
            _value = value;
        }

        public string Value
        {
            get { return _value; }
        }

        public override bool Equals(object obj)
        {
            var st = obj as StyleTag;
            if (st != null)
                return Equals(st._value);

            var str = obj as string;
            return str != null && Equals(str);
        }

        public bool Equals(string tag)
        {
            return tag == _value;
        }

        public override int GetHashCode()
        {
            // The hash follows the string, so tags with equal values hash alike; a null value
            // falls back to the object's own hash.
            return _value == null ? base.GetHashCode() : _value.GetHashCode();
        }

        public override string ToString()
        {
            return _value;
        }
    }
}
