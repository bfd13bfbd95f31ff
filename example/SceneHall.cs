// The host's part: the Hall floor's GameLevel prefabs, built in code (see Scene.cs).
public static partial class Scene
{
    private static void BuildHall()
    {
    }
}
