// Stand-in: the real IntegrityGuard decodes the program's hidden strings (the providers' addresses
// and the names in their replies). This one decodes nothing and gives an empty string, so every
// provider query fails inside its own try and a lookup finds nothing.
namespace WorldWeatherLite
{
  internal static class IntegrityGuard
  {
    internal static string ba(int id)
    {
      return string.Empty;
    }
  }
}
