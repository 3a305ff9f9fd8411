namespace Selvofen.Imzala.Models
{
    /// <summary>
    /// Result of ImzaEngine.IsgImzala: Status is true when the dialog signed, Message is the
    /// dialog's SignResult.msj (the signed content, or the error).
    /// </summary>
    public class ImzalaResponse
    {
        public bool Status { get; set; }
        public string Message { get; set; }
    }
}
