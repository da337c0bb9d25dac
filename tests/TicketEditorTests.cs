/*
 * Drives TicketEditor and PaymentForm through their private controls on the forms thread that
 * UI.Run provides, signed in through SignedInTestData with the scale reading set by PutOnScale.
 * ShowAndClose opens the editor, lets a test click or select, and waits for it to close with OK.
 * Dialogs the editor opens are answered by UI.Answer handlers set up beforehand. Stored tickets
 * are reloaded to check what was saved. The last test holds back an awaited customer lookup to
 * check that a customer typed later survives it.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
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

        /// <summary>
        /// The editor is used only once its handle exists. If saving or completing never sets
        /// DialogResult to OK, the test fails at Pump's 30-second limit; the using block disposes
        /// the editor either way.
        /// </summary>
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
                // UI.Select takes the first item whose text begins with the code followed by a
                // space, so "BULK" picks the bulk entry and not a longer code that merely starts
                // with BULK.
                UI.Select(UI.Field<ComboBox>(hauler, "cboContainerType"), "BULK");
                UI.Select(UI.Field<ComboBox>(hauler, "cboWasteType"), "GW");
                UI.Field<Button>(editor, "btnSave").PerformClick();
            });

            Ticket stored = main.LoadTicketDetails(vm.Ticket.TicketNumber);
            Assert.Equal(TicketStatus.Open, stored.Status);
            Assert.Equal("GW", stored.WasteType);
            // 12340 kg is the reading PutOnScale set, taken as the weight in.
            Assert.Equal(12340f, stored.WeightIn.AmountInKg);
        }

        [Fact]
        public async Task NewTicketOfAFoundBookingIsWeighedInAndSaved()
        {
            MainViewModel main = await SignIn();
            PutOnScale(18000f);
            // The search runs from a week back to tomorrow and keeps booking 5001.1; its truck
            // number opens the ticket inbound.
            Booking booking = main.Session.FindBookings("Acme", DateTime.Today.AddDays(-7), DateTime.Today.AddDays(1), true).Find(e => e.BookingNum == "5001.1");
            TicketViewModel vm = main.AddTicket(booking.TruckNumber, null, ScaleDirection.Inbound);
            vm.SetBooking(booking);

            ShowAndClose(vm, editor =>
            {
                // The click waits until the booking editor shows the one booking, because that
                // editor fills in through the message loop.
                UI.Pump(() => UI.Field<BookingEditorView>(editor, "bookingEditor").BookingCount == 1);
                // Takes the 18000 kg reading as the weight in. The GW waste type expected below
                // comes from the booking, since no combo is set here.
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
            // 12340 kg in and 2340 kg out give the 10000 kg net the test expects.
            vm = _main.EditTicket(vm.Ticket.TicketNumber, "SCALE1", ScaleDirection.Outbound);

            // Set up before the editor opens so they answer what Complete shows: Yes to the
            // message box, then 1650 in cash, the charge including tax for 10000 kg of GW.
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

        [Theory]
        [InlineData(false, "20", "100", 80, 20)]
        [InlineData(true, "120", "", 0, 100)]
        public void OverpaymentIsGivenBackSoThatThePartsMakeTheTotal(bool percent, string voucher, string card, decimal paidCard, decimal paidVoucher)
        {
            // With a total of 100: a voucher of 20 plus 100 on card keeps the voucher and brings
            // the card down to 80. A 120 % voucher counts for no more than the 100 total, leaving
            // the card at 0. Cash stays 0 in both cases.
            UI.Run(() =>
            {
                using (var payment = new PaymentForm { TicketNumber = "1", TotalChargeIncTax = 100m })
                {
                    payment.Show();
                    UI.Field<RadioButton>(payment, "radVoucherPercent").Checked = percent;
                    UI.Field<TextBox>(payment, "txtVoucher").Text = voucher;
                    UI.Field<TextBox>(payment, "txtCard").Text = card;
                    UI.Field<Button>(payment, "btnOK").PerformClick();

                    Assert.Equal(0m, payment.PaidCashAmount);
                    Assert.Equal(paidCard, payment.PaidCardAmount);
                    Assert.Equal(paidVoucher, payment.PaidVoucherAmount);
                }
            });
        }

        /// <summary>
        /// Keeps what is posted to it until the test runs it.
        /// </summary>
        private sealed class HeldContext : SynchronizationContext
        {
            /// <summary>
            /// Post only queues the callback, so a continuation posted here waits until the test
            /// takes it and runs it.
            /// </summary>
            public readonly BlockingCollection<Action> Posted = new BlockingCollection<Action>();

            public override void Post(SendOrPostCallback d, object state)
            {
                Posted.Add(() => d(state));
            }
        }

        [Fact]
        public async Task CustomerTypedWhileTheLastOneIsLookedUpIsKept()
        {
            MainViewModel main = await SignIn();
            TicketViewModel vm = main.AddTicket("T100", null, ScaleDirection.None);

            UI.Run(() =>
            {
                using (var editor = new TicketEditor(vm))
                {
                    editor.Show();
                    var booking = UI.Field<BookingEditorView>(editor, "bookingEditor");
                    // The lookup is started under HeldContext so that its awaited continuation is
                    // held back; the forms context is restored before any typing.
                    SynchronizationContext ui = SynchronizationContext.Current;
                    var held = new HeldContext();
                    SynchronizationContext.SetSynchronizationContext(held);
                    booking.LoadCustomerInfo();
                    SynchronizationContext.SetSynchronizationContext(ui);

                    // A newer customer is typed and saved while the first lookup is still pending.
                    UI.Field<TextBox>(booking, "txtCustomerNum").Text = "1002";
                    booking.SaveDataToViewModel();
                    // Running the held lookup last must leave customer 1002 and that customer's
                    // name in place, not the earlier result.
                    held.Posted.Take()();

                    Assert.Equal(1002m, vm.Ticket.CustomerNumber);
                    Assert.Equal("Green Gardens Pty Ltd", vm.Ticket.CustomerName);
                }
            });
        }
    }
}
