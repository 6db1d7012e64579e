/// <summary>
/// Same single instance as CSingleton&lt;T&gt; (one store for both names); a class can derive from
/// this one, since CSingleton's constructor is private.
/// </summary>
public class Singleton<T> where T : new()
{
	public static T Instance { get { return CSingleton<T>.Instance; } }
}
