/*
 * Singleton that loads game audio on start and changes scenes after a short delay. Each MoveScene_
 * method starts a coroutine by name, which waits and then loads its scene; the select scene waits
 * 2 seconds and the others 0.1 seconds. MoveScene_Game picks one of four stage scenes from the
 * player's league.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;

namespace _KW_
{
	public class Mng_UI : BaseSingleton<Mng_UI> 
	{
        public BannerView AdBanner = null;
        public InterstitialAd AdFullView = null;

        public void Start()
        {
            GameSound.Instance.LoadAudio();
        }

        public void OnApplicationQuit()
        {
            
        }

        public void OnApplicationPause()
        {
            
        }

		void Update()
		{
		}

        #region Move Scene
        public void MoveScene_Select()
        {
            StartCoroutine("CO_MoveScene_Select");
        }

        IEnumerator CO_MoveScene_Select()
        {
            yield return new WaitForSeconds(2.0f);

            Application.LoadLevel("Select");
        }

        public void MoveScene_Main()
        {
            StartCoroutine("CO_MoveScene_Main");
        }
        IEnumerator CO_MoveScene_Main()
        {
            yield return new WaitForSeconds(0.1f);

            Application.LoadLevel("Main");
        }

        /// <summary>
        /// Maps the league to a stage: FRESHMEN to Stage00, SOPHOMORE to Stage01, JUNIOR to Stage02
        /// and SENIOR to Stage03. For example, 600 points gives JUNIOR and so Stage02.
        /// </summary>
        public void MoveScene_Game()
        {
            ENUM_LEAGUE eLeague = BaseSingleton<Mng_Data>.instance.GetLeague();

            if (eLeague == ENUM_LEAGUE.eLEAGUE_FRESHMEN)
                StartCoroutine("CO_MoveScene_Game", "Stage00");
            else if (eLeague == ENUM_LEAGUE.eLEAGUE_SOPHOMORE)
                StartCoroutine("CO_MoveScene_Game", "Stage01");
            else if (eLeague == ENUM_LEAGUE.eLEAGUE_JUNIOR)
                StartCoroutine("CO_MoveScene_Game", "Stage02");
            else
                StartCoroutine("CO_MoveScene_Game", "Stage03");
        }

        IEnumerator CO_MoveScene_Game(string szScene)
        {
            yield return new WaitForSeconds(0.1f);

            Application.LoadLevel(szScene);
        }
        #endregion Move Scene
	}
}
