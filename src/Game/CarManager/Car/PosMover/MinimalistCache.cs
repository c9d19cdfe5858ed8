/// <summary>
/// Cache node keeping a link to the previous node given at construction.
/// </summary>
public class MinimalistCache
{
	private readonly MinimalistCache previous;

	public MinimalistCache(MinimalistCache previous)
	{
		this.previous = previous;
	}
}
