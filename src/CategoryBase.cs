using System.Collections.Generic;
using UnityEngine;

namespace MatchThree
{
    /// <summary>
    /// Descriptor of a category: its texts, unlock condition and levels; the asset's name keys the player's record.
    /// </summary>
    public class CategoryBase : ScriptableObject
    {
        public string CategoryName;
        public string CategoryDescription;
        public CategoryUnlockCondition UnlockCondition;
        public int nStarCondition;
        public List<ScriptableObject> Levels = new List<ScriptableObject>();
    }
}
