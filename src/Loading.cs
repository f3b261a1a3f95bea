/*
 * Runs the loading scene. Each frame adds one percent to a progress bar while hero animations
 * scroll across the screen, and at 100 it saves the user data and loads the main menu. Awake and
 * Start set the music volume, either from the billing plugin on channel 2 or from the saved user
 * row. Swipe gestures are reduced to a direction string, which the non-loading branch of Update
 * uses to slide a row of three guide images.
 */
using UnityEngine;

public class Loading : MonoBehaviour {
	public tk2dSpriteAnimator[] roleAnimArr;
	tk2dSpriteCollectionData roleData;
	
	public tk2dUIProgressBar progress;
	public tk2dTextMesh progressValueText;
	
	/// <summary>
	/// One hero number per animator, used to build clip names; roleAnimArr must not have more than
	/// eight entries or Update indexes past the end of this array.
	/// </summary>
	private int[] roleId = new int[] {0,1,2,3,4,5,6,7};
	private bool left;
	private bool right;
	private int curImgIndex;
	public tk2dSprite[] leadingImg;
	
	/// <summary>
	/// Only "Left" and "Right" move the images; any other value leaves them still, including the
	/// "stop" that Update writes after a slide.
	/// </summary>
	public string m_Direction = "Stop";
	
	public SwipeRecognizer swipe;
	
	public static AudioSource source;

	private int i;
	
	/// <summary>
	/// Roles move 0.2 units a frame, so a lap from -27 to 27 takes 270 frames; guide images move 2
	/// units a frame.
	/// </summary>
	private float roleStep = 0.2f;
	private float imgStep = 2f;
	private int progressValue;
	
	private bool isShowLoading = true;
	public static bool isUpdate = true;
	void Awake()
	{
		// Billing setup runs only for channel 2 on Android, and Start relies on it having set
		// GameController.musicVolume for that channel.
		if(ControllOnclickEvent.channelId == 2 &&Application.platform == RuntimePlatform.Android)
		{
			CmBillingAndroid.Instance.InitializeApp();
			CheckGameBackgroundMusic();
		}
	}
	
	public static void CheckGameBackgroundMusic()
	{
		// Music and effects are both 0.5 when the plugin reports music on, and both 0 otherwise.
		if(CmBillingAndroid.Instance.IsMusicEnabled())
		{
			GameController.musicVolume = 0.5f;
			GameController.effectVolume = 0.5f;
		}
		else
		{
			GameController.musicVolume = 0f;
			GameController.effectVolume = 0f;
		}
	}
	
	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		swipe.OnGesture += swipe_OnGesture;
		
		// Animator i starts on clip Hero_i, which matches roleId's starting values.
		for(int i=0; i<roleAnimArr.Length; i++)
		{
			roleAnimArr[i].Play("Hero_" + i + "_3_Right");
		}
		source = GameObject.Find("Music").GetComponent<AudioSource>();
		if(ControllOnclickEvent.channelId == 2)
		{
			source.volume = GameController.musicVolume;
		}else{
			// Other channels read the volume from the first row of the saved user table, and that
			// value must parse as a float.
			source.volume = float.Parse(GameController.m_UserInfo.Rows[0]["MusicVolume"].ToString());
		}
		
