namespace PelbeNo.Common.Collections
{
    /// <summary>
    /// A key with a value that can change while the pair sits in a collection (KeyValuePair's
    /// value cannot).
    /// </summary>
    public class KeyValueObject<TKey, TValue>
    {
        public KeyValueObject(TKey key, TValue value)
        {
            Key = key;
            Value = value;
        }

        public TKey Key { get; }

        public TValue Value { get; set; }
    }
}
