/*
 * Checks the library's encryption and location lookups without a window. The encryption tests
 * round-trip a short text for each algorithm and prove that the TripleDES output is plain
 * TripleDES that the framework can decrypt with a key derived from the password. They also pin the
 * secret key to the lower-cased machine name. The lookup tests check that single-provider lookups
 * give null for empty input, while the all-provider versions give an object for the same inputs.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace WorldWeatherLite.Tests
{
  public class EncryptionTests
  {
    [Theory]
    [InlineData(Encryption.EncryptionType.AES, true)]
    [InlineData(Encryption.EncryptionType.DES, false)]
    [InlineData(Encryption.EncryptionType.DES, true)]
    [InlineData(Encryption.EncryptionType.TripleDES, true)]
    [InlineData(Encryption.EncryptionType.RC2, true)]
    [InlineData(Encryption.EncryptionType.Rijndael, true)]
    public void DecryptGivesTheTextBackOnlyWithTheSamePassword(Encryption.EncryptionType type, bool useHash)
    {
      Encryption encryption = new Encryption();

      string encrypted = encryption.Encrypt("key-1234", "password", type, useHash);

      Assert.NotEqual("key-1234", encrypted);
      Assert.Equal("key-1234", encryption.Decrypt(encrypted, "password", type, useHash));
      // A wrong password yields an empty string rather than an exception.
      Assert.Equal(string.Empty, encryption.Decrypt(encrypted, "another", type, useHash));
    }

    [Fact]
    public void TripleDESGivesWhatAnyTripleDESReads()
    {
      // The password, repeated to 16 characters and hashed, is the key; its first 8 bytes are the IV.
      byte[] key = MD5.Create().ComputeHash(Encoding.ASCII.GetBytes("passwordpassword"));
      byte[] encrypted = Convert.FromBase64String(new Encryption().Encrypt("key-1234", "password", Encryption.EncryptionType.TripleDES, true));

      // The 16-byte MD5 digest serves as a two-key TripleDES key, and the framework's default CBC
      // mode and PKCS7 padding must match what Encrypt used.
      byte[] plain = TripleDES.Create().CreateDecryptor(key, key.Take(8).ToArray()).TransformFinalBlock(encrypted, 0, encrypted.Length);

      Assert.Equal("key-1234", Encoding.UTF8.GetString(plain));
    }

    [Fact]
    public void SecretKeyIsTheMachineNameOnAMachineInNoDomain()
    {
      Assert.Equal(Environment.MachineName.ToLower(), new Encryption().GetSecretKey());
    }
  }

  public class DetectGeoLocationTests
  {
    [Fact]
    public void OneProviderLookupsGiveNullForNoAddressOrCity()
    {
      DetectGeoLocation detect = new DetectGeoLocation();

      foreach (DetectGeoLocation.GeoLocationIPProvider provider in Enum.GetValues(typeof(DetectGeoLocation.GeoLocationIPProvider)))
      {
        Assert.Null(detect.GetGeoLocationByIP(null, provider));
        Assert.Null(detect.GetGeoLocationByIP(string.Empty, provider));
      }
      foreach (DetectGeoLocation.GeoLocationNameProvider provider in Enum.GetValues(typeof(DetectGeoLocation.GeoLocationNameProvider)))
      {
        Assert.Null(detect.GetGeoLocationByName(null, provider));
        Assert.Null(detect.GetGeoLocationByName(string.Empty, provider));
      }
    }

    [Fact]
    public void AllProviderLookupsNeverGiveNull()
    {
      DetectGeoLocation detect = new DetectGeoLocation();

      Assert.Equal(4, detect.GetGeoLocationIPProviderCount());
      Assert.Equal(2, detect.GetGeoLocationNameProviderCount());
      // The all-provider lookups give an object even for an empty address or name, unlike the
      // single-provider ones above.
      Assert.NotNull(detect.GetGeoLocationByIP(string.Empty));
      Assert.NotNull(detect.GetGeoLocationByIP("192.0.2.1"));
      Assert.NotNull(detect.GetGeoLocationByName(string.Empty));
      Assert.NotNull(detect.GetGeoLocationByName("Olomouc"));
    }
  }
}
