/// <summary>
/// An empty class with only a parameterless constructor and no state or behaviour.
/// </summary>
public class UIButtons
{
	public UIButtons ()
	{
	}
}
