/*
 * Switches scenes by name from one instance that survives scene loads. Each public Open method
 * resets the time scale and starts a coroutine that waits, loads the scene asynchronously in
 * Single mode, and checks once per frame until it is done. The Slash path waits m_iTimeToOpenTime
 * and shows nothing. The other paths show the loading screen, wait one second, then after the load
 * play a sound, hide the loading screen and close all popups.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class TheSceneManager : MonoBehaviour {

	public static TheSceneManager Instance;

	public float m_iTimeToOpenTime = 0.5f;

	/// <summary>
	/// A copy that Awakes later destroys the earlier one and takes over Instance; DontDestroyOnLoad
	/// keeps whichever copy holds it across loads.
	/// </summary>
	public void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}
		else
		{
			Destroy (Instance.gameObject);
			Instance = this;
		}

		DontDestroyOnLoad (this.gameObject);
	}

	void OnDisable ()
	{
		if (Instance == this) Instance = null;
	}

	public void OpenScene_Slash()
	{
		// WaitForSeconds runs on scaled time, so leaving a paused time scale of 0 would stall the
		// coroutine before the load ever started.
		Time.timeScale = 1;
		StartCoroutine(Slash());
	}

	public void OpenScene_Menu()
	{
		Time.timeScale = 1;
		StartCoroutine(Menu());
	}

	public void OpenScene_LevelSelection()
	{
		Time.timeScale = 1;
		StartCoroutine(LevelSelection());
	}

	public void OpenScnen_Gameplay()
	{
		Time.timeScale = 1;
		StartCoroutine(Gameplay());
	}

	public void OpenScnen_TowerUpgrade()
	{
		Time.timeScale = 1;
		StartCoroutine(TowerUpgrade());
	}



	IEnumerator Slash()
	{
		yield return new WaitForSeconds (m_iTimeToOpenTime);

		// Single mode unloads every open scene and leaves only the loaded one.
		AsyncOperation asyncLoadLevel = SceneManager.LoadSceneAsync("SLASH", LoadSceneMode.Single);
		while (!asyncLoadLevel.isDone)
		{
			print ("Loading the Scene");
			yield return null;
		}
	}

	IEnumerator Menu()
	{		
		// Only Menu guards the popup manager before the load; after the load it is used without a
		// check.
		if(ThePopUpManager.Instance)
			ThePopUpManager.Instance.ShowScreen_LoadingIn ();		

		yield return new WaitForSeconds (1);
		AsyncOperation asyncLoadLevel = SceneManager.LoadSceneAsync("MENU", LoadSceneMode.Single);
		while (!asyncLoadLevel.isDone)
		{
			print ("Loading the Scene");
			yield return null;
		}

		// This runs only after the new scene is loaded, so the sound and popup calls reach
		// managers that are present in it.
		TheAudioManager.Instance_So.Sound_OpenScene ();

		ThePopUpManager.Instance.ShowScreen_LoadingOut ();
		ThePopUpManager.Instance.TuronOffAllPopup ();
	}

	IEnumerator LevelSelection()
	{
		ThePopUpManager.Instance.ShowScreen_LoadingIn ();

		yield return new WaitForSeconds (1);
		AsyncOperation asyncLoadLevel = SceneManager.LoadSceneAsync("LEVELSELECTION", LoadSceneMode.Single);
		while (!asyncLoadLevel.isDone)
		{
			print ("Loading the Scene");
			yield return null;
		}

		TheAudioManager.Instance_So.Sound_OpenScene ();

		ThePopUpManager.Instance.ShowScreen_LoadingOut ();
		ThePopUpManager.Instance.TuronOffAllPopup ();
	}

	IEnumerator Gameplay()
	{
		ThePopUpManager.Instance.ShowScreen_LoadingIn ();

		yield return new WaitForSeconds (1);
		AsyncOperation asyncLoadLevel = SceneManager.LoadSceneAsync("GAMEPLAY", LoadSceneMode.Single);
		while (!asyncLoadLevel.isDone)
		{
			print ("Loading the Scene");
			yield return null;
		}

		TheAudioManager.Instance_So.Sound_OpenScene ();

		ThePopUpManager.Instance.ShowScreen_LoadingOut ();
		ThePopUpManager.Instance.TuronOffAllPopup ();
	}

	IEnumerator TowerUpgrade()
	{
		ThePopUpManager.Instance.ShowScreen_LoadingIn ();

		yield return new WaitForSeconds (1);
		AsyncOperation asyncLoadLevel = SceneManager.LoadSceneAsync("TOWERUPGRADE", LoadSceneMode.Single);
		while (!asyncLoadLevel.isDone)
		{
			print ("Loading the Scene");
			yield return null;
		}

		TheAudioManager.Instance_So.Sound_OpenScene ();

		ThePopUpManager.Instance.ShowScreen_LoadingOut ();
		ThePopUpManager.Instance.TuronOffAllPopup ();
	}

	public string CurrentScene()
	{
		Scene _curScene = SceneManager.GetActiveScene();
		return _curScene.name;
	}

}
