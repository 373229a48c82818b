/*
 * Fills the level-complete screen each time it is shown, using the just-finished level from
 * GameHud: mission number, target and achieved times, the reward text and one star per earned
 * star. The continue button is hidden on the last level. A banner ad is hidden when the panel
 * closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class CompletePanel : MonoBehaviour
{
    public Text levelLabel;
    public GameObject[] tweenStars;
    public Text timeMissionLabel;
    public Text timeTargetLabel;
    public Text rewardReceived;
    public GameObject continueButton;

    private void OnEnable()
    {
        // With no level loaded, every label keeps whatever text it had before.
        if (CustomUnitySingleton<GameHud>.Instance.currentLevel == null)
        {
            return;
        }
        // The stored level index is zero-based, so index 0 shows as "Mission 1".
        levelLabel.text = "Mission " + (DataManager.Instance.currentLevel + 1);
        timeTargetLabel.text = "Target Time " + Utils.FormatSeconds(CustomUnitySingleton<GameHud>.Instance.currentLevel.timeLevel[0]);
        timeMissionLabel.text = "Mission Time " + Utils.FormatSeconds(CustomUnitySingleton<GameHud>.Instance.levelTime);
        rewardReceived.text = "You won 4000 coins!";
        for (int i = 0; i < tweenStars.Length; i++)
        {
            // Each star is shrunk to zero first so the tween grows it from nothing; only indices
            // below finalStars are tweened active.
            tweenStars[i].transform.localScale = Vector3.zero;
            Utils.setActiveTween(tweenStars[i], i < CustomUnitySingleton<GameHud>.Instance.finalStars, true, null, true);
        }

        continueButton.SetActive(!DataManager.Instance.isLastLevel);
    }

    private void OnDisable()
    {
        PersistentLocalSingleton<GlobalAdManager>.Instance.hideBanner();
    }
}
