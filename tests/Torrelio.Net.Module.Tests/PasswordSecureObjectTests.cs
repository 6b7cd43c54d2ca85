/*
 * Tests PasswordSecureObject. The password reads back equal whether it was given as a string or a
 * char array. A given SecureString is kept as the same instance and disposed with the object,
 * after which access throws. A null for any constructor overload is refused.
 */
using System;
using System.Net;
using System.Security;
using Xunit;

namespace Torrelio.Net.Module.Tests
{
    public class PasswordSecureObjectTests
    {
        [Fact]
        public void KeepsThePasswordGivenAsStringOrCharArray()
        {
            char[] characters = "s3cret".ToCharArray();

            using (var fromString = new PasswordSecureObject("s3cret"))
            using (var fromChars = new PasswordSecureObject(characters))
            {
                // Changing the array after construction must not change the stored password, which
                // shows the characters were copied.
                characters[0] = 'X';

                foreach (PasswordSecureObject password in new[] { fromString, fromChars })
                {
                    Assert.Equal("s3cret", password.PasswordAsString);
                    // NetworkCredential turns the SecureString back into plain text as a second
                    // check of Password.
                    Assert.Equal("s3cret", new NetworkCredential(string.Empty, password.Password).Password);
                }
            }
        }

        [Fact]
        public void DisposeDisposesTheKeptSecureStringAndBlocksAccess()
        {
            var secureString = new SecureString();
            secureString.AppendChar('a');
            var password = new PasswordSecureObject(secureString);
            // Same instance, not a copy, so whoever passes a SecureString hands over its
            // ownership.
            Assert.Same(secureString, password.Password);

            password.Dispose();
            // A second Dispose must not throw.
            password.Dispose();

            // The caller's own SecureString is disposed along with the object.
            Assert.Throws<ObjectDisposedException>(() => secureString.Length);
            Assert.Throws<ObjectDisposedException>(() => password.PasswordAsString);
            Assert.Throws<ObjectDisposedException>(() => password.Password);
        }

        [Fact]
        public void RefusesANullPassword()
        {
            // Each cast selects one constructor overload; a bare null would be ambiguous between
            // them.
            Assert.Throws<ArgumentNullException>(() => new PasswordSecureObject((string)null));
            Assert.Throws<ArgumentNullException>(() => new PasswordSecureObject((char[])null));
            Assert.Throws<ArgumentNullException>(() => new PasswordSecureObject((SecureString)null));
        }
    }
}
