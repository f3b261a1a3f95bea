/*
 * Drives the menu windows' slide, scale and fade animations, role creation and the requests to the
 * game server, as one part of the ControllOnclickEvent class. showWindow and showScaleWindow pick
 * the current window and set static flags, eixtWindow and exitScaleWindow switch those flags, and
 * each Update frame moves, scales or fades that window until it reaches its rest point and clears
 * the flag. creadRoleOnclick stores a new user identity, opens the loading screen and then asks
 * for version info. The server methods post form fields and wait for the reply. They split the
 * '#'-separated text into fields of the class and hand the results to the UI through
 * exitNetWaiting, rankInitListItemInfo or the confirm window.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;//正则表达式的引用
using System;

/**
 * 首页 UI回调处理
 */
public partial class ControllOnclickEvent : MonoBehaviour {
    /// <summary>
    /// Holds one ranking record exactly as received: all four values stay strings and are filled by
    /// position from one comma-separated record in parseRankInfo.
    /// </summary>
    private class rankBean
    {
        public String rankId;
        public String iconId;
        public String name;
        public String score;
    }

    /**
	 * 创建角色
	 */
	private void creadRoleOnclick(){
		// Reads the nickname typed into the TextInput child. An empty name returns without any
		// message, while a name that WordsInfo.checkWord flags gets a toast instead.
		string nickName = creadRoleWindow.transform.Find("TextInput").GetComponent<tk2dUITextInput>().Text;
		if(nickName.Length<1){
			return;
        }
        //检查是否为非法命名
        if (WordsInfo.checkWord(nickName))
        {
            showToast("用户名非法");
            return;
        } 
        // The identity fields are set before SaveUserInfo so the saved record includes them. The
        // Imei is a fresh GUID in "N" format, 32 hex digits without hyphens, and RegTime uses
        // local time.
        GameController.m_NickName = nickName;
        GameController.m_Imei = System.Guid.NewGuid().ToString("N");
        GameController.m_RegTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        creadRoleWindow.gameObject.SetActive(false);
		GameController.SaveUserInfo();
		//游戏关卡初始化
		shelterSprite.gameObject.SetActive(false);
		// The loading prefab is created and then parented under the camera's middle-centre anchor.
		// Setting parent keeps the world position, so localPosition is reset afterwards to put it
		// at the anchor with z -2.
		loadingWidow = (GameObject)Instantiate (Resources.Load ("Prefab/loading"),new Vector3(0,0,-2),Quaternion.identity);
		loadingWidow.transform.parent = GameObject.Find("tk2dCamera0").transform.Find("tk2dUIManager/Anchor (MiddleCenter)").transform;
		loadingWidow.transform.localPosition = new Vector3 (0,0,-2);
		// The next button reports to the object named control and also calls startGameBtnOnclick
		// directly when clicked.
		loadingWidow.transform.Find("loading9/nextBtn").GetComponent<tk2dUIItem>().sendMessageTarget = GameObject.Find("control") ;
		loadingWidow.transform.Find("loading9/nextBtn").GetComponent<tk2dUIItem>().OnClick += startGameBtnOnclick;

		// Runs last, after the loading screen exists; verUpdate returns at once unless
		// Loading.isUpdate is set.
		verUpdate();//获取版本更新信息
	}

