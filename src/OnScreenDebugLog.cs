using UnityEngine;
using UnityEngine.UI;

namespace MatchThree
{
    /// <summary>
    /// On-screen log overlay; Instance is the overlay that woke last.
    /// </summary>
    public class OnScreenDebugLog : MonoBehaviour
    {
        public static OnScreenDebugLog Instance;
        public Text LogText;

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Adds the message as a line at the end of the overlay's text.
        /// </summary>
        public static void AddLog(string message)
        {
            Instance.LogText.text += message + "\n";
        }
    }
}
