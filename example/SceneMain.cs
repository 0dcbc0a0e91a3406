// The host's scene builder for scn_main.
public static class SceneMain
{
    public static void Build()
    {
        // filled by the scene's issue
    }
}
