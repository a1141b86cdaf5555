using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu's plane store. It shows the cash ("health_Index", the amount the level gates check),
/// credits it, and shows the chosen plane.
/// </summary>
public class Store_Manager : MonoBehaviour
{
    public static Store_Manager instance;
    public static int plane_number = 0;          // chosen plane, flown by Game_Manager

    public Text cash_Text;                       // "CASH: n"
    public GameObject[] planes;                  // one object a plane

    void Awake()
    {
        instance = this;
    }

    public void plane_price_refresh()
    {
        cash_Text.text = "CASH: " + PlayerPrefs.GetInt("health_Index");
    }

    public void Update_Cash(int amount)
    {
        PlayerPrefs.SetInt("health_Index", PlayerPrefs.GetInt("health_Index") + amount);
        PlayerPrefs.Save();
        plane_price_refresh();
    }

    public void active_plane_acessaries()
    {
        for (int i = 0; i < planes.Length; i++)
        {
            planes[i].SetActive(i == plane_number);
        }
    }

    public void enable_plane_OnBack()
    {
        active_plane_acessaries();
    }
}
