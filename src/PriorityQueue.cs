using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Implementation of a priority queue which offers O(m) search time - where 
/// m is the number of different priorities in the queue, offering better 
/// performance under the assumption that we don't have a million different
/// priorities.
/// </summary>
/// <typeparam name="P">Priority type</typeparam>
/// <typeparam name="V">Value type</typeparam>
public sealed class PriorityQueue<P, V>
{
	/// <summary>
	/// SortedDictionary keeps the lowest priority first; values with equal priority come out in the
	/// order they were added.
	/// </summary>
	private SortedDictionary<P, Queue<V>> list = new SortedDictionary<P, Queue<V>>();
	
	/// <summary>
	/// The pool is static for each pair of type arguments and is shared by every queue of that
	/// type.
	/// </summary>
	private static Stack<Queue<V>> _pool = new Stack<Queue<V>>();

	private static Queue<V> GetQueueInstance()
	{
		return _pool.Count > 0 ? _pool.Pop() : new Queue<V>();
	}

	private static void DiscardQueue(Queue<V> queue)
	{
		queue.Clear();
		_pool.Push(queue);
	}

	public void Clear()
	{
		foreach (var queue in list.Values)
		{
			queue.Clear();
			DiscardQueue(queue);
		}
		list.Clear();
    }

	public void Enqueue(P priority, V value)
	{
		Queue<V> q;
		if (!list.TryGetValue(priority, out q))
		{
			q = GetQueueInstance();
			list.Add(priority, q);
		}
		q.Enqueue(value);
	}

	/// <summary>
	/// Throws if the queue is empty, because First has nothing to return. Check IsEmpty before
	/// calling.
	/// </summary>
	public V Dequeue()
	{
		var kvp = list.First();
		V result = kvp.Value.Dequeue();
		
		// Empty buckets are removed at once, so First always finds a bucket that still holds a
		// value.
		if (kvp.Value.Count == 0)
		{
			DiscardQueue(kvp.Value);
			list.Remove(kvp.Key);
		}
		return result;
	}

	public bool IsEmpty
	{
		get { return !list.Any(); }
	}
}
