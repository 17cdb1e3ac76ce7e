/// <summary>
/// Kind of a drag-and-drop grid, set in the Inspector on GridDragEvent and GridDropEvent.
/// </summary>
public enum GridType
{
}
