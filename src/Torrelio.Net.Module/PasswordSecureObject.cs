/*
 * Holds a password as a read-only SecureString, either built from a string or char array or taken
 * as a given SecureString. Password hands out that instance, and PasswordAsString copies it back
 * into a managed string through an unmanaged buffer that is zeroed and freed. After Dispose, both
 * accessors throw ObjectDisposedException, and the held SecureString is disposed.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Torrelio.Net.Module
{
    public sealed class PasswordSecureObject : IDisposable
    {
        public PasswordSecureObject(string password)
        {
            if (password == null)
            {
                throw new ArgumentNullException(nameof(password));
            }
            _authValue = ConvertToSecureString(password);
        }

        public PasswordSecureObject(char[] password)
        {
            if (password == null)
            {
                throw new ArgumentNullException(nameof(password));
            }
            _authValue = ConvertToSecureString(password);
        }

        public PasswordSecureObject(SecureString password)
        {
            // The caller's instance is kept rather than copied, so disposing this object also
            // disposes it; it is not made read-only here.
            _authValue = password ?? throw new ArgumentNullException(nameof(password));
        }

        public string PasswordAsString => ConvertToString(_authValue);

        public SecureString Password => GetSecuredPassword();

        private bool disposedValue;
        private SecureString _authValue = new SecureString();

        private SecureString GetSecuredPassword()
        {
            if (disposedValue)
            {
                throw new ObjectDisposedException(typeof(PasswordSecureObject).FullName);
            }

            return _authValue;
        }

        private SecureString ConvertToSecureString(string password)
        {
            return ConvertToSecureString(password?.ToCharArray());
        }

        private SecureString ConvertToSecureString(char[] password)
        {
            if (password == null)
            {
                throw new ArgumentNullException(nameof(password));
            }

            SecureString securePassword = new SecureString();

            // An empty array yields an empty SecureString, which PasswordAsString returns as an
            // empty string.
            foreach (char c in password)
            {
                securePassword.AppendChar(c);
            }

            // Locks the value, so later attempts to change it, such as AppendChar, throw
            // InvalidOperationException.
            securePassword.MakeReadOnly();
            return securePassword;
        }

        private string ConvertToString(SecureString securedPassword)
        {
            if (securedPassword == null)
            {
                throw new ArgumentNullException(nameof(securedPassword));
            }

            if (disposedValue)
            {
                throw new ObjectDisposedException(securedPassword.GetType().FullName);
            }

            IntPtr valuePtr = IntPtr.Zero;
            try
            {
                // Decrypts into an unmanaged buffer, and PtrToStringUni then copies that buffer
                // into a new managed string.
                valuePtr = Marshal.SecureStringToGlobalAllocUnicode(securedPassword);
                return Marshal.PtrToStringUni(valuePtr);
            }
            finally
            {
                // Runs even if the copy throws, so the decrypted buffer is overwritten with zeros
                // before it is freed.
                Marshal.ZeroFreeGlobalAllocUnicode(valuePtr);
            }
        }

        private void Dispose(bool disposing)
        {
            // Calls after the first do nothing.
            if (!disposedValue)
            {
                if (disposing)
                {
                    _authValue.Dispose();
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
