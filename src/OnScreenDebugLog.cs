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

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Adds the message as a line at the end of the overlay's Text, on the overlay's object.
        /// </summary>
        public static void AddLog(string message)
        {
            Instance.GetComponent<Text>().text += message + "\n";
        }
    }
}
