/// <summary>
/// An action run when a popup is answered Yes.
/// </summary>
public delegate void YesEventDelegate();
