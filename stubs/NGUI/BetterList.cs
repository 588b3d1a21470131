// Stand-in for NGUI's BetterList: a growable array with a public size.
using System.Collections;
using System.Collections.Generic;

public class BetterList<T> : IEnumerable<T>
{
	/// <summary>
	/// NGUI leaves buffer null until the first Add; here it starts with eight slots.
	/// </summary>
	public T[] buffer = new T[8];
	public int size = 0;

	public T this[int i] { get { return buffer[i]; } }

	public void Add(T item)
	{
		if (size == buffer.Length) System.Array.Resize(ref buffer, size * 2);
		buffer[size++] = item;
	}

	public void RemoveAt(int index)
	{
		if (index < 0 || index >= size) return;
		--size;
		System.Array.Copy(buffer, index + 1, buffer, index, size - index);
		buffer[size] = default(T);
	}

	public IEnumerator<T> GetEnumerator()
	{
		for (int i = 0; i < size; i++) yield return buffer[i];
	}

	IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
}
