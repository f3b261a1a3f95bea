/*
 * Handles the buttons of a paged guide window held in ControllOnclickEvent.loadingWidow, whose
 * children loading1 to loading9 are the pages. Each Next handler hides its own page and shows the
 * following one, so one page stays visible as long as the window starts with only loading1 active.
 * Leaving the guide marks the user as no longer new, saves, and destroys the window.
 */
using UnityEngine;

public class LoadingOnclickEvent : MonoBehaviour {
	
	//退出新手引导
	private void eixtBtn(){
		
		// Setting "1" before saving persists the flag, so Loading.startGame, which plays its sound
		// only for "0", skips it afterwards.
		GameController.isNewUser = "1";
		GameController.SaveUserInfo();
		
		//关闭窗口
		Destroy(ControllOnclickEvent.loadingWidow);
	}
	
	/// <summary>
	/// Find returns null for a child name that does not exist, and calling GetComponent on that
	/// throws, so these page names must match the scene exactly.
	/// </summary>
	private void loading1NextBtnOnclick(){
		
		ControllOnclickEvent.loadingWidow.transform.Find("loading1").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		ControllOnclickEvent.loadingWidow.transform.Find("loading2").GetComponent<tk2dSprite>().gameObject.SetActive(true);
	}
	
	private void loading2NextBtnOnclick(){
		
		ControllOnclickEvent.loadingWidow.transform.Find("loading2").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		ControllOnclickEvent.loadingWidow.transform.Find("loading3").GetComponent<tk2dSprite>().gameObject.SetActive(true);
	}
	
	private void loading3NextBtnOnclick(){
			
		ControllOnclickEvent.loadingWidow.transform.Find("loading3").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		ControllOnclickEvent.loadingWidow.transform.Find("loading4").GetComponent<tk2dSprite>().gameObject.SetActive(true);
	}
	
	private void loading4NextBtnOnclick(){
			
		ControllOnclickEvent.loadingWidow.transform.Find("loading4").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		ControllOnclickEvent.loadingWidow.transform.Find("loading5").GetComponent<tk2dSprite>().gameObject.SetActive(true);
	}
	
	private void loading5NextBtnOnclick(){
			
		ControllOnclickEvent.loadingWidow.transform.Find("loading5").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		ControllOnclickEvent.loadingWidow.transform.Find("loading6").GetComponent<tk2dSprite>().gameObject.SetActive(true);
	}
	
	private void loading6NextBtnOnclick(){
			
		ControllOnclickEvent.loadingWidow.transform.Find("loading6").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		ControllOnclickEvent.loadingWidow.transform.Find("loading7").GetComponent<tk2dSprite>().gameObject.SetActive(true);
	}
	
	private void loading7NextBtnOnclick(){
			
		ControllOnclickEvent.loadingWidow.transform.Find("loading7").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		ControllOnclickEvent.loadingWidow.transform.Find("loading8").GetComponent<tk2dSprite>().gameObject.SetActive(true);
	}
	
	/// <summary>
	/// This handler shows loading9, and no handler hides it, so that page stays until eixtBtn
	/// destroys the whole window.
	/// </summary>
	private void loading8NextBtnOnclick(){
			
		ControllOnclickEvent.loadingWidow.transform.Find("loading8").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		ControllOnclickEvent.loadingWidow.transform.Find("loading9").GetComponent<tk2dSprite>().gameObject.SetActive(true);
	}
}
