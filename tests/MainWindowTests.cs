/*
 * Drives the main window through its own controls. Each test builds a MainForm inside UI.Run and
 * signs in as the user demo by filling the login form's text boxes and clicking its button. It
 * then checks what the controls show. WithMainWindow disposes the form, disconnects devices and
 * logs off the session even when a test fails.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using WeighbridgeModule.ViewModel;
using Xunit;

namespace WeighbridgeModule.Tests
{
    /// <summary>
    /// The main window as Program creates it, driven through its own controls under Xvfb, against the server stand-in.
    /// </summary>
    public class MainWindowTests : TestData, IClassFixture<WastedgeServer>
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the installation settings point at the
        /// shared fixture's server before every test.
        /// </summary>
        public MainWindowTests(WastedgeServer server)
        {
            Program.InstallationSettings.ServerUrl = server.Url;
        }

        /// <summary>
        /// Shows the main window, operates it, then closes it and lets its session settle.
        /// </summary>
        private static void WithMainWindow(Action<MainForm> operate)
        {
            UI.Run(() =>
            {
                var form = new MainForm();
                form.Show();
                try
                {
                    operate(form);
                }
                finally
                {
                    // The view model is taken before Dispose so that its session can still be
                    // logged off and settled afterwards. It stays null when sign-in is refused,
                    // and then LogOff and Settle are skipped.
                    MainViewModel vm = form.ViewModel;
                    form.Dispose();
                    Device.Instance.DisconnectAll();
                    if (vm != null)
                    {
                        vm.LogOff();
                        WastedgeServer.Settle(vm.Session);
                    }
                }
            });
        }

        private static LoginForm SignIn(MainForm form, string password)
        {
            // Single throws unless the main form holds exactly one LoginForm among its direct
            // controls.
            LoginForm login = form.Controls.OfType<LoginForm>().Single();
            UI.Field<TextBox>(login, "txtUserName").Text = "demo";
            UI.Field<TextBox>(login, "txtPassword").Text = password;
            UI.Field<Button>(login, "btnLogin").PerformClick();
            return login;
        }

        [Fact]
        public void SignInListsTheDownloadedTicketsAndTheTruckFilterNarrowsThem()
        {
            WithMainWindow(form =>
            {
                SignIn(form, "demo");
                var list = UI.Field<ListView>(form, "listViewTickets");
                // The counts, one ticket before btnShowCompleted is clicked and two after, rest on
                // the tickets in the server's seed data.
                UI.Pump(() => list.VirtualListSize == 1);

                UI.Field<ToolStripButton>(form, "btnShowCompleted").PerformClick();
                UI.Pump(() => list.VirtualListSize == 2);

                var box = UI.Field<ToolStripTextBox>(form, "txtTruckNum");
                Assert.True(box.Width > 0, "The truck box can't be typed into.");
                box.Text = "T200";
                UI.Pump(() => list.VirtualListSize == 1);
                // The list is virtual, so the form supplies Items[0] on request. After filtering
                // on T200, it must be ticket 10000002.
                Assert.Equal("10000002", list.Items[0].Text);
            });
        }

        [Fact]
        public void LogOffShowsTheLoginFormAgain()
        {
            WithMainWindow(form =>
            {
                SignIn(form, "demo");
                UI.Pump(() => form.ViewModel != null);

                // The answer is registered before the menu click, so it is in place when a
                // MessageBoxForm opens during log-off. It then clicks that box's Yes button.
                UI.Answer("MessageBoxForm", box => UI.Click(box, "Yes"));
                UI.Field<ToolStripMenuItem>(form, "logOffToolStripMenuItem").PerformClick();

                UI.Pump(() => form.Controls.OfType<LoginForm>().Any(e => e.Visible));
            });
        }

        [Fact]
        public void WrongPasswordShowsItsMessage()
        {
            WithMainWindow(form =>
            {
                var error = UI.Field<Label>(SignIn(form, "wrong"), "labError");
                UI.Pump(() => error.Text.Length > 0);
                Assert.Contains("Unauthorized", error.Text);
                Assert.Null(form.ViewModel);
            });
        }
    }
}
