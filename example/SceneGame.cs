// The host's scene builder for scn_game.
public static class SceneGame
{
    public static void Build()
    {
        // filled by the scene's issue
    }
}
