/*
 * Target for deserializing a login reply, keeping only record.realName.
 */
namespace LabelWorkStation.Models.LoginModel
{
    public class LoginUserInfo
    {
        public LoginRecord record { get; set; }
    }

    public class LoginRecord
    {
        public string realName { get; set; }
    }
}
