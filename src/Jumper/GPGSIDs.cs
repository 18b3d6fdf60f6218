/*
 * Holds six string constants naming achievement identifiers, gathered in one static class so other
 * code reads them by name.
 */
using UnityEngine;

namespace Jumper {
	public static class GPGSIDs {
		/// <summary>
		/// As const fields, these values are compiled into each calling assembly, so changing one
		/// needs those callers rebuilt.
		/// </summary>
		public const string achievement_200_meters_dash = "YOUR_ACHIEVEMENT_200_METERS_DASH_ID";
		public const string achievement_bloody_mess = "YOUR_ACHIEVEMENT_BLOODY_MESS_ID";
		public const string achievement_100_meters_dash = "YOUR_ACHIEVEMENT_100_METERS_DASH_ID";
		public const string achievement_someone_stop_him = "YOUR_ACHIEVEMENT_SOMEONE_STOP_HIM_ID";
		public const string achievement_watch_your_head = "YOUR_ACHIEVEMENT_WATCH_YOUR_HEAD_ID";
		public const string achievement_free_fall = "YOUR_ACHIEVEMENT_FREE_FALL_ID";
	}
}
