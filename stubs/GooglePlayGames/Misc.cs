// Stand-in of the Google Play Games plugin types: the null check helper used by the Android app state client.
using System;

namespace GooglePlayGames.OurUtils
{
	public static class Misc
	{
		public static T CheckNotNull<T>(T value)
		{
			if (value == null) throw new ArgumentNullException("value");
			return value;
		}
	}
}
