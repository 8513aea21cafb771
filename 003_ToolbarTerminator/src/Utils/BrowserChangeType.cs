/*
 * Defines two browser change kinds, Started and Closed, with fixed integers 0 and 1.
 */
namespace ToolbarTerminator.Utils
{
	public enum BrowserChangeType
	{
		Started = 0,
		Closed = 1,
	}
}
