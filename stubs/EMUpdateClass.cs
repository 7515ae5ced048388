// Stand-in for the maker's update-check library, which is not part of this project.
// It downloads the update INI, reads the program's section and compares its version
// with the running program's version.
using System;
using System.IO;
using System.Net;
using System.Reflection;

namespace EMUpdateClass
{
    public class CEMUpdate
    {
        public bool bNewVersionFound;
        public bool bOldVersionFound;
        public bool bCurVersionFound;
        public string sUpdateUrl;

        private string m_sIniUrl;
        private string m_sPid;

        public void Init(string sCompany, string sTitle, string sIniUrl, string sPid)
        {
            m_sIniUrl = sIniUrl;
            m_sPid = sPid;
        }

        public bool UpdateCheck()
        {
            string sIni;
            try
            {
                using (WebClient oClient = new WebClient())
                {
                    sIni = oClient.DownloadString(m_sIniUrl);
                }
            }
            catch
            {
                return false;
            }

            string sVersion = null;
            string sUrl = null;
            bool bInSection = false;
            using (StringReader oReader = new StringReader(sIni))
            {
                string sLine;
                while ((sLine = oReader.ReadLine()) != null)
                {
                    sLine = sLine.Trim();
                    if (sLine.StartsWith("["))
                    {
                        bInSection = String.Equals(sLine, "[" + m_sPid + "]", StringComparison.OrdinalIgnoreCase);
                        continue;
                    }
                    int iEquals = sLine.IndexOf('=');
                    if (!bInSection || iEquals < 0)
                        continue;

                    string sName = sLine.Substring(0, iEquals).Trim();
                    string sValue = sLine.Substring(iEquals + 1).Trim();
                    if (String.Equals(sName, "Version", StringComparison.OrdinalIgnoreCase))
                        sVersion = sValue;
                    else if (String.Equals(sName, "URL", StringComparison.OrdinalIgnoreCase))
                        sUrl = sValue;
                }
            }

            Version oIniVersion;
            if (!Version.TryParse(sVersion, out oIniVersion))
                return true;

            int iCompare = oIniVersion.CompareTo(Assembly.GetEntryAssembly().GetName().Version);
            if (iCompare > 0)
            {
                bNewVersionFound = true;
                sUpdateUrl = sUrl;
            }
            else if (iCompare == 0)
            {
                bCurVersionFound = true;
            }
            else
            {
                bOldVersionFound = true;
            }
            return true;
        }
    }
}
