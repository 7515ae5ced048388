// Stand-in for the maker's registration library, which is not part of this project.
// It counts the free demo days for real from the date of the first start, kept in the
// current user's registry, and refuses every key: the key check is the maker's and is
// not rebuilt here.
using System;
using System.Globalization;
using Microsoft.Win32;

namespace MusicDVD
{
    public class RegSys
    {
        public enum RegStates
        {
            REGISTERED,
            FREEDEMO,
            REGISTEREDDEMO,
            FREEDEMO_EXPIRED,
            REGISTEREDDEMO_EXPIRED
        }

        public enum KeyType
        {
            DEMOKEY,
            FULLKEY,
            INVALID
        }

        private const string sRegKey = "Software\\Bluepeak Labs\\MusicDVD";
        private const string sFirstStartValue = "FirstStart";
        private const string sDateFormat = "yyyy-MM-dd";

        private int m_iMaxDemoDays;
        private int m_iMaxTrialDays;
        private DateTime m_dtFirstStart;

        public RegSys(int iMaxDemoDays, int iMaxTrialDays)
        {
            m_iMaxDemoDays = iMaxDemoDays;
            m_iMaxTrialDays = iMaxTrialDays;

            RegistryKey key = Registry.CurrentUser.CreateSubKey(sRegKey);
            object oFirstStart = key.GetValue(sFirstStartValue);

            if (oFirstStart == null)
            {
                m_dtFirstStart = DateTime.Today;
                key.SetValue(sFirstStartValue, m_dtFirstStart.ToString(sDateFormat, CultureInfo.InvariantCulture));
            }
            else if (!DateTime.TryParseExact(oFirstStart as string, sDateFormat, CultureInfo.InvariantCulture,
                DateTimeStyles.None, out m_dtFirstStart))
            {
                // an unreadable date counts as a demo that ended long ago
                m_dtFirstStart = DateTime.MinValue;
            }
        }

        public RegStates RegState
        {
            get { return RemainingDemoDays > 0 ? RegStates.FREEDEMO : RegStates.FREEDEMO_EXPIRED; }
        }

        public int OverallDemoDays
        {
            get { return m_iMaxDemoDays; }
        }

        public int RemainingDemoDays
        {
            get
            {
                // a first start in the future gives no extra days
                int iDaysUsed = Math.Max(0, (DateTime.Today - m_dtFirstStart).Days);
                return Math.Max(0, m_iMaxDemoDays - iDaysUsed);
            }
        }

        public int MaxTrialDays
        {
            get { return m_iMaxTrialDays; }
        }

        public KeyType registerKey(string sKey)
        {
            return KeyType.INVALID;
        }
    }
}
