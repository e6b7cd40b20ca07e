/*
 * Generic mutable key and value pair; unlike the view models here it raises no change
 * notifications.
 */
namespace Client.MapModels
{
    public class KeyValueModel<TKey, TValue>
    {
        public KeyValueModel(TKey key, TValue value)
        {
            Key = key;
            Value = value;
        }

        public TKey Key { get; set; }

        public TValue Value { get; set; }
    }
}
