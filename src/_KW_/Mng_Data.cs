/*
 * Keeps client-wide player data and settings in a singleton. It holds the identity strings and
 * client version sent at login and registration, the user handle, match rule values and a sound
 * flag. Start loads the sound flag from PlayerPrefs, and SetSoundState saves it each time it
 * changes. The league helpers map the handle's point total onto four tiers, and the nation helper
 * maps a country code to a sprite name.
 */
using UnityEngine;

namespace _KW_
{
	public class Mng_Data : BaseSingleton<Mng_Data> 
    {
		public string		m_szGoogleMarketURL = "market://details?id=com.rallalor.TableTennis";
		/// <summary>
		/// Sent as the first field of both the login and the registration request by Mng_Network.
		/// </summary>
		public int			m_nVersion = 5;
		public string		m_szUUID = string.Empty;
		public string		m_szGCMID = string.Empty;
		public string		m_szPhoneNo = string.Empty;
		public string		m_szNation = string.Empty;
		public NetUserHandle m_UserHandle = new NetUserHandle();

        // rule
        public int m_nWinSet = 3;
        public int m_nWinScore = 11;

        // Sound
        public bool m_bSoundOn = true;

        public bool m_bFirst = true;

		void Start()
		{
			OpenOptionFile();
		}

        public void SaveOptionFile()
        {
            // Stored as an int, 1 for on and 0 for off, because PlayerPrefs has no boolean type.
            PlayerPrefs.SetInt("SOUNDONOFF", m_bSoundOn ? 1 : 0);
        }

        public void OpenOptionFile()
        {
            // A missing key reads as 1, so sound is on until SetSoundState has saved a 0.
            int nRet = PlayerPrefs.GetInt("SOUNDONOFF", 1);
            if (nRet == 1)
                m_bSoundOn = true;
            else
                m_bSoundOn = false;
        }

        /// <summary>
        /// Sets the flag and saves it right away, so the choice survives a restart.
        /// </summary>
        public void SetSoundState(bool bOn)
        {
            m_bSoundOn = bOn;
            SaveOptionFile();
        }

		#region Container
        /// <summary>
        /// Reads the point total through the singleton instance. Below 100 gives FRESHMEN, below
        /// 500 gives SOPHOMORE, below 2000 gives JUNIOR and anything else gives SENIOR; for
        /// example, 450 points gives SOPHOMORE. GetLeagueNameByUser repeats these limits, so both
        /// must change together.
        /// </summary>
        public ENUM_LEAGUE GetLeague()
        {
            if (BaseSingleton<Mng_Data>.instance.m_UserHandle.m_nPoint < 100)
                return ENUM_LEAGUE.eLEAGUE_FRESHMEN;
            else if (BaseSingleton<Mng_Data>.instance.m_UserHandle.m_nPoint < 500)
                return ENUM_LEAGUE.eLEAGUE_SOPHOMORE;
            else if (BaseSingleton<Mng_Data>.instance.m_UserHandle.m_nPoint < 2000)
                return ENUM_LEAGUE.eLEAGUE_JUNIOR;
            else
                return ENUM_LEAGUE.eLEAGUE_SENIOR;
        }

        /// <summary>
        /// Any value other than the first three tiers, including an out-of-range enum value, gives
        /// SENIOR.
        /// </summary>
        public string GetLeagueName(ENUM_LEAGUE eLeague)
        {
            if (eLeague == ENUM_LEAGUE.eLEAGUE_FRESHMEN)
                return "FRESHMEN";
            else if (eLeague == ENUM_LEAGUE.eLEAGUE_SOPHOMORE)
                return "SOPHOMORE";
            else if (eLeague == ENUM_LEAGUE.eLEAGUE_JUNIOR)
                return "JUNIOR";
            else
                return "SENIOR";
        }

        public string GetLeagueNameByUser()
        {
            if (BaseSingleton<Mng_Data>.instance.m_UserHandle.m_nPoint < 100)
                return "FRESHMEN";
            else if (BaseSingleton<Mng_Data>.instance.m_UserHandle.m_nPoint < 500)
                return "SOPHOMORE";
            else if (BaseSingleton<Mng_Data>.instance.m_UserHandle.m_nPoint < 2000)
                return "JUNIOR";
            else
                return "SENIOR";
        }
        #endregion Container

        public string GetMyNationSpriteName()
        {
            return GetNationSpriteName(m_szNation);
        }

        /// <summary>
        /// Compares two-letter codes exactly and case-sensitively. Anything else, including
        /// lowercase codes and the empty default of m_szNation, gives Nation_OP.
        /// </summary>
        public string GetNationSpriteName(string szNation)
        {
            if (szNation == "AR")
                return "Nation_AR";
            else if (szNation == "AU")
                return "Nation_AU";
            else if (szNation == "BR")
                return "Nation_BR";
            else if (szNation == "CA")
                return "Nation_CA";
            else if (szNation == "CN")
                return "Nation_CN";
            else if (szNation == "DE")
                return "Nation_DE";
            else if (szNation == "ES")
                return "Nation_ES";
            else if (szNation == "FR")
                return "Nation_FR";
            else if (szNation == "GB")
                return "Nation_GB";
            else if (szNation == "HK")
                return "Nation_HK";
            else if (szNation == "ID")
                return "Nation_ID";
            else if (szNation == "IN")
                return "Nation_IN";
            else if (szNation == "IT")
                return "Nation_IT";
            else if (szNation == "JP")
                return "Nation_JP";
            else if (szNation == "KR")
                return "Nation_KR";
            else if (szNation == "MY")
                return "Nation_MY";
            else if (szNation == "PH")
                return "Nation_PH";
            else if (szNation == "PK")
                return "Nation_PK";
            else if (szNation == "RU")
                return "Nation_RU";
            else if (szNation == "TH")
                return "Nation_TH";
            else if (szNation == "TR")
                return "Nation_TR";
            else if (szNation == "US")
                return "Nation_US";
            else if (szNation == "VN")
                return "Nation_VN";
            else if (szNation == "TW")
                return "Nation_TW";
            else
                return "Nation_OP";
        }
	}
}
