namespace LORDAVIO.Ads
{
    /// <summary>
    /// Ad format ids.
    /// </summary>
    public static class Format
    {
        public const int BILLBOARD = 1;
    }
}
