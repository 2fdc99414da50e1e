/*
 * Declares the same achievement and leaderboard identifier constants in two same-named classes,
 * one global and one inside BestThrower.
 */
using UnityEngine;

public static class GPGSIds
{
    public const string achievement_1st_achievement = "ACHIEVEMENT_ID_PLACEHOLDER";
    public const string leaderboard_leaderboard = "LEADERBOARD_ID_PLACEHOLDER";
}

namespace BestThrower
{
    /// <summary>
    /// Unqualified uses of this name inside BestThrower resolve to this class rather than the
    /// global one.
    /// </summary>
    public static class GPGSIds
    {
        public const string achievement_1st_achievement = "ACHIEVEMENT_ID_PLACEHOLDER";
        public const string leaderboard_leaderboard = "LEADERBOARD_ID_PLACEHOLDER";
    }
}
