// The host's part: the BedRoom floor's GameLevel prefabs, built in code (see Scene.cs).
public static partial class Scene
{
    private static void BuildBedRoom()
    {
    }
}
