/*
 * Plain data holder with two string properties, tc and mime.
 */
namespace ZenleNo.Model
{
    public class SignModel
    {
        public string tc { get; set; }
        public string mime { get; set; }
    }
}
