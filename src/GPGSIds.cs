/// <summary>
/// Holds the leaderboard ID that Base reports scores to and displays.
/// </summary>
public static class GPGSIds {
    public const string leaderboard_most_experienced = "YOUR_LEADERBOARD_ID"; // most experienced
}