		if(ControllOnclickEvent.jc == null && ControllOnclickEvent.channelId != 2){
			ControllOnclickEvent.jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			ControllOnclickEvent.jo = ControllOnclickEvent.jc.GetStatic<AndroidJavaObject>("currentActivity");
			
			// The outer check already rules out channel 2, so channel 4 is the only one that skips
			// initDialog here.
			if(ControllOnclickEvent.channelId != 4 && ControllOnclickEvent.channelId != 2){
				ControllOnclickEvent.jo.Call("initDialog", "");
			}
		}
	}

	public static string messgae1;
	void Update () {
		
		if(isShowLoading){
			// One percent per frame, so loading always takes 100 frames however fast the device
			// is.
			progressValue ++;
			progressValueText.text = progressValue + "%";
			progress.Value = progressValue/100f;
			
			Debug.Log("progressValue::::" + progressValue);
			
			if(progressValue >= 100){
				progressValue = 100;
				isShowLoading = false;
				// startGame runs once, because isShowLoading is cleared before it is called.
				startGame();
			}
			for(i=0; i<roleAnimArr.Length; i++ )
			{
				// A role that would pass x 27 jumps back to -27 and changes hero: 0 becomes 6, and
				// 12 becomes 18 and then 4, so ids stay between 0 and 14.
				if(roleAnimArr[i].transform.position.x + roleStep >= 27)
				{
					roleAnimArr[i].transform.position = new Vector3(-27,roleAnimArr[i].transform.position.y,roleAnimArr[i].transform.position.z);
					roleId[i] += 6;
					if(roleId[i] > 14)
					{
						roleId[i] -= 14;
					}
				}
				else{
					roleAnimArr[i].transform.position = new Vector3( roleAnimArr[i].transform.position.x + roleStep, roleAnimArr[i].transform.position.y, roleAnimArr[i].transform.position.z);
				}
				
				roleAnimArr[i].Play("Hero_" + roleId[i] + "_3_Right");
			}
		}else{
			// A left swipe slides the current and next image left until the next one reaches x 0,
			// then snaps it there and advances; index 2 is the last image, so further left swipes
			// do nothing.
			if(m_Direction.Equals("Left") && curImgIndex != 2)
			{
				leadingImg[curImgIndex].transform.position = new Vector3( leadingImg[curImgIndex].transform.position.x - imgStep, leadingImg[curImgIndex].transform.position.y, leadingImg[curImgIndex].transform.position.z);
				leadingImg[curImgIndex + 1].transform.position = new Vector3( leadingImg[curImgIndex + 1].transform.position.x - imgStep, leadingImg[curImgIndex + 1].transform.position.y, leadingImg[curImgIndex + 1].transform.position.z);
				if(leadingImg[curImgIndex + 1].transform.position.x < 0 || leadingImg[curImgIndex + 1].transform.position.x == 0)
				{
					leadingImg[curImgIndex + 1].transform.position = new Vector3( 0, leadingImg[curImgIndex + 1].transform.position.y, leadingImg[curImgIndex + 1].transform.position.z);
					curImgIndex ++ ;
					m_Direction = "stop";
				}
			}
			else if(m_Direction.Equals("Left") && curImgIndex == 2)
			{
				
			}
			else if(m_Direction.Equals("Right") && curImgIndex != 0)
			{
				// Mirrors the left case, moving back toward the previous image and stopping at
				// index 0.
				leadingImg[curImgIndex].transform.position = new Vector3( leadingImg[curImgIndex].transform.position.x + imgStep, leadingImg[curImgIndex].transform.position.y, leadingImg[curImgIndex].transform.position.z);
				leadingImg[curImgIndex - 1].transform.position = new Vector3( leadingImg[curImgIndex - 1].transform.position.x + imgStep, leadingImg[curImgIndex - 1].transform.position.y, leadingImg[curImgIndex - 1].transform.position.z);
				if(leadingImg[curImgIndex - 1].transform.position.x > 0 || leadingImg[curImgIndex - 1].transform.position.x == 0)
				{
					leadingImg[curImgIndex - 1].transform.position = new Vector3( 0, leadingImg[curImgIndex - 1].transform.position.y, leadingImg[curImgIndex - 1].transform.position.z);
					curImgIndex -- ;
					m_Direction = "stop";
				}
			}
		}
	}
	
	//当手机滑动
	void swipe_OnGesture( SwipeGesture gesture)
	{
		// Diagonal swipes count as their horizontal side; Up and Down are stored, but Update does
		// not act on them.
		if(gesture.Direction.ToString() == "Left" || gesture.Direction.ToString() == "Right" || gesture.Direction.ToString() == "Down" || gesture.Direction.ToString() == "Up")
		{
			m_Direction = gesture.Direction.ToString();
		}else if(gesture.Direction.ToString() == "UpperRightDiagonal"){					m_Direction = "Right";
		}else if(gesture.Direction.ToString() == "UpperLeftDiagonal"){					m_Direction = "Left";
		}else if(gesture.Direction.ToString() == "LowerLeftDiagonal"){					m_Direction = "Left";
		}else if(gesture.Direction.ToString() == "LowerRightDiagonal"){					m_Direction = "Right";
		}
	}
	
	//开始游戏
	private void startGame(){
		
		Debug.Log("startGame...........");
		
		GameController.SaveUserInfo();
		
		// Only when the flag is "0" does a temporary object play the button sound; it is destroyed
		// once the clip's length has passed.
		if(GameController.isNewUser.Equals("0"))
		{
			GameObject go = new GameObject("AudioPlayer");
			AudioSource source = (AudioSource)go.AddComponent("AudioSource");
			source.clip = (Resources.Load("Audio/button")) as AudioClip;
			source.volume = GameController.effectVolume;
			source.Play();
			Object.Destroy(go,source.clip.length);
		}
		
		// Makes MainMenu open on the main panel rather than the hero panel.
		MainMenu.showUIIndex = MainMenu.showMainMenuUI;
		Application.LoadLevel("mainMenu");
	}
	
	//接受android消息
	private void messgae(string str){
		
		// Being private, this method can only be reached by name, for example through Unity's
		// messaging; the static field keeps the last value across scene loads.
		messgae1 = str;
	}
}
