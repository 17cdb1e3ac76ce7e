/// <summary>
/// Callback with one argument: the value a toggle, slider or tween hands back, or the item clicked.
/// </summary>
public delegate void ObjectDelegate(object param);
