namespace TalroDor.Windows.ViewModels.Helpers
{
    /// <summary>
    /// A key with a value that can be changed in place, unlike KeyValuePair; MatchStatusSetter
    /// marks each device address as acknowledged through it.
    /// </summary>
    public class KeyValueObject<TKey, TValue>
    {
        public KeyValueObject(TKey key, TValue value)
        {
            Key = key;
            Value = value;
        }

        public TKey Key { get; private set; }

        public TValue Value { get; set; }
    }
}
