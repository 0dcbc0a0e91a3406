using UnityEngine;

namespace flapyBird
{
    /// <summary>
    /// Starts the second game: the first 3-2-1 count-down leads into the level timer.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        public CountDownStartGame countDown;

        [SerializeField]
        private UIGamePlayFlappyBird uiGamePlay;

        void Start()
        {
            countDown.OnStartCountDown(uiGamePlay.FirstPlayGameCountDown);
        }
    }
}
