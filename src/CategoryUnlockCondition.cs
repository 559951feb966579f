namespace MatchThree
{
    /// <summary>
    /// How a category is unlocked: by the stars of all categories, or by the category before it.
    /// </summary>
    public enum CategoryUnlockCondition
    {
        PreviousCategory,
        Stars,
    }
}
