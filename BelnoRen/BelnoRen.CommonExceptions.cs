/*
 * Maps a source name to an EventSources value without regard to case: the static constructor pairs
 * every enum value with its name and sorts the pairs, and Parse binary-searches that array with
 * the same ordinal ignore-case comparer.
 */
using System;
using System.Collections.Generic;
using System.Configuration.Install;
using BelnoRen.Messages;

namespace BelnoRen
{
	public static class EventSourceParser
	{
		private static readonly EventSourceMapComparer Comparer = new EventSourceMapComparer();
		private static readonly EventSourceMap[] Map;

		static EventSourceParser()
		{
			List<EventSourceMap> map = new List<EventSourceMap>();
			foreach (EventSources value in Enum.GetValues(typeof(EventSources)))
				map.Add(new EventSourceMap() { Name = value.ToString(), Source = value });
			// The sort must use the same comparer as the search in Parse, or BinarySearch can miss
			// names that are present.
			map.Sort(Comparer);

			Map = map.ToArray();
		}

		public static EventSources Parse(string sourceName)
		{
			EventSourceMap t = new EventSourceMap() { Name = sourceName };
			int index = Array.BinarySearch(Map, t, Comparer);
			if(index >= 0)
				return Map[index].Source;
			// Unknown, null or unmatched names fall back to the BelnoRen source instead of
			// throwing.
			return EventSources.BelnoRen;
		}

		private struct EventSourceMap
		{
			public string Name;
			public EventSources Source;
		}

		private class EventSourceMapComparer : IComparer<EventSourceMap>
		{
			public int Compare(EventSourceMap x, EventSourceMap y)
			{ return StringComparer.OrdinalIgnoreCase.Compare(x.Name, y.Name); }
		}
	}
}
