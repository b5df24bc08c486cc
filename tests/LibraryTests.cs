using System;
using Xunit;

namespace WorldWeatherLite.Tests
{
  public class EncryptionTests
  {
    [Theory]
    [InlineData(Encryption.EncryptionType.AES, true)]
    [InlineData(Encryption.EncryptionType.DES, false)]
    [InlineData(Encryption.EncryptionType.TripleDES, true)]
    [InlineData(Encryption.EncryptionType.RC2, true)]
    [InlineData(Encryption.EncryptionType.Rijndael, true)]
    public void DecryptGivesTheTextBackOnlyWithTheSamePassword(Encryption.EncryptionType type, bool useHash)
    {
      Encryption encryption = new Encryption();

      string encrypted = encryption.Encrypt("key-1234", "password", type, useHash);

      Assert.NotEqual("key-1234", encrypted);
      Assert.Equal("key-1234", encryption.Decrypt(encrypted, "password", type, useHash));
      Assert.Equal(string.Empty, encryption.Decrypt(encrypted, "another", type, useHash));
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
      Assert.NotNull(detect.GetGeoLocationByIP(string.Empty));
      Assert.NotNull(detect.GetGeoLocationByIP("192.0.2.1"));
      Assert.NotNull(detect.GetGeoLocationByName(string.Empty));
      Assert.NotNull(detect.GetGeoLocationByName("Olomouc"));
    }
  }
}
