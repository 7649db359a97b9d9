using System;
using System.Collections.Generic;
using System.IO;

namespace AddinExpress.AddIns
{
	/// <summary>
	/// The add-in's log: messages kept in order with a time stamp, written out by Save.
	/// </summary>
	public static class Log
	{
		private static readonly List<string> lines = new List<string>();

		public static void AddMessage(string text)
		{
			lines.Add(string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1}", DateTime.Now, text));
		}

		public static void AddException(string where, string message)
		{
			AddMessage(where + " exception: " + message);
		}

		public static void Save(string path)
		{
			File.WriteAllLines(path, lines);
		}
	}
}
