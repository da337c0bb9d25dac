/*
 * Collects a user name and password, runs the asynchronous login of LoginViewModel and, on
 * success, exposes the opened session's MainViewModel and raises LogInSucc. The user name and the
 * offline-first choice start from the view model's stored user. The installation's server, company
 * and site are shown for reference. While the login runs, the inputs are disabled and the session
 * manager's progress messages are shown. On failure the error is shown and the password is
 * selected for another try.
 */
using System;
using System.Windows.Forms;
using WeighbridgeModule.Model;
using WeighbridgeModule.Utils;
using WeighbridgeModule.ViewModel;

namespace WeighbridgeModule
{
    /// <summary>
    /// The sign-in panel laid over the main window until a user has logged in.
    /// </summary>
    public partial class LoginForm : UserControl
    {
        private readonly FormLogger m_formLogger = new FormLogger("LoginForm");
        private readonly LoginViewModel _viewModel = new LoginViewModel();

        public LoginForm()
        {
            InitializeComponent();

            txtUserName.Text = _viewModel.User.UserName;
            chkOfflineAuthenticateFirst.Checked = _viewModel.User.OfflineAuthenticateFirst;
            labServer.Text = Program.InstallationSettings.ServerUrl;
            labCompany.Text = Program.InstallationSettings.Company;
            // Without a site name only the site number is shown; with one, the number is followed
            // by the quoted name.
            labSite.Text = string.IsNullOrWhiteSpace(Program.InstallationSettings.ScaleSiteName)
                ? Program.InstallationSettings.SiteNumber
                : string.Format("{0} \"{1}\"", Program.InstallationSettings.SiteNumber, Program.InstallationSettings.ScaleSiteName);

            m_formLogger.AttachButtonLogging(this);
        }

        /// <summary>
        /// The session of the user who logged off before; null at start-up.
        /// </summary>
        internal Session PrevSession { get; set; }

        /// <summary>
        /// The view model of the session that the login opened.
        /// </summary>
        internal MainViewModel MainViewModel { get; private set; }

        public event EventHandler LogInSucc;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Focus goes to the password when a user name is already filled in.
            ActiveControl = string.IsNullOrEmpty(txtUserName.Text) ? txtUserName : txtPassword;
        }

        private async void btnLogin_Click(object sender, EventArgs e)
        {
            SetInputEnabled(false);
            labError.Text = string.Empty;
            labProgress.Text = "Logging in...";
            _viewModel.OfflineAuthenticateFirst = chkOfflineAuthenticateFirst.Checked;

            // The handler is attached only for this login and removed in finally, so a login that
            // throws does not leave it attached.
            SessionManager.Instance.LoginProgressChanged += SessionManager_LoginProgressChanged;
            LoginAsyncResult result;
            try
            {
                result = await _viewModel.LoginAsync(txtUserName.Text, txtPassword.Text);
            }
            finally
            {
                SessionManager.Instance.LoginProgressChanged -= SessionManager_LoginProgressChanged;
            }

            // On success the inputs stay disabled and the last progress text stays shown.
            if (result.Result.Succ)
            {
                MainViewModel = result.SessionViewModel;
                LogInSucc?.Invoke(this, EventArgs.Empty);
                return;
            }

            labProgress.Text = string.Empty;
            labError.Text = result.Result.ErrorMessage;
            SetInputEnabled(true);
            txtPassword.Focus();
            txtPassword.SelectAll();
        }

        private void SetInputEnabled(bool enabled)
        {
            txtUserName.Enabled = enabled;
            txtPassword.Enabled = enabled;
            chkOfflineAuthenticateFirst.Enabled = enabled;
            btnLogin.Enabled = enabled;
        }

        private void SessionManager_LoginProgressChanged(object sender, Model.DownloadManager.ProgressChangedEventArgs e)
        {
            labProgress.Text = e.Message;
        }

        private void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Suppresses the key so Enter does not also reach the text box, then logs in as if
                // the button were clicked.
                e.SuppressKeyPress = true;
                btnLogin.PerformClick();
            }
        }
    }
}
