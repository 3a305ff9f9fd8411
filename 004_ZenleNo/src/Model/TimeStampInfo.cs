/*
 * Holds a host URL, a numeric customer id and a password as plain properties.
 */
namespace ZenleNo.Model
{
    public class TimeStampInfo
    {
        public string HostUrl { get; set; }
        public int CustomerId { get; set; }
        public string Password { get; set; }
    }
}
