namespace MatchThree
{
    /// <summary>
    /// How a category's levels are played.
    /// </summary>
    public enum CategoryPlayMode
    {
        Normal,
    }
}
