// The host's part: the Kitchen floor's GameLevel prefabs, built in code (see Scene.cs).
public static partial class Scene
{
    private static void BuildKitchen()
    {
    }
}
