using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace MatchThree
{
    /// <summary>
    /// Pager over the children of content: a drag to the left goes to the next page, to the right to
    /// the previous one.
    /// </summary>
    public class Snap2DScrollRect : MonoBehaviour, IEndDragHandler
    {
        public Transform content;
        public int currentPage;
        public event Action<int> onPageChanged;
        private readonly List<GameObject> _pages = new List<GameObject>();

        /// <summary>
        /// Takes the content's children as the pages, keeps currentPage within them and raises
        /// onPageChanged with it.
        /// </summary>
        public void Init()
        {
            _pages.Clear();
            for (int i = 0; i < content.childCount; i++)
            {
                _pages.Add(content.GetChild(i).gameObject);
            }
            currentPage = Math.Max(0, Math.Min(currentPage, _pages.Count - 1));
            if (onPageChanged != null) onPageChanged(currentPage);
        }

        /// <summary>
        /// Back to the first page; with destroyPages the content's children are destroyed too.
        /// </summary>
        public void Clear(bool destroyPages)
        {
            if (destroyPages)
            {
                for (int i = content.childCount - 1; i >= 0; i--)
                {
                    Destroy(content.GetChild(i).gameObject);
                }
            }
            _pages.Clear();
            currentPage = 0;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            var page = currentPage - Math.Sign(eventData.delta.x);
            page = Math.Max(0, Math.Min(page, _pages.Count - 1));
            if (page == currentPage) return;
            currentPage = page;
            if (onPageChanged != null) onPageChanged(currentPage);
        }
    }
}
