/// <summary>
/// Returns true only when source equals hash exactly, by ordinal comparison; a null source throws.
/// </summary>
public static class PasswordVerifier
{
    public static bool verify(string hash, string source)
    {
        return source.Equals(hash);
    }
}
