/// <summary>
/// Whether a broadcast needs someone listening.
/// </summary>
public enum DispatcherMode
{
	DONT_REQUIRE_LISTENER,
	REQUIRE_LISTENER
}
