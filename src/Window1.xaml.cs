/*
 * Main application window that routes the user between eight content panels and sets up the app's
 * identity, settings, registration state and update checks. The constructor derives the title,
 * registry key and app-data folder, then shows a blocking splash. Window_Loaded reads the settings
 * from the registry, which decide whether an automatic update check runs and whether the window
 * starts maximized, then picks either the register panel or normal use from the registration
 * state. The update check runs on a BackgroundWorker that writes shared fields; its completion
 * handler reads them on the UI thread and decides whether to show the update panel. On close,
 * settings are written back to the same registry key.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using System.ComponentModel;

using System.Xml;
using System.Reflection;
using System.Diagnostics;
using Microsoft.Win32;


namespace MusicDVD
{
	public partial class Window1 : System.Windows.Window
    {
        //################################################################################################
        public RegSys oRegSys;
        /// <summary>
        /// Maximum demo days handed to RegSys in Window_Loaded together with the trial limit below.
        /// </summary>
        private int g_iMaxDemoDays;
        /// <summary>
        /// Trial-day limit passed to RegSys; the registration texts read it back through
        /// RegSys.MaxTrialDays.
        /// </summary>
        private int g_iMaxTrialDays = 30;

        /// <summary>
        /// Per-user app-data folder for this app, built in the constructor and ending in a
        /// backslash so file names can be appended directly.
        /// </summary>
        public string g_sAppTempPath;
        public string g_sOutputPath;
        public string g_sAppTitle;
        public string g_sAppCompany;
        /// <summary>
        /// Registry path under HKEY_CURRENT_USER shared by LoadSettings and SaveSettings.
        /// </summary>
        public string g_sAppRegKey;

        /// <summary>
        /// A new worker is created for each check, both the automatic one in Window_Loaded and the
        /// manual one in ShowUpdate.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bgUpdater;
        /// <summary>
        /// Written by bgUpdater_DoWork on a worker thread and read in bgUpdater_RunWorkerCompleted;
        /// only the manual path passes it on to the update panel.
        /// </summary>
        private UpdateState m_eUpdateState;
        /// <summary>
        /// Set only by ShowUpdate and cleared once its result has been shown, so an automatic check
        /// stays silent when no update exists.
        /// </summary>
        private bool m_bManualUpdate;
        private bool m_bUpdateAvailable;
        private string m_sUpdateUrl;
        /// <summary>
        /// Starts at -1 and is passed to the update panel along with the update URL.
        /// </summary>
        private int m_iRemainingUpdateDays = -1;
        /// <summary>
        /// Location of the update definition and product id, both handed to the update checker's
        /// Init.
        /// </summary>
        private string sUpdateINI = "http://updates.bluepeak.example/software/musicdvd.ini";
        private string sUpdatePID = "music_dvd_3";

        /// <summary>
        /// Result of the last update check; the update panel receives it so a manual check can also
        /// report that nothing newer exists.
        /// </summary>
        public enum UpdateState
        {
            NoVersionFound = 0,
            NoNewVersionFound = 1,
            NewVersionFound = 2
        }

        //Constructor
        public Window1()
        {
            InitializeComponent();

            #region paths definitions
            // The window title and every derived path come from the assembly's title attribute, so
            // renaming the assembly title moves the registry key and the data folder.
            AssemblyTitleAttribute oAssemblyTitleAttribute = (AssemblyTitleAttribute) Attribute.GetCustomAttribute(
                Assembly.GetExecutingAssembly(), 
                typeof(AssemblyTitleAttribute));
            g_sAppTitle = oAssemblyTitleAttribute.Title;
            g_sAppCompany = "Bluepeak Labs";
            // Combined with HKEY_CURRENT_USER by the settings methods, so settings are stored per
            // user.
            g_sAppRegKey = "Software\\Bluepeak Labs\\" + g_sAppTitle;
            // The roaming application-data folder gets company and title subfolders appended,
            // giving a path of the form AppData\company\title\.
            g_sAppTempPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            g_sAppTempPath += "\\" + g_sAppCompany + "\\" + g_sAppTitle + "\\";
            #endregion

            #region load smartupdate parameter
            sUpdateINI = "http://updates.bluepeak.example/software/musicdvd.ini";
            sUpdatePID = "music_dvd_3";
            #endregion

                this.Title = g_sAppTitle;            
            #region register software
            RegistryKey key = Registry.CurrentUser.OpenSubKey(g_sAppRegKey);
            #endregion

            #region Splash
            // Runs inside the constructor, so the main window cannot appear until the splash's
            // two-second wait has finished.
            ShowSplash();
            #endregion


        }


		//Show the splash
		private void ShowSplash()
		{			
			// The splash is shown and closed on the UI thread, and the Sleep below blocks all
			// input and rendering during the wait.
			wndSplash splash = new wndSplash();
			splash.Show();
			//let the splash render before the UI thread waits
			splash.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(delegate { }));
			// Invoking an empty delegate at Background priority makes the dispatcher first process
			// the queued work of higher priority, such as layout and render, so the splash is
			// drawn before this thread sleeps.
			System.Threading.Thread.Sleep(2000);
			//Close the window from the technical view
			splash.Close();
		}



        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Must run first: the automatic-update and start-maximized checks further down read
            // checkboxes that LoadSettings fills.
            LoadSettings();

            // Registration state is computed from the demo and trial limits;
            // refreshRegistrationDialog later reads remaining and overall days from this same
            // object.
            oRegSys = new RegSys(g_iMaxDemoDays, g_iMaxTrialDays);
            RegSys.RegStates state = oRegSys.RegState;

            if (state == RegSys.RegStates.REGISTERED)
            {
                controlRegister.Visibility = Visibility.Hidden;
                controlStart.btnRegister.Visibility = Visibility.Collapsed;
            }
            else
            {
                // The Start button stays disabled until ShowStart re-enables it, so an
                // unregistered user passes through the register panel first.
                controlNavigation.btnOpenStart.IsEnabled = false;
                refreshRegistrationDialog(state);
                ShowRegister();
            }

            // Automatic checks leave m_bManualUpdate false, so the completion handler only
            // switches panels when an update exists.
            if (controlSettings.checkBoxAutoUpdate.IsChecked == true)
            {
                //do the check for updates ...
                bgUpdater = new System.ComponentModel.BackgroundWorker();
                bgUpdater.DoWork += new DoWorkEventHandler(bgUpdater_DoWork);
                bgUpdater.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgUpdater_RunWorkerCompleted);
                bgUpdater.RunWorkerAsync();
            }

            if (controlSettings.checkBoxStartMaximized.IsChecked == true)
            {
                WindowState = System.Windows.WindowState.Maximized;
            }

            // The burn and audio-convert panels are initialised here, after the registration and
            // update decisions.
            controlAudioConvert.InitControl();
            controlBurn.InitControl();
        }



        //#################################################################################################
        private void LoadSettings()
        {
            //check if the AppPath already exsits...
            try
            {
                // If the key or either value is missing, OpenSubKey or GetValue yields null and
                // the Int32 cast throws, which sends control to the catch block.
                RegistryKey key = Registry.CurrentUser.OpenSubKey(g_sAppRegKey);

                // AutoStart is the stored flag for the start-maximized checkbox, not for launching
                // with Windows; 1 means checked and any other number means unchecked.
                int iAutoStart = (Int32)key.GetValue("AutoStart");
                int iAutoUpdate = (Int32)key.GetValue("AutoUpdate");
                key.Close();

                // ##############################################################
                //nach dem Start maximiert starten
                if (iAutoStart == 1)
                {
                    controlSettings.checkBoxStartMaximized.IsChecked = true;
                }
                else
                {
                    controlSettings.checkBoxStartMaximized.IsChecked = false;
                }

                // ##############################################################
                //automatisch nach Updates suchen
                if (iAutoUpdate == 1)
                {
                    controlSettings.checkBoxAutoUpdate.IsChecked = true;
                }
                else
                {
                    controlSettings.checkBoxAutoUpdate.IsChecked = false;
                }

            }
            catch
            {
                // First run or damaged settings: the key is created and seeded with whatever the
                // checkboxes currently show, as DWORD 1 or 0, so the next start reads valid
                // values.
                RegistryKey key = Registry.CurrentUser.CreateSubKey(g_sAppRegKey);

                if (controlSettings.checkBoxStartMaximized.IsChecked == true)
                {
                    key.SetValue("AutoStart", 1, RegistryValueKind.DWord);
                }
                else
                {
                    key.SetValue("AutoStart", 0, RegistryValueKind.DWord);
                }

                if (controlSettings.checkBoxAutoUpdate.IsChecked == true)
                {
                    key.SetValue("AutoUpdate", 1, RegistryValueKind.DWord);
                }
                else
                {
                    key.SetValue("AutoUpdate", 0, RegistryValueKind.DWord);
                }
                key.Close();
            }            
        }

        //#################################################################################################
        private void SaveSettings()
        {
            //check if the AppPath already exsits...
            RegistryKey key = Registry.CurrentUser.CreateSubKey(g_sAppRegKey);

            // Same value mapping as in LoadSettings, so a saved checkbox state reads back
            // unchanged on the next start.
            if (controlSettings.checkBoxStartMaximized.IsChecked == true)
            {
                key.SetValue("AutoStart", 1, RegistryValueKind.DWord);
            }
            else
            {
                key.SetValue("AutoStart", 0, RegistryValueKind.DWord);
            }

            if (controlSettings.checkBoxAutoUpdate.IsChecked == true)
            {
                key.SetValue("AutoUpdate", 1, RegistryValueKind.DWord);
            }
            else
            {
                key.SetValue("AutoUpdate", 0, RegistryValueKind.DWord);
            }
            key.Close();
        }

        //#################################################################################################
        public void refreshRegistrationDialog(RegSys.RegStates regState)
        {
            // The text file is loaded from the program folder on every call, not from the app-data
            // folder.
            string currdir = AppDomain.CurrentDomain.BaseDirectory;
            currdir = currdir + "MusicDVD.xml";

            XmlDocument oMyDoc = new XmlDocument();

            oMyDoc.Load(currdir);
            XmlElement root = oMyDoc.DocumentElement;

            #region set progress demo day bar
            // The bar runs from 0 to the overall demo days, so with 30 overall and 12 remaining it
            // is 40 percent full.
            controlRegister.progDemoDays.Minimum = 0;
            controlRegister.progDemoDays.Maximum = (double)oRegSys.OverallDemoDays;
            controlRegister.progDemoDays.Value = (double)oRegSys.RemainingDemoDays;
            controlRegister.txt_iRemainingDays.Text = oRegSys.RemainingDemoDays.ToString();
            #endregion

            // Exactly one of the four status texts is made visible per case; REGISTERED has no
            // case, so only the progress bar above changes for it.
            switch (regState)
            {
                case RegSys.RegStates.FREEDEMO:

                    controlRegister.txt_DemoMode.Visibility = Visibility.Visible;
                    controlRegister.txt_DemoExpired.Visibility = Visibility.Hidden;
                    controlRegister.txt_TrialMode.Visibility = Visibility.Hidden;
                    controlRegister.txt_TrialExpired.Visibility = Visibility.Hidden;
                    // Each case reads a format string from an attribute of the Registration
                    // element; here {0} receives the remaining demo days and {1} the maximum trial
                    // days.
                    XmlNode eFreeDemo = root.SelectSingleNode("/mDVD/Registration/@TXT_INFO_DEMOMODE");
                    controlRegister.txt_DemoMode.Text = 
                        String.Format(eFreeDemo.Value, oRegSys.RemainingDemoDays, oRegSys.MaxTrialDays);

                    break;

                case RegSys.RegStates.REGISTEREDDEMO:

                    controlRegister.txt_DemoMode.Visibility = Visibility.Hidden;
                    controlRegister.txt_DemoExpired.Visibility = Visibility.Hidden;
                    controlRegister.txt_TrialMode.Visibility = Visibility.Visible;
                    controlRegister.txt_TrialExpired.Visibility = Visibility.Hidden;
                    XmlNode xRegDemo = root.SelectSingleNode("/mDVD/Registration/@TXT_INFO_TRIALMODE");
                    controlRegister.txt_TrialMode.Text = String.Format(xRegDemo.Value, oRegSys.RemainingDemoDays);

                    break;

                case RegSys.RegStates.FREEDEMO_EXPIRED:

                    controlRegister.txt_DemoMode.Visibility = Visibility.Hidden;
                    controlRegister.txt_DemoExpired.Visibility = Visibility.Visible;
                    controlRegister.txt_TrialMode.Visibility = Visibility.Hidden;
                    controlRegister.txt_TrialExpired.Visibility = Visibility.Hidden;
                    XmlNode eFreeExpired = root.SelectSingleNode("/mDVD/Registration/@TXT_INFO_DEMOEXPIRED");

                    // If the attribute is missing or its format does not fit, the exception is
                    // swallowed and the text keeps its previous content.
                    try
                    {
                        controlRegister.txt_DemoExpired.Text = String.Format(eFreeExpired.Value, oRegSys.MaxTrialDays);
                    }
                    catch { }
                    // In both expired states the continue button is disabled, so the register
                    // panel cannot be left that way.
                    controlRegister.btnContinueDemo.IsEnabled = false;
                    break;

                case RegSys.RegStates.REGISTEREDDEMO_EXPIRED:

                    controlRegister.txt_DemoMode.Visibility = Visibility.Hidden;
                    controlRegister.txt_DemoExpired.Visibility = Visibility.Hidden;
                    controlRegister.txt_TrialMode.Visibility = Visibility.Hidden;
                    controlRegister.txt_TrialExpired.Visibility = Visibility.Visible;
                    XmlNode xRegExpired = root.SelectSingleNode("/mDVD/Registration/@TXT_INFO_TRIALEXPIRED");
                    // The trial-expired text is formatted with the overall demo days rather than
                    // the remaining ones.
                    controlRegister.txt_TrialExpired.Text = String.Format(xRegExpired.Value, oRegSys.OverallDemoDays);
                    controlRegister.btnContinueDemo.IsEnabled = false;
                    break;
            }
        }

        //################################################################################################
        private void btnCheckKey_Click(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        //#################################################################################################
        #region SmartIini functions
        private void bgUpdater_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread, so it only writes fields and leaves every control
            // untouched; the completion handler does the UI work.
            EMUpdateClass.CEMUpdate oCheckMVB = new EMUpdateClass.CEMUpdate();

            oCheckMVB.Init(g_sAppCompany, g_sAppTitle, sUpdateINI, sUpdatePID);

            // A failed check counts as NoVersionFound; on success the three version flags are
            // mapped in order: a new version wins, otherwise an old or current version gives
            // NoNewVersionFound, and no version at all gives NoVersionFound.
            if (oCheckMVB.UpdateCheck() == true)
            {
                if (oCheckMVB.bNewVersionFound == true)
                {
                    m_bUpdateAvailable = true;
                    m_eUpdateState = UpdateState.NewVersionFound;
                    // The download URL is kept for the completion handler, which passes it to the
                    // update panel.
                    m_sUpdateUrl = oCheckMVB.sUpdateUrl;
                }
                else if (((oCheckMVB.bOldVersionFound == true) || (oCheckMVB.bCurVersionFound == true))
                        && (oCheckMVB.bNewVersionFound == false))
                {
                    m_eUpdateState = UpdateState.NoNewVersionFound;
                }
                else if ((oCheckMVB.bOldVersionFound == false) && (oCheckMVB.bCurVersionFound == false)
                        && (oCheckMVB.bNewVersionFound == false)) 
                {
                    m_eUpdateState = UpdateState.NoVersionFound;
                }
            }
            else
            {
                m_eUpdateState = UpdateState.NoVersionFound;
            }
        }

		// completion
        private void bgUpdater_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // BackgroundWorker raises this event on the UI thread that started it, so controls can
            // be changed here.
            if (m_bManualUpdate == false)
            {
                if (m_bUpdateAvailable == true)
                {
                    controlUpdate.InitializeUpdateControl(m_sUpdateUrl, m_iRemainingUpdateDays);
                    MakeVisible(controlUpdate);

                    // The seventh flag marks the update entry, the same position ShowUpdate's
                    // result uses in both branches.
                    controlNavigation.ShowButtons(false, false, false, false, false, false, true, false, false, false);
                    controlNavigation.EnableNavigationButtons(true, false);
                }
            }
            else
            {
                // The manual path always shows the panel and also passes the state so "no version"
                // and "no newer version" can be reported.
                controlUpdate.InitializeUpdateControl(m_sUpdateUrl, m_iRemainingUpdateDays, m_eUpdateState);

                MakeVisible(controlUpdate);

                controlNavigation.ShowButtons(false, false, false, false, false, false, true, false, false, false);
                controlNavigation.EnableNavigationButtons(true, false);

                // Reset after use so the next automatic check falls back to the silent behaviour.
                m_bManualUpdate = false;
            }
        }

        public void runUpdateAndClose(string sUpdateFilePath)
        {
            Process p = new Process();
            p.StartInfo.FileName = sUpdateFilePath;
            try
            {
                // The window closes only after the process has started; on failure the message is
                // shown and the app stays open.
                p.Start();
            }
            catch (Exception ex)
            {
                new wndMessage(ex.Message).ShowDialog();
                return;
            }

            // Closing raises Window_Closing, so the child controls are shut down and settings are
            // saved before the update runs alone.
            Close();
        }
        #endregion                

        //#################################################################################################
        #region block/unblock navigation buttons
        public void MakeVisible(System.Windows.Controls.UserControl myControl)
        {
            // Hiding all eight panels first leaves only the requested one visible when it is one
            // of them.
            controlStart.Visibility = Visibility.Hidden;
            controlAudioConvert.Visibility = Visibility.Hidden;
            controlBurn.Visibility = Visibility.Hidden;
            controlSettings.Visibility = Visibility.Hidden;
            controlUpdate.Visibility = Visibility.Hidden;
            controlAbout.Visibility = Visibility.Hidden;
            controlRegister.Visibility = Visibility.Hidden;
            controlVideoConvert.Visibility = Visibility.Hidden;

            myControl.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Also the only place shown that re-enables the Start button disabled in Window_Loaded for
        /// unregistered users.
        /// </summary>
        public void ShowStart()
        {
            controlNavigation.btnOpenStart.IsEnabled = true;

            MakeVisible(controlStart);

            // All ten flags false: no navigation entry is marked on the start page, and
            // EnableNavigationButtons gets false twice unlike every other view.
            controlNavigation.ShowButtons(false, false, false, false, 
                false, false, false, false, false, false);

            controlNavigation.EnableNavigationButtons(false, false);
        }

        public void ShowAudioCD()
        {
            MakeVisible(controlAudioConvert);
            // The three flags pick the source, with one true per view: media file first, audio CD
            // second, music DVD third.
            controlAudioConvert.SetSourceType(false, true, false);

            // Each view sets one of the ten ShowButtons flags: audio CD 1st, music DVD 2nd, media
            // file 3rd, burn 4th, settings 5th, about 6th, update 7th, register 8th, PSP video
            // 9th, video DVD 10th.
            controlNavigation.ShowButtons(true, false, false, false,
                false, false, false, false, false, false);

            controlNavigation.EnableNavigationButtons(true, false);
        }

        public void ShowMusicDVD()
        {
            MakeVisible(controlAudioConvert);
            controlAudioConvert.SetSourceType(false, false, true);

            controlNavigation.ShowButtons(false, true, false, false, 
                false, false, false, false, false, false);

            controlNavigation.EnableNavigationButtons(true, false);
        }

        public void ShowMediaFile()
        {
            MakeVisible(controlAudioConvert);
            controlAudioConvert.SetSourceType(true, false, false);

            controlNavigation.ShowButtons(false, false, true, false, 
                false, false, false, false, false, false);

            controlNavigation.EnableNavigationButtons(true, false);
        }

        public void ShowBurn()
        {
            MakeVisible(controlBurn);

            controlNavigation.ShowButtons(false, false, false, true, 
                false, false, false, false, false, false);

            controlNavigation.EnableNavigationButtons(true, false);
        }

        public void ShowSettings()
        {
            MakeVisible(controlSettings);

            controlNavigation.ShowButtons(false, false, false, false,
                true, false, false, false, false, false);

            controlNavigation.EnableNavigationButtons(true, false);
        }

        public void ShowUpdate()
        {
            // Set before the worker starts, so the completion handler shows the update panel
            // whatever the result; the panel switch waits until the check ends.
            m_bManualUpdate = true;

            bgUpdater = new System.ComponentModel.BackgroundWorker();
            bgUpdater.DoWork += new DoWorkEventHandler(bgUpdater_DoWork);
            bgUpdater.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgUpdater_RunWorkerCompleted);

            bgUpdater.RunWorkerAsync();
        }

        public void ShowAbout()
        {
            MakeVisible(controlAbout);

            controlNavigation.ShowButtons(false, false, false, false, 
                false, true, false, false, false, false);

            controlNavigation.EnableNavigationButtons(true, false);
        }

        public void ShowRegister()
        {
            MakeVisible(controlRegister);

            controlNavigation.ShowButtons(false, false, false, false,
                false, false, false, true, false, false);

            controlNavigation.EnableNavigationButtons(true, false);
        }
        #endregion

        public void ShowPSPVideo()
        {
            MakeVisible(controlVideoConvert);
            // The video panel uses two source flags: the first for the PSP-video view, the second
            // for the video-DVD view.
            controlVideoConvert.SetSourceType(true,false);

            controlNavigation.ShowButtons(false, false, false, false, 
                false, false, false, false, true, false);

            controlNavigation.EnableNavigationButtons(true, false);
        }

        public void ShowVideoDVD()
        {
            MakeVisible(controlVideoConvert);
            controlVideoConvert.SetSourceType(false, true);

            controlNavigation.ShowButtons(false, false, false, false, 
                false, false, false, false, false, true);

            controlNavigation.EnableNavigationButtons(true, false);
        }
        
        //#################################################################################################
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The conversion controls are closed before settings are saved, and this handler runs
            // for every way the window closes, including runUpdateAndClose.
            controlAudioConvert.CloseControl();
            controlVideoConvert.CloseControl();
            SaveSettings();
        }
    }
}
