/*
 * Handles a click on one shop item button. It plays a click sound, takes the pressed slot from the
 * button object's name, and fills the shared confirmation window's text based on the static
 * channel id held by ControllOnclickEvent. ControllOnclickEvent.isRoleUIShop decides whether the
 * page, window state and most price tables come from ControllOnclickEvent or from
 * FightingResultControll. For every channel except 3, the window is then titled and shown after a
 * 0.3 second delay through showSeconConfirWindow. Channel 3 instead calls buy on
 * ControllOnclickEvent.jo and shows no confirmation window.
 */
using UnityEngine;

public class shopBuyOnclick : MonoBehaviour
{
	public tk2dSprite shelterSprite;
	/// <summary>
	/// Each click looks up this root's children Info, title and btn/ButtonGraphic/Text by path, so
	/// renaming any of them makes Find return null.
	/// </summary>
	public tk2dSprite SecondaryConfirmationWindow;
	public tk2dSprite showWindow;
	
	/// <summary>
	/// Slot number of the last clicked item, parsed from the button object's name. Because it is
	/// static, every instance shares it, and it keeps its value after the click is handled.
	/// </summary>
	public static int onclickIndex;

	void playButtonAudio(){
		
		// A throwaway object carries the click sound and is destroyed once the clip's length has
		// passed, so a click leaves no object behind after playback.
		GameObject audioPlayer = new GameObject ("AudioPlayer");
		AudioSource source = audioPlayer.AddComponent ("AudioSource") as AudioSource;
		
		source.clip = Resources.Load ("Audio/button") as AudioClip;
		// The volume is read from GameController.effectVolume at click time, so a later volume
		// change does not affect a sound already playing.
		source.volume = GameController.effectVolume;
		source.Play ();
		
		GameObject.Destroy (audioPlayer, source.clip.length);
	}

