namespace SmartCardSignature
{
    /// <summary>A message to the caller, serialised as {"Message": ...}; the host also puts errors in it.</summary>
    public class MessageEntity<T>
    {
        public T Message { get; set; }

        public MessageEntity(T message)
        {
            Message = message;
        }
    }

    /// <summary>A result for the caller, serialised as {"Data": ...}.</summary>
    public class GenericEntity<T>
    {
        public T Data { get; set; }

        public GenericEntity(T data)
        {
            Data = data;
        }
    }
}
