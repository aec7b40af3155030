/// <summary>
/// Contract for moving to a page by name and for stepping back again.
/// </summary>
public interface INavigator
{
    public void Goto(string pageName);
    public void Back();
}