	void	buyOnclickEvent(){
		
		ControllOnclickEvent.needShowConfir = true;
		playButtonAudio();	
		// The button object must be named with a plain integer such as 0, 1 or 2. On any other
		// name int.Parse throws and everything after this line is skipped.
		onclickIndex = int.Parse(gameObject.name) ;
		
		shelterSprite.gameObject.SetActive(true) ;
		// A shop opened from the role UI uses ControllOnclickEvent's page and window state;
		// otherwise FightingResultControll's are used.
		if(ControllOnclickEvent.isRoleUIShop == true)
		{
			ControllOnclickEvent.curSecondConfirm = ControllOnclickEvent.shopBuyWindow ;	
			ControllOnclickEvent.eixtWindow() ;
			
			if( (ControllOnclickEvent.channelId == 0) || (ControllOnclickEvent.channelId == 4) ){// 移动或者联通
				// Items are laid out three per page, so the table index is 3 × page + slot: page
				// 2, slot 1 gives entry 7.
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = 
					"购买"+ControllOnclickEvent.shopName[3*ControllOnclickEvent.shopPageIndex + onclickIndex]
						+"需要花费"+ControllOnclickEvent.shopPrice[3*ControllOnclickEvent.shopPageIndex + onclickIndex]+"人民币,是否购买?";
			}else if( ControllOnclickEvent.channelId == 6 ){//广州电信
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = 
					"购买"+ControllOnclickEvent.shopName[3*ControllOnclickEvent.shopPageIndex + onclickIndex]
						+"需要花费"+ControllOnclickEvent.shopPriceEsurfing[3*ControllOnclickEvent.shopPageIndex + onclickIndex]+"人民币,是否购买?";
			}else if( ControllOnclickEvent.channelId == 1 ){//彩满
				// This channel indexes by slot alone and ignores the page, so slot 1 on any page
				// reads entry 1.
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = 
					"购买"+ControllOnclickEvent.shopCaimanName[onclickIndex]
						+"需要花费"+ControllOnclickEvent.shopPriceCM[onclickIndex]+"人民币,是否购买?";				
				
			}else if( ControllOnclickEvent.channelId == 8 ){//天翼
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = 
					"购买"+ControllOnclickEvent.shopNameATET[onclickIndex]
						+"需要花费"+ControllOnclickEvent.shopPriceATET[onclickIndex]+"人民币,是否购买?";				
				
			}else if( ControllOnclickEvent.channelId == 3 ){//熊猫
				// The argument is the slot followed by #0, so slot 2 sends 2#0. The fight-result
				// branch sends #2 instead.
				ControllOnclickEvent.jo.Call("buy",onclickIndex + "#0");
				
			}else if( ControllOnclickEvent.channelId == 5 ){//浙江电信的所有商品通用这条
				// The longer multi-line notice needs a 488 wrap width and a 1.3 scale. The shown
				// code never resets these, so they stay on the Info mesh for later clicks on any
				// channel.
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().wordWrapWidth = 488;
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().transform.localScale = new Vector3(1.3f,1.3f,1f);
					// The points figure is the price text with 00 appended, so a price of 6 shows
					// 600 points next to 6 yuan.
					SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = 
						"尊敬的用户，您即将购买的是\n游戏名:贪吃联盟" +
						"\n道具名:"+ControllOnclickEvent.shopName[3*ControllOnclickEvent.shopPageIndex + onclickIndex]
						+"   道具数量:1" +
						"\n服务提供商:远山示例网络" +
						"\n资费说明:需要花费"+ControllOnclickEvent.shopPrice[3*ControllOnclickEvent.shopPageIndex + onclickIndex]+"00点(即消费"+ControllOnclickEvent.shopPrice[3*ControllOnclickEvent.shopPageIndex + onclickIndex]+"元人民币)"+
						"\n点击确认按钮确认购买";
			}
			
			else if (ControllOnclickEvent.channelId == 7)
			{
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().wordWrapWidth = 488;
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().transform.localScale = new Vector3(1.3f,1.3f,1f);

				// On page 0 this channel skips entry 0: slot 0 reads entry 1 and slot 2 reads
				// entry 3. Later pages use the plain 3 × page + slot.
				if(ControllOnclickEvent.shopPageIndex == 0)
				{
					SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = 
						"尊敬的用户，您即将购买的是\n游戏名:贪吃联盟" +
						"\n道具名:"+ControllOnclickEvent.shopName[3*ControllOnclickEvent.shopPageIndex + onclickIndex+1]
						+"   道具数量:1" +
						"\n服务提供商:星河示例工作室" +
						"\n资费说明:需要花费"+ControllOnclickEvent.shopPrice[3*ControllOnclickEvent.shopPageIndex + onclickIndex+1]+"元人民币"+
						"\n点击确认按钮确认购买";
				}
				else {
					SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = 
						"尊敬的用户，您即将购买的是\n游戏名:贪吃联盟" +
						"\n道具名:"+ControllOnclickEvent.shopName[3*ControllOnclickEvent.shopPageIndex + onclickIndex]
						+"   道具数量:1" +
						"\n服务提供商:星河示例工作室" +
						"\n资费说明:需要花费"+ControllOnclickEvent.shopPrice[3*ControllOnclickEvent.shopPageIndex + onclickIndex]+"元人民币"+
						"\n点击确认按钮确认购买";
				}

			}
			else if (ControllOnclickEvent.channelId == 9)
			{
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().wordWrapWidth = 488;
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().transform.localScale = new Vector3(1.3f,1.3f,1f);
			
				// This channel shows a fixed gift pack text and a price of 30 whatever slot or
				// page was clicked.
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = 
						"尊敬的用户，您即将购买的是\n游戏名:贪吃联盟" +
						"\n道具名:大型礼包   道具数量:1" +
						"\n服务提供商:星河示例工作室" +
						"\n资费说明:需要花费30元人民币"+
						"\n点击确认按钮确认购买";
			}
		}else
		{
			// Same setup as the role UI branch, but against FightingResultControll's confirmation
			// state and window.
			FightingResultControll.curSecondConfirm = FightingResultControll.shopBuyWindow ;	
			FightingResultControll.eixtWindow() ;
			
			if( (ControllOnclickEvent.channelId == 0) || (ControllOnclickEvent.channelId == 4) ){// 移动或者联通
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = 
					"购买"+FightingResultControll.shopName[3*FightingResultControll.shopPageIndex + onclickIndex]
						+"需要花费"+FightingResultControll.shopPrice[3*FightingResultControll.shopPageIndex + onclickIndex]+"人民币,是否购买?";
			}else if( ControllOnclickEvent.channelId == 6 ){//广州电信
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = 
					"购买"+FightingResultControll.shopName[3*FightingResultControll.shopPageIndex + onclickIndex]
						+"需要花费"+FightingResultControll.shopPriceEsurfing[3*FightingResultControll.shopPageIndex + onclickIndex]+"人民币,是否购买?";
			}else if( ControllOnclickEvent.channelId == 1 ){//彩满
				// Names and prices here still come from ControllOnclickEvent's tables, indexed by
				// slot alone.
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = 
						"购买"+ControllOnclickEvent.shopCaimanName[ onclickIndex]
							+"需要花费"+ControllOnclickEvent.shopPriceCM[onclickIndex]+"人民币,是否购买?";				
				
			}else if( ControllOnclickEvent.channelId == 8 ){//天翼
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = 
					"购买"+ControllOnclickEvent.shopNameATET[ onclickIndex]
						+"需要花费"+ControllOnclickEvent.shopPriceATET[onclickIndex]+"人民币,是否购买?";				
				
			}else if( ControllOnclickEvent.channelId == 3 ){//熊猫
				ControllOnclickEvent.jo.Call("buy",onclickIndex + "#2");
			}
				else if( ControllOnclickEvent.channelId == 5 ){//浙江电信的所有商品通用这条
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().wordWrapWidth = 488;
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().transform.localScale = new Vector3(1.3f,1.3f,1f);
					// Lookups here use ControllOnclickEvent's arrays but FightingResultControll's
					// page index, with the same 3 × page + slot layout.
					SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = 
						"尊敬的用户，您即将购买的是\n游戏名:贪吃联盟" +
						"\n道具名:"+ControllOnclickEvent.shopName[3*FightingResultControll.shopPageIndex + onclickIndex]
						+"   道具数量:1" +
						"\n服务提供商:远山示例网络" +
						"\n资费说明:需要花费"+ControllOnclickEvent.shopPrice[3*FightingResultControll.shopPageIndex + onclickIndex]+"00点(即消费"+ControllOnclickEvent.shopPrice[3*FightingResultControll.shopPageIndex + onclickIndex]+"元人民币)"+
						"\n点击确认按钮确认购买";
			}
			
			else if (ControllOnclickEvent.channelId == 7)
			{
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().wordWrapWidth = 488;
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().transform.localScale = new Vector3(1.3f,1.3f,1f);
					// Same page-0 offset of one as the role UI branch; this text has no service
					// provider line.
					if(FightingResultControll.shopPageIndex == 0)
					{
						SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = 
							"尊敬的用户，您即将购买的是\n游戏名:贪吃联盟" +
								"\n道具名:"+ControllOnclickEvent.shopName[3*FightingResultControll.shopPageIndex + onclickIndex+1]
									+"   道具数量:1" +
									"\n资费说明:需要花费"+ControllOnclickEvent.shopPrice[3*FightingResultControll.shopPageIndex + onclickIndex+1]+"元人民币"+
									"\n点击确认按钮确认购买";
					}
					else {
						SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = 
							"尊敬的用户，您即将购买的是\n游戏名:贪吃联盟" +
								"\n道具名:"+ControllOnclickEvent.shopName[3*FightingResultControll.shopPageIndex + onclickIndex]
									+"   道具数量:1" +
									"\n资费说明:需要花费"+ControllOnclickEvent.shopPrice[3*FightingResultControll.shopPageIndex + onclickIndex]+"元人民币"+
									"\n点击确认按钮确认购买";
					}
					
				}
				else if (ControllOnclickEvent.channelId == 9)
				{
					SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().wordWrapWidth = 488;
					SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().transform.localScale = new Vector3(1.3f,1.3f,1f);
					
					// As in the role UI branch, the text is fixed and does not depend on the
					// clicked slot or page.
					SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = 
							"尊敬的用户，您即将购买的是\n游戏名:贪吃联盟" +
							"\n道具名:大型礼包   道具数量:1" +
							"\n服务提供商:星河示例工作室" +
							"\n资费说明:需要花费30元人民币"+
							"\n点击确认按钮确认购买";
				}
		}
		
		// Channel 3 has already handed the purchase to jo.Call, so it gets no title, no button
		// label and no confirmation window.
		if( ControllOnclickEvent.channelId !=3 ){
			
			SecondaryConfirmationWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = "商场购买";
			SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "购  买";
			// Invoke finds the method by this string name, so renaming showSeconConfirWindow
			// silently stops the window from appearing.
			Invoke("showSeconConfirWindow" , 0.3f);
		}
	}
	void showSeconConfirWindow(){
		// isRoleUIShop is read when the delayed call runs, 0.3 seconds after the click, not at the
		// moment of the click.
		if(ControllOnclickEvent.isRoleUIShop == true )
		{
			ControllOnclickEvent.showScaleWindow(SecondaryConfirmationWindow , ControllOnclickEvent.SecondaryConfirWindowIndex);
			
		}else
		{
			FightingResultControll.showScaleWindow(SecondaryConfirmationWindow , FightingResultControll.SecondaryConfirWindowIndex);
			
		}
	}
}
