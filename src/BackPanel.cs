/// <summary>
/// Which panel the menu scene opens on when it is loaded again.
/// </summary>
public enum BackPanel
{
    No,
    MapPanel
}
