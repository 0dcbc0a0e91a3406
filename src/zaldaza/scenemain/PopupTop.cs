namespace zaldaza.scenemain
{
    /// <summary>
    /// The winners list; its content is in the scene.
    /// </summary>
    public class PopupTop : PopupBase
    {
        public void Show(bool isWinners)
        {
            Show();
        }
    }
}
