/*
 * Gathers the identifiers for achievements and one leaderboard as shared string constants, so
 * every caller uses the same spelling. Because they are const, each value is copied into the
 * calling code at compile time. A changed value therefore takes effect in other assemblies only
 * after they are recompiled.
 */
using UnityEngine;

public static class SocialIds
{
	public const string achievement_its_okay = "ACHIEVEMENT_ITS_OKAY_ID";

	public const string achievement_crystal_formation = "ACHIEVEMENT_CRYSTAL_FORMATION_ID";

	public const string achievement_secret_tunnel = "ACHIEVEMENT_SECRET_TUNNEL_ID";

	public const string achievement_savior_of_umbra = "ACHIEVEMENT_SAVIOR_OF_UMBRA_ID";

	public const string achievement_on_my_way = "ACHIEVEMENT_ON_MY_WAY_ID";

	public const string achievement_good_job = "ACHIEVEMENT_GOOD_JOB_ID";

	public const string achievement_first_step = "ACHIEVEMENT_FIRST_STEP_ID";

	public const string achievement_audience_with_the_kings = "ACHIEVEMENT_AUDIENCE_WITH_THE_KINGS_ID";

	public const string achievement_the_amulet_of_support = "ACHIEVEMENT_THE_AMULET_OF_SUPPORT_ID";

	public const string achievement_onwards = "ACHIEVEMENT_ONWARDS_ID";

	public const string achievement_praise_the_master = "ACHIEVEMENT_PRAISE_THE_MASTER_ID";

	public const string achievement_crystal_shard = "ACHIEVEMENT_CRYSTAL_SHARD_ID";

	/// <summary>
	/// This is the only leaderboard identifier; every other constant here names an achievement.
	/// </summary>
	public const string leaderboard_chapter_level_completed = "LEADERBOARD_CHAPTER_LEVEL_COMPLETED_ID";

	public const string achievement_the_adventure_begins = "ACHIEVEMENT_THE_ADVENTURE_BEGINS_ID";

	public const string achievement_the_amulet_bearer = "ACHIEVEMENT_THE_AMULET_BEARER_ID";

	public const string achievement_a_sanctuary = "ACHIEVEMENT_A_SANCTUARY_ID";

	public const string achievement_seriously = "ACHIEVEMENT_SERIOUSLY_ID";

	public const string achievement_a_brief_delay = "ACHIEVEMENT_A_BRIEF_DELAY_ID";

	public const string achievement_you_need_to_try_harder = "ACHIEVEMENT_YOU_NEED_TO_TRY_HARDER_ID";

	public const string achievement_talented = "ACHIEVEMENT_TALENTED_ID";

	public const string achievement_a_village = "ACHIEVEMENT_A_VILLAGE_ID";
}
