/*
 * Sells and applies hero and tool unlocks, fills the hero detail window, and fills the three task
 * rows of the task window. roleSuoOnclick turns a negative Coin_Up price into a billing code held
 * in indexMsg and starts the charge through CmBillingAndroid. It names messgaeYiDong as the method
 * to call back with the result. messgaeYiDong reads that same indexMsg, plus the static selection
 * indices in ToolsOnclickEvent, to decide which unlock flag to set and which UI to update.
 * initHeroInfo and initTaskInfo only read the GameController tables and counters and set sprites,
 * text and button visibility on their windows.
 */
using System;
using System.Data;
using UnityEngine;

public partial class ControllOnclickEvent : MonoBehaviour
{
    /// <summary>
    /// Billing result handler; its name matches the callback string passed to DoBilling in
    /// roleSuoOnclick. It uses indexMsg as it was when the charge began, so indexMsg must not
    /// change while a payment is pending.
    /// </summary>
    void messgaeYiDong(String str)
    {
        // The result is a '|' separated string, and only field 1 is read: "3" shows a cancelled
        // toast, "2" a failed toast, and "1" a success toast plus the unlock. Any other value does
        // nothing.
        string[] arrData = str.Split('|');
        Debug.Log("messgaeYiDong....................3");
        if (arrData[1] == "3")
        {
      
            showToast("支付取消");
        }
        else if (arrData[1] == "2")
        {
            showToast("支付失败");
        }
        else if (arrData[1] == "1")
        {
            showToast("支付成功");
            // Codes 001 to 005 come from the hero price mapping in roleSuoOnclick, so they take
            // the hero branch. Codes 006 to 009 take the tool branch.
            if (indexMsg == "001" || indexMsg == "002" || indexMsg == "003" || indexMsg == "004" || indexMsg == "005")
            {
                // The hero flag key uses roleOrder[curSouOnclickIndex] with no offset. The tool
                // flag key at the next branch adds 1 to its toolsOrder entry, so for order value 2
                // a hero writes HeroUnLock2 and a tool writes ToolUnLock3.
                GameController.m_HeroUnLock["HeroUnLock" + MainMenu.roleOrder[ToolsOnclickEvent.curSouOnclickIndex]] = "1";
                // layoutArr must be filled here; roleSuoOnclick initialises it before billing so
                // this lookup has an array to index.
                layoutArr[ToolsOnclickEvent.curSouOnclickIndex].transform.Find("suoImg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
                GameController.AddAchieveUnLockHero();
                shelterSprite.gameObject.SetActive(false);
                // The upgrade label reads Coin_Up from the next row (curHeroIndex + 1), which
                // holds the cost of the next upgrade. This matches the next-row pricing used in
                // initHeroInfo.
                tools_up_money.text = GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex + 1]["Coin_Up"].ToString() + "升级";
                CheckBoxBarrier.gameObject.SetActive(false);
                // Shows the coin icon and its animation on the main upgrade button by absolute
                // scene path. Renaming or moving these objects in the hierarchy makes Find return
                // null and this line throws.
                GameObject.Find("tk2dCamera0/tk2dUIManager/roleMainUI/shengjiBtn").transform.Find("moneyIcon").GetComponent<tk2dSprite>().gameObject.SetActive(true);
                GameObject.Find("tk2dCamera0/tk2dUIManager/roleMainUI/shengjiBtn/moneyIcon").transform.Find("moneyAnim").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
            }
            else if (indexMsg == "006" || indexMsg == "007" || indexMsg == "008" || indexMsg == "009")
            {
                // Tool unlock: sets the flag and hides the lock image. It also updates the upgrade
                // price from the next ToolInfo row, but unlike the hero branch it leaves
                // shelterSprite and CheckBoxBarrier as they are.
                GameController.m_ToolUnLock["ToolUnLock" + (MainMenu.toolsOrder[ToolsOnclickEvent.curSouOnclickIndex] + 1)] = "1";
                layoutArr[ToolsOnclickEvent.curSouOnclickIndex].transform.Find("suoImg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
                tools_up_money.text = GameController.m_ToolInfo.Rows[ToolsOnclickEvent.curToolsIndex + 1]["Coin_Up"].ToString() + "升级";
                GameObject.Find("tk2dCamera0/tk2dUIManager/roleMainUI/shengjiBtn").transform.Find("moneyIcon").GetComponent<tk2dSprite>().gameObject.SetActive(true);
                GameObject.Find("tk2dCamera0/tk2dUIManager/roleMainUI/shengjiBtn/moneyIcon").transform.Find("moneyAnim").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    ///  解锁英雄的或者武器的 缩图的 点击事件。
    /// </summary>
    void roleSuoOnclick()
    {
        
        // Paid unlock path: only when channelId is 2 and the hero's Coin_Up is written as a
        // negative number. Otherwise unlocking goes through the confirm window below.
        if (channelId == 2 && GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Coin_Up"].ToString().StartsWith("-"))
        {
            // Builds layoutArr lazily because the billing callback indexes into it after payment.
            if (layoutArr == null)
            {
                initRoleToolsLayoutArr();
            }

            // Maps the price to a billing code. -1→001, -2→002, -4→003, -5→004, -6→005; so a
            // Coin_Up of "-5" charges with code "004".
            if (GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Coin_Up"].ToString().Equals("-1"))
            {
                indexMsg = "001";
            }
            else if (GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Coin_Up"].ToString().Equals("-2"))
            {
                indexMsg = "002";
            }
            else if (GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Coin_Up"].ToString().Equals("-4"))
            {
                indexMsg = "003";
            }
            else if (GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Coin_Up"].ToString().Equals("-5"))
            {
                indexMsg = "004";
            }
            else if (GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Coin_Up"].ToString().Equals("-6"))
            {
                indexMsg = "005";
            }
            // Closes the current window first so the billing UI is not shown over it. The result
            // returns asynchronously through messgaeYiDong.
            eixtWindow();
            CmBillingAndroid.Instance.DoBilling(true, true, indexMsg, string.Empty, "control","messgaeYiDong");
        }
        else
        {
            // Remembers which window the second confirmation belongs to before the current window
            // is closed.
            curSecondConfirm = roleUnlockWindow;
            eixtWindow();
            // Delayed by 0.5 s through Invoke with the method name as a string, so renaming
            // showSecondConfirmWindow silently stops this call.
            Invoke("showSecondConfirmWindow", 0.5f);
        }
    }

    //------------------------------------------------------------------------ hero icon click windows start.
    private void initHeroInfo()
    {
        // Name, base stats and price come from row curHeroIndex of m_HeroInfo. Level and lock
        // state are keyed by roleOrder[lastOnclickIndex], so both indices must point at the same
        // hero before this runs.
        heroInfoWindow.transform.Find("name").GetComponent<tk2dTextMesh>().text = GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Name"].ToString();
        // Stars show the level stored as a string "0" to "3". Each star up to the level gets
        // sprite 0 with its animation on; the rest get sprite 1 with the animation off. For level
        // "2" that lights the first two stars. Any other value leaves the stars as they were.
        if (GameController.m_HeroLevel["HeroLevel" + MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]].ToString() == "0")
        {
            heroInfoWindow.transform.Find("starUpImg1").GetComponent<tk2dSprite>().SetSprite(starSpriteData, 1);
            heroInfoWindow.transform.Find("starUpImg1").GetComponent<tk2dSprite>().transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
            heroInfoWindow.transform.Find("starUpImg2").GetComponent<tk2dSprite>().SetSprite(starSpriteData, 1);
            heroInfoWindow.transform.Find("starUpImg2").GetComponent<tk2dSprite>().transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
            heroInfoWindow.transform.Find("starUpImg3").GetComponent<tk2dSprite>().SetSprite(starSpriteData, 1);
            heroInfoWindow.transform.Find("starUpImg3").GetComponent<tk2dSprite>().transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
        }
        else if (GameController.m_HeroLevel["HeroLevel" + MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]].ToString() == "1")
        {
            heroInfoWindow.transform.Find("starUpImg1").GetComponent<tk2dSprite>().SetSprite(starSpriteData, 0);
            heroInfoWindow.transform.Find("starUpImg1").GetComponent<tk2dSprite>().transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
            heroInfoWindow.transform.Find("starUpImg2").GetComponent<tk2dSprite>().SetSprite(starSpriteData, 1);
            heroInfoWindow.transform.Find("starUpImg2").GetComponent<tk2dSprite>().transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
            heroInfoWindow.transform.Find("starUpImg3").GetComponent<tk2dSprite>().SetSprite(starSpriteData, 1);
            heroInfoWindow.transform.Find("starUpImg3").GetComponent<tk2dSprite>().transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
        }
        else if (GameController.m_HeroLevel["HeroLevel" + MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]].ToString() == "2")
        {
            heroInfoWindow.transform.Find("starUpImg1").GetComponent<tk2dSprite>().SetSprite(starSpriteData, 0);
            heroInfoWindow.transform.Find("starUpImg1").GetComponent<tk2dSprite>().transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
            heroInfoWindow.transform.Find("starUpImg2").GetComponent<tk2dSprite>().SetSprite(starSpriteData, 0);
            heroInfoWindow.transform.Find("starUpImg2").GetComponent<tk2dSprite>().transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
            heroInfoWindow.transform.Find("starUpImg3").GetComponent<tk2dSprite>().SetSprite(starSpriteData, 1);
            heroInfoWindow.transform.Find("starUpImg3").GetComponent<tk2dSprite>().transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
        }
        else if (GameController.m_HeroLevel["HeroLevel" + MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]].ToString() == "3")
        {
            heroInfoWindow.transform.Find("starUpImg1").GetComponent<tk2dSprite>().SetSprite(starSpriteData, 0);
            heroInfoWindow.transform.Find("starUpImg1").GetComponent<tk2dSprite>().transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
            heroInfoWindow.transform.Find("starUpImg2").GetComponent<tk2dSprite>().SetSprite(starSpriteData, 0);
            heroInfoWindow.transform.Find("starUpImg2").GetComponent<tk2dSprite>().transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
            heroInfoWindow.transform.Find("starUpImg3").GetComponent<tk2dSprite>().SetSprite(starSpriteData, 0);
            heroInfoWindow.transform.Find("starUpImg3").GetComponent<tk2dSprite>().transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
        }
        // Current stats are shown raw from the table row without parsing.
        heroInfoWindow.transform.Find("infoStr").GetComponent<tk2dTextMesh>().text = GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Info"].ToString();
        heroInfoWindow.transform.Find("HpValue").GetComponent<tk2dTextMesh>().text = GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Hp"].ToString();
        heroInfoWindow.transform.Find("defValue").GetComponent<tk2dTextMesh>().text = GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Armor"].ToString();
        heroInfoWindow.transform.Find("attValue").GetComponent<tk2dTextMesh>().text = GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Damage"].ToString();
        heroInfoWindow.transform.Find("spdValue").GetComponent<tk2dTextMesh>().text = GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Speed"].ToString();
        // No next-level preview when the hero is at level 3 or still locked. These two cases hide
        // the "next" texts and choose between the unlock button and enableBtn.
        if ((GameController.m_HeroLevel["HeroLevel" + MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]].ToString() == "3") || (GameController.m_HeroUnLock["HeroUnLock" + MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]].ToString() == "0"))
        {
            heroInfoWindow.transform.Find("nextTitle").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
            heroInfoWindow.transform.Find("nextHpValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
            heroInfoWindow.transform.Find("nextdefValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
            heroInfoWindow.transform.Find("nextattValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
            heroInfoWindow.transform.Find("nextspdValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);

            // A locked hero shows only jiesuoBtn. The two upgrade buttons and enableBtn are
            // hidden.
            if (GameController.m_HeroUnLock["HeroUnLock" + MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]].ToString() == "0")
            {
                // Same paid-price test as roleSuoOnclick, so the label and the click path agree on
                // whether this hero is bought with money or coins.
                if (channelId == 2 && GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Coin_Up"].ToString().StartsWith("-"))
                {
                    // Substring(1) drops the minus sign, so a Coin_Up of "-5" becomes "5元解锁" (5
                    // yuan to unlock). The coin icon is hidden because this is not a coin price.
                    heroInfoWindow.transform.Find("jiesuoBtn/TextMesh").GetComponent<tk2dTextMesh>().text = GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Coin_Up"].ToString().Substring(1) + "元解锁";
                    heroInfoWindow.transform.Find("jiesuoBtn/moneyIcon/moneyAnim").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
                    heroInfoWindow.transform.Find("jiesuoBtn/moneyIcon").GetComponent<tk2dSprite>().gameObject.SetActive(false);
                }
                else
                {
                    heroInfoWindow.transform.Find("jiesuoBtn/moneyIcon/moneyAnim").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
                    heroInfoWindow.transform.Find("jiesuoBtn/moneyIcon").GetComponent<tk2dSprite>().gameObject.SetActive(true);
                    // The coin price is shown as stored, followed by "解锁", with the coin icon and
                    // its animation visible.
                    heroInfoWindow.transform.Find("jiesuoBtn/TextMesh").GetComponent<tk2dTextMesh>().text = GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Coin_Up"].ToString() + "解锁";
                }
                heroInfoWindow.transform.Find("jiesuoBtn").GetComponent<tk2dSprite>().gameObject.SetActive(true);
                heroInfoWindow.transform.Find("enableBtn").GetComponent<tk2dSprite>().gameObject.SetActive(false);
                heroInfoWindow.transform.Find("shengjiBtn").GetComponent<tk2dSprite>().gameObject.SetActive(false);
                heroInfoWindow.transform.Find("shengjizuanshiBtn").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            }
            else
            {
                // Unlocked and at level 3: only enableBtn stays visible.
                heroInfoWindow.transform.Find("shengjiBtn").GetComponent<tk2dSprite>().gameObject.SetActive(false);
                heroInfoWindow.transform.Find("enableBtn").GetComponent<tk2dSprite>().gameObject.SetActive(true);
                heroInfoWindow.transform.Find("jiesuoBtn").GetComponent<tk2dSprite>().gameObject.SetActive(false);
                heroInfoWindow.transform.Find("shengjizuanshiBtn").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            }
        }
        else
        {

            // Next-level gains are the next row minus the current row. For example, Hp 120 then
            // 150 gives "+30". The next row must exist and both values must parse as int, or
            // int.Parse throws.
            heroInfoWindow.transform.Find("nextHpValue").GetComponent<tk2dTextMesh>().text = "+"
                + (int.Parse(GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex + 1]["Hp"].ToString())
                - int.Parse(GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Hp"].ToString()));
            heroInfoWindow.transform.Find("nextdefValue").GetComponent<tk2dTextMesh>().text = "+"
                + (int.Parse(GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex + 1]["Armor"].ToString())
                - int.Parse(GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Armor"].ToString()));
            heroInfoWindow.transform.Find("nextattValue").GetComponent<tk2dTextMesh>().text = "+"
                + (int.Parse(GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex + 1]["Damage"].ToString())
                - int.Parse(GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Damage"].ToString()));
            heroInfoWindow.transform.Find("nextspdValue").GetComponent<tk2dTextMesh>().text = "+"
                + (int.Parse(GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex + 1]["Speed"].ToString())
                - int.Parse(GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Speed"].ToString()));


            heroInfoWindow.transform.Find("nextTitle").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
            heroInfoWindow.transform.Find("nextHpValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
            heroInfoWindow.transform.Find("nextdefValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
            heroInfoWindow.transform.Find("nextattValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
            heroInfoWindow.transform.Find("nextspdValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);

            // Below level 3 both upgrade buttons are shown and the unlock and enable buttons are
            // hidden.
            heroInfoWindow.transform.Find("shengjiBtn").GetComponent<tk2dSprite>().gameObject.SetActive(true);
            heroInfoWindow.transform.Find("shengjizuanshiBtn").GetComponent<tk2dSprite>().gameObject.SetActive(true);
            heroInfoWindow.transform.Find("enableBtn").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            heroInfoWindow.transform.Find("jiesuoBtn").GetComponent<tk2dSprite>().gameObject.SetActive(false);

            // Both upgrade prices come from the next row: Coin_Up for the coin button and Gem_up
            // for the other.
            heroInfoWindow.transform.Find("shengjiBtn/moneyIcon/TextMesh").GetComponent<tk2dTextMesh>().text = GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex + 1]["Coin_Up"].ToString() + "";
            heroInfoWindow.transform.Find("shengjizuanshiBtn/moneyIcon/TextMesh").GetComponent<tk2dTextMesh>().text = GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex + 1]["Gem_up"].ToString() + "";
        }
    }

    /// <summary>
    /// Closes the hero detail window and hides shelterSprite, which showRankTaskChengjiuWindow and
    /// other windows turn on behind a popup.
    /// </summary>
    void heroInfoWindowExitBtn()
    {
        playButtonAudio();
        shelterSprite.gameObject.SetActive(false);
        eixtWindow();
    }
    //------------------------------------------------------------------------ hero icon click windows end.


    /// <summary>
    /// showRankTaskChengjiuWindow  init.
    /// </summary>
    void showRankTaskChengjiuWindow()
    {
        // Opens the task window behind shelterSprite. The task option card is selected before
        // initTaskInfo fills the rows, so the filled contents are the last thing set.
        playButtonAudio();
        shelterSprite.gameObject.SetActive(true);
        showWindow(rankTaskChengjiuWindow, rankTaskChengjiuWindowIndex);
        taskOptionCardOnClicked();
        initTaskInfo();
    }

    /// <summary>
    /// Counterpart of showRankTaskChengjiuWindow: hides shelterSprite and closes the window.
    /// </summary>
    void exitRankTaskChengjiuWindow()
    {
        playButtonAudio();
        shelterSprite.gameObject.SetActive(false);
        eixtWindow();
    }

    /// <summary>
    /// Fills the three task rows for the current mission from m_MissionSub and the live counters in
    /// GameController. Nothing is written back.
    /// </summary>
    void initTaskInfo()
    {
        // Hides the other two option cards, leaving the task content visible.
        rankTaskChengjiuWindow.transform.Find("rankOptionCard").GetComponent<tk2dSprite>().gameObject.SetActive(false);
        rankTaskChengjiuWindow.transform.Find("chengjiuOptionCard").GetComponent<tk2dSprite>().gameObject.SetActive(false);

        // The level image frame index is the mission number itself, so m_CurrentMission must be an
        // integer string within the range of taskLvImg.
        rankTaskChengjiuWindow.transform.Find("TaskWindowInfo/lvbg/LvNumImg").GetComponent<tk2dSprite>().SetSprite(taskLvImg, int.Parse(GameController.m_CurrentMission));

        // Each mission owns three consecutive task IDs, so i runs from 1 to 3.
        for (int i = 1; i < 4; i++)
        {
            // Task ID = (mission - 1) * 3 + i. Mission "2" gives IDs 4, 5 and 6.
            int m_curtask = (int.Parse(GameController.m_CurrentMission) - 1) * 3 + i;
            // DataTable.Select with an ID filter, and only the first match is used. A mission
            // table without that ID gives an empty array and the [0] access throws.
            DataRow[] missionNode = GameController.m_MissionSub.Select("ID=" + m_curtask);


            // A Coin reward of "0" means the row is shown as a Gem reward, using sprite frame 1
            // and "zuanshiAnim". Any other Coin value shows coins with frame 0 and "moneyAnim10".
            if (missionNode[0]["Coin"].ToString() == "0")
            {
                rankTaskChengjiuWindow.transform.Find("TaskWindowInfo/moneyImg" + i).GetComponent<tk2dSprite>().SetSprite(moneySpriteDate, 1);
                rankTaskChengjiuWindow.transform.Find("TaskWindowInfo/moneyImg" + i + "/money_anim").GetComponent<tk2dSpriteAnimator>().Play("zuanshiAnim");
                rankTaskChengjiuWindow.transform.Find("TaskWindowInfo/taskJiangliVaule" + i).GetComponent<tk2dTextMesh>().text = "x" + missionNode[0]["Gem"].ToString();

            }
            else
            {
                rankTaskChengjiuWindow.transform.Find("TaskWindowInfo/moneyImg" + i).GetComponent<tk2dSprite>().SetSprite(moneySpriteDate, 0);
                rankTaskChengjiuWindow.transform.Find("TaskWindowInfo/moneyImg" + i + "/money_anim").GetComponent<tk2dSpriteAnimator>().Play("moneyAnim10");
                rankTaskChengjiuWindow.transform.Find("TaskWindowInfo/taskJiangliVaule" + i).GetComponent<tk2dTextMesh>().text = "x" + missionNode[0]["Coin"].ToString();
            }

            rankTaskChengjiuWindow.transform.Find("TaskWindowInfo/taskName" + i).GetComponent<tk2dTextMesh>().text = missionNode[0]["Info"].ToString();
            // State "0" shows tiaoguoBtn and hides wanchengIcon. Any other state reverses them.
            if (missionNode[0]["State"].ToString() == "0")
            {
                rankTaskChengjiuWindow.transform.Find("TaskWindowInfo/tiaoguoBtn" + i).GetComponent<tk2dSprite>().gameObject.SetActive(true);
                rankTaskChengjiuWindow.transform.Find("TaskWindowInfo/wanchengIcon" + i).GetComponent<tk2dSprite>().gameObject.SetActive(false);
            }
            else
            {
                rankTaskChengjiuWindow.transform.Find("TaskWindowInfo/tiaoguoBtn" + i).GetComponent<tk2dSprite>().gameObject.SetActive(false);
                rankTaskChengjiuWindow.transform.Find("TaskWindowInfo/wanchengIcon" + i).GetComponent<tk2dSprite>().gameObject.SetActive(true);
            }

            // Target must parse as an int.
            int target = int.Parse(missionNode[0]["Target"].ToString());




            // Progress source chosen by task ID. IDs 1 to 30 each read one counter, and any other
            // ID keeps a value of 0. Tasks 1 and 6 read the same m_KillSum, and tasks 7 and 28
            // both use m_SingleScore.
            int value = 0;
            if (m_curtask == 1)
            {
                value = GameController.m_KillSum;
            }
            else if (m_curtask == 2)
            {
                value = GameController.m_CoinSum;
            }
            else if (m_curtask == 3)
            {
                value = GameController.m_ToolSum;
            }
            else if (m_curtask == 4)
            {
                // Task 4 counts heroes whose flag is "1". It expects the keys to be HeroUnLock0 up
                // to HeroUnLock(Count-1); a gap in that numbering throws on lookup.
                for (int j = 0; j < GameController.m_HeroUnLock.Count; j++)
                {
                    if (GameController.m_HeroUnLock["HeroUnLock" + j.ToString()].ToString() == "1")
                    {
                        value++;
                    }
                }
            }
            else if (m_curtask == 5)
            {
                value = GameController.m_SkipNum;
            }
            else if (m_curtask == 6)
            {
                value = GameController.m_KillSum;
            }
            else if (m_curtask == 7)
            {
                // For task 7, once State is "1" the progress is a fixed 500 rather than
                // m_SingleScore, so the row keeps that value after the live score changes.
                if (missionNode[0]["State"].ToString() == "1")
                {
                    value = 500;
                }
                else
                {
                    value = GameController.m_SingleScore;
                }
            }
            else if (m_curtask == 8)
            {
                value = GameController.m_AchieveReLive;
            }
            else if (m_curtask == 9)
            {
                value = GameController.m_XlbSum;
            }
            else if (m_curtask == 10)
            {
                value = GameController.m_XcqCoinSum;
            }
            else if (m_curtask == 11)
            {
                value = GameController.m_KillZZGSum;
            }
            else if (m_curtask == 12)
            {
                value = GameController.m_BoomKillSum;
            }
            else if (m_curtask == 13)
            {
                value = GameController.m_GtdpSum;
            }
            else if (m_curtask == 14)
            {
                // m_RoundTime is cast to int, which drops the fraction: 12.8 becomes 12.
                value = (int)GameController.m_RoundTime;
            }
            else if (m_curtask == 15)
            {
                value = GameController.m_KillMap1Sum;
            }
            else if (m_curtask == 16)
            {
                value = GameController.m_Coins2Sum;
            }
            else if (m_curtask == 17)
            {
                value = GameController.m_KillMap2Sum;
            }
            else if (m_curtask == 18)
            {
                value = GameController.m_BingKillSum;
            }
            else if (m_curtask == 19)
            {
                value = GameController.m_DlwKillSum;
            }
            else if (m_curtask == 20)
            {
                value = GameController.m_SjKillSum;
            }
            else if (m_curtask == 21)
            {
                value = GameController.m_KillMap4Sum;
            }
            else if (m_curtask == 22)
            {
                value = GameController.m_LbxKillSum;
            }
            else if (m_curtask == 23)
            {
                value = GameController.m_QtzKillUfoSum;
            }
            else if (m_curtask == 24)
            {
                value = GameController.m_KillMap3Sum;
            }
            else if (m_curtask == 25)
            {
                value = GameController.m_LblXcqSum;
            }
            else if (m_curtask == 26)
            {
                value = GameController.m_KillMap1Sum2;
            }
            else if (m_curtask == 27)
            {
                value = GameController.m_HlwKillSum;
            }
            else if (m_curtask == 28)
            {
                value = GameController.m_SingleScore;
            }
            else if (m_curtask == 29)
            {
                value = GameController.m_BoomKillSum2;
            }
            else if (m_curtask == 30)
            {
                value = GameController.m_SbKillJzsSum;
            }

            // The bar gets the raw ratio with float division. Value 7 of target 10 gives 0.7; the
            // code does not clamp it, so value 12 passes 1.2 to the bar.
            rankTaskChengjiuWindow.transform.Find("TaskWindowInfo/ProgressBar" + i).GetComponent<tk2dUIProgressBar>().Value = (float)value / target;
            // The text is capped at the target. Value 12 of target 10 shows "10/10", and value 7
            // shows "7/10".
            if (value > target)
            {
                rankTaskChengjiuWindow.transform.Find("TaskWindowInfo/taskProgressVaule" + i).GetComponent<tk2dTextMesh>().text = target + "/" + target;
            }
            else
            {
                rankTaskChengjiuWindow.transform.Find("TaskWindowInfo/taskProgressVaule" + i).GetComponent<tk2dTextMesh>().text = value + "/" + target;
            }
        }

    }
}
