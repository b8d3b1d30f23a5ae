/*
 * Runs an action on each element of a sequence right away, then returns the same sequence so calls
 * can chain.
 */
using System;
using System.Collections.Generic;

namespace Teltarex.VsIde.AvrStudio.Utils
{
	
	public static class EnumerableExtensions
	{
		
		public static IEnumerable<T> ForEach<T>(this IEnumerable<T> source, Action<T> action)
		{
			foreach (T obj in source)
			{
				action(obj);
			}
			return source;
		}
	}
}
