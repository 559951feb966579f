using UnityEngine;

namespace MatchThree
{
    /// <summary>
    /// Pagination marker of a page of level slots.
    /// </summary>
    public class PaginationScript : MonoBehaviour
    {
    }
}
