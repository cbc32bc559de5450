/*
 * Password change request that carries an NRIC with the old and new password; typed clients
 * receive a bool.
 */
using ServiceStack;

namespace Core.App.Domain
{
    public class ChangeAndForgetPassword : IReturn<bool>
    {
        public string NRICNo { get; set; }
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
    }
}
