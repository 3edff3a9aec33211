using System;

namespace Nordedor.Framework.Core.Serialization
{
    // A DateTime that can be stored as a serialized field; converts to and from DateTime.
    [Serializable]
    public struct SerializableDateTime
    {
        public long _Ticks;

        public SerializableDateTime(DateTime dateTime)
        {
            _Ticks = dateTime.Ticks;
        }

        public static implicit operator DateTime(SerializableDateTime value)
        {
            return new DateTime(value._Ticks, DateTimeKind.Utc);
        }

        public static implicit operator SerializableDateTime(DateTime value)
        {
            return new SerializableDateTime(value);
        }
    }
}
