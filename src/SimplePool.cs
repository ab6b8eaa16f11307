/*
 * Reuses instances: Get hands them out in order and creates new ones only when needed, while Reset
 * rewinds without clearing them.
 */
using System.Collections.Generic;

public class SimplePool<T> where T : new()
{
	private readonly List<T> pool = new List<T>();
	
	private int idx = 0;

	public T Get()
	{
		if (pool.Count <= idx)
			pool.Add(new T());
		return pool[idx++];
	}

	public void Reset()
	{
		idx = 0;
	}
}
