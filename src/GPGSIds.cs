/// <summary>
/// Static holder for one string constant naming the high-score leaderboard identifier.
/// </summary>
public static class GPGSIds {
    public const string leaderboard_tap_tap_switch_color_high_score = "LEADERBOARD_ID_PLACEHOLDER";
}
