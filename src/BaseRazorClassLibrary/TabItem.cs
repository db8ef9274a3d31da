/// <summary>
/// Holds a tab's link and title as settable strings, both null until assigned.
/// </summary>
public class TabItem
{
	public string Link { get; set; }
	public string Title { get; set; }
}
