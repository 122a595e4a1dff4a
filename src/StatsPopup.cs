/*
 * Fills the stats popup with the top, last and total scores from GameStateManager each time it is
 * shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsPopup : Popup
{
    public Text topScoreText;
    public Text lastScoreText;
    public Text totalScoreText;

    public StatsPopup()
    {
    }

    public override void Show()
    {
        // The popup is activated first, and then the texts are refreshed so they show current
        // values.
        base.Show();
        topScoreText.text = "Top Score\n" + GameStateManager.Instance.HighScore;
        lastScoreText.text = "Last Score\n" + GameStateManager.Instance.LastScore;
        totalScoreText.text = "Total Score\n" + GameStateManager.Instance.TotalScore;
    }
}
