// Stand-in for Camera Path (CameraPathPoint): a plain base class of the path point settings.
/// <summary>A point on a camera path; the settings subclasses add their values.</summary>
public class CameraPathPoint
{
}
