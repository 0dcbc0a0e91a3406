// The host's scene builder for scn_game_flapy.
public static class SceneGameFlapy
{
    public static void Build()
    {
        // filled by the scene's issue
    }
}
