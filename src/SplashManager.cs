/*
 * Runs a splash screen: unless the static once flag is set, it starts loading the Menu scene
 * asynchronously after six seconds. The object survives the scene load and destroys itself once
 * loading finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SplashManager : MonoBehaviour {

	Slider loadingSlider;
	AsyncOperation loading;
	public static bool once;
	void Start(){
		loadingSlider = gameObject.GetComponent<Slider>();
		DontDestroyOnLoad(gameObject);
		if(!once)
		{
			Invoke("load_level",6);
		}
	}
	 // Update is called once per frame
	void Update () 
	{
		if (loading == null) {
			return;
		}
		if(loading.isDone){
			DestroyImmediate(gameObject);
		}
	}

	void load_level()
	{
		loading = Application.LoadLevelAsync("Menu");
		once = false;
	}

}// Splash Manager
