/*
 * A leaf entry resolved to one language: the last key segment and the text the writer emits for
 * it.
 */
namespace LanguageGenerator.Reader
{
    public class Translation
    {
        public Translation(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; }
        public string Value { get; }

        public override string ToString()
        {
            return $"'{Key}': '{Value}'";
        }
    }
}
