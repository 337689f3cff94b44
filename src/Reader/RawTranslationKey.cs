/*
 * Splits a dotted translation key into segments and answers the prefix questions
 * TranslationReader.Group asks while nesting rows. FullName is the dotted text, Parts holds its
 * segments, and Name is the last segment.
 */
using System;
using System.Linq;

namespace LanguageGenerator.Reader
{
    public struct RawTranslationKey
    {
        public string FullName { get; }
        public string Name { get; }
        public string[] Parts { get; }

        public RawTranslationKey(string fullName)
        {
            FullName = fullName;
            Parts = fullName.Split(new[] { '.' });
            Name = Parts.Last();
        }

        public RawTranslationKey(RawTranslationKey key, string subKey)
        {
            // True when key is Empty itself, as Group passes it at depth 0, so the child key is
            // just subKey and gets no leading separator.
            if (key == Empty)
            {
                Parts = new[] { subKey };
                FullName = subKey;
            }
            else
            {
                Parts = key.Parts.Concat(new[] { subKey }).ToArray();
                FullName = string.Join(".", Parts);
            }

            Name = Parts.Last();
        }

        /// <summary>
        /// Requires a whole-segment boundary: for key "menu", "menu.file" matches, but "menu"
        /// itself and "menuBar.x" do not.
        /// </summary>
        public bool StartsWith(RawTranslationKey key)
        {
            return FullName.StartsWith(key.FullName + ".");
        }

        public override string ToString()
        {
            return FullName;
        }

        public bool Equals(RawTranslationKey other)
        {
            return string.Equals(FullName, other.FullName) && Equals(Parts, other.Parts);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            return obj is RawTranslationKey && Equals((RawTranslationKey)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return ((FullName != null ? FullName.GetHashCode() : 0) * 397) ^ (Parts != null ? Parts.GetHashCode() : 0);
            }
        }

        public static bool operator ==(RawTranslationKey left, RawTranslationKey right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(RawTranslationKey left, RawTranslationKey right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// Tells whether more than one segment follows key's length plus the separator. For key
        /// "menu", "menu.file.open" leaves "file.open" and returns true, while "menu.file" leaves
        /// "file" and returns false.
        /// </summary>
        public bool HasSubKeys(RawTranslationKey key)
        {
            var prefixLength = key.FullName.Length + 1;
            if (FullName.Length > prefixLength)
            {
                return FullName.Substring(prefixLength).Contains(".");
            }
            return false;
        }

        public static RawTranslationKey Empty = new RawTranslationKey("");

    }
}
