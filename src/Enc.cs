using System.Security.Cryptography;
using System.Text;

namespace VelmeVik
{
    /// <summary>
    /// The saved password, protected with Windows' data protection for the current user.
    /// </summary>
    public static class Enc
    {
        public static byte[] EncryptText(string text)
        {
            return ProtectedData.Protect(Encoding.UTF8.GetBytes(text), null, DataProtectionScope.CurrentUser);
        }

        /// <summary>
        /// Gives "" when no password is saved.
        /// </summary>
        public static string DecryptText()
        {
            byte[] saved = AppGlobal.UserSettings.LastConnectedPassword;
            if (saved.Length == 0)
                return "";

            return Encoding.UTF8.GetString(ProtectedData.Unprotect(saved, null, DataProtectionScope.CurrentUser));
        }
    }
}
