/*
 * Gives typed access to an enum T: names and values come by reflection from its literal fields,
 * each value is recovered by parsing its name, and FromHashCode returns the first value whose hash
 * code matches, or the given default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Updater.Manager.Classes
{
	public static class Enum<T>
	{
		public static T FromHashCode(int hash, T defaultValue)
		{
			foreach (var t in from t in GetValues()
				               where t.GetHashCode() == hash
				               select t)
			{
				return t;
			}
			return defaultValue;
		}

		public static T FromHashCode(string hash, T defaultValue)
		{
			// Convert.ToInt32 throws a FormatException for non-numeric text.
			return FromHashCode(Convert.ToInt32(hash), defaultValue);
		}

		public static IEnumerable<string> GetNames()
		{
			var names = new List<string>();
			foreach (var field in GetFields())
			{
				names.Add(field.Name);
			}
			return names;
		}

		public static IEnumerable<T> GetValues()
		{
			var values = new List<T>();
			foreach (var field in GetFields())
			{
				values.Add(Parse(field.Name));
			}
			return values;
		}

	    public static T Parse(string value)
		{
		    return (T) Enum.Parse(typeof (T), value, true);
		}

		private static IEnumerable<FieldInfo> GetFields()
		{
			// IsLiteral keeps the named constants and drops the enum's instance value field.
			return typeof(T).GetFields().Where(field => field.IsLiteral);
		}
	}
}
