/*
 * Toggles a pause menu: each click swaps which of two object groups is active and freezes or
 * resumes game time, and the next click reverses it. Start forces the unpaused layout: hideMenu
 * objects active, unhideMenu objects inactive and timeScale 1. hide records which side is showing.
 */
using UnityEngine;

public class GamePlayMenuButton : MonoBehaviour
{
    public bool hide = false;

    public GameObject[] hideMenu;
    public GameObject[] unhideMenu;

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < hideMenu.Length; ++i)
        {
            hideMenu[i].gameObject.SetActive(true);
        }

        for (int i = 0; i < unhideMenu.Length; ++i)
        {
            unhideMenu[i].gameObject.SetActive(false);
        }

        hide = false;
        Time.timeScale = 1f;
    }

    public void MenuButtonClickPross()
    {
		GameSound.Instance.PlayEffectSound(GameSound.EFFECT_SOUND_TYPE.BtnClick);
        // With hide false, the groups flip and Time.timeScale goes to 0, which stops time-scaled
        // updates and WaitForSeconds; the else branch restores a scale of 1.
        if (hide == false)
        {
            for (int i = 0; i < hideMenu.Length; ++i)
            {
                hideMenu[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < unhideMenu.Length; ++i)
            {
                unhideMenu[i].gameObject.SetActive(true);
            }

            hide = true;
            Time.timeScale = 0f;
            Debug.Log("메뉴 숨김 완료!");
        }
        else
        {
            for (int i = 0; i < hideMenu.Length; ++i)
            {
                hideMenu[i].gameObject.SetActive(true);
            }

            for (int i = 0; i < unhideMenu.Length; ++i)
            {
                unhideMenu[i].gameObject.SetActive(false);
            }

            hide = false;
            Time.timeScale = 1f;
            Debug.Log("메뉴 보이기 완료!");
        }
    }
}
