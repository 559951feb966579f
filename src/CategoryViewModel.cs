/*
 * Holds one category's state as LevelManagerService.Setup builds it. Each value pairs a P<T> with
 * a plain accessor that reads and writes its Value. CategorySelect carries the command whose
 * Sender the service casts back to this type.
 */
using uFrame.MVVM;

namespace MatchThree
{
    /// <summary>
    /// A category of levels: its descriptor, lock state and star progress.
    /// </summary>
    public class CategoryViewModel : ViewModel
    {
        /// <summary>
        /// Id is the index across all groups in order, not within the group; Canyon1 in the example
        /// scene gets 2.
        /// </summary>
        public P<int> IdProperty { get; } = new P<int>();
        public int Id { get { return IdProperty.Value; } set { IdProperty.Value = value; } }

        public P<CategoryBase> DescriptorProperty { get; } = new P<CategoryBase>();
        public CategoryBase Descriptor { get { return DescriptorProperty.Value; } set { DescriptorProperty.Value = value; } }

        /// <summary>
        /// IsUnlocked is set after every Progress is known, because the Stars condition compares
        /// against the sum of all of them.
        /// </summary>
        public P<bool> IsUnlockedProperty { get; } = new P<bool>();
        public bool IsUnlocked { get { return IsUnlockedProperty.Value; } set { IsUnlockedProperty.Value = value; } }

        /// <summary>
        /// Progress is the sum of the recorded stars of the category's levels; for example, 3, 2
        /// and 0 stars give 5.
        /// </summary>
        public P<int> ProgressProperty { get; } = new P<int>();
        public int Progress { get { return ProgressProperty.Value; } set { ProgressProperty.Value = value; } }

        public P<CategoryPlayMode> PlayModeProperty { get; } = new P<CategoryPlayMode>();
        public CategoryPlayMode PlayMode { get { return PlayModeProperty.Value; } set { PlayModeProperty.Value = value; } }

        public P<bool> ActiveProperty { get; } = new P<bool>();
        public bool Active { get { return ActiveProperty.Value; } set { ActiveProperty.Value = value; } }

        public P<int> GroupIdProperty { get; } = new P<int>();
        public int GroupId { get { return GroupIdProperty.Value; } set { GroupIdProperty.Value = value; } }

        public Signal<CategorySelectCommand> CategorySelect { get; } = new Signal<CategorySelectCommand>();
    }
}
