/*
 * Defines four categories with fixed integers 0 to 3: three browser names and System.
 */
namespace ToolbarTerminator.Entities
{
	public enum CrapType
	{
		Ie = 0,
		Firefox = 1,
		Chrome = 2,
		System = 3,
	}
}