    /// <summary>
    /// Runs at most one window animation per frame from an else-if chain: slide up, slide down,
    /// scale up, scale down, then menu fade in or out. Because the fade branches come last, a
    /// fade-out requested by showWindow waits until the window's slide has finished. The role
    /// bobbing further down runs regardless of that chain.
    /// </summary>
    void Update()
    {
        if (upWindow)
        {
            // Decrementing here and re-incrementing below while the window is still low keeps the
            // speed constant. Once the window passes the threshold, the speed drops by one each
            // frame, with a floor of 1 so the window always arrives. Example for the set window:
            // starting at -58 with speed 10, it moves 9 per frame to -49, -40, -31, -22, then 8,
            // 7, 6, 5, 4, 3 to reach 11, which is clamped to 10.
            windowSpeed--;
            if (windowSpeed == 0)
            {
                windowSpeed = 1;
            }
            curWindow.transform.position = new Vector3(curWindow.transform.position.x, curWindow.transform.position.y + windowSpeed, curWindow.transform.position.z);
            // Each case pairs a threshold below which the speed is held with a rest height where
            // the slide stops.
            switch (curWindowIndex)
            {
                case setWindowIndex:
                    if (curWindow.transform.position.y < -30)
                    {
                        windowSpeed++;
                    }
                    if (curWindow.transform.position.y >= 10)
                    {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, 10, curWindow.transform.position.z);
                        upWindow = false;

                    }
                    break;
                case aboutWindowIndex:
                    if (curWindow.transform.position.y < -40)
                    {
                        windowSpeed++;
                    }
                    if (curWindow.transform.position.y >= 0)
                    {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, 0, curWindow.transform.position.z);
                        upWindow = false;

                    }
                    break;
                case challengeWindowIndex:
                    if (curWindow.transform.position.y < -43)
                    {
                        windowSpeed++;
                    }
                    if (curWindow.transform.position.y >= -3)
                    {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, -3, curWindow.transform.position.z);
                        upWindow = false;

                    }
                    break;
                case helpWindowIndex:
                    if (curWindow.transform.position.y < -30)
                    {
                        windowSpeed++;
                    }
                    if (curWindow.transform.position.y >= 10)
                    {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, 10, curWindow.transform.position.z);
                        upWindow = false;
                    }
                    break;
                case msgWindowIndex:
                    if (curWindow.transform.position.y < -30)
                    {
                        windowSpeed++;
                    }
                    if (curWindow.transform.position.y >= 10)
                    {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, 10, curWindow.transform.position.z);
                        upWindow = false;
                    }
                    break;
                case shopWindowIndex:
                    if (curWindow.transform.position.y < -40)
                    {
                        windowSpeed++;
                    }
                    if (curWindow.transform.position.y >= 0)
                    {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, 0, curWindow.transform.position.z);
                        upWindow = false;
                    }
                    break;
                case creadRoleWindowIndex:
                    if (curWindow.transform.position.y < -30)
                    {
                        windowSpeed++;
                    }
                    if (curWindow.transform.position.y >= 10)
                    {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, 10, curWindow.transform.position.z);
                        upWindow = false;

                    }
                    break;
                case SecondaryConfirWindowIndex:
                    if (curWindow.transform.position.y < -40)
                    {
                        windowSpeed++;
                    }
                    if (curWindow.transform.position.y >= 0)
                    {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, 0, curWindow.transform.position.z);
                        upWindow = false;

                    }
                    break;
                case heroInfoWindowIndex:
                    if (curWindow.transform.position.y < -40)
                    {
                        windowSpeed++;
                    }
                    if (curWindow.transform.position.y >= 0)
                    {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, 0, curWindow.transform.position.z);
                        upWindow = false;

                    }
                    break;
                case rankTaskChengjiuWindowIndex:
                    if (curWindow.transform.position.y < -40)
                    {
                        windowSpeed++;
                    }
                    if (curWindow.transform.position.y >= 0)
                    {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, 0, curWindow.transform.position.z);
                        upWindow = false;

                    }
                    break;
                case rankWindowIndex:
                    if (curWindow.transform.position.y < -40)
                    {
                        windowSpeed++;
                    }
                    if (curWindow.transform.position.y >= 0)
                    {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, 0, curWindow.transform.position.z);
                        upWindow = false;

                    }
                    break;
                case taskTiaoguoWindowIndex:
                    if (curWindow.transform.position.y < -40)
                    {
                        windowSpeed++;
                    }
                    if (curWindow.transform.position.y >= 0)
                    {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, 0, curWindow.transform.position.z);
                        upWindow = false;
                    }
                    break;
                case ToastWindowIndex:
                    if (curWindow.transform.position.y < -40)
                    {
                        windowSpeed++;
                    }
                    if (curWindow.transform.position.y >= 0)
                    {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, 0, curWindow.transform.position.z);
                        upWindow = false;
                    }
                    break;
            }

        }
        else if (downWindow)
        {
            // The speed carries over from the slide-up and grows by one each frame, so the window
            // accelerates downward. Example: from the set window's rest at 10 with speed 3, it
            // falls 4, 5, ... 12 per frame and reaches -62 after nine frames. It is then clamped
            // to -58 and hidden.
            windowSpeed++;
            curWindow.transform.position = new Vector3(curWindow.transform.position.x, curWindow.transform.position.y - windowSpeed, curWindow.transform.position.z);
            // Each rest height here equals the start height showWindow uses for that index, so the
            // next opening starts where this closing ended.
            switch (curWindowIndex)
            {
                case setWindowIndex:
                    if (curWindow.transform.position.y <= -58)
                    {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, -58, curWindow.transform.position.z);
                        downWindow = false;
                        curWindow.gameObject.SetActive(false);

                    }
                    break;
                case aboutWindowIndex:
                    if (curWindow.transform.position.y <= -62)
                    {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, -62, curWindow.transform.position.z);
                        downWindow = false;
                        curWindow.gameObject.SetActive(false);

                    }
                    break;
                case helpWindowIndex:
                    if (curWindow.transform.position.y <= -62)
                    {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, -62, curWindow.transform.position.z);
                        downWindow = false;
                        curWindow.gameObject.SetActive(false);
                    }
                    break;
                case challengeWindowIndex:
                    if (curWindow.transform.position.y <= -73)
                    {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, -73, curWindow.transform.position.z);
                        downWindow = false;
                        curWindow.gameObject.SetActive(false);
                    }
                    break;
                case msgWindowIndex:
                    if (curWindow.transform.position.y <= -58)
                    {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, -58, curWindow.transform.position.z);
                        downWindow = false;
                        curWindow.gameObject.SetActive(false);
                    }
                    break;
                case shopWindowIndex:
                    if (curWindow.transform.position.y <= -70)
                    {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, -70, curWindow.transform.position.z);
                        downWindow = false;
                        curWindow.gameObject.SetActive(false);
                    }
                    break;
                case creadRoleWindowIndex:
                    if (curWindow.transform.position.y <= -58)
                    {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, -58, curWindow.transform.position.z);
                        downWindow = false;
                        curWindow.gameObject.SetActive(false);
                    }
                    break;
                case SecondaryConfirWindowIndex:
                    if (curWindow.transform.position.y <= -58)
                    {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, -58, curWindow.transform.position.z);
                        downWindow = false;
                        // The confirm window stays active after sliding down when the current
                        // confirm type is upNoMoneyWindow; any other type is hidden.
                        if (curSecondConfirm != upNoMoneyWindow)
                        {
                            curWindow.gameObject.SetActive(false);
                        }
                    }
                    break;
                case heroInfoWindowIndex:
                    if (curWindow.transform.position.y <= -70)
                    {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, -70, curWindow.transform.position.z);
                        downWindow = false;
                        curWindow.gameObject.SetActive(false);
                    }
                    break;
                case rankTaskChengjiuWindowIndex:
                    if (curWindow.transform.position.y <= -70)
                    {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, -70, curWindow.transform.position.z);
                        downWindow = false;
                        curWindow.gameObject.SetActive(false);
                    }
                    break;
                case rankWindowIndex:
                    if (curWindow.transform.position.y <= -70)
                    {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, -70, curWindow.transform.position.z);
                        downWindow = false;
                        curWindow.gameObject.SetActive(false);
                    }
                    break;
                case taskTiaoguoWindowIndex:
                    if (curWindow.transform.position.y <= -58)
                    {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, -58, curWindow.transform.position.z);
                        downWindow = false;
                        curWindow.gameObject.SetActive(false);
                    }
                    break;
                case ToastWindowIndex:
                    if (curWindow.transform.position.y <= -58)
                    {
                        curWindow.transform.position = new Vector3(curWindow.transform.position.x, -58, curWindow.transform.position.z);
                        downWindow = false;
                        curWindow.gameObject.SetActive(false);
                    }
                    break;
            }
        }
        else if (scaleBig)
        {
            // Scale grows 0.02 per frame from showScaleWindow's 0.75 and reaches 1 after 13 frames
            // (0.99 after 12, then clamped).
            scaleNum += 0.02f;
            if (scaleNum >= 1)
            {
                scaleNum = 1;
                scaleBig = false;
            }
            curWindow.transform.localScale = new Vector3(scaleNum, scaleNum, 1);
        }
        else if (scaleSmall)
        {
            // Shrinks by 0.02 per frame and hides the window once it reaches 0.75, the same size
            // showScaleWindow starts from.
            scaleNum -= 0.02f;
            if (scaleNum <= 0.75f)
            {
                scaleNum = 0.75f;
                scaleSmall = false;
                curWindow.gameObject.SetActive(false);

            }
            curWindow.transform.localScale = new Vector3(scaleNum, scaleNum, 1);
        }
        else if (fadeOn)
        {
            // Alpha rises 0.05 per frame and is full after 20 frames. The same alpha goes to the
            // menu sprite and its five button labels, which are looked up by name every frame.
            fadeNum += 0.05f;
            if (fadeNum >= 1)
            {
                fadeNum = 1;
                fadeOn = false;
            }
            menuWindowColor.a = fadeNum;
            menuWindow.color = menuWindowColor;
            menuTextColor.a = fadeNum;
            menuWindow.transform.Find("aboutBtn").GetComponent<tk2dTextMesh>().color = menuTextColor;
            menuWindow.transform.Find("fankuiBtn").GetComponent<tk2dTextMesh>().color = menuTextColor;
            menuWindow.transform.Find("helpBtn").GetComponent<tk2dTextMesh>().color = menuTextColor;
            menuWindow.transform.Find("rankBtn").GetComponent<tk2dTextMesh>().color = menuTextColor;
            menuWindow.transform.Find("setBtn").GetComponent<tk2dTextMesh>().color = menuTextColor;
        }
        else if (fadeOff)
        {
            // The same fade in reverse; the menu is deactivated only when alpha reaches 0.
            fadeNum -= 0.05f;
            if (fadeNum <= 0)
            {
                fadeNum = 0;
                fadeOff = false;
                menuWindow.gameObject.SetActive(false);
            }
            menuWindowColor.a = fadeNum;
            menuWindow.color = menuWindowColor;
            menuTextColor.a = fadeNum;
            menuWindow.transform.Find("aboutBtn").GetComponent<tk2dTextMesh>().color = menuTextColor;
            menuWindow.transform.Find("fankuiBtn").GetComponent<tk2dTextMesh>().color = menuTextColor;
            menuWindow.transform.Find("helpBtn").GetComponent<tk2dTextMesh>().color = menuTextColor;
            menuWindow.transform.Find("rankBtn").GetComponent<tk2dTextMesh>().color = menuTextColor;
            menuWindow.transform.Find("setBtn").GetComponent<tk2dTextMesh>().color = menuTextColor;
        }

        // Bobs the role sprite while roleMainUI is active and the tools UI is not shown.
        if (!MainMenu.isShowToolsUI && roleMainUI.gameObject.activeSelf)
        {
            if (isRoleUp)
            {
                // Each leg restarts the step at 0.14 and shrinks it by 0.003 per frame down to
                // 0.005, so the sprite starts fast and eases toward each turning point. The steps
                // from 0.137 down to 0.005 add up to about 3.2, the height of the swing.
                roleUpDownStep -= 0.003f;
                if(roleUpDownStep<=0.005f){
                    roleUpDownStep = 0.005f;
                }
                RoleUpDownDistance += roleUpDownStep;
                if (RoleUpDownDistance >= 3.2f)
                {
                    isRoleUp = false;
                    roleUpDownStep = 0.14f;
                }
            }
            else
            {
                roleUpDownStep -= 0.003f;
                if (roleUpDownStep <= 0.005f)
                {
                    roleUpDownStep = 0.005f;
                }
                RoleUpDownDistance -= roleUpDownStep;
                if (RoleUpDownDistance <= 0.0f)
                {
                    isRoleUp = true;
                    roleUpDownStep = 0.14f;
                }
            }
            // The offset is added to the fixed base roleSpriteY rather than to the current y, so
            // the sprite moves between the base and roughly 3.2 above it.
            roleSprite.transform.position = new Vector3(roleSprite.transform.position.x, roleSpriteY + RoleUpDownDistance, roleSprite.transform.position.z);
        }
    }

    /// <summary>
    /// Opens a window with a slide-up. The previous window is hidden at once without animation, and
    /// a menu that is visible or fading in is switched to fade out. The other animation flags are
    /// cleared so Update runs only the slide. The window is placed at its index's start height,
    /// except the role-creation window, which starts wherever it already is.
    /// </summary>
    public static void showWindow(tk2dSprite window, int index)
    {
        if (curWindow != null)
        {
            curWindow.gameObject.SetActive(false);
        }
        if (fadeOn || fadeNum == 1)
        {
            fadeOff = true;
            fadeOn = false;
        }
        // Speed 10 together with Update's per-frame decrement gives the steady 9 units per frame
        // traced there.
        windowSpeed = 10;
        upWindow = true;
        downWindow = false;
        scaleBig = false;
        scaleSmall = false;
        curWindow = window;
        curWindowIndex = index;
        switch (index)
        {
            case setWindowIndex:
                curWindow.transform.position = new Vector3(curWindow.transform.position.x, -58, curWindow.transform.position.z);
                break;
            case aboutWindowIndex:
                curWindow.transform.position = new Vector3(curWindow.transform.position.x, -62, curWindow.transform.position.z);
                break;
            case helpWindowIndex:
                curWindow.transform.position = new Vector3(curWindow.transform.position.x, -62, curWindow.transform.position.z);
                break;
            case msgWindowIndex:
                curWindow.transform.position = new Vector3(curWindow.transform.position.x, -58, curWindow.transform.position.z);
                break;
            case shopWindowIndex:
                curWindow.transform.position = new Vector3(curWindow.transform.position.x, -70, curWindow.transform.position.z);
                break;
            case creadRoleWindowIndex:
                break;
            case SecondaryConfirWindowIndex:
                curWindow.transform.position = new Vector3(curWindow.transform.position.x, -58, curWindow.transform.position.z);
                break;
            case heroInfoWindowIndex:
                curWindow.transform.position = new Vector3(curWindow.transform.position.x, -70, curWindow.transform.position.z);
                break;
            case rankTaskChengjiuWindowIndex:
                curWindow.transform.position = new Vector3(curWindow.transform.position.x, -70, curWindow.transform.position.z);
                break;
            case challengeWindowIndex:
                curWindow.transform.position = new Vector3(curWindow.transform.position.x, -73, curWindow.transform.position.z);
                break;
            case rankWindowIndex:
                curWindow.transform.position = new Vector3(curWindow.transform.position.x, -70, curWindow.transform.position.z);
                break;
            case taskTiaoguoWindowIndex:
                curWindow.transform.position = new Vector3(curWindow.transform.position.x, -58, curWindow.transform.position.z);
                break;
            case ToastWindowIndex:
                curWindow.transform.position = new Vector3(curWindow.transform.position.x, -58, curWindow.transform.position.z);
                break;
        }
        // Activated last, after position and flags are set, so the first Update frame starts from
        // the start height.
        curWindow.gameObject.SetActive(true);
    }

    /// <summary>
    /// Only starts the slide-down, and Update hides the window once it reaches its rest height. The
    /// speed left over from the slide-up is reused as the starting speed.
    /// </summary>
    public static void eixtWindow()
    {
        downWindow = true;
        upWindow = false;
        scaleBig = false;
        scaleSmall = false;
        switch (curWindowIndex)
        {
            case setWindowIndex:
                break;
            case aboutWindowIndex:
                break;
            case helpWindowIndex:
                break;
            case msgWindowIndex:
                break;
            case shopWindowIndex:
                break;
            case challengeWindowIndex:
                break;
            case creadRoleWindowIndex:
                break;
            case SecondaryConfirWindowIndex:
                break;
            case heroInfoWindowIndex:
                break;
            case rankTaskChengjiuWindowIndex:
                break;
            case rankWindowIndex:
                break;
            case taskTiaoguoWindowIndex:
                break;
            case ToastWindowIndex:
                break;
        }
    }
    /// <summary>
    /// Works like showWindow, but the window grows in place from 0.75 instead of sliding, and its
    /// position is left unchanged.
    /// </summary>
    public static void showScaleWindow(tk2dSprite window, int index)
    {
        if (curWindow != null)
        {
            curWindow.gameObject.SetActive(false);
        }
        if (fadeOn || fadeNum == 1)
        {
            fadeOff = true;
            fadeOn = false;
        }
        scaleBig = true;
        upWindow = false;
        downWindow = false;
        scaleSmall = false;
        curWindow = window;
        curWindowIndex = index;
        // The scale is applied before activation, so the window first appears at 0.75.
        scaleNum = 0.75f;
        curWindow.transform.localScale = new Vector3(scaleNum, scaleNum, 1);
        curWindow.gameObject.SetActive(true);
    }

    /// <summary>
    /// Starts the shrink that Update finishes by hiding the window.
    /// </summary>
    public static void exitScaleWindow()
    {
        scaleSmall = true;
        upWindow = false;
        downWindow = false;
        scaleBig = false;
        switch (curWindowIndex)
        {
            case unlockWindowIndex:
                break;
            case shopWindowIndex:
                // For the shop window, the Info text gets wrap width 422 and scale 1.5 as it
                // closes.
                curWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().wordWrapWidth = 422;
                curWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().transform.localScale = new Vector3(1.5f,1.5f,1);
                break;
        }

    }

    /// <summary>
    /// Coroutine that yields until the request finishes. Both outcomes call exitNetWaiting, but
    /// netIsConnect is cleared only when the request succeeds.
    /// </summary>
    IEnumerator GET(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            Debug.Log("error is :" + www.error);
            exitNetWaiting();
        }
        else
        {
            Debug.Log("request ok : " + www.text);
            netIsConnect = false;
            exitNetWaiting();
        }
    }

    /**
     * 获取版本更新信息
     */
    void verUpdate()
    {
        // Runs once per set flag: Loading.isUpdate is cleared before the request, so later calls
        // return at once even if this request fails.
        if (!Loading.isUpdate) {
            return;
        }
        Loading.isUpdate = false;
		//POST  方式
		string urlStr="http://203.0.113.4:3001/tclmupdate"; 
        // Posts the version and terminal code, then polls isDone in a loop, so the calling frame
        // waits until the reply arrives.
        WWWForm wwwf = new WWWForm();
        wwwf.AddField("Ver", GameController.m_Ver); 
        wwwf.AddField("TerminalCode", GameController.m_TerminalCode);
        WWW localWWW = new WWW(urlStr, wwwf);
        while (!localWWW.isDone) { }
        if (localWWW.error != null)
        { //报错
            Debug.Log("error:::");
        }
        else
        {
            Debug.Log("getData:::" + localWWW.text);
            // A reply starting with -1 or containing "error" means there is no update. Any other
            // body is stored whole in updateUrl and opens the confirm window with the updateApk
            // type. Example: "-1" does nothing.
            if(!(localWWW.text=="-1"||localWWW.text.Equals("-1")||localWWW.text.StartsWith("-1")||localWWW.text.Contains("error"))){
                updateUrl = localWWW.text;
                curSecondConfirm = updateApk;
                showSecondConfirmWindow();
            }
        }
    }

    void getRankInfo()
    {
        //POST  方式
        string urlStr = "http://203.0.113.4:3001/tclmpaihang";
        WWWForm wwwf = new WWWForm();
        // rankTime and rankType are sent in string form, and the Imei from role creation
        // identifies the player.
        wwwf.AddField("Time", rankTime + string.Empty);
        wwwf.AddField("ChallengeMode", rankType + string.Empty);
        wwwf.AddField("Imei", GameController.m_Imei);
        WWW localWWW = new WWW(urlStr, wwwf);
        while (!localWWW.isDone) { }
        // On error only a log line is written, and the ranking list is not rebuilt.
        if (localWWW.error != null)
        { //报错
            Debug.Log("error:::");
        }
        else
        {
            //解析数据数据如下//服务器返回列表以#分割，自己用户数据以#结尾,列表数据以@
            //我的排名信息以自己的ID开头，如果排名在前5则后面以#结尾<br />
            //排名前5的数据直接返回<br />
            //我的排名信息以自己的ID开头，如果排名未进入前5则后面以#结尾<br />
            //进入前5排名的数据直接返回<br />
            parseRankInfo(localWWW.text);
            Debug.Log("scuess:::" + localWWW.text);
        }
    }

    void parseRankInfo(String str)
    {
        // Both results are reset first, so a reply missing either part leaves that part null
        // instead of keeping old data. rankInitListItemInfo is called at the end in every case.
        myRankInfo = null;
        rankInfo = null;
        // Part 0 is the player's own record and part 1 the list, with records separated by @ and
        // fields by commas. Parts of two characters or fewer count as absent. The separators are
        // not regex metacharacters, so Regex.Split acts as a plain split. Example:
        // "5,2,A,900#1,3,B,2000@2,1,C,1800" gives own rank 5 with score 900 and a two-entry list.
        string[] dataArr = Regex.Split(str, "#", RegexOptions.IgnoreCase);
        //解析用户自己排名信息
        if (dataArr.Length > 0 && dataArr[0].Length > 2)
        {
            String[] detailsArr = Regex.Split(dataArr[0], ",", RegexOptions.IgnoreCase);
            myRankInfo = new rankBean();
            // Fields are read by position as rank, icon, name and score, so each record needs at
            // least four comma-separated values.
            myRankInfo.rankId = detailsArr[0];
            myRankInfo.iconId = detailsArr[1];
            myRankInfo.name = detailsArr[2];
            myRankInfo.score = detailsArr[3];
        }

        //解析用户自己排名信息完毕
        //解析排名列表
        if (dataArr.Length > 1 && dataArr[1].Length > 2)
        {
            String[] rankDataArr = Regex.Split(dataArr[1], "@", RegexOptions.IgnoreCase);
            rankInfo = new rankBean[rankDataArr.Length];
            for (int i = 0; i < rankDataArr.Length; i++)
            {
                String[] detailsArr = Regex.Split(rankDataArr[i], ",", RegexOptions.IgnoreCase);
                rankInfo[i] = new rankBean();
                rankInfo[i].rankId = detailsArr[0];
                rankInfo[i].iconId = detailsArr[1];
                rankInfo[i].name = detailsArr[2];
                rankInfo[i].score = detailsArr[3];
            }
        }
        rankInitListItemInfo();
    }

    /// <summary>
    /// Requests the challenge leaderboard for this Imei. On success parseChallengeInfo stores the
    /// fields and ends the waiting state itself, so exitNetWaiting runs on each path.
    /// </summary>
    void getChallengeInfo() {
        //POST  方式
        string urlStr = "http://203.0.113.4:3001/tclmfindleader";
        WWWForm wwwf = new WWWForm();
        wwwf.AddField("Imei", GameController.m_Imei);
        WWW localWWW = new WWW(urlStr, wwwf);
        while (!localWWW.isDone) { }
        if (localWWW.error != null)
        { //报错
            Debug.Log("error:::");
            exitNetWaiting();
        }
        else
        {
            Debug.Log("getData:::" + localWWW.text);
            parseChallengeInfo(localWWW.text);
        }
    }

    void parseChallengeInfo(string str) {
        // Expected layout is header#name,score#day,hour,minute,second#current rank#best rank#flag.
        // Example: "H#N,500#0,0,23,59#7#3#1" gives top score 500 by N, a countdown of 23 hours 59
        // minutes, rank 7 and best rank 3.
        String[] dataArr = Regex.Split(str, "#", RegexOptions.IgnoreCase);

        // A reply with fewer than six parts ends the waiting state but leaves every field and
        // netIsConnect as they were.
        if (dataArr.Length < 6)
        {
            exitNetWaiting();
            return;
        }
        //服务器端返回排行榜头信息ID
        challengeHeaderId = dataArr[0];
        //当前用户在排行榜中的名次
        curRankId = dataArr[3];
        //用户所获得过的历史最高排名
        historyMaxRankId = dataArr[4]; 
        //是否甩手,1 可以带技能,2 禁止带技能 
        isFree = dataArr[5]; 

        // Part 1 is split into the name and score of the current top score.
        String[] maxScoreStr = Regex.Split(dataArr[1], ",", RegexOptions.IgnoreCase);
        challengeMaxScoreName = maxScoreStr[0];
        challengeMaxScore = maxScoreStr[1];

        //服务器下轮排行活动开始的倒计时，为空时表示正在排行活动进行中<br />
        //显示进度条，提示活动进行中 剩余时间，时间格式0，0，23，59 显示23小时59分钟，活动剩余时间<br />
        String[] leftTimeStr = Regex.Split(dataArr[2], ",", RegexOptions.IgnoreCase);
        // The countdown is kept as four strings, in day, hour, minute, second order.
        surplusDay = leftTimeStr[0];
        surplusHour = leftTimeStr[1];
        surplusMinutes = leftTimeStr[2];
        surplusSecond = leftTimeStr[3];
        // netIsConnect is cleared only after every field has been parsed.
        netIsConnect = false;
        exitNetWaiting();
    }

}
