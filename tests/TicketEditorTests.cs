using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using WeighbridgeModule.Config.Scale;
using WeighbridgeModule.Model;
using WeighbridgeModule.TicketEditorViews;
using WeighbridgeModule.ViewModel;
using Xunit;

namespace WeighbridgeModule.Tests
{
    /// <summary>
    /// The ticket editor driven through its own controls, under Xvfb.
    /// </summary>
    public class TicketEditorTests : SignedInTestData
    {
        public TicketEditorTests(WastedgeServer server)
            : base(server)
        {
        }

        private static void ShowAndClose(TicketViewModel vm, System.Action<TicketEditor> operate)
        {
            UI.Run(() =>
            {
                using (var editor = new TicketEditor(vm))
                {
                    editor.Show();
                    UI.Pump(() => editor.IsHandleCreated);
                    operate(editor);
                    UI.Pump(() => editor.DialogResult == DialogResult.OK);
                }
            });
        }

        [Fact]
        public async Task NewTicketIsWeighedInGivenAWasteTypeAndSaved()
        {
            MainViewModel main = await SignIn();
            PutOnScale(12340f);
            TicketViewModel vm = main.AddTicket("T999", null, ScaleDirection.None);

            ShowAndClose(vm, editor =>
            {
                var hauler = UI.Field<HaulerEditorView>(editor, "haulerEditor");
                UI.Select(UI.Field<ComboBox>(hauler, "cboContainerType"), "BULK");
                UI.Select(UI.Field<ComboBox>(hauler, "cboWasteType"), "GW");
                UI.Field<Button>(editor, "btnSave").PerformClick();
            });

            Ticket stored = main.LoadTicketDetails(vm.Ticket.TicketNumber);
            Assert.Equal(TicketStatus.Open, stored.Status);
            Assert.Equal("GW", stored.WasteType);
            Assert.Equal(12340f, stored.WeightIn.AmountInKg);
        }

        [Fact]
        public async Task NewTicketOfAFoundBookingIsWeighedInAndSaved()
        {
            MainViewModel main = await SignIn();
            PutOnScale(18000f);
            Booking booking = main.Session.FindBookings("Acme", DateTime.Today.AddDays(-7), DateTime.Today.AddDays(1), true).Find(e => e.BookingNum == "5001.1");
            TicketViewModel vm = main.AddTicket(booking.TruckNumber, null, ScaleDirection.Inbound);
            vm.SetBooking(booking);

            ShowAndClose(vm, editor =>
            {
                UI.Pump(() => UI.Field<BookingEditorView>(editor, "bookingEditor").BookingCount == 1);
                UI.Field<Button>(UI.Field<WeightEditorView>(editor, "weightEditor"), "btnUpdateWeightIn").PerformClick();
                UI.Field<Button>(editor, "btnSave").PerformClick();
            });

            Ticket stored = main.LoadTicketDetails(vm.Ticket.TicketNumber);
            Assert.Equal("5001.1", stored.BookingNum);
            Assert.Equal("GW", stored.WasteType);
            Assert.Equal(18000f, stored.WeightIn.AmountInKg);
        }

        [Fact]
        public async Task OpenTicketIsWeighedOutCompletedAndPaidInCash()
        {
            TicketViewModel vm = await WeighIn("GW", 12340f);
            vm.Save();
            PutOnScale(2340f);
            vm = _main.EditTicket(vm.Ticket.TicketNumber, "SCALE1", ScaleDirection.Outbound);

            UI.Answer("MessageBoxForm", box => UI.Click(box, "Yes"));
            UI.Answer("PaymentForm", payment =>
            {
                UI.Field<TextBox>(payment, "txtCash").Text = "1650";
                UI.Field<Button>(payment, "btnOK").PerformClick();
            });
            ShowAndClose(vm, editor => UI.Field<Button>(editor, "btnComplete").PerformClick());

            Ticket stored = _main.LoadTicketDetails(vm.Ticket.TicketNumber);
            Assert.Equal(TicketStatus.Completed, stored.Status);
            Assert.Equal(10000f, stored.WeightNet.AmountInKg);
            Assert.Equal(1650m, stored.CashPayment);
            Assert.True(stored.Paid);
        }
    }
}
