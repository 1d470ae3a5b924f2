/// <summary>
/// Callback type that takes a single boolean outcome, named isOk.
/// </summary>
public delegate void AdCallback(bool isOk);
