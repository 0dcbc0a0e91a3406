using UnityEngine;

namespace flapyBird
{
    /// <summary>
    /// Starts the second game: the first 3-2-1 count-down leads into the level timer. As with the
    /// resume count-down, a pause is ignored while it runs.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        public CountDownStartGame countDown;

        [SerializeField]
        private UIGamePlayFlappyBird uiGamePlay;

        void Start()
        {
            PlayerController.isReady = true;
            countDown.OnStartCountDown(delegate
            {
                PlayerController.isReady = false;
                uiGamePlay.FirstPlayGameCountDown();
            });
        }
    }
}
