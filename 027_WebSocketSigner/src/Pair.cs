using System;

namespace WebSocketSigner
{
    /// <summary>A value with the key it is shown under (a certificate and its alias).</summary>
    public class Pair<T>
    {
        public Pair(String key, T value)
        {
            Key = key;
            Value = value;
        }

        public String Key { get; }
        public T Value { get; }
    }
}
