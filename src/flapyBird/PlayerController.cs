namespace flapyBird
{
    /// <summary>
    /// State of the second game's player that its timer screen reads and sets.
    /// </summary>
    public class PlayerController
    {
        /// <summary>
        /// True while the resume count-down runs.
        /// </summary>
        public static bool isReady;
        public static bool isPause;
    }
}
