/*
 * Sets up the failure screen. On enable it writes a localized target time and picks a title from
 * the fail reason that GameHud stored. Every frame it then decides which continue buttons to show,
 * based on the current checkpoint index and on whether a rewarded video is ready.
 */
using UnityEngine;
using UnityEngine.UI;

public class FailPanel : MonoBehaviour
{
    public Text timeTargetLabel;
    public Text titleLabel;
    public GameObject continueButton;
    public GameObject continueButton2;

    /// <summary>
    /// Indexed by GameHud.failReasonIndex: 0 comes from a player collision and 1 from the level
    /// timer running out.
    /// </summary>
    private readonly string[] titleStrings = { "You crashed!", "Time over!", "Busted!", "Cargo Dropped!" };

    private void OnEnable()
    {
        timeTargetLabel.text = CustomUnitySingletonPersistent<LocalDataManager>.Instance.localizedText("TargetTime", false) + " " +
                               Utils.FormatSeconds(CustomUnitySingleton<GameHud>.Instance.currentLevel.timeLevel[0]);
        titleLabel.text = titleStrings[CustomUnitySingleton<GameHud>.Instance.failReasonIndex];
    }

    protected void Update()
    {

        // At the first checkpoint or before it, both continue options stay hidden.
        if (CustomUnitySingleton<LevelContainer>.Instance.currentLevel.currentSpotIndex <= 0)
        {
            continueButton.SetActive(false);
            continueButton2.SetActive(false);
            return;
        }

        continueButton2.SetActive(false);
        // The second button is always hidden here, and the first shows only while a "video" ad is
        // loaded, so it can appear mid-display once an ad finishes loading.
        continueButton.SetActive(PersistentLocalSingleton<GlobalAdManager>.Instance.hasVideo("video"));
    }
}
