using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loading bar of the object named "SliderMgr": loads a scene by build index in the background
/// while the slider follows the load.
/// </summary>
public class sliderMgr : MonoBehaviour
{
    public Slider loading_Slider;                // loading bar, hidden until a load starts
    AsyncOperation loading;                      // the load under way

    public void enableSlider(int level)
    {
        loading_Slider.gameObject.SetActive(true);
        loading = Application.LoadLevelAsync(level);
    }

    void Update()
    {
        if (loading != null)
        {
            loading_Slider.value = loading.progress;
        }
    }
}
