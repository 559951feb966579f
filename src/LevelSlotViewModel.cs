/*
 * Holds one level slot's number, recorded stars and lock state. LevelManagerService.ReadSlot sets
 * nStar and IsUnlocked both when pages are built and again on UpdateLevelSlotView.
 */
using uFrame.MVVM;

namespace MatchThree
{
    /// <summary>
    /// A level's slot: its number, stars and lock state.
    /// </summary>
    public class LevelSlotViewModel : ViewModel
    {
        public P<bool> ActiveProperty { get; } = new P<bool>();
        public bool Active { get { return ActiveProperty.Value; } set { ActiveProperty.Value = value; } }

        /// <summary>
        /// LevelId is zero-based within the current category and is also the level part of the
        /// record key.
        /// </summary>
        public P<int> LevelIdProperty { get; } = new P<int>();
        public int LevelId { get { return LevelIdProperty.Value; } set { LevelIdProperty.Value = value; } }

        public P<int> nStarProperty { get; } = new P<int>();
        public int nStar { get { return nStarProperty.Value; } set { nStarProperty.Value = value; } }

        /// <summary>
        /// IsUnlocked is true for level 0 or when the level before has at least one star; for
        /// example, with no star on level 3, level 4 stays locked.
        /// </summary>
        public P<bool> IsUnlockedProperty { get; } = new P<bool>();
        public bool IsUnlocked { get { return IsUnlockedProperty.Value; } set { IsUnlockedProperty.Value = value; } }

        public P<int> ScoreProperty { get; } = new P<int>();
        public int Score { get { return ScoreProperty.Value; } set { ScoreProperty.Value = value; } }

        /// <summary>
        /// UpdateLevelSlotView's Sender must be this slot; the service casts it back and rereads
        /// its stars and lock.
        /// </summary>
        public Signal<UpdateLevelSlotViewCommand> UpdateLevelSlotView { get; } = new Signal<UpdateLevelSlotViewCommand>();

        public Signal<LevelSelectCommand> LevelSelect { get; } = new Signal<LevelSelectCommand>();
    }
}
