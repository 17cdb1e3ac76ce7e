/// <summary>
/// Callback with no argument, such as a close button or a finished selection.
/// </summary>
public delegate void VoidDelegate();
