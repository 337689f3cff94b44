/*
 * One leaf row: the last segment of its key and its values, one per language column; ToString
 * joins the values with '|'.
 */
namespace LanguageGenerator.Reader
{
    public class RawSingleTranslation
    {
        public string Key { get; }
        public string[] Values { get; }

        public RawSingleTranslation(string key, string[] values)
        {
            Key = key;
            Values = values;
        }

        public override string ToString()
        {
            return $"\"{Key}\": \"{string.Join("|", Values)}\"";
        }
    }
}
