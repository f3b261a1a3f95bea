/*
 * Opens the in-fight shop's purchase confirmation for the clicked item slot. The slot number comes
 * from the clicked object's name and is stored in a static field, and needShowConfir is set to
 * true. The shop panel is swapped for the confirmation panel, whose text is built from item tables
 * chosen by ControllOnclickEvent.channelId. One channel skips the panel and sends the purchase
 * straight to ControllOnclickEvent.jo.
 */
using UnityEngine;

public class fightingShopBuy : MonoBehaviour {
	/// <summary>
	/// Slot number within the current shop page, taken from the clicked object's name; it is
	/// static, so it stays readable after this handler returns.
	/// </summary>
	public static int onclickIndex;

	/// <summary>
	/// Plays the button clip at effect volume on a temporary object, which is destroyed after the
	/// clip's length.
	/// </summary>
	void playButtonAudio(){
        GameObject audioPlayer = new GameObject("AudioPlayer");
        AudioSource source = (AudioSource)audioPlayer.AddComponent("AudioSource");
        source.clip = Resources.Load("Audio/button") as AudioClip;
        source.volume = GameController.effectVolume;
        source.Play();
        GameObject.Destroy(audioPlayer, source.clip.length);
	}
	
	void buyOnclickEvent(){
		ControllOnclickEvent.needShowConfir = true;
		playButtonAudio();
		onclickIndex = int.Parse(name);
		FightingUIControll.shopWindow.transform.Find("secondWindow").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		FightingUIControll.shopWindow.transform.Find("shopWindow").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		// Channels 0, 4, 5 and 7 index shopName and shopPrice with three slots per page, so page 1
		// slot 2 is item 5. Channel 6 uses the same index with its own price table, while channels
		// 1 and 8 index their tables by slot alone.
		if(ControllOnclickEvent.channelId == 0 || ControllOnclickEvent.channelId ==4){
			FightingUIControll.shopWindow.transform.Find("secondWindow/info").GetComponent<tk2dTextMesh>().text = "购买" + FightingShopControl.shopName[3 * FightingShopControl.shopPageIndex + onclickIndex] + "需要花费"+ FightingShopControl.shopPrice[3 * FightingShopControl.shopPageIndex + onclickIndex] + "人民币,是否购买?";
		}else if(ControllOnclickEvent.channelId == 6){
			FightingUIControll.shopWindow.transform.Find("secondWindow/info").GetComponent<tk2dTextMesh>().text = "购买" + FightingShopControl.shopName[3 * FightingShopControl.shopPageIndex + onclickIndex] + "需要花费"+ FightingShopControl.shopPriceEsurfing[3 * FightingShopControl.shopPageIndex + onclickIndex] + "人民币,是否购买?";
		}else if(ControllOnclickEvent.channelId == 1){
			FightingUIControll.shopWindow.transform.Find("secondWindow/info").GetComponent<tk2dTextMesh>().text = "购买" + ControllOnclickEvent.shopCaimanName[onclickIndex] + "需要花费"+ ControllOnclickEvent.shopPriceCM[onclickIndex] + "人民币,是否购买?";
		}else if(ControllOnclickEvent.channelId == 8){
			FightingUIControll.shopWindow.transform.Find("secondWindow/info").GetComponent<tk2dTextMesh>().text = "购买" + ControllOnclickEvent.shopNameATET[onclickIndex] + "需要花费"+ ControllOnclickEvent.shopPriceATET[onclickIndex] + "人民币,是否购买?";
		}else if(ControllOnclickEvent.channelId == 3){
			// Both panels are hidden and "buy" is called on jo with the slot followed by "#1", for
			// example "2#1" for slot 2; no confirmation text is built.
			Debug.Log("onclickIndex........"+onclickIndex);
			FightingUIControll.shopWindow.transform.Find ("secondWindow").GetComponent<tk2dSprite>().gameObject.SetActive (false);
			FightingUIControll.shopWindow.transform.Find ("shopWindow").GetComponent<tk2dSprite>().gameObject.SetActive (false);
			ControllOnclickEvent.jo.Call("buy", onclickIndex + "#1");
		}else if(ControllOnclickEvent.channelId == 5){
			// Longer multi-line notices get a wrap width of 488 and a scale of 1.3. The price is
			// printed once with "00" appended and once as it is, so a price of 6 reads as 600 and
			// as 6.
			FightingUIControll.shopWindow.transform.Find("secondWindow/info").GetComponent<tk2dTextMesh>().wordWrapWidth = 488;
			FightingUIControll.shopWindow.transform.Find("secondWindow/info").GetComponent<tk2dTextMesh>().transform.localScale = new Vector3(1.3f, 1.3f, 1.0f);
			FightingUIControll.shopWindow.transform.Find("secondWindow/info").GetComponent<tk2dTextMesh>().text = "尊敬的用户，您即将购买的是\n" +
					"游戏名:贪吃联盟\n道具名:" + FightingShopControl.shopName[3 * FightingShopControl.shopPageIndex + onclickIndex] + "   道具数量:1\n服务提供商:示例数码集团\n资费说明:需要花费" + 
					FightingShopControl.shopPrice[3 * FightingShopControl.shopPageIndex + onclickIndex] + "00点(即消费" + FightingShopControl.shopPrice[3 * FightingShopControl.shopPageIndex + onclickIndex] + "元人民币)\n" +
					"点击确认按钮确认购买";
		}else if(ControllOnclickEvent.channelId == 7){
			FightingUIControll.shopWindow.transform.Find("secondWindow/info").GetComponent<tk2dTextMesh>().wordWrapWidth = 488;
			FightingUIControll.shopWindow.transform.Find("secondWindow/info").GetComponent<tk2dTextMesh>().transform.localScale = new Vector3(1.3f, 1.3f, 1.0f);
			Debug.Log("FightingResultControll.shopPageIndex:" + FightingResultControll.shopPageIndex + ":onclickIndex:" + onclickIndex);
			// On page 0 this channel shifts to the next item, so slot 0 shows item 1; later pages
			// apply no shift, so page 1 slot 0 shows item 3.
			if(FightingShopControl.shopPageIndex == 0){
				FightingUIControll.shopWindow.transform.Find("secondWindow/info").GetComponent<tk2dTextMesh>().text = "尊敬的用户,您即将购买的是\n" +
					"游戏名:贪吃联盟\n道具名:" + FightingShopControl.shopName[3 * FightingShopControl.shopPageIndex + onclickIndex + 1] + "   道具数量:1\n资费说明:需要花费" + 
					FightingShopControl.shopPrice[3 * FightingShopControl.shopPageIndex + onclickIndex + 1] + "元人民币\n" +
					"点击确认按钮确认购买";
			}else{
				FightingUIControll.shopWindow.transform.Find("secondWindow/info").GetComponent<tk2dTextMesh>().text = "尊敬的用户,您即将购买的是\n" +
					"游戏名:贪吃联盟\n道具名:" + FightingShopControl.shopName[3 * FightingShopControl.shopPageIndex + onclickIndex] + "   道具数量:1\n资费说明:需要花费" + 
					FightingShopControl.shopPrice[3 * FightingShopControl.shopPageIndex + onclickIndex] + "元人民币\n" +
					"点击确认按钮确认购买";
			}
		}
		else if (ControllOnclickEvent.channelId == 9)
		{
			// Channel 9 shows a fixed package notice whichever slot was clicked. For any other
			// channel id, the confirmation panel is shown with whatever text it already holds.
			FightingUIControll.shopWindow.transform.Find("secondWindow/info").GetComponent<tk2dTextMesh>().wordWrapWidth = 488;
			FightingUIControll.shopWindow.transform.Find("secondWindow/info").GetComponent<tk2dTextMesh>().transform.localScale = new Vector3(1.3f, 1.3f, 1.0f);
			FightingUIControll.shopWindow.transform.Find("secondWindow/info").GetComponent<tk2dTextMesh>().text = "尊敬的用户,您即将购买的是\n游戏名:贪吃联盟\n道具名:大型礼包   道具数量:1\n服务提供商:演示网游集团\n资费说明:需要花费30元人民币\n点击确认按钮确认购买";
		}
	}
}
