/*
 * Turns a JSON object of charge ids and purchase counts into rewards written straight into
 * Data.self. MissionOrders parses the object and calls AddPayItem for each key. AddPayItem maps
 * each known charge id to a fixed grant of coins, diamonds, VIP flags, wings, players, pets or
 * skills, and queues a display on the achieve panel for each grant it makes. It then hides that
 * panel and saves. AddPayItem saves once per call, so an object with three keys saves three times.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using LMiniJSON;
using System.Collections.Generic;

public class DefaultSDKInfImpl : MonoBehaviour
{
    public string jsonString;

    private void OnEnable()
    {

    }

    public void MissionOrders(string jsonStr)
    {
        // Keys and values must be decimal integers, such as {"13":2} or {"13":"2"}; the value goes
        // through ToString before Int32.Parse, and that example grants 100 diamonds. If the result
        // is not a Dictionary<string, object>, the as cast yields null and the foreach throws.
        Dictionary<string, object> replaceDict = Json.Deserialize(jsonStr) as Dictionary<string, object>;
        foreach (KeyValuePair<string, object> kv in replaceDict)
        {
            this.AddPayItem(Int32.Parse(kv.Key), Int32.Parse(kv.Value.ToString()));
        }
    }

    /// <summary>
    /// Only ids 11 to 15 scale with count. Every other id grants its fixed bundle once, however
    /// large count is, and an id with no case, such as 33, changes nothing but still hides the
    /// panel and saves.
    /// </summary>
    private void AddPayItem(int chargeId, int count)
    {
        Debug.Log("chargeId:" + chargeId + "count:" + count);
        switch (chargeId)
        {
            case 11:
                // Example: id 12 with count 3 adds 150000 coins and shows the same amount.
                Data.self.saveCoin += 10000 * count;
                UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Coin, 10000 * count);
                break;
            case 12:
                Data.self.saveCoin += 50000 * count;
                UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Coin, 50000 * count);
                break;
            case 13:
                Data.self.saveDiamond += 50 * count;
                UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Diamond, 50 * count);
                break;
            case 14:
                Data.self.saveDiamond += 150 * count;
                UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Diamond, 150 * count);
                break;
            case 15:
                Data.self.saveDiamond += 400 * count;
                UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Diamond, 400 * count);
                break;
            // Ids 16, 17 and 31 each add fixed coins and diamonds (plus shields for 31) and set a
            // VIP flag. They also unlock a wing only if its stageLevel is still 0 or below.
            case 16:
                Data.self.saveCoin += 8000;
                Data.self.saveDiamond += 80;
                Data.self.saveIsVip2 = true;
                // The <= 0 test makes the wing unlock happen once: a repeat purchase finds
                // stageLevel already at 1 and skips both the increment and its display.
                if (Data.self.saveNormalWings[1].stageLevel <= 0)
                {
                    Data.self.saveNormalWings[1].stageLevel++;
                    UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Wing, 1, 1);
                }
                UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Coin, 8000);
                UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Diamond, 80);
                break;
            case 17:
                Data.self.saveCoin += 20000;
                Data.self.saveDiamond += 200;
                Data.self.saveIsVip3 = true;
                if (Data.self.saveNormalWings[2].stageLevel <= 0)
                {
                    Data.self.saveNormalWings[2].stageLevel++;
                    UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Wing, 1, 2);
                }
                // Player unlocks set level to 1 only when it is below 1, so an owned player keeps
                // its level.
                if (Data.self.savePlayers[1].level < 1)
                {
                    Data.self.savePlayers[1].level = 1;
                    UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Player, 1, 1);
                }
                UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Coin, 20000);
                UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Diamond, 200);
                break;
            case 18:
                if (Data.self.savePlayers[1].level < 1)
                {
                    Data.self.savePlayers[1].level = 1;
                    UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Player, 1, 1);
                }
                break;
            case 19:
                // Id 19 bundles wing 4, player 1 and pet 4, each granted only if not yet owned.
                if (Data.self.saveNormalWings[4].stageLevel < 1)
                {
                    Data.self.saveNormalWings[4].stageLevel++;
                    UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Wing, 1, 4);
                }
                if (Data.self.savePlayers[1].level < 1)
                {
                    Data.self.savePlayers[1].level = 1;
                    UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Player, 1, 1);
                }
                if (Data.self.savePetLevels[4] < 1)
                {
                    Data.self.savePetLevels[4] = 1;
                    UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Pet, 1, 4);
                }
                break;
            case 20:
                // Ids 20 to 23 unlock wings 1 to 4, and ids 24 to 28 unlock pets 0 to 4, one each,
                // with the same only-if-locked test.
                if (Data.self.saveNormalWings[1].stageLevel < 1)
                {
                    Data.self.saveNormalWings[1].stageLevel = 1;
                    UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Wing, 1, 1);
                }
                break;
            case 21:
                if (Data.self.saveNormalWings[2].stageLevel < 1)
                {
                    Data.self.saveNormalWings[2].stageLevel = 1;
                    UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Wing, 1, 2);
                }
                break;
            case 22:
                if (Data.self.saveNormalWings[3].stageLevel < 1)
                {
                    Data.self.saveNormalWings[3].stageLevel = 1;
                    UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Wing, 1, 3);
                }
                break;
            case 23:
                if (Data.self.saveNormalWings[4].stageLevel < 1)
                {
                    Data.self.saveNormalWings[4].stageLevel = 1;
                    UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Wing, 1, 4);
                }
                break;
            case 24:
                if (Data.self.savePetLevels[0] < 1)
                {
                    Data.self.savePetLevels[0] = 1;
                    UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Pet, 1, 0);
                }
                break;
            case 25:
                if (Data.self.savePetLevels[1] < 1)
                {
                    Data.self.savePetLevels[1] = 1;
                    UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Pet, 1, 1);
                }
                break;
            case 26:
                if (Data.self.savePetLevels[2] < 1)
                {
                    Data.self.savePetLevels[2] = 1;
                    UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Pet, 1, 2);
                }
                break;
            case 27:
                if (Data.self.savePetLevels[3] < 1)
                {
                    Data.self.savePetLevels[3] = 1;
                    UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Pet, 1, 3);
                }
                break;
            case 28:
                if (Data.self.savePetLevels[4] < 1)
                {
                    Data.self.savePetLevels[4] = 1;
                    UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Pet, 1, 4);
                }
                break;
            case 29:
                // Raises every pet still at 0 from 0 to 1 and shows one entry per pet raised; pets
                // already owned are left alone.
                for (int i = 0; i < Data.self.savePetLevels.Length; i++)
                {
                    if (Data.self.savePetLevels[i] <= 0)
                    {
                        Data.self.savePetLevels[i]++;
                        UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Pet, 1, i);
                    }
                }
                break;
            case 30:
                // Only players already above level 1 jump to 50. A player at level 1, or locked at
                // 0, is unchanged, and nothing is shown.
                if (Data.self.savePlayers[0].level > 1)
                {
                    Data.self.savePlayers[0].level = 50;
                }
                if (Data.self.savePlayers[1].level > 1)
                {
                    Data.self.savePlayers[1].level = 50;
                }
                if (Data.self.savePlayers[2].level > 1)
                {
                    Data.self.savePlayers[2].level = 50;
                }
                break;
            case 31:
                Data.self.saveCoin += 2000;
                Data.self.saveDiamond += 20;
                Data.self.saveShieldNum += 3;
                if (Data.self.saveNormalWings[0].stageLevel <= 0)
                {
                    Data.self.saveNormalWings[0].stageLevel++;
                    UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Wing, 1, 0);
                }
                UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Coin, 2000);
                UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Diamond, 20);
                UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Shield, 3);
                Data.self.saveIsVip1 = true;
                break;
            case 32:
                // Id 32 marks the green bag as bought, sets the VIP0 flag and adds 10 diamonds.
                Data.self.isGreenBagBuyed = true;
                Data.self.saveIsVip0 = true;
                Data.self.saveDiamond += 10;
                UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Diamond, 10);
                break;
            case 34:
                if (Data.self.savePlayers[2].level < 1)
                {
                    Data.self.savePlayers[2].level = 1;
                    UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Player, 1, 2);
                }
                break;
            // Id 35 bundles player 2, wing 3 and pet 3 with the same only-if-locked tests, while
            // id 34 grants player 2 alone.
            case 35:
                if (Data.self.savePlayers[2].level < 1)
                {
                    Data.self.savePlayers[2].level = 1;
                    UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Player, 1, 2);
                }
                if (Data.self.saveNormalWings[3].stageLevel < 1)
                {
                    Data.self.saveNormalWings[3].stageLevel = 1;
                    UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Wing, 1, 3);
                }
                if (Data.self.savePetLevels[3] < 1)
                {
                    Data.self.savePetLevels[3] = 1;
                    UiMgr.self.achievePanel.SetShowAndAddAchieve(achieveType.Pet, 1, 3);
                }
                break;
            case 36:
                // Skill flags are set only for players above level 1, so a player at level 1 or
                // locked gets nothing from this purchase.
                if (Data.self.savePlayers[0].level > 1)
                {
                    Data.self.isPlayer0Skill4Buyed = true;
                }
                if (Data.self.savePlayers[1].level > 1)
                {
                    Data.self.isPlayer1Skill4Buyed = true;
                }
                if (Data.self.savePlayers[2].level > 1)
                {
                    Data.self.isPlayer2Skill4Buyed = true;
                }
                break;
        }
        // Runs for every id, known or not: it hides the achieve panel and then persists Data.self
        // through SetSaveData.
        UiMgr.self.achievePanel.SetHideAchieve();
        Data.self.SetSaveData();
    }
}
