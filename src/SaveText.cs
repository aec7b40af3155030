/// <summary>
/// Holds a single text label as a plain data object.
/// </summary>
public class SaveText
{
    public string Label;
}
