using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup listing what the player just got, one line per item such as "Diamond x10".
/// </summary>
public class AchievePanel : MonoBehaviour
{
    public Text achieveText;
    private float hideTime;

    public void SetShowAndAddAchieve(achieveType type, int count, int index = 0)
    {
        string item = type <= achieveType.Shield ? type.ToString() : type + " " + index;
        achieveText.text = (achieveText.text.Length == 0 ? "" : achieveText.text + "\n") + item + " x" + count;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the popup after 2 s of unscaled time, so it also closes while the game is paused.
    /// </summary>
    public void SetHideAchieve()
    {
        hideTime = 2f;
    }

    /// <summary>
    /// nums = {achieveType, count}: adds count coins, diamonds or shields, shows it and saves.
    /// </summary>
    public void ShowKeyAchieve(int[] nums)
    {
        achieveType type = (achieveType)nums[0];
        switch (type)
        {
            case achieveType.Coin:
                Data.self.saveCoin += nums[1];
                break;
            case achieveType.Diamond:
                Data.self.saveDiamond += nums[1];
                break;
            case achieveType.Shield:
                Data.self.saveShieldNum += nums[1];
                break;
        }
        SetShowAndAddAchieve(type, nums[1]);
        SetHideAchieve();
        Data.self.SetSaveData();
    }

    private void Update()
    {
        if (hideTime > 0f)
        {
            hideTime -= Time.unscaledDeltaTime;
            if (hideTime <= 0f)
            {
                achieveText.text = string.Empty;
                gameObject.SetActive(false);
            }
        }
    }
}
