// The host's part: the SchoolRoom floor's GameLevel prefabs, built in code (see Scene.cs).
public static partial class Scene
{
    private static void BuildSchoolRoom()
    {
    }
}
