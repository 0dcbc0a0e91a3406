// The host's scene builder for scn_login.
public static class SceneLogin
{
    public static void Build()
    {
        // filled by the scene's issue
    }
}
