// Plain stand-in for the achievements and leaderboards service on the object named GameCenterBT (not that
// service): each call is logged with its value; nothing is sent anywhere.
using UnityEngine;

public class GameCenterStandIn : MonoBehaviour
{
    void Report(string call, object value = null) =>
        Debug.Log("GameCenterBT: " + call + (value == null ? "" : " " + value));

    public void birdacheivement() => Report("birdacheivement");
    public void tntAchievement() => Report("tntAchievement");
    public void twentyfivepointAchievement() => Report("twentyfivepointAchievement");
    public void fiftyfivepointAchievement() => Report("fiftyfivepointAchievement");
    public void bullseyeAchievement() => Report("bullseyeAchievement");
    public void Level12() => Report("Level12");
    public void tenCupsUnderTwoMinutes() => Report("tenCupsUnderTwoMinutes");
    public void updateLeaderBoard(int score) => Report("updateLeaderBoard", score);
    public void updateLeaderBoardTNT(int score) => Report("updateLeaderBoardTNT", score);
    public void updateLeaderBoardFG(int score) => Report("updateLeaderBoardFG", score);
    public void updateLeaderBoardPong(float seconds) => Report("updateLeaderBoardPong", seconds);
}
