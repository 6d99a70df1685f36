namespace Ixdevex
{
    /// <summary>
    /// The wild cards of a LIKE pattern; each commander gives its engine's character.
    /// </summary>
    public enum WildCard
    {
        OneChar,
        ManyChars
    }
}
