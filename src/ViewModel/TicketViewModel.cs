/*
 * Keeps an editable working copy of a weighbridge ticket, feeds it live readings from scale
 * devices, prices it from a chain of billing rates, validates it for saving and completing, and
 * writes it back through the Session. The constructor either copies a persisted ticket, keeping
 * the instance passed in as _originalTicket, or adopts a new one. Init then picks scales and
 * default weights. Readings reach the ticket through the selected scale's WeightUpdated event,
 * then SetWeightIn or SetWeightOut, then OnWeightUpdated, which starts a charge recalculation and
 * revalidates. DoUpdateTotalChargeAsync tries a booking rate, an overridden price, a customer
 * price and a site price in that order, building a readable breakdown as it goes. Sub-tickets go
 * through short-lived child view models that must be disposed; the save, pay and complete methods
 * stop live capture and copy the working fields onto the original ticket.
 */
using RMSLib.AppData;
using GenLib.Periphery.Scale;
using WeighbridgeModule.Config.Scale;
using WeighbridgeModule.JasperPrinting;
using WeighbridgeModule.Model;
using WeighbridgeModule.Repository;
using WeighbridgeModule.Utils;
using GenLib.Utils;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace WeighbridgeModule.ViewModel
{
    /// <summary>
    /// Disposable because choosing a scale subscribes this instance to that scale's WeightUpdated
    /// event. Sub-ticket view models are created over and over in using blocks for exactly this
    /// reason: disposing them detaches their handlers so stale view models stop receiving readings.
    /// </summary>
    internal class TicketViewModel : IDisposable
    {
        private static readonly string LogSource = "TicketViewModel";
        public static readonly int MaxSubTicketCount = 5;

        private readonly static string _dividerLine = string.Empty;

        /// <summary>
        /// Holds the persisted instance passed to the constructor; it stays null for a new ticket.
        /// Edits go to Ticket. The save methods copy Ticket's fields onto this instance and then
        /// make it the current Ticket. ReloadWeights, MakeCorrection and the weight-enable rules
        /// read the weights stored here as the last persisted values.
        /// </summary>
        private Ticket _originalTicket;
        /// <summary>
        /// Accumulates the human-readable billing breakdown for one recalculation.
        /// DoUpdateTotalChargeAsync clears it at the start, and a master appends each sub-ticket's
        /// breakdown into its own.
        /// </summary>
        private StringBuilder _billingDetails = new StringBuilder();
        
        /// <summary>
        /// Backing field for SelectedScaleId; set it through the property so scale event
        /// subscriptions are moved to the new scale along with it.
        /// </summary>
        private string _selectedScaleId;
        /// <summary>
        /// Cached sub-locations for the ticket's waste type. SubLocationIsValid fills it only when
        /// it is empty, and GetMatchedSubLocations replaces it. UpdateSubLocation(int) indexes into
        /// whatever list is cached at that moment.
        /// </summary>
        private List<Vendor> m_matchedSubLocations = new List<Vendor>();
        /// <summary>
        /// Re-entrancy guard for RecalculateTotalChargeAsync. A request made while a recalculation
        /// is running returns at once; it is dropped, not queued.
        /// </summary>
        private bool _updatingTotalCharge;
        private bool _suppressTotalChargeUpdate;

        /// <summary>
        /// Result of the last Session.RecaculateTotalCharge call. It is null until the first
        /// recalculation, and InvalidTotalCharge treats that as no valid charge.
        /// </summary>
        private TicketChargeInfo _currentCharge;
        /// <summary>
        /// Rate sources, checked in priority order: _bookingRate exists only while the ticket is
        /// linked to a booking, _overriddenRate is set by OverridePrice, and _siteRate holds
        /// whichever customer or site price lookup last succeeded.
        /// </summary>
        private BillingInfo _bookingRate;
        private BillingInfo _siteRate;
        private BillingInfo _overriddenRate;

        /// <summary>
        /// A status other than Unknown marks a ticket that already exists. Only in that case is
        /// _originalTicket set, and editing happens on the CopyFrom result. A new ticket is edited
        /// in place.
        /// </summary>
        public TicketViewModel(Session session, Ticket ticket)
        {
            Session = session;

            // make a copy if this is an existing persisted ticket
            if (ticket.Status != TicketStatus.Unknown)
            {
                _originalTicket = ticket;
                Ticket = General.CopyFrom<Ticket>(_originalTicket);
            }
            else
            {
                // this ticket is new and unpersisted
                Ticket = ticket;
            }

            // Reapplies an operator price override stored on the ticket. OverridePrice starts a
            // recalculation without awaiting it, so that work begins before the truck is set
            // below.
            if (ticket.BillingRateOverriden)
            {
                // if this ticket is overriden with a special price, make sure to restore that.
                OverridePrice(ticket.GetEmbeddedRate());
            }

            // Runs the normal truck path for the ticket's own truck number. It looks up the Truck,
            // refreshes the plate, clears an unsupported container type and reloads weights: a
            // persisted ticket gets its stored weights back, while a new ticket has its weights
            // discarded.
            SetTruckNumber(Ticket.TruckNumber);
        }

        /// <summary>
        /// Copies the master's scale choice, ANPR scale and direction, and payment state into the
        /// child. MasterTicketIsPaid then makes the child's critical fields read-only once the
        /// master is paid. Setting SelectedScaleId subscribes the child to that scale; its capture
        /// flags are still false at that point, so no weight is written until Init decides.
        /// </summary>
        private TicketViewModel GetSubTicketViewModel(Ticket subTicket)
        {
            TicketViewModel vm = new TicketViewModel(Session, subTicket)
            {
                SelectedScaleId = this.SelectedScaleId,
                AnprScaleId = this.AnprScaleId,
                AnprScaleDirection = this.AnprScaleDirection,
                MasterTicketIsPaid = this.Ticket.Paid
            };

            // Init comes after the initializer so the copied scale and ANPR values are in place
            // before default weights are chosen.
            vm.Init();
            return vm;
        }

        public TicketViewModel AddSubTicket()
        {
            // Wraps whatever sub-ticket the session creates for this master; the caller owns the
            // returned view model and should dispose it.
            Ticket subTicket = Session.CreateNewSubTicket(this.Ticket);
            return GetSubTicketViewModel(subTicket);
        }

        public TicketViewModel EditSubTicket(int index)
        {
            // Valid indexes run from 0 to SubTickets.Count - 1. Each call builds a fresh view
            // model, so callers wrap it in using to release its scale subscription.
            if (index < 0 || index >= Ticket.SubTickets.Count)
            { 
                throw new ArgumentOutOfRangeException("index");
            }

            Ticket subTicket = Ticket.SubTickets[index];
            return GetSubTicketViewModel ( subTicket );
        }

        public void Init()
        {
            // Chooses scales and fills empty weights; callers run this after construction and
            // after setting any scale-related properties.
            SetDefaultWeights();
        }

        public void Dispose()
        {
            // Stopping capture first means a reading that arrives during teardown is not applied.
            CaptureLiveDataFromInScale = false;
            CaptureLiveDataFromOutScale = false;

            // Goes over every scale in the device list, not only the selected one, handing each
            // with this instance to EventHelper to detach what this view model subscribed.
            foreach (ScaleDevice scale in Device.Instance.Scales)
            {
                EventHelper.RemoveAllEventHandlersdSubscribedBySubscriber(scale, this);
            }
        }

        /// <summary>
        /// Set by the mutating methods and cleared after a successful save, pay, refund, complete
        /// or delete.
        /// </summary>
        public bool TicketIsModified { get; set; }

        public Session Session { get; private set; }
        public Ticket Ticket { get; private set; }
        public Truck Truck { get; private set; }

        /// <summary>
        /// Set only on sub-ticket view models, from the master's Paid flag; CriticalFieldsReadOnly
        /// includes it.
        /// </summary>
        public bool MasterTicketIsPaid { get; set; }

        public bool LinkedCustomerMismatched
        {
            // Customer number 1 is the cash customer, as SetCustomer notes, and 0 is also
            // excluded. A truck linked to customer 1234 on a ticket for customer 1 gives true; a
            // truck linked to customer 1 or 0 gives false whatever the ticket says.
            get { return Truck != null && Truck.CustomerNumber != 1 && Truck.CustomerNumber != 0 && Ticket.CustomerNumber != Truck.CustomerNumber; }
        }

        public DateTime BookingStartDate
        {
            // With SearchBookingsInLastDays at 30, the booking search runs from 30 days before
            // today up to today.
            get { return DateTime.Today.AddDays(-Program.Settings.SearchBookingsInLastDays); }
        }
        public DateTime BookingEndDate
        {
            get { return DateTime.Today; }
        }

        public void SetCustomer(string custNumText, Customer customer)
        {
            Ticket ticket = this.Ticket;
            decimal custNumber;

            // Text that is not a decimal, including empty text, falls back to customer 1.
            if (!decimal.TryParse(custNumText, out custNumber))
            {
                ticket.CustomerNumber = 1; //reset to Cash Customer
            }
            else
            {
                ticket.CustomerNumber = custNumber;
            }

            // With a null customer only the number changes; the previous name and address stay on
            // the ticket.
            if (customer != null)
            {
                ticket.CustomerName = customer.Name;
                ticket.CustomerAddress = customer.GetFormatedAddress();
            }

            // SUB-TICKET/
            foreach (Ticket st in ticket.SubTickets)
            {
                // Sub-tickets mirror the master's customer so the extra items are billed to the
                // same account.
                st.CustomerNumber = ticket.CustomerNumber;
                st.CustomerName = ticket.CustomerName;
                st.CustomerAddress = ticket.CustomerAddress;
            }
        }

        public void SetBooking(Booking booking)
        {
            Ticket ticket = this.Ticket;

            // A null booking clears the booking number but keeps whatever PO number the ticket
            // already has.
            if (booking == null)
            {
                SetBooking(null, ticket.PONumber);
                return;
            }

            string poNum = ticket.PONumber;
            // A PO number already on the ticket wins; the booking's PO number only fills an empty
            // one.
            if (string.IsNullOrEmpty(poNum)) poNum = booking.PurchaseOrderNum; //use the booking's PO num only when this's taken from the ticket.

            // The link flag is set before calling the overload because UpdateBookingRate, inside
            // it, builds a booking rate only for linked tickets.
            ticket.LinkedToExistingBooking = true;
            SetBooking(booking.BookingNum, poNum);

            // These fields are copied after the overload has already recalculated the charge. The
            // waste type is kept when the booking has none.
            ticket.CustomerNumber = booking.CustomerNumber;
            ticket.ContainerType = booking.ContainerType;
            if (!string.IsNullOrEmpty(booking.WasteType))
            {
                ticket.WasteType = booking.WasteType;
            }
        }

        public void SetBooking(string bookingNum, string poNum)
        {
            Ticket ticket = this.Ticket;

            ticket.BookingNum = bookingNum;
            ticket.PONumber = poNum;

            // An empty booking number unlinks the ticket, and UpdateBookingRate below then clears
            // _bookingRate so pricing falls back to the other sources.
            if (string.IsNullOrEmpty(bookingNum))
            {
                ticket.LinkedToExistingBooking = false;
            }

            UpdateBookingRate();
            // Blocks the caller until the whole recalculation has finished, including any
            // sub-tickets.
            this.RecalculateTotalChargeAsync(false).Wait();

            //Then update its sub tickets. refer to BUG1836 - reset Sub Ticket booking info
            for (int i = 0; i < ticket.SubTickets.Count; i++)
            {
                // Each sub-ticket gets the same booking and PO through its own view model, which
                // also recalculates that sub-ticket's charge; disposing it detaches its scale
                // handler.
                using (TicketViewModel subVm = EditSubTicket(i))
                {
                    subVm.SetBooking(bookingNum, poNum);
                }
            }
        }

        public void SetSuburb(Suburb suburb)
        {
            Ticket ticket = this.Ticket;

            // A null suburb blanks all three fields, and the blank values are then copied to the
            // sub-tickets as well.
            if (suburb == null)
            {
                ticket.SuburbName = string.Empty;
                ticket.SuburbState = string.Empty;
                ticket.SuburbPostCode = string.Empty;
            }
            else
            {
                ticket.SuburbName = suburb.Name;
                ticket.SuburbState = suburb.State;
                ticket.SuburbPostCode = suburb.PostCode;
            }

            // SUB-TICKET/
            foreach (Ticket st in ticket.SubTickets)
            {
                st.SuburbName = ticket.SuburbName;
                st.SuburbState = ticket.SuburbState;
                st.SuburbPostCode = ticket.SuburbPostCode;
            }
        }

        public bool DeleteTicketEnabled
        {
            // Only open tickets can be deleted; new, completed and deleted tickets cannot.
            get { return this.Ticket.Status == TicketStatus.Open; }
        }

        public static string GetTicketNumberString(Ticket ticket)
        {
            // Null and empty ticket numbers both display as "N/A".
            if (!string.IsNullOrEmpty(ticket.TicketNumber))
            {
                return ticket.TicketNumber;
            }
            else
            {
                return "N/A";
            }
        }

        public string TicketNumber
        {
            get { return GetTicketNumberString(this.Ticket); }
        }

        public static string GetTicketTimeString(Ticket ticket)
        {
            String createDate = string.Empty;
            // The generation time is converted to local time and shown in short "g" form. The
            // update timestamp is appended as "(…)" in full "G" form without conversion. With
            // neither value set the result is an empty string, not "N/A".
            if (ticket.GenerationTime != null)
            {
                DateTime time = ticket.GenerationTime.Value;
                time = time.ToLocalTime();
                createDate = time.ToString("g");
            }

            if (ticket.UpdateTimeStamp != null)
            {
                createDate += String.Format(" ({0})", ticket.UpdateTimeStamp.Value.ToString("G"));
            }

            return createDate;
        }

        /// <summary>
        /// Use long date name for Print Preview/Print ticket header.
        /// </summary>
        public static string GetTicketTimeLongString(Ticket ticket)
        {
            // Long date form without the time, converted to local time first.
            if (ticket.GenerationTime != null)
            {
                DateTime time = ticket.GenerationTime.Value;
                time = time.ToLocalTime();
                return time.ToLongDateString();
            }
            else
            {
                return "N/A";
            }
        }

        public string CreateTime
        {
            get
            {
                // Same conversion and format as the first part of GetTicketTimeString, but returns
                // "N/A" when there is no generation time.
                if (this.Ticket.GenerationTime != null)
                {
                    DateTime time = this.Ticket.GenerationTime.Value;
                    time = time.ToLocalTime();
                    return time.ToString("g");
                }
                else
                {
                    return "N/A";
                }
            }
        }

        public string UpdateTime
        {
            get
            {
                // Reads UpdateTimeForDisplayUtc, which is treated as UTC and converted to local
                // time.
                if (this.Ticket.UpdateTimeForDisplayUtc != null)
                {
                    DateTime time = this.Ticket.UpdateTimeForDisplayUtc.Value;
                    time = time.ToLocalTime();
                    return time.ToString("g");
                }
                else
                {
                    return "N/A";
                }
            }
        }
        
        public void ModifyCreateTime(DateTime newTime)
        {
            // Logged as a warning because changing a creation time is an unusual edit; "s" writes
            // a sortable timestamp.
            Logger.Warn(LogSource, string.Format("Ticket #{0} creation time is changed to \"{1:s}\".", this.TicketNumber, newTime));
            this.Ticket.GenerationTime = newTime;
            this.TicketIsModified = true;

            // Sub-tickets keep the master's creation time. No recalculation or validation follows.
            foreach (Ticket st in this.Ticket.SubTickets)
            {
                st.GenerationTime = newTime;
            }
        }

        public string CriticalErrorMessage
        {
            get
            {
                // Non-critical sync errors are not surfaced here; null means nothing to show.
                if (Ticket.Sync.LastErrorIsCritical)
                {
                    return Ticket.Sync.LastError;
                }

                return null;
            }
        }

        public string Status
        {
            get
            {
                if (this.Ticket.Status == TicketStatus.Completed)
                {
                    //Completed means the ticket has been saved to Waste Management at least once.
                    //PAY-PER_TICKET: 
                    if (!Ticket.Paid)
                        return "Completed but NOT paid yet.";
                    else
                        return "Completed and paid.";
                }
                else
                {
                    return this.Ticket.Status.ToString();
                }
            }
        }

        /// <summary>
        /// Set by MakeCorrection and only read afterwards within this class, so it stays set for
        /// the life of this view model.
        /// </summary>
        public bool IsMakingCorrection { get; private set; }
        public bool MakeCorrectionEnabled
        {
            // avoid re-correction
            get { return !IsMakingCorrection && !CriticalFieldsReadOnly && this.Ticket.Status != TicketStatus.Unknown; }
        }
        public string GetWarningBeforeMakingCorrection()
        {
            // When the stored ticket has no out weight, the warning names the side by service
            // function: "Tare Weight" for In tickets, "Gross Weight" otherwise. Null means there
            // is nothing to warn about.
            if (_originalTicket.WeightOut.IsZero)
            {
                return string.Format("Out Weight ({0}) will be discarded.",
                    _originalTicket.ServiceFunction == TicketServiceFunction.In ? "Tare Weight" : "Gross Weight");
            }

            return null;
        }

        public void MakeCorrection()
        {
            // The second check repeats the first because MakeCorrectionEnabled already excludes an
            // active correction.
            if (!MakeCorrectionEnabled || IsMakingCorrection) return;

            IsMakingCorrection = true;
            Logger.Info(LogSource, string.Format("Making correction to ticket #{0}", Ticket.TicketNumber));

            // Capture is turned off before weights are restored so a live reading cannot overwrite
            // the stored ones.
            CaptureLiveDataFromInScale = false;
            CaptureLiveDataFromOutScale = false;

            // Puts the persisted weights back onto the working copy.
            ReloadWeights();

            // Without a stored out weight the inbound scale is selected; otherwise the outbound
            // one. The SelectedScaleId setter pushes the scale's reading, but
            // UpdateWeightWithLiveData ignores it during a correction.
            if (_originalTicket.WeightOut.IsZero)
            {
                ScaleDevice scaleIn = GetScale(ScaleDirection.Inbound);
                SelectedScaleId = (scaleIn == null) ? null : scaleIn.Id;
            }
            else
            {
                ScaleDevice scaleOut = GetScale(ScaleDirection.Outbound);
                SelectedScaleId = (scaleOut == null) ? null : scaleOut.Id;
            }

            // Forces a recalculation and validation even though no weight changed, so the UI
            // reflects correction mode.
            OnWeightUpdated();
        }

        public bool CriticalFieldsReadOnly
        {
            get
            {
                // Any one of completion, own payment or master payment locks the pricing-related
                // fields.
                return Ticket.HasCompleted || Ticket.Paid || MasterTicketIsPaid;
            }
        }

        public bool AllFieldsReadOnly
        {
            get
            {
                return Ticket.HasCompleted;
            }
        }

        public bool ModifyTruckNumberEnabled
        {
            get
            {
                // The truck number follows the same rule as the waste type: editable on new
                // tickets or during a correction, unless read-only.
                return WasteTypeEnabled;
            }
        }

        public void SetTruckNumber(string truckNumber)
        {
            Ticket ticket = this.Ticket;
            ticket.TruckNumber = truckNumber;

            // A truck number not found in the local database leaves Truck null, which disables
            // tare defaults and the max-weight check and blanks the plate.
            this.Truck = Session.Trucks.FindTruckInLocalDatabase(truckNumber);
            ticket.TruckPlateNumber = (this.Truck != null) ? this.Truck.PlateNumber : string.Empty;

            // Clears the container type if the newly found truck cannot carry it.
            ResetContainerTypeIfNeeded(ticket, this.Truck);
            ReloadWeights();

            // SUB-TICKET/
            foreach (Ticket st in ticket.SubTickets)
            {
                // Sub-tickets take the master's truck and plate and get the same container check,
                // but their weights are not reloaded.
                st.TruckNumber = truckNumber;
                st.TruckPlateNumber = ticket.TruckPlateNumber;
                ResetContainerTypeIfNeeded(st, this.Truck);
            }
        }

        public bool ContainerTypeSupportedByTruck(string contType, Truck truck)
        {
            // No container type or no truck means nothing to restrict.
            if (string.IsNullOrEmpty(contType) || truck == null) return true;

            string[] containerTypes = new string[] { };
            // Entries are split on commas without trimming. With "BIN,SKIP", "SKIP" matches but
            // "skip" does not; with "BIN, SKIP" the entry is " SKIP", so "SKIP" fails. A truck
            // with no listed types accepts any container.
            if (!string.IsNullOrEmpty(truck.ContainerTypes))
                containerTypes = truck.ContainerTypes.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            //if the truck profile has set no container type, means don't limit on that truck, otherwise do a matching with the truck's container type
            if (containerTypes.Length > 0 && !containerTypes.Contains<string>(contType)) return false;

            return true;
        }

        private void ResetContainerTypeIfNeeded(Ticket ticket, Truck truck)
        {
            if (!ContainerTypeSupportedByTruck(ticket.ContainerType, truck))
            {
                // Unsupported types are blanked rather than kept, so Validate later reports the
                // missing container for completing.
                ticket.ContainerType = string.Empty;
            }
        }

        public bool ContainerTypeEnabled
        {
            get
            {
                //prevent editing of container type for sub-tickets (consistent with normal tickets - must be paid separately)
                return !CriticalFieldsReadOnly && !this.Ticket.IsSubTicket;
            }
        }

        public bool WasteTypeEnabled
        {
            get
            {
                // Apart from read-only tickets, editing is allowed only on brand-new tickets
                // (status Unknown) or while a correction is in progress. The truck number, hauler,
                // booking and customer controls all follow this rule.
                return !CriticalFieldsReadOnly && (this.Ticket.Status == TicketStatus.Unknown || this.IsMakingCorrection);
            }
        }
        public bool HaulerNumberEnabled
        {
            get
            {
                return WasteTypeEnabled && !this.Ticket.IsSubTicket;
            }
        }
        public bool BookingAndCustomerEnabled
        {
            get
            {
                return this.WasteTypeEnabled;
            }
        }

        public bool WeightInEnabled
        {
            get
            {
                // Checks run in priority order: read-only wins, then correction mode and new
                // tickets enable editing. For a persisted ticket with no stored out weight the in
                // weight stays locked. It opens only when the stored out weight exists but the in
                // weight is zero.
                if (CriticalFieldsReadOnly)
                    return false;

                if (this.IsMakingCorrection)
                    return true;

                if (this._originalTicket == null)
                {
                    // new ticket
                    return true;
                }

                if (this._originalTicket.WeightOut.IsZero)
                {
                    return false;
                }

                if (this._originalTicket.WeightIn.IsZero)
                {
                    return true;
                }

                return false;
            }
        }
        public bool WeightOutEnabled
        {
            get
            {
                // A persisted ticket's out weight can be entered only while the stored ticket has
                // none.
                if (CriticalFieldsReadOnly)
                    return false;

                if (this.IsMakingCorrection)
                    return true;

                if (this._originalTicket == null)
                {
                    // new ticket
                    return true;
                }

                if (this._originalTicket.WeightOut.IsZero)
                {
                    return true;
                }

                return false;
            }
        }
        /// <summary>
        /// Both button states read validation results that stay null until Validate has run, so
        /// call Validate before binding them.
        /// </summary>
        public bool SaveButtonEnabled { get { return !this.ValidationResultForSaving.HasError; } }
        public bool CompleteButtonEnabled { get { return !this.Ticket.HasCompleted && !this.ValidationResultForCompleting.HasError; } }
        public bool NeedToPay
        {
            // Cash (1) or 0 customers pay at the scale unless the ticket is covered by a booking.
            get { return (Ticket.CustomerNumber == 1 || Ticket.CustomerNumber == 0) && !Ticket.LinkedToExistingBooking; }
        }

        public bool ReadyToPay
        {
            // The grand total includes sub-tickets, so a zero-priced master with charged extra
            // items can still be paid.
            get { return !this.ValidationResultForCompleting.HasError && Ticket.GrandTotalChargeIncTax > 0 && !Ticket.Paid; }
        }

        public bool PrintButtonEnabled
        {
            get { return this.Ticket.Status != TicketStatus.Deleted; }
        }

        public string FormatWeightText(WeightData weight)
        {
            // A zero weight displays as "N/A" rather than a zero amount.
            if (weight.IsZero) return "N/A";

            // Readings are shown in the ticket's billing weight unit.
            UnitOfMessure uom = Ticket.GetBillingUnitForWeight();
            weight = weight.ConvertTo(uom);

            return WeightData.GetStandardWeightText(weight);
        }

        public WeightData TotalTareWeight
        {
            get
            {
                WeightData truckTareWeight = this.TruckTareWeight;
                // Container tare is added only when the truck has its own tare. A truck tare of
                // 8000 kg with a 500 kg container gives 8500 kg, but with no truck tare the result
                // is zero even though the container weighs 500 kg.
                if (!truckTareWeight.IsZero)
                {
                    return truckTareWeight + ContainerTareWeight;
                }
                else
                {
                    return truckTareWeight;
                }
            }
        }
        public WeightData TruckTareWeight
        {
            get
            {
                // Sub-tickets never use the truck tare, so tare defaults apply only to the master
                // ticket.
                if (!this.Ticket.IsSubTicket && this.Truck != null && this.Truck.TareWeightInKg > 0)
                {
                    return new WeightData(decimal.ToSingle(this.Truck.TareWeightInKg));
                }
                else
                {
                    return WeightData.Zero;
                }
            }
        }

        /// <summary>
        /// Save input as the default tare weight of the truck. 
        /// Watch out! This method will quit normally, but throw an exception on a database error.
        /// </summary>
        public async Task SaveTruckTareWeight(WeightData weight)
        {
            // Without a truck there is nothing to save and the method returns normally.
            if (this.Truck == null) return;

            // The old values are kept so they can be restored if the database write fails.
            decimal origWeight = this.Truck.TareWeightInKg;
            DateTime? origDate = this.Truck.TareWeightDate;
            DateTime? origExpiry = this.Truck.TareWeightExpiryDate;
            this.Truck.TareWeightInKg = Convert.ToDecimal(weight.AmountInKg);
            this.Truck.TareWeightDate = DateTime.Now;
            // The new tare expires TruckTareWeightExpiryDays after now; TruckTareWeightExpired
            // compares that date against today.
            this.Truck.TareWeightExpiryDate = DateTime.Now.AddDays(Program.Settings.TruckTareWeightExpiryDays);

            try
            {
                await Session.Trucks.SaveTruck(this.Truck);
            }
            catch (Exception)
            {
                // Puts the in-memory truck back to match the stored record, then rethrows to the
                // caller.
                this.Truck.TareWeightInKg = origWeight;
                this.Truck.TareWeightDate = origDate;
                this.Truck.TareWeightExpiryDate = origExpiry;
                throw;
            }
        }

        public WeightData ContainerTareWeight
        {
            get
            {
                // Looks up the ticket's container code among the session's container types; an
                // unknown code gives zero tare.
                ContainerType cont = Session.ContainerTypes.Find(x => x.Code == Ticket.ContainerType);
                if (cont != null)
                {
                    WeightData w = WeightData.Zero;
                    // The tare is round-tripped through text so it can be parsed with the
                    // container's own unit; a parse failure also gives zero.
                    if (WeightData.TryParse(cont.TareWeight.ToString(), cont.TareWeightUom, out w))
                    {
                        return w;
                    }
                }

                return WeightData.Zero;
            }
        }
        public bool TruckTareWeightExpired
        {
            get
            {
                // The check is strictly before today, so a tare expiring today still counts as
                // valid; no truck or no expiry date counts as not expired.
                if (Truck != null && Truck.TareWeightExpiryDate != null && Truck.TareWeightExpiryDate < DateTime.Today)
                {
                    return true;
                }

                return false;
            }
        }

        public string TruckTareWeightDesc { get; private set; }

        private ScaleDevice GetScale(ScaleDirection direction)
        {
            // An explicitly selected scale wins even if it is not configured for this direction.
            ScaleDevice scale = this.SelectedScale;

            if (scale == null)
            {
                scale = GetFirstValidScale(direction);
            }

            // The last resort picks the only scale that has a reading, assuming it is the one the
            // truck is on.
            if (scale == null)
            {
                //If there's no valid scale found for the specified direction (default by site number)
                //even the only scale has received some weight data, assume that scale is for that direction.
                scale = GetOnlyScaleHasData();
            }

            return scale;
        }

        //Find the first scale valid for inbound/outbound weight
        private ScaleDevice GetFirstValidScale(ScaleDirection direction)
        {
            // Settings order decides which scale wins when several allow the direction.
            ScaleSettings scaleSetting = Program.Settings.Scales.FirstOrDefault(e => e.ValidDirections.HasFlag(direction));
            if (scaleSetting == null) return null;

            // A configured scale that the device layer cannot find yields null.
            return Device.Instance.FindScale(scaleSetting.Id);
        }

        private ScaleDevice GetOnlyScaleHasData()
        {
            ScaleDevice scaleWithData = null;
            foreach (ScaleDevice scale in Device.Instance.Scales)
            {
                WeightData weight = scale.LatestWeight.Weight;
                // Scales showing zero are ignored.
                if (weight.IsZero) continue;

                //if there're more than 1 scales have weight readings, return null (in ambiguous, don't return any scale)
                if (scaleWithData != null) return null;

                //only the first scale has data is returned.
                scaleWithData = scale;
            }

            // Returns the scale only when exactly one scale has a non-zero reading; none or two or
            // more give null, because an ambiguous choice is worse than no choice.
            return scaleWithData;
        }

        public void ReloadWeights()
        {
            // new ticket? then set nothing and return...
            if (this.Ticket.ServiceFunction == TicketServiceFunction.Unknown)
            {
                // Without a service function the weights carry no meaning, so both are cleared and
                // the scale selection is dropped, which also detaches the scale handler.
                this.Ticket.DiscardWeightIn();
                this.Ticket.DiscardWeightOut();
                SelectedScaleId = null;
                return;
            }

            // A persisted ticket gets its stored weights and times back.
            if (this._originalTicket != null)
            {
                //for resumed (from Queue)
                this.Ticket.WeightIn = this._originalTicket.WeightIn;
                this.Ticket.WeightInTime = this._originalTicket.WeightInTime;
                
                this.Ticket.WeightOut = this._originalTicket.WeightOut;
                this.Ticket.WeightOutTime = this._originalTicket.WeightOutTime;
                
                return;
            }
            else
            {
                // new ticket? then clear up...
                Ticket.DiscardWeightIn();
                // A new ticket with a service function starts from empty weights;
                // SetDefaultWeights fills them in later.
                Ticket.DiscardWeightOut();
            }
        }

        private void SetDefaultWeights()
        {
            TicketServiceFunction func = Ticket.ServiceFunction;
            // Both flags are reset so capture is decided afresh below.
            CaptureLiveDataFromInScale = false;
            CaptureLiveDataFromOutScale = false;
            

            // Only empty sides get defaults, so weights restored by ReloadWeights are kept.
            if (Ticket.WeightIn.IsZero)
            {
                ScaleDevice scaleIn = GetScale(ScaleDirection.Inbound);

                // For an Out ticket the known tare becomes the in weight. A new In ticket instead
                // takes its in weight live from the inbound scale here and gets its out weight
                // from the tare below.
                if (!TotalTareWeight.IsZero && func == TicketServiceFunction.Out)
                {
                    //Presuming the weight we last recorded is tare weight. This ambiguous is if the truck profile
                    //is configured to use different scales for different directions.
                    SetWeightIn(TotalTareWeight, TicketWeightSource.TruckTareWeight);
                }
                else if (scaleIn != null)
                {
                    // During a correction the reading is not copied, but capture and scale
                    // selection are still set up.
                    if (!IsMakingCorrection)
                    {
                        UsedScaleIdForInWeight = scaleIn.Id;
                        SetWeightIn(scaleIn.LatestWeight.Weight, TicketWeightSource.ScaleIndicator);
                    }

                    // The setter below immediately pushes the scale's latest reading, and capture
                    // keeps following it.
                    CaptureLiveDataFromInScale = true;
                    SelectedScaleId = scaleIn.Id;
                }
            }

            // With a truck tare of 8000 kg on a new In ticket, the in weight comes live from the
            // scale and the out weight is set to 8000 kg, so the truck need not return to the
            // scale.
            if (Ticket.WeightOut.IsZero)
            {
                ScaleDevice scaleOut = GetScale(ScaleDirection.Outbound);
                if (!TotalTareWeight.IsZero && func == TicketServiceFunction.In)
                {
                    //Presuming the weight we last recorded is gross weight. This is ambiguous if the truck profile
                    //is configured to use different scales for different directions.
                    SetWeightOut(TotalTareWeight, TicketWeightSource.TruckTareWeight);
                }
                else if (scaleOut != null && !this.CaptureLiveDataFromInScale)
                {
                    // Outbound live capture starts only when inbound capture is not running, so at
                    // most one side follows the scale.
                    if (!IsMakingCorrection)
                    {
                        SetWeightOut(scaleOut.LatestWeight.Weight, TicketWeightSource.ScaleIndicator);
                    }

                    CaptureLiveDataFromOutScale = true;
                    SelectedScaleId = scaleOut.Id;
                }
            }
        }

        public void UpdateTruckTareWeight()
        {
            // Nothing to refresh when there is no tare.
            if (this.TotalTareWeight.IsZero) return;

            // Only a side whose weight still comes from the stored tare is refreshed; manual or
            // scale weights are left alone. Container changes call this because container tare is
            // part of the total.
            if (this.Ticket.ServiceFunction == TicketServiceFunction.In && this.Ticket.WeightOutSource == TicketWeightSource.TruckTareWeight)
            {
                this.SetWeightOut(this.TotalTareWeight, TicketWeightSource.TruckTareWeight);
            }
            else if (this.Ticket.ServiceFunction == TicketServiceFunction.Out && this.Ticket.WeightInSource == TicketWeightSource.TruckTareWeight)
            {
                this.SetWeightIn(this.TotalTareWeight, TicketWeightSource.TruckTareWeight);
            }
        }

        public void UseTruckTareWeight()
        {
            // Unlike UpdateTruckTareWeight, this switches the side to the stored tare regardless
            // of where its weight came from.
            if (this.TotalTareWeight.IsZero) return;

            if (this.Ticket.ServiceFunction == TicketServiceFunction.In)
            {
                // Ticket service functions other than In and Out leave the weights unchanged.
                Ticket.WeightOutSource = TicketWeightSource.TruckTareWeight;
                this.SetWeightOut(this.TotalTareWeight, TicketWeightSource.TruckTareWeight);
            }
            else if (this.Ticket.ServiceFunction == TicketServiceFunction.Out)
            {
                Ticket.WeightInSource = TicketWeightSource.TruckTareWeight;
                this.SetWeightIn(this.TotalTareWeight, TicketWeightSource.TruckTareWeight);
            }
        }

        public int MaxQuantity { get { return 99999; } }

        public string ValidateQuantityInput(string text, out int n)
        {
            // Returns an error message or null when the input is acceptable. n holds the parsed
            // value even when it is out of range. "12" gives null, "0" gives the greater-than-0
            // message, "100000" gives the too-large message and "abc" gives "Invalid number.".
            n = 0;
            if (!Int32.TryParse(text, out n))
            {
                return "Invalid number.";
            }
            else if (n <= 0)
            {
                return "Quantity must be greater than 0.";
            }
            else if (n > MaxQuantity)
            {
                return string.Format("Quantity must be less than {0}.", MaxQuantity);
            }

            return null;
        }

        /// <summary>
        /// Update Quantity, Charges, Validation results, and OnUpdating event
        /// </summary>
        public void UpdateQuantity(int qty)
        {
            //Valid qty is in [0, MaxQuantity].
            if (qty < 0 || qty > MaxQuantity) qty = 0;

            // Out-of-range values were already turned into 0, which Validate reports as an error.
            this.Ticket.Quantity = qty;
            // The recalculation is not awaited, so the Validate below sees the old charge;
            // RecalculateTotalChargeAsync runs Validate again once it finishes.
            this.RecalculateTotalChargeAsync(false).FireAndForget();
            this.TicketIsModified = true;

            Validate();
        }

        public decimal MaxVolume
        {
            get
            {
                // The limit depends on the current rate's unit, not the ticket's: 10,000 for M3 in
                // any letter case, otherwise 10,000,000.
                if (string.Equals(this.BillingUnit, "M3", StringComparison.OrdinalIgnoreCase))
                {
                    return 10000;
                }
                else
                {
                    return 10000000;
                }
            }
        }
        public string ValidateVolumeInput(string text, out decimal n)
        {
            // Same contract as ValidateQuantityInput; the limit message is formatted with the
            // ticket's own billing unit.
            n = 0;
            if (!Decimal.TryParse(text, out n))
            {
                return "Invalid number.";
            }
            else if (n <= 0)
            {
                return "Volume must be greater than 0.";
            }
            else if (n > MaxVolume)
            {
                return string.Format("Volume must be less than {0}.", 
                    GetVolumeText(MaxVolume, this.Ticket.BillingUnit, true));
            }

            return null;
        }

        /// <summary>
        /// Update volume, inc/exc GST, validation results, and OnUpdating event
        /// </summary>
        public void UpdateVolume(decimal volume)
        {
            Logger.Info(LogSource, string.Format("UpdateVolume: {0}", volume));
       
            // Negative or too-large volumes are stored as 0, which Validate then flags.
            if (volume < 0 || volume > MaxVolume) volume = 0;

            this.Ticket.VolumeAmount = volume;
            // As with quantity, this starts the recalculation without awaiting it and validates
            // straight away.
            this.RecalculateTotalChargeAsync(false).FireAndForget();
            this.TicketIsModified = true;

            Validate();
        }

        public static string GetVolumeText(decimal volume, string uom, bool includingUom)
        {
            // Whole numbers with grouping by default; M3 gets three decimals, so 1234.5 with the
            // unit becomes "1,234.500 M3". uom must not be null.
            string template = "{0:#,##0}";
            if (uom.Equals("M3", StringComparison.OrdinalIgnoreCase))
            {
                template = "{0:#,##0.000}";
            }

            if (includingUom)
            { 
                template = template + " {1}";
            }

            return string.Format(template, volume, uom);
        }
        public static void GetWeightQuantityText(Ticket ticket, out string gross, out string tare, out string net)
        {
            // All three outputs start empty, so a billing type that matches no branch yields empty
            // strings.
            gross = tare = net = string.Empty;

            // Weight billing fills all three, with empty text for zero weights; quantity and
            // volume billing fill only net.
            if (ticket.BillingUnitType == TicketBillingType.Weight)
            {
                gross = GetWeightText(ticket.WeightGross);
                tare = GetWeightText(ticket.WeightTare);
                net = GetWeightText(ticket.WeightNet);
            }

            else if (ticket.BillingUnitType == TicketBillingType.Quantity)
            {
                net = string.Format("Quantity: {0}", ticket.Quantity.ToString());
            }

            else if (ticket.BillingUnitType == TicketBillingType.Volume)
            {
                net = GetVolumeText(ticket.VolumeAmount, ticket.BillingUnit, true);
            }
        }

        public static string GetWeightText(WeightData w)
        {
            // Zero weight renders as empty text here, unlike FormatWeightText's "N/A".
            if (!w.IsZero)
            {
                return WeightData.GetStandardWeightText(w);
            }
            else
            {
                return string.Empty;
            }
        }

        public void UpdateContainerType(string id)
        {
            Logger.Info(LogSource, string.Format("UpdateContainerType: {0}", id));

            // Selecting the same container again does nothing, so no refresh or recalculation
            // runs.
            if (this.Ticket.ContainerType != id)
            {                
                this.Ticket.ContainerType = id;
                this.TicketIsModified = true;

                //SUB_TICKET/
                foreach (Ticket st in this.Ticket.SubTickets)
                {
                    // Sub-tickets cannot change their container on their own, so the master pushes
                    // its value to them.
                    st.ContainerType = id;
                }

                // Container tare is part of TotalTareWeight, so a tare-derived weight is
                // refreshed; if it changes, a recalculation follows through OnWeightUpdated.
                UpdateTruckTareWeight();
            }
        }

        public void SetDefaultContainerType(string id)
        {
            // The default is stored on the session, so it carries over to other tickets.
            Session.DefaultContainerTypeId = id;
            // Raises the validation event so bindings such as IsDefaultContainerTypeSelected
            // refresh.
            OnValidationResultUpdated();
        }
        public bool IsDefaultContainerTypeSelected
        {
            get
            {
                return Ticket.ContainerType == Session.DefaultContainerTypeId;
            }
        }

        public WasteType GetWasteType(int index)
        {
            // An index outside the session's list, such as -1 for no selection, gives null.
            if (index >= 0 && index < Session.WasteTypes.Count)
            {
                return Session.WasteTypes[index];
            }

            return null;
        }

        public void UpdateWasteType(WasteType wasteType)
        {
            TicketServiceFunction serviceFunction = TicketServiceFunction.Unknown;
            string wasteCode = string.Empty;

            // A null waste type clears the code and sets the service function to Unknown.
            if (wasteType != null)
            {
                wasteCode = wasteType.Code;
                serviceFunction = wasteType.ServiceFunction;
            }

            Logger.Info(LogSource, string.Format("UpdateWasteType: {0}, {1}", wasteCode, serviceFunction));

            bool modified = false;

            // Compared ordinally, so a change of letter case alone counts as a change.
            if (!string.Equals(this.Ticket.WasteType, wasteCode))
            {
                this.Ticket.WasteType = wasteCode;
                modified = true;
            }

            if (this.Ticket.ServiceFunction != serviceFunction)
            {
                // Moving to Unknown clears weights on the ticket itself before ReloadWeights runs.
                if (serviceFunction == TicketServiceFunction.Unknown)
                {
                    this.Ticket.DiscardWeightIn();
                    this.Ticket.DiscardWeightOut();
                }

                // The function is set first because ReloadWeights and SetDefaultWeights branch on
                // it: a persisted ticket gets its stored weights back, then empty sides are filled
                // from the tare or the scales.
                this.Ticket.ServiceFunction = serviceFunction;
                ReloadWeights();

                //discard weights and set default weights
                this.SetDefaultWeights();

                modified = true;
            }

            // Any change refreshes the booking rate's service function and unit; the charge is
            // recalculated through the weight updates, not here.
            if (modified)
            {
                this.UpdateBookingRate();
                this.TicketIsModified = true;
            }
        }

        public void UpdateSubLocation(string id)
        {
            Logger.Info(LogSource, string.Format("UpdateSubLocation: {0}", id));
       
            // Only the master is updated and no recalculation runs; Validate checks the value
            // against the matched sub-locations.
            if (this.Ticket.SubLocationId != id)
            {
                this.Ticket.SubLocationId = id;
                this.TicketIsModified = true;
            }
        }

        public void UpdateHaulerNumber(int index)
        {
            // An index outside the session's hauler list resets the hauler to 0.
            decimal haulerNumber = 0;

            if (index >= 0 && index < Session.HaulerNumbers.Count)
            {
                haulerNumber = Session.HaulerNumbers[index].VendorNumber;
            }

            Logger.Info(LogSource, string.Format("UpdateHaulerNumber: {0}", haulerNumber));
            
            // Unchanged numbers are ignored; changed ones are copied to every sub-ticket.
            if (this.Ticket.HaulerNumber != haulerNumber)
            {
                this.Ticket.HaulerNumber = haulerNumber;
                this.TicketIsModified = true;

                //SUB-TICKET/
                foreach (Ticket st in Ticket.SubTickets)
                {
                    st.HaulerNumber = haulerNumber;
                }
            }
        }

        public string SelectedScalePrinter
        {
            get
            {
                // Uses the selected scale's settings; no selection or an unknown scale gives null.
                ScaleSettings scale = Program.Settings.FindScale(this._selectedScaleId);
                if (scale != null)
                {
                    String printerName = scale.LinkedPrinter;
                    // "None" in any letter case means no linked printer; null is also returned
                    // then.
                    if (!string.Equals(printerName, "None", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return printerName;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Returns the configured or the default printer in the computer, or NULL if no printer is linked.
        /// </summary>
        public string GetDefaultLinkedPrinter()
        {
            // Goes through installed printers only. The first one linked to any scale is returned
            // at once; otherwise the result is the installed printer equal to the configured
            // default. If the default is not installed and none is linked, the result is null.
            string defPrinter = null;
            foreach (string printerName in PrinterSettings.InstalledPrinters)
            {
                if (printerName == Program.Settings.DefaultPrinter) defPrinter = printerName;

                ScaleSettings ss = Program.Settings.Scales.Find(s => s.LinkedPrinter == printerName);
                if (ss != null) return printerName;
            }

            return defPrinter;
        }

        public string GeneratePrintDocket(out string pdfFilename, out string jasperFilename)
        {
            string error = null;
            pdfFilename = null;
            jasperFilename = null;

            Ticket ticket = this.Ticket;

            // No out weight means only the first weighing exists, so a first-weight docket is
            // printed instead of a tax invoice.
            bool isFirstTicket = ticket.WeightOut.IsZero;

            string ticketDesc = string.Empty;

            // Uses the ticket's own billing type, which can differ from the view model's
            // BillingUnitType that comes from the current rate.
            if (ticket.BillingUnitType == TicketBillingType.Weight)
            {
                jasperFilename = isFirstTicket ?
                    Program.Settings.DocketTemplaetForFirstTicket
                    : Program.Settings.DocketTemplaetForTaxInvoice;

                ticketDesc = (isFirstTicket) ? "First Weight" : "Tax Invoice";
            }
            else if (ticket.BillingUnitType == TicketBillingType.Quantity)
            {
                jasperFilename = Program.Settings.DocketTemplaetForBillByQuantity;
                ticketDesc = "Bill by Quantity";
            }

            else if (ticket.BillingUnitType == TicketBillingType.Volume)
            {
                jasperFilename = Program.Settings.DocketTemplaetForBillByVolume;
                ticketDesc = "Bill by Volume";
            }

            // A blank template path, or a billing type with no template branch, is reported to the
            // caller as an error and no PDF is attempted.
            if (string.IsNullOrWhiteSpace(jasperFilename))
            {
                error = string.Format(
                        "Unable to print a \"{0}\" docket because no Jasper file has been specified for it.",
                        ticketDesc);
                Logger.Info(LogSource, error);
                return error;
            }

            // The customer may be null when the number is not found; it is passed on as is.
            Customer customer = Session.Customers.FindCustomer(ticket.CustomerNumber.ToString(), false);
            pdfFilename = DocketPdfBuilder.CreatePdf(Session, ticket, customer, jasperFilename, out error);

            // A missing output file replaces whatever error CreatePdf returned; File.Exists is
            // false for a null path, so that case is caught too.
            if (!System.IO.File.Exists(pdfFilename))
            {
                error = "Failed to generate PDF file.";
                Logger.Error(LogSource, error);
            }

            return error;
        }

        public string SelectedScaleId
        {
            get
            {
                return this._selectedScaleId;
            }
            set
            {
                // Assigning the same id is a no-op, so the reading is not pushed again and no
                // change event fires.
                if (this._selectedScaleId == value) return;

                string oldscaleid = this._selectedScaleId;
                this._selectedScaleId = value;

                // Handlers this instance placed on the old scale are removed before subscribing to
                // the new one, so readings from two scales never mix.
                ScaleDevice scaleOld = Device.Instance.FindScale(oldscaleid);
                if (scaleOld != null)
                {
                    EventHelper.RemoveAllEventHandlersdSubscribedBySubscriber(scaleOld, this);
                }

                ScaleDevice scaleNew = Device.Instance.FindScale(this._selectedScaleId);

                if (scaleNew != null)
                {
                    // Readings from the new scale flow into the ticket through
                    // SelectedScale_WeightUpdated.
                    scaleNew.WeightUpdated += SelectedScale_WeightUpdated;
                    // Pushes the current reading at once instead of waiting for the next update;
                    // UpdateWeightWithLiveData applies it only when a capture flag is on.
                    this.UpdateWeightWithLiveData(scaleNew.LatestWeight.Weight, scaleNew.Id);
                }

                // Raised on the caller's thread, unlike the events marshalled by ThreadMarshaller.
                if (this.SelectedScaleIdChanged != null)
                {
                    this.SelectedScaleIdChanged(this, EventArgs.Empty);
                }
            }
        }
        private void SelectedScale_WeightUpdated(object sender, WeightUpdatedEventArgs e)
        {
            ScaleDevice scale = sender as ScaleDevice;
            // Only ScaleDevice senders are expected, since the handler is attached to ScaleDevice
            // instances only.
            UpdateWeightWithLiveData(e.Weight, scale.Id);
        }

        private void UpdateWeightWithLiveData( WeightData weight, string scaleId)
        {
            // During a correction weights stay as stored and are changed only by explicit user
            // actions.
            if (this.IsMakingCorrection) return;

            //Weight can only be captured using live data when billing unit is weight.
            if (this.BillingUnitType != TicketBillingType.Weight) return;

            // Inbound capture takes precedence; the scale id is recorded so
            // TurnTrafficLightToGreen knows which scale the truck is on.
            if (CaptureLiveDataFromInScale)
            {
                UsedScaleIdForInWeight = scaleId;
                SetWeightIn(weight, TicketWeightSource.ScaleIndicator);
            }
            else if (CaptureLiveDataFromOutScale)
            {
                UsedScaleIdForOutWeight = scaleId;
                SetWeightOut(weight, TicketWeightSource.ScaleIndicator);
            }
        }

        public event EventHandler SelectedScaleIdChanged;
        public ScaleDevice SelectedScale
        {
            get
            {
                return Device.Instance.FindScale(this._selectedScaleId);
            }
        }

        public void UpdateWeightInUsingSelectedScale()
        {
            // Takes a one-off snapshot from the selected scale and stops inbound capture so the
            // value stays frozen; with no selected scale nothing changes.
            ScaleDevice scale = this.SelectedScale;
            if (scale == null) return;

            // Capture is stopped before writing so a reading arriving in between cannot replace
            // the snapshot.
            CaptureLiveDataFromInScale = false;
            SetWeightIn(scale.LatestWeight.Weight, TicketWeightSource.ScaleIndicator);
        }
        public void UpdateWeightOutUsingSelectedScale()
        {
            ScaleDevice scale = this.SelectedScale;
            if (scale == null) return;

            CaptureLiveDataFromOutScale = false;
            SetWeightOut(scale.LatestWeight.Weight, TicketWeightSource.ScaleIndicator);
        }

        private void SetWeightIn(WeightData weight, TicketWeightSource source)
        {
            // Zero clears the timestamp; any non-zero reading stamps the current time, even if it
            // equals the weight already held.
            if (weight.IsZero)
            {
                // BUG_1481/
                Ticket.WeightInTime = null;
            }
            else
            {
                this.Ticket.WeightInTime = DateTime.Now;
            }

            // A tare or manual weight no longer came from a scale, so the recorded scale id is
            // dropped and cannot steer the traffic light.
            if (source != TicketWeightSource.ScaleIndicator)
            {
                this.UsedScaleIdForInWeight = null;
            }

            this.Ticket.WeightInSource = source;

            // Only a changed value triggers OnWeightUpdated, so repeated identical readings do not
            // start recalculations.
            if (this.Ticket.WeightIn != weight)
            {
                this.Ticket.WeightIn = weight;

                OnWeightUpdated();
            }
        }
        private void SetWeightOut(WeightData weight, TicketWeightSource source)
        {
            // Mirrors SetWeightIn for the out side, including clearing the timestamp for zero.
            if (weight.IsZero)
            {
                // BUG_1481/
                Ticket.WeightOutTime = null;
            }
            else
            {
                this.Ticket.WeightOutTime = DateTime.Now;
            }

            if (source != TicketWeightSource.ScaleIndicator)
            {
                this.UsedScaleIdForOutWeight = null;
            }

            this.Ticket.WeightOutSource = source;

            // As on the in side, unchanged weights skip recalculation and validation.
            if (this.Ticket.WeightOut != weight)
            {
                this.Ticket.WeightOut = weight;
                OnWeightUpdated();
            }
        }

        public bool GrossWeightExceedsMax
        {
            get
            {
                // A truck with no maximum set, or no truck, is never flagged.
                if (this.Truck != null && this.Truck.MaximumWeight > 0)
                {
                    WeightData maxWeight = new WeightData(Convert.ToSingle(this.Truck.MaximumWeight));
                    // Compared in kilograms: with a 20,000 kg maximum, a 20,500 kg gross is
                    // flagged and exactly 20,000 kg is not.
                    if (this.Ticket.WeightGross.AmountInKg > maxWeight.AmountInKg)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public string WeightInText { get { return FormatWeightText(this.Ticket.WeightIn); } }
        public string WeightOutText { get { return FormatWeightText(this.Ticket.WeightOut); } }

        private bool TryParseWeight(string s, out WeightData weight)
        {
            UnitOfMessure uom = Ticket.GetBillingUnitForWeight();
            float val;
            if (float.TryParse(s, out val))
            {
                weight = new WeightData(val, uom);
                return true;
            }

            weight = default(WeightData);
            return false;
        }

        public event EventHandler WeightUpdated;
        /// <summary>
        /// Every weight change starts an unawaited charge recalculation, notifies listeners, marks
        /// the ticket modified and revalidates.
        /// </summary>
        private void OnWeightUpdated()
        {
            this.RecalculateTotalChargeAsync(false).FireAndForget();
            ThreadMarshaller.InvokeOnMainThread(this.WeightUpdated, this, EventArgs.Empty);
            this.TicketIsModified = true;

            Validate();
        }

        /// <summary>
        /// Enforced in Validate only for tickets whose reference type is ZeroBCredit.
        /// </summary>
        public bool PONumberRequired { get; set; }

        public void ValidateSubTickets(out ValidationResult forComplete, out ValidationResult forSave)
        {
            // Start empty and are combined with each sub-ticket's results, so no sub-tickets leave
            // both results empty.
            forComplete = new ValidationResult();
            forSave = new ValidationResult();

            for (int i = 0; i < Ticket.SubTickets.Count; i++)
            {
                // Each sub-ticket is validated through a fresh view model, which is disposed to
                // detach its scale handler.
                using (TicketViewModel subVm = EditSubTicket(i))
                {
                    subVm.Validate();
                    forComplete = ValidationResult.Combine(forComplete, subVm.ValidationResultForCompleting);
                    forSave = ValidationResult.Combine(forSave, subVm.ValidationResultForSaving);
                }
            }
        }

        public void Validate()
        {
            // Two separate results: saving an open ticket tolerates some gaps that completing it
            // does not.
            ValidationResult resultForCompleting = new ValidationResult();
            ValidationResult resultForSaving = new ValidationResult();

            // The PO number is required only for ZeroBCredit tickets and only when
            // PONumberRequired is set.
            if (Ticket.ReferenceType == TicketReferenceType.ZeroBCredit
                && this.PONumberRequired
                && string.IsNullOrWhiteSpace(Ticket.PONumber))
            {
                ValidationResultItem item = new ValidationResultItem(ValidationResultType.Error,
                    "PONumber", "PO Num is required and cannot be empty.");

                resultForSaving.Add(item);
                resultForCompleting.Add(item);
            }

            // A missing container blocks completing but not saving.
            if (string.IsNullOrEmpty(Ticket.ContainerType))
            {
                ValidationResultItem item = new ValidationResultItem(ValidationResultType.Error,
                    "ContainerType", "Container Type cannot be empty.");
                resultForCompleting.Add(item);
            }

            if (string.IsNullOrEmpty(Ticket.WasteType))
            {
                ValidationResultItem item = new ValidationResultItem(ValidationResultType.Error,
                    "WasteType", "Waste Type cannot be empty.");
                resultForCompleting.Add(item);
                resultForSaving.Add(item);
            }

            // SubLocationIsValid may load the sub-location list for the waste type on first use.
            if (!SubLocationIsValid)
            {
                ValidationResultItem item = new ValidationResultItem(ValidationResultType.Error,
                    "SubLocationId", string.Format("Sub Location ({0}) is invalid.", Ticket.SubLocationId));
                resultForCompleting.Add(item);
                resultForSaving.Add(item);
            }
            else if (this.Ticket.ServiceFunction == TicketServiceFunction.In || this.Ticket.ServiceFunction == TicketServiceFunction.Unknown)
            {
                // The inventory capacity warning applies only to In or Unknown tickets with a
                // valid sub-location; it is a warning, so it does not block either action.
                WasteInventory matchedWaste = GetMatchedWasteInventory().FirstOrDefault(x => x.SubLocationVendorId == Ticket.SubLocationId);
                if (matchedWaste != null && matchedWaste.HasExceededWarningPercent())
                {
                    ValidationResultItem item = new ValidationResultItem(ValidationResultType.Warning,
                        "SubLocationId", "Waste Inventory has exceeded warning capacity.");
                    resultForSaving.Add(item);
                    resultForCompleting.Add(item);
                }
            }

            if (Ticket.HaulerNumber < 0)
            {
                ValidationResultItem item = new ValidationResultItem(ValidationResultType.Error,
                   "HaulerNumber", "Hauler number is invalid.");
                resultForCompleting.Add(item);
                resultForSaving.Add(item);
            }

            // Uses the billing type of the current rate, which may come from the booking,
            // override, customer, site or the ticket.
            if (this.BillingUnitType == TicketBillingType.Weight)
            {
                if (Ticket.WeightIn.IsZero)
                {
                    ValidationResultItem item = new ValidationResultItem(ValidationResultType.Error,
                        "WeightInText", "Weight In is invalid.");
                    resultForCompleting.Add(item);
                    resultForSaving.Add(item);
                }

                // A missing out weight blocks completing only, so an open ticket can be saved
                // after the first weighing.
                if (Ticket.WeightOut.IsZero)
                {
                    ValidationResultItem item = new ValidationResultItem(ValidationResultType.Error,
                        "WeightOutText", "Weight Out is invalid.");
                    resultForCompleting.Add(item);
                }

                // Equal readings give zero net weight. Two zero weights also trip this, on top of
                // the errors above.
                if (Ticket.WeightIn.AmountInKg == Ticket.WeightOut.AmountInKg)
                {
                    ValidationResultItem item = new ValidationResultItem(ValidationResultType.Error,
                        "WeightOutText", "Weight In and Weight Out cannot be the same.");
                    resultForCompleting.Add(item);
                    resultForSaving.Add(item);
                }

                // With 8000 kg in and 7000 kg out on a ticket where the tare exceeds the gross,
                // the net is negative and both actions are blocked.
                if (Ticket.WeightNet.Amount < 0f)
                {
                    // might be okay when saved in Open status, but not okay in Completed status
                    ValidationResultItem item = new ValidationResultItem(ValidationResultType.Error,
                        "WeightNet", "Net Weight is invalid.");
                    resultForCompleting.Add(item);
                    resultForSaving.Add(item);
                }

                // Gross weight exceeds truck's maximum weight allowance?
                if (GrossWeightExceedsMax)
                {
                    // Reported as a warning, so an overweight truck can still be saved and
                    // completed.
                    ValidationResultItem item = new ValidationResultItem(ValidationResultType.Warning, "WeightGross",
                        "Gross Weight exceeds the truck's max weight (" + FormatWeightText(new WeightData(Convert.ToSingle(this.Truck.MaximumWeight))) + ").");
                    resultForCompleting.Add(item);
                    resultForSaving.Add(item);
                }
            }
            else
            {
                //BillingUnitType is quantity or volume
                if (this.BillingUnitType == TicketBillingType.Quantity)
                {
                    // Quantity and volume limits match ValidateQuantityInput and
                    // ValidateVolumeInput, so values forced to 0 by UpdateQuantity or UpdateVolume
                    // are caught here.
                    if (Ticket.Quantity <= 0 || Ticket.Quantity > MaxQuantity)
                    {
                        ValidationResultItem item = new ValidationResultItem(ValidationResultType.Error,
                           "Quantity", string.Format("Quantity must be greater than 0 and less than {0}", MaxQuantity));

                        resultForCompleting.Add(item);
                        resultForSaving.Add(item);
                    }
                }

                if (this.BillingUnitType == TicketBillingType.Volume)
                {
                    if (Ticket.VolumeAmount <= 0 || Ticket.VolumeAmount > MaxVolume)
                    {
                        ValidationResultItem item = new ValidationResultItem(ValidationResultType.Error,
                           "VolumeAmount", string.Format("Volume must be greater than 0 and less than {0}", MaxVolume));

                        resultForCompleting.Add(item);
                        resultForSaving.Add(item);
                    }
                }

            }

            // The customer status check is skipped while saving errors exist, so it adds a warning
            // only to otherwise saveable tickets.
            if (!resultForSaving.HasError)
            {
                Customer customer = Session.Customers.FindCustomer(Ticket.CustomerNumber.ToString(), false);
                // An unknown customer number gives no warning; any status other than Active does.
                if (customer != null && customer.Status != CustomerStatus.Active)
                {
                    string reason = string.Empty;
                    switch (customer.Status)
                    {
                        case CustomerStatus.CreditHold:
                            reason = "The Customer is on credit hold.";
                            break;
                        case CustomerStatus.Legal:
                            reason = "The Customer has status \"Legal\".";
                            break;
                        case CustomerStatus.NonCustomer:
                            reason = "The Customer has status \"Non Customer\".";
                            break;
                        case CustomerStatus.Terminated:
                            reason = "The Customer is terminated.";
                            break;
                        // Statuses not listed still produce a warning, but with empty text.
                        default: break;
                    }

                    ValidationResultItem item = new ValidationResultItem(ValidationResultType.Warning,
                                "CustomerName", reason);
                    resultForSaving.Add(item);
                    resultForCompleting.Add(item);
                }
            }

            // Both properties are replaced together before listeners are notified, so handlers see
            // a consistent pair.
            this.ValidationResultForCompleting = resultForCompleting;
            this.ValidationResultForSaving = resultForSaving;

            OnValidationResultUpdated();
        }

        /// <summary>
        /// Null until Validate has run; the button and payment properties read these directly.
        /// </summary>
        public ValidationResult ValidationResultForCompleting { get; set; }
        public ValidationResult ValidationResultForSaving { get; set; }

        private void OnValidationResultUpdated()
        {
            ThreadMarshaller.InvokeOnMainThread(this.ValidationResultUpdated, this, EventArgs.Empty);
        }
        public event EventHandler ValidationResultUpdated;

        public bool IsContainerTypeValid
        {
            get
            {
                // True when neither result has an item for the ContainerType field, and false for
                // both the missing-container error and any other ContainerType item.
                return ValidationResult.Combine(ValidationResultForSaving, ValidationResultForCompleting).FindByFieldName("ContainerType") == null;
            }
        }

        public bool SuppressTotalChargeUpdate
        {
            get { return _suppressTotalChargeUpdate; }
            set 
            { 
                // Every change is logged so charge updates that were skipped can be traced.
                _suppressTotalChargeUpdate = value;
                Logger.Info(LogSource, string.Format("SuppressTotalChargeUpdate={0}", 
                    _suppressTotalChargeUpdate));
            }
        }

        public TicketChargeInfo CurrentCharge
        {
            get { return _currentCharge; }
            set { _currentCharge = value; }
        }

        public async Task RecalculateTotalChargeAsync(bool forceReload = false)
        {
            // sub tickets are suppressed by their master ticket.
            if (SuppressTotalChargeUpdate)
            {
                // Suppression skips everything, including the final Validate.
                return;
            }

            // A request made during a running recalculation is dropped, so a change arriving then
            // is not priced until the next request.
            if (_updatingTotalCharge) return;            
            try
            {
                _updatingTotalCharge = true;
                await DoUpdateTotalChargeAsync(forceReload);
            }
            catch (Exception ex)
            {
                // Failures are reported through BillingUpdated instead of being thrown, so
                // unawaited callers do not lose them.
                OnBillingUpdated(StatusMessageType.Error, string.Format("ERROR: {0}", ex.Message));
            }
            finally
            {
                // Released in finally so an exception cannot leave recalculation blocked for good.
                _updatingTotalCharge = false;
            }

            // Runs after every completed or failed attempt so validation reflects the new charge.
            Validate();
        }

        private async Task DoUpdateTotalChargeAsync(bool forceReload)
        {
            // The breakdown is rebuilt from scratch on each run.
            _billingDetails.Clear();

            AppendTitle();

            Ticket ticket = this.Ticket;

            // prevent from price change.
            if (this.CriticalFieldsReadOnly)
            {
                // A locked ticket keeps its stored price: site and override rates are dropped, and
                // the charge is recomputed only for display.
                this._siteRate = null;
                this._overriddenRate = null;

                string msg = "Ticket is now read-only. Recalculation is disabled.";
                OnBillingUpdated(StatusMessageType.Normal, msg);

                _billingDetails.Clear();
                AppendTitle();

                // The totals here go only to _currentCharge; SetTicketTotalCharge is not called,
                // so the ticket's stored totals stay as they were.
                if (ticket.LinkedToExistingBooking)
                {
                    UpdateBookingRate();
                    _currentCharge = Session.RecaculateTotalCharge(Ticket, _bookingRate);
                    OnBillingUpdated(StatusMessageType.Normal, string.Format("Using the disposal rate of the selected booking (#{0})", Ticket.BookingNum));
                    this.AppendBillingInfoDetails(this._bookingRate);
                }
                else
                {
                    BillingInfo embRate = ticket.GetEmbeddedRate();
                    _currentCharge = Session.RecaculateTotalCharge(Ticket, embRate);
                    OnBillingUpdated(StatusMessageType.Normal, "Using billing rate of this ticket.");
                    this.AppendBillingInfoDetails(embRate);
                }

                // Only locked tickets list weights and totals this way; the unlocked path prints
                // rate details through RecalAndReportProgress instead.
                AppendTotalChargeDetails();
                

                // SUB-TICKET/
                if (!this.Ticket.IsSubTicket)
                {
                    // Locked masters still rebuild each sub-ticket's breakdown and the combined
                    // totals.
                    for (int i = 0; i < ticket.SubTickets.Count; i++)
                    {
                        using (TicketViewModel subvm = this.EditSubTicket(i))
                        {
                            await subvm.RecalculateTotalChargeAsync(forceReload);
                            this._billingDetails.AppendLine(subvm.BillingDetails);
                        }
                    }

                    this.UpdateSubTicketsTotalCharge();
                    this.AppendGrandTotalChargeDetails();
                }

                return;
            }

            // Without a waste type no price can be looked up, so the run ends here, including
            // sub-ticket processing.
            if (string.IsNullOrEmpty(ticket.WasteType))
            {
                const string msg = "Unable to calculate without Waste Type.";
                OnBillingUpdated(StatusMessageType.Error, msg);
                return;
            }

            // Missing gross or tare weights are reported but pricing continues, so quantity and
            // volume tickets still get a price.
            if (ticket.WeightGross.IsZero)
            {
                const string msgGross = "Gross weight is invalid.";
                OnBillingUpdated(StatusMessageType.Error, msgGross);
            }

            if (ticket.WeightTare.IsZero)
            {
                const string msgTare = "Tare weight is invalid.";
                OnBillingUpdated(StatusMessageType.Error, msgTare);
            }

            bool done = false;

            // A linked booking's rate takes precedence over every other source.
            if (this._bookingRate != null)
            {
                this.RecalAndReportProgress(this._bookingRate);
                done = true;
            }

            if (!done)
            {
                // Without a booking, the ticket's embedded rate gives a baseline in _currentCharge
                // that the sources below may replace; it is not written to the ticket.
                _currentCharge = Session.RecaculateTotalCharge(Ticket, ticket.GetEmbeddedRate());
                OnBillingUpdated(StatusMessageType.Normal, "Using billing rate of this ticket.");                
            }
           
            // UI override is the highest possible price, even a booking selected a price.
            if (!done && this._overriddenRate != null && 
                this._overriddenRate.WasteType == ticket.WasteType && 
                this._overriddenRate.ServiceFunction == ticket.ServiceFunction)
            {
                // An override counts only while the ticket's waste type and service function still
                // match those it was made for.
                this.RecalAndReportProgress(this._overriddenRate);
                done = true;
            }

            // customer specific pricing? anyway, price code is not necessary.
            if (!done && ticket.CustomerNumber != 0)
            {
                // Customer-specific prices are looked up for any customer number other than 0,
                // including the cash customer 1.
                OnBillingUpdated(StatusMessageType.Progress,
                    string.Format("Searching price for customer #\"{0:0.0##}\"...", ticket.CustomerNumber));

                try
                {
                    // forceReload is passed through to the session lookup. A null result means no
                    // customer price and falls through to the site price.
                    this._siteRate = await Session.GetCustomerMaterialPriceAsync(ticket, forceReload);
                    if (this._siteRate != null)
                    {
                        this.RecalAndReportProgress(this._siteRate);
                        done = true;
                    }
                    else
                    {
                        this._billingDetails.AppendLine(
                            string.Format("Price for customer #\"{0:0.0##}\": Not found.", ticket.CustomerNumber));
                    }
                }
                catch (Exception ex)
                {
                    // A failed customer lookup is logged and reported, then the site price is
                    // tried.
                    string s = string.Format("Failed to load price for customer #\"{0:0.0##}\": {1}",
                        ticket.CustomerNumber, ex.Message);

                    Logger.Warn(LogSource, s);
                    this._billingDetails.AppendLine(s);

                    OnBillingUpdated(StatusMessageType.Error,
                        string.Format("Failed to load price for customer #\"{0:0.0##}\".", ticket.CustomerNumber));
                }

                this._billingDetails.AppendLine(_dividerLine);
            }

            string wasteType = ticket.WasteType;

            if (!done && !string.IsNullOrEmpty(wasteType))
            {
                OnBillingUpdated(StatusMessageType.Progress,
                    string.Format("Searching price for \"{0}\"", wasteType));

                try
                {
                    // The site price is the last source; if it is found, it replaces the baseline.
                    this._siteRate = await Session.GetSiteMaterialPricesAsync(ticket, forceReload);
                    if (this._siteRate != null)
                    {
                        this.RecalAndReportProgress(this._siteRate);
                        done = true;
                    }
                    else
                    {
                        this._billingDetails.AppendLine(
                            string.Format("Price for \"{0}\": Not found.", wasteType));

                        this._billingDetails.AppendLine(_dividerLine);

                        // Thrown on purpose so a missing price goes through the same logging and
                        // error reporting as a failed lookup in the catch below.
                        throw new ApplicationException("Price info not found");
                    }
                }
                catch (Exception ex)
                {
                    string s = string.Format("Failed to load price for \"{0}\": {1}",
                        wasteType, ex.Message);

                    Logger.Warn(LogSource, s);
                    this._billingDetails.AppendLine(s);

                    this._billingDetails.AppendLine(_dividerLine);

                    OnBillingUpdated(StatusMessageType.Error,
                        string.Format("Failed to load price for \"{0}\"", wasteType));
                }
            }

            // A negative net weight zeroes the charge before tax stored on the ticket, whichever
            // rate was used.
            if (ticket.BillingUnitType == TicketBillingType.Weight &&
                ticket.WeightNet.Amount < 0f)
            {
                ticket.TotalChargeExcTax = 0;
                OnBillingUpdated(StatusMessageType.Error, "Net weight cannot be negative.");
            }

            // SUB-TICKET/
            if (!this.Ticket.IsSubTicket)
            {
                // A master recalculates every sub-ticket through its own view model and appends
                // that breakdown before totalling; sub-tickets never reach this branch, which
                // keeps the nesting to one level.
                for (int i = 0; i < ticket.SubTickets.Count; i++)
                {
                    using (TicketViewModel subvm = this.EditSubTicket(i))
                    {
                        await subvm.RecalculateTotalChargeAsync(forceReload);
                        this._billingDetails.AppendLine(subvm.BillingDetails);
                    }
                }

                this.UpdateSubTicketsTotalCharge();
                this.AppendGrandTotalChargeDetails();
            }
        }

        public void UpdateSubTicketsTotalCharge()
        {
            // Totals are rebuilt from zero: sub-tickets at 10.00 + 15.00 before tax with 1.00 +
            // 1.50 tax give 25.00 and 2.50.
            Ticket.SubTicketsTotalChargeExcTax = 0;
            Ticket.SubTicketsTax = 0;

            foreach (Ticket st in Ticket.SubTickets)
            {
                Ticket.SubTicketsTotalChargeExcTax += st.TotalChargeExcTax;
                Ticket.SubTicketsTax += st.Tax;
            }
        }

        /// <summary>
        /// Holds the breakdown from the last recalculation; it is empty before the first one.
        /// </summary>
        public string BillingDetails
        {
            get
            {
                return this._billingDetails.ToString();
            }
        }

        private string FormatField(string fieldName, object value)
        {
            return FormatField(fieldName, value, string.Empty);
        }

        private string FormatField(string fieldName, object value, object extra)
        {

            // Null values are shown as empty text.
            if (value == null) value = string.Empty;
            string strVal = value.ToString();

            // Only boxed decimals get currency formatting; values that are already strings are
            // printed as given.
            if (value is decimal)
            {
                strVal = string.Format("{0:c}", value);
            }

            // The name is left-aligned to 15 characters and the value right-aligned to 20, so rows
            // line up in a fixed-width font.
            return string.Format("{0,-15}: {1,20} {2}", fieldName, strVal, extra);
        }

        private void AppendTitle()
        {
            // Numbers that the session treats as temporary show as "NEW".
            _billingDetails.AppendLine(string.Format("################# Ticket {0} ##################",
                Session.IsTemporaryTicketNumber(Ticket) ? "NEW" : Ticket.TicketNumber));


            // Sub-tickets are labelled "(Extra item)" so their section is distinct inside the
            // master's breakdown.
            _billingDetails.AppendLine(FormatField("Ticket number", 
                Session.IsTemporaryTicketNumber(Ticket) ? "NEW" : Ticket.TicketNumber,
                Ticket.IsSubTicket ? "(Extra item)" : string.Empty));

            _billingDetails.AppendLine(FormatField("Status", Ticket.Status));

            _billingDetails.AppendLine();

            _billingDetails.AppendLine(FormatField("Site", Ticket.SiteNumber));
            _billingDetails.AppendLine(FormatField("Container", Ticket.ContainerType));
            _billingDetails.AppendLine(FormatField("Waste Type", Ticket.WasteType));
            _billingDetails.AppendLine(FormatField("Hauler", 
                string.Format("{0:0.###}", Ticket.HaulerNumber)));

            _billingDetails.AppendLine(_dividerLine);
        }

        private void AppendTotalChargeDetails()
        {
            _billingDetails.AppendLine(_dividerLine);

            // Uses the current rate's billing type, so only the measure that is billed gets
            // printed.
            if (this.BillingUnitType == TicketBillingType.Weight)
            {
                string strWeightUnit = WeightData.GetStandardUomText(Ticket.GetBillingUnitForWeight());

                // An In ticket's gross is taken on the way in and its tare on the way out; Out
                // tickets are the reverse.
                _billingDetails.AppendLine(FormatField("Weight In", FormatWeightText(
                    (Ticket.ServiceFunction == TicketServiceFunction.In) ? Ticket.WeightGross : Ticket.WeightTare)));
                _billingDetails.AppendLine(FormatField("Weight Out", FormatWeightText(
                    (Ticket.ServiceFunction == TicketServiceFunction.Out) ? Ticket.WeightGross : Ticket.WeightTare)));
                _billingDetails.AppendLine(FormatField("Net Weight", FormatWeightText(Ticket.WeightNet)));
            }
            else if (this.BillingUnitType == TicketBillingType.Quantity)
            {
                _billingDetails.AppendLine(FormatField("Quantity", Ticket.Quantity));
            }
            else if (this.BillingUnitType == TicketBillingType.Volume)
            {
                string strUOM = Ticket.BillingUnit;
                _billingDetails.AppendLine(FormatField("Volume:", Ticket.VolumeAmount, strUOM));
            }

            _billingDetails.AppendLine(_dividerLine);

            // The tiered line appears only when the ticket recorded a tiered price.
            if (Ticket.MaxTieredPriceApplied > 0)
            {
                _billingDetails.AppendLine(string.Format("Tiered:       \t{0} = {1:c}", Ticket.TieredPriceDetail, Ticket.TotalChargeExcTax));
                _billingDetails.AppendLine(_dividerLine);
            }

            // These properties print "N/A" when InvalidTotalCharge holds.
            _billingDetails.AppendLine(FormatField("Sub Total", string.Format("{0:c}", this.TotalChargeExcTax), string.Format("({0})", this.ExcTaxName)));
            _billingDetails.AppendLine(FormatField(this.TaxName, string.Format("{0:c}", this.Tax)));
            _billingDetails.AppendLine(FormatField("Total Charge", string.Format("{0:c}", this.TotalChargeIncTax), string.Format("({0})", this.IncTaxName)));
            _billingDetails.AppendLine();
        }
        private void AppendGrandTotalChargeDetails()
        {
            _billingDetails.AppendLine("***************** Grand Total *****************");
            _billingDetails.AppendLine();

            // The grand figures come from the ticket's grand totals, which include sub-ticket
            // totals.
            _billingDetails.AppendLine(FormatField("Grand Total", string.Format("{0:c}", this.GrandTotalChargeExcTax), string.Format("({0})", this.ExcTaxName)));
            _billingDetails.AppendLine(FormatField(this.TaxName, string.Format("{0:c}", this.GrandTax)));
            _billingDetails.AppendLine(FormatField("Total Charge", string.Format("{0:c}", this.GrandTotalChargeIncTax), string.Format("({0})", this.IncTaxName)));
            _billingDetails.AppendLine();
                    
            _billingDetails.AppendLine("***********************************************");
        }

        private void AppendBillingInfoDetails(BillingInfo info)
        {
            StringBuilder details = this._billingDetails;

            // Without a rate, one is built from the billing fields stored on the ticket so the
            // same layout can be printed.
            if (info == null)
            {
                info = new BillingInfo(BillingInfoSource.Ticket);
                info.BillingUnit = Ticket.BillingUnit;
                info.BillingRate1 = Ticket.BillingRate;
                info.MinWeight = Ticket.BillingMinWeight;
                info.TaxRate = Ticket.TaxRate;

                details.AppendLine("Billing info in the ticket:");
            }
            else
            {
                // A site of "0" or empty means the rate applies to any site.
                details.AppendLine(FormatField("- Site: ", (string.IsNullOrEmpty(info.SiteNumber) || info.SiteNumber == "0") ? "Any" : info.SiteNumber));
                details.AppendLine(FormatField("- Conatiner: ", string.IsNullOrEmpty(info.ContainerType) ? "Any" : info.ContainerType));
                details.AppendLine(FormatField("- Waste Type: ", string.IsNullOrEmpty(info.WasteType) ? "Any" : info.WasteType));

                // Only customer prices can be tied to a hauler; hauler 0 means any hauler.
                if (info.Source == BillingInfoSource.Customer)
                {
                    details.AppendLine(FormatField("- Hauler", (info.HaulerNumber == 0) ? "Any" : info.HaulerNumber.ToString("0.###")));
                }
            }

            // Weight units are shown in standard form; other units, such as volume or quantity
            // units, are printed as stored.
            string uom = info.BillingUnit;
            UnitOfMessure uomval;
            if (WeightData.TryParseUnitOfMeasurement(info.BillingUnit, out uomval))
            {
                uom = WeightData.GetStandardUomText(uomval);
            }

            if (info.BillingUnitType == TicketBillingType.Weight)
            {
                // The minimum weight shown comes from CurrentRate, not from the rate passed in.
                details.AppendLine(FormatField("- Min. Weight", MinimumWeight));
            }
           
            details.AppendLine(FormatField("- Billing Unit", uom));
            // Tier rows are printed when the ticket recorded a tiered price; a rate without valid
            // tiers is marked "(INVALID!)".
            if (Ticket.MaxTieredPriceApplied > 0)
            {
                details.AppendLine(string.Format("- Tiered pricing{0}:", info.HasValidTieredPricing ? string.Empty : " (INVALID!)"));

                details.AppendLine(FormatField("  - Tier 1",
                    string.Format("{0:c}", info.BillingRate1),
                    string.Format("(0 to {0:N3}, min.:{1:N3})", info.MaxQty1, info.MinQty)));

                details.AppendLine(FormatField("  - Tier 2",
                    string.Format("{0:c}", info.BillingRate2),
                    this.GetTierPriceDesc(info.MaxQty1, info.MaxQty2)));

                details.AppendLine(FormatField("  - Tier 3",
                    string.Format("{0:c}", info.BillingRate3),
                    this.GetTierPriceDesc(info.MaxQty2, info.MaxQty3)));
            }
            else
            {
                details.AppendLine(FormatField("- Billing Rate",
                    string.Format("{0:c}", info.BillingRate1)));
            }

            // Zero or negative limits are shown as "N/A".
            details.AppendLine(FormatField("- Min. Price", info.MinPrice > 0 ? string.Format("{0:c}", info.MinPrice) : "N/A"));
            details.AppendLine(FormatField("- Max. Price", info.MaxPrice > 0 ? string.Format("{0:c}", info.MaxPrice) : "N/A"));
            details.AppendLine(FormatField("- Start Date", info.EffectiveDate.HasValue ? info.EffectiveDate.Value.ToShortDateString() : "N/A"));

        }

        private string GetTierPriceDesc(decimal lower, decimal upper)
        {
            // A zero or negative upper bound marks the open-ended last tier: (500, 0) gives
            // "(Above 500.000)" and (100, 500) gives "(100.000 to 500.000)".
            if (upper <= 0M)
            {
                return string.Format("(Above {0:N3})", lower);
            }
            else
            {
                return string.Format("({0:N3} to {1:N3})", lower, upper);
            }
        }

        private void RecalAndReportProgress(BillingInfo info)
        {
            string msg = string.Empty;

            // Unlike the read-only path, the computed charge is stored on the ticket as well.
            this._currentCharge = Session.RecaculateTotalCharge(Ticket, info);
            Ticket.SetTicketTotalCharge(this._currentCharge);
            // The flag follows the rate actually used, so pricing from any other source clears a
            // previous override.
            Ticket.BillingRateOverriden = info.Source == BillingInfoSource.OverriddenPrice;

            // Each source gets its own status text; a source not listed here leaves the message
            // empty.
            if (info.Source == BillingInfoSource.Booking)
            {
                msg = string.Format("Using the disposal rate of the selected booking (#{0})", Ticket.BookingNum);
                OnBillingUpdated(StatusMessageType.Normal, msg);
            }
            else if (info.Source == BillingInfoSource.Ticket)
            {
                msg = "Using billing rate of this ticket.";
                OnBillingUpdated(StatusMessageType.Normal, msg);
            }
            else if (info.Source == BillingInfoSource.ScaleSite)
            {
                msg = string.Format("Using price code \"{0}\"", info.PriceCode);
                OnBillingUpdated(StatusMessageType.Normal, msg);
            }
            else if (info.Source == BillingInfoSource.Customer)
            {
                string customerDesc = info.CustomerNumber.ToString("0.0##");
                if (info.CustomerNumber == Ticket.CustomerNumber && !string.IsNullOrEmpty(Ticket.CustomerName))
                {
                    customerDesc = string.Format("[{0}] {1}", customerDesc, Ticket.CustomerName);
                }

                msg = string.Format("Using price code \"{0}\" for customer \"{1}\".", info.IdFromServer, customerDesc);
                OnBillingUpdated(StatusMessageType.Normal, msg);
            }
            else if (info.Source == BillingInfoSource.OverriddenPrice)
            {
                msg = "Using OVERRIDDEN price.";
                OnBillingUpdated(StatusMessageType.Normal, msg);
            }

            // The empty message is still appended, leaving a blank line.
            this._billingDetails.AppendLine(msg);

            this.AppendBillingInfoDetails(info);

            // Tier calculation details are printed only when the charge reports them.
            if (!string.IsNullOrEmpty(this._currentCharge.TieredPriceDetail))
            {
                this._billingDetails.AppendLine();
                this._billingDetails.AppendLine("---------- Tiered pricing details ----------");
                this._billingDetails.AppendLine(this._currentCharge.TieredPriceDetail);
            }
        }

        private BillingInfo UpdateBookingRate()
        {
            // An unlinked ticket has no booking rate, which makes the other sources apply.
            if (!Ticket.LinkedToExistingBooking)
            {
                this._bookingRate = null;
                return null;
            }

            // The same instance is reused, so the booking's rate figures set elsewhere survive a
            // refresh.
            BillingInfo bi = this._bookingRate;
            if (bi == null)
            {
                bi = new BillingInfo(BillingInfoSource.Booking);
                // Booking prices cannot be overridden by hand.
                bi.AllowManualOverride = false;
                this._bookingRate = bi;
            }

            // Only the service function and billing unit are taken from the site's billing
            // settings.
            BillingInfo bas = BillingRepository.GetBillingInfo(Ticket, BillingInfoSource.ScaleSite);
            if (bas != null)
            {
                bi.ServiceFunction = bas.ServiceFunction;
                bi.BillingUnit = bas.BillingUnit;
            }
            else
            {
                // Without site settings the booking rate falls back to In and "Kg".
                bi.ServiceFunction = TicketServiceFunction.In;
                bi.BillingUnit = "Kg";
            }

            return bi;
        }

        public BillingInfo CurrentRate
        {
            get
            {
                // Same precedence as DoUpdateTotalChargeAsync: booking, matching override, stored
                // customer or site price, and finally the ticket's embedded rate.
                if (Ticket.LinkedToExistingBooking)
                {
                    // Each read queries BillingRepository for a linked ticket, and
                    // BillingUnitType, BillingUnit and MinimumWeight all go through here.
                    this.UpdateBookingRate();
                    return this._bookingRate;
                }

                
                if (this._overriddenRate != null &&
                    this._overriddenRate.WasteType == Ticket.WasteType &&
                    this._overriddenRate.ServiceFunction == Ticket.ServiceFunction)
                {
                    return this._overriddenRate;
                }

                // Holds whichever customer or site price the last unlocked recalculation found.
                if (_siteRate != null)
                {
                    return _siteRate;
                }

                return Ticket.GetEmbeddedRate();
            }
        }

        public void OverridePrice(BillingInfo info)
        {
            // The object passed in is changed in place: it is marked as an override, made
            // editable, and its minimum quantity and weight are cleared so the override price
            // applies to the whole load.
            this._overriddenRate = info;
            info.AllowManualOverride = true;
            info.Source = BillingInfoSource.OverriddenPrice;
            info.MinQty = 0;
            info.MinWeight = 0;

            // The override is applied only when the waste type and service function match; see
            // DoUpdateTotalChargeAsync.
            this.RecalculateTotalChargeAsync(false).FireAndForget();
        }

        public void DiscardOverriddenPrice()
        {
            // Pricing falls back to the booking, customer, site or ticket rate on the next
            // recalculation.
            this._overriddenRate = null;
            this.RecalculateTotalChargeAsync(false).FireAndForget();
        }

        public string MinimumWeight
        {
            get
            {
                BillingInfo bi = CurrentRate;
                decimal w = bi.MinWeight;
                string uom = bi.BillingUnit;

                // Booking rates never show a minimum, and a zero minimum shows "N/A".
                if (w == 0 || bi.Source == BillingInfoSource.Booking)
                {
                    return "N/A";
                }

                UnitOfMessure uomval;
                // Parsable weight units are normalised, so 1250 shows as "1,250" with the standard
                // unit text; other units are kept as stored.
                if (WeightData.TryParseUnitOfMeasurement(uom, out uomval))
                {
                    WeightData v = new WeightData(Convert.ToSingle(w), uomval);
                    w = Convert.ToDecimal(v.Amount);
                    uom = WeightData.GetStandardUomText(v.Unit);
                }

                return string.Format("{0:#,##0.###} {1}", w, uom);
            }
        }

        public TicketBillingType BillingUnitType
        {
            // Comes from the current rate rather than the ticket, so it changes as soon as a
            // different rate source applies.
            get { return CurrentRate.BillingUnitType; }
        }

        public string BillingUnit
        {
            get
            {
                string uom = CurrentRate.BillingUnit;
                UnitOfMessure uomval;
                // A unit that is not a weight unit is returned unchanged.
                if (WeightData.TryParseUnitOfMeasurement(uom, out uomval))
                {
                    uom = WeightData.GetStandardUomText(uomval);
                }

                return uom;
            }
        }

        public string BillingUnitText
        {
            get
            {
                string uom = this.BillingUnit;
                // Empty units give empty text rather than "per ".
                if (string.IsNullOrEmpty(uom)) return string.Empty;

                return string.Format("per {0}", uom);
            }
        }

        public string BillingRateText
        {
            get 
            {
                // Tiered tickets have no single rate to show.
                if (Ticket.MaxTieredPriceApplied > 0)
                {
                    return "TIERED PRICING";
                }
                else
                {
                    return CurrentRate.BillingRate1.ToString("c");
                }
            }
        }

        /// <summary>
        /// False for booking rates, which UpdateBookingRate locks, and true for overrides.
        /// </summary>
        public bool AllowManualOverride { get { return CurrentRate.AllowManualOverride; } }

        public string TaxName
        {
            // Shows the session's tax code with the ticket's rate in percent to one decimal, so a
            // rate of 0.1 reads as about 10.0%.
            get { return string.Format("{0} ({1:p1})", Session.InvoiceSetting.TaxCode, Ticket.TaxRate); }
        }
        public string Tax
        {
            // Tax is hidden whenever the charge is invalid.
            get { return (InvalidTotalCharge()) ? "N/A" : Ticket.Tax.ToString("c"); }
        }
        public string IncTaxName
        {
            get { return string.Format("inc. {0}", Session.InvoiceSetting.TaxCode); }
        }
        public string ExcTaxName
        {
            get { return string.Format("exc. {0}", Session.InvoiceSetting.TaxCode); }
        }

        public bool InvalidTotalCharge()
        {
            // The charge is invalid when the billed measure is zero or negative for its billing
            // type, or when no charge has been computed yet.
            if (BillingUnitType == TicketBillingType.Weight &&
                Ticket.WeightNet.Amount <= 0f)
            {
                return true;
            }
            else if (BillingUnitType == TicketBillingType.Quantity &&
                Ticket.Quantity <= 0)
            {
                return true;
            }
            else if (BillingUnitType == TicketBillingType.Volume &&
                Ticket.VolumeAmount <= 0)
            {
                return true;
            }
            else if (CurrentCharge == null)
            {
                return true;
            }

            return false;
        }

        public string TotalChargeExcTax
        {
            // Before tax comes from the last computed charge, while the tax and the figures after
            // tax come from the ticket's stored totals.
            get { 
                return InvalidTotalCharge() ? "N/A" : this.CurrentCharge.TotalChargeExcTax.ToString("c"); 
            }
        }

        public string TotalChargeIncTax
        {
            get { 
                return InvalidTotalCharge() ? "N/A" : Ticket.TotalChargeIncTax.ToString("c"); 
            }
        }

        public string ExtraItemTitle
        {
            get
            {
                return string.Format("Extra Items ({0}):", this.Ticket.SubTickets.Count);
            }
        }

        public string ExtraItemChargeExcTax
        {
            get 
            { 
                // "N/A" instead of 0.00 when there are no extra items.
                if (Ticket.SubTickets.Count == 0)
                {
                    return "N/A";
                }

                return this.Ticket.SubTicketsTotalChargeExcTax.ToString("c"); 
            }
        }
        public string ExtraItemTax
        {
            get 
            {
                if (Ticket.SubTickets.Count == 0)
                {
                    return "N/A";
                }

                return this.Ticket.SubTicketsTax.ToString("c"); 
            }
        }
        public string ExtraItemChargeIncTax
        {
            get 
            {
                if (Ticket.SubTickets.Count == 0)
                {
                    return "N/A";
                }

                // The figure after tax is the sum of the stored before-tax and tax totals of the
                // sub-tickets.
                return (this.Ticket.SubTicketsTotalChargeExcTax + this.Ticket.SubTicketsTax).ToString("c"); 
            }
        }

        public string GrandTotalChargeExcTax
        {
            get
            {
                // The grand totals are hidden whenever the master's own charge is invalid, even if
                // sub-tickets have valid charges.
                return InvalidTotalCharge() ? "N/A" : this.Ticket.GrandTotalChargeExcTax.ToString("c");
            }
        }

        public string GrandTotalChargeIncTax
        {
            get
            {
                return InvalidTotalCharge() ? "N/A" : this.Ticket.GrandTotalChargeIncTax.ToString("c");
            }
        }

        public string GrandTax
        {
            get
            {
                return InvalidTotalCharge() ? "N/A" : this.Ticket.GrandTax.ToString("c");
            }
        }

        public event EventHandler<StatusMessageEventArgs> BillingUpdated;        
        private void OnBillingUpdated(StatusMessageType type, string message)
        {
            // Handed to ThreadMarshaller so handlers can update the UI from async continuations.
            ThreadMarshaller.InvokeOnMainThread(this.BillingUpdated, this, new StatusMessageEventArgs(type, message));
        }

        public List<Vendor> GetMatchedSubLocations()
        {
            // Replaces the cache used by SubLocationIsValid and UpdateSubLocation(int).
            m_matchedSubLocations = Session.GetSubLocations(Ticket.WasteType);
            return m_matchedSubLocations;
        }

        public bool SubLocationIsValid
        {
            get
            {
                // Loads on first use only; a list cached for an earlier waste type is kept until
                // GetMatchedSubLocations runs.
                if (m_matchedSubLocations.Count == 0)
                {
                    GetMatchedSubLocations();
                }

                // An id not in the list, or an empty list, makes the sub-location invalid.
                return m_matchedSubLocations.Find(e => e.Id == Ticket.SubLocationId) != null;
            }
        }

        public void UpdateSubLocation(int selectedIndex)
        {
            // Indexes the cached list; an index outside it, or the id already set, changes
            // nothing.
            if (selectedIndex >= 0 && selectedIndex < m_matchedSubLocations.Count &&
                Ticket.SubLocationId != m_matchedSubLocations[selectedIndex].Id)
            {
                Ticket.SubLocationId = m_matchedSubLocations[selectedIndex].Id;
                TicketIsModified = true;
            }
        }

        public WasteInventory GetMatchedWasteInventory(string subLocationId)
        {
            // Returns the first matching record, or null when none matches.
            return SessionRepository.GetWasteInventory(Ticket.WasteType, subLocationId).FirstOrDefault();
        }

        public IList<WasteInventory> GetMatchedWasteInventory()
        {
            // A null sub-location asks for inventory across all sub-locations of the waste type.
            return SessionRepository.GetWasteInventory(Ticket.WasteType, null);
        }

        public void Save()
        {
            // The returned state is discarded, so live capture stays off after saving.
            this.PauseWeightCapture();

            // Sub-tickets are only marked open here; they are stored together with their master.
            if (this.Ticket.IsSubTicket)
            {
                Ticket.Status = TicketStatus.Open;
                return;
            }

            Logger.Info(LogSource, string.Format("Saving ticket: {0}", this.Ticket));            
            // A new ticket is added as is; Ticket remains the same object.
            if (this.Ticket.Status == TicketStatus.Unknown)
            {
                Session.AddTicket(this.Ticket);
            }
            else
            {
                // this.ticket is a copy in memory, let's write the permitted updates back to the original.                
                Logger.Debug(LogSource, string.Format("Overwriting original fields with: {0}", this.Ticket));
                // Copies the edited fields onto the persisted instance and saves that instance;
                // Ticket then points at it, so later edits change it directly.
                General.OverwriteFieldValues(this.Ticket, this._originalTicket);

                Session.ModifyOpenTicket(this._originalTicket);                
                this.Ticket = this._originalTicket;
            }

            this.TicketIsModified = false;
        }

        public void PayAndSave(decimal voucher, bool voucherInPercentage, decimal cash, decimal card, string transactionId,
            string receipt = null, bool completeAfterPay = true)
        {
            this.PauseWeightCapture();

            // Payment is recorded on the working copy first, then persisted with it.
            Ticket.Pay(voucher, voucherInPercentage, cash, card, transactionId, receipt);

            // A new ticket is added and, by default, completed in the same step.
            if (this.Ticket.Status == TicketStatus.Unknown)
            {
                if (completeAfterPay)
                {
                    Session.AddTicketAndComplete(this.Ticket);
                }
                else
                {
                    Session.AddTicket(this.Ticket);
                }

                return;
            }

            // Existing tickets in these statuses are saved without the session's checks; for other
            // statuses the payment stays only on the working copy.
            if (this.Ticket.Status == TicketStatus.Open
                || this.Ticket.Status == TicketStatus.AcceptedBySpotter
                || this.Ticket.Status == TicketStatus.RejectedBySpotter
                || this.Ticket.Status == TicketStatus.Completed)
            {
                General.OverwriteFieldValues(this.Ticket, this._originalTicket);
                Session.SaveTicketWithoutChecking(this._originalTicket);
                this.Ticket = this._originalTicket;
                this.TicketIsModified = false;
            }
        }
        
        public void RefundAndSave(decimal amount, string transactionId)
        {
            // Checked before anything changes, so a failed call leaves capture and the ticket
            // untouched.
            if (!Ticket.Paid)
            {
                throw new InvalidOperationException("Ticket must be paid before it can be refunded.");
            }

            this.PauseWeightCapture();
            Ticket.Refund(amount, transactionId, null);

            // Saved the same way as a paid ticket, with no status check.
            General.OverwriteFieldValues(this.Ticket, this._originalTicket);
            Session.SaveTicketWithoutChecking(this._originalTicket);
            this.Ticket = this._originalTicket;
            this.TicketIsModified = false;
        }

        public void SaveAsCompleted()
        {
            this.PauseWeightCapture();

            Logger.Info(LogSource, string.Format("Saving As Completed ticket: {0}", this.Ticket));
            // A new ticket is added and completed in one step.
            if (this.Ticket.Status == TicketStatus.Unknown)
            {
                Session.AddTicketAndComplete(this.Ticket);
                return;
            }

            // Completed and deleted tickets are left unchanged.
            if (this.Ticket.Status == TicketStatus.Open
                || this.Ticket.Status == TicketStatus.AcceptedBySpotter
                || this.Ticket.Status == TicketStatus.RejectedBySpotter)
            {
                // Uses the copy-and-save route when a persisted instance exists; otherwise the
                // working ticket is completed directly.
                if (_originalTicket != null)
                {
                    General.OverwriteFieldValues(this.Ticket, this._originalTicket);
                    Session.CompleteOpenTicket(this._originalTicket);
                    this.Ticket = this._originalTicket;
                }
                else
                {
                    Session.CompleteOpenTicket(this.Ticket);
                }

                this.TicketIsModified = false;
            }
        }

        public void Delete()
        {
            Logger.Info(LogSource, string.Format("Deleting ticket: {0}", this.Ticket));
            // The working Ticket is the one passed to the session for deletion; Ticket then points
            // back at the instance given to the constructor.
            Session.DeleteTicket(this.Ticket);
            this.Ticket = this._originalTicket;

            this.TicketIsModified = false;
        }

        /// <summary>
        /// Set by the creator when plate recognition knows which scale the truck is on; it takes
        /// precedence when choosing the traffic light.
        /// </summary>
        public string AnprScaleId { get; set; }
        public ScaleDirection AnprScaleDirection { get; set; }
        /// <summary>
        /// Recorded when a live reading is applied, and cleared when a tare or manual weight
        /// replaces that side.
        /// </summary>
        private string UsedScaleIdForInWeight { get; set; }
        private string UsedScaleIdForOutWeight { get; set; }
        private string m_truckOnScaleId;
        private ScaleDirection m_truckDirection;
        private bool GetTruckScaleAndDirection()
        {
            // ANPR data wins, then the scale used for the out weight, then the scale used for the
            // in weight; the out scale is preferred as the later weighing.
            if (!string.IsNullOrEmpty(AnprScaleId))
            {
                m_truckOnScaleId = AnprScaleId;
                m_truckDirection = AnprScaleDirection;
                Logger.Info(LogSource, "Got truck scale and direction from ANPR source.");
                return true;
            }

            //On the scale where weight is to be captured from - either avaiable or Out weight is captured from the scale.
            if (!string.IsNullOrEmpty(this.UsedScaleIdForOutWeight))
            {
                // The results go into m_truckOnScaleId and m_truckDirection, which
                // TurnTrafficLightToGreen reads next.
                m_truckOnScaleId = UsedScaleIdForOutWeight;
                m_truckDirection = ScaleDirection.Outbound;
                Logger.Info(LogSource, string.Format("Got truck scale and direction because UsedScaleIdForOutWeight={0}", UsedScaleIdForOutWeight));
                return true;
            }

            if (!string.IsNullOrEmpty(this.UsedScaleIdForInWeight))
            {
                m_truckOnScaleId = UsedScaleIdForInWeight;
                m_truckDirection = ScaleDirection.Inbound;
                Logger.Info(LogSource, string.Format("Got truck scale and direction because UsedScaleIdForInWeight={0}", UsedScaleIdForInWeight));
                return true;
            }

            return false;
        }

        public void TurnTrafficLightToGreen()
        {
            // Without a known scale nothing is switched; the warning is only logged.
            if (!GetTruckScaleAndDirection())
            {
                Logger.Warn(LogSource, "Unable to determine truck's scale id or direction. No traffic light will be switched.");
                return;
            }

            Logger.Info(LogSource, string.Format("Truck scale id: {0}, direction: {1}",
                m_truckOnScaleId, m_truckDirection));
            Device.Instance.UpdateTrafficLightWhenTicketIsSaved(m_truckOnScaleId, m_truckDirection);
        }

        /// <summary>
        /// Snapshot of both capture flags; disposing it restores them, so using
        /// (vm.PauseWeightCapture()) suspends capture for the length of the block.
        /// </summary>
        public class WeightCaptureState : IDisposable
        {
            TicketViewModel m_vm;
            public WeightCaptureState(TicketViewModel vm) 
            {
                m_vm = vm;
                 // Copied at creation, before PauseWeightCapture clears the flags.
                 this.CaptureLiveDataFromInScale = vm.CaptureLiveDataFromInScale;
                this.CaptureLiveDataFromOutScale = vm.CaptureLiveDataFromOutScale;
            }

            private bool CaptureLiveDataFromInScale
            {
                get;
                set;
            }

            private bool CaptureLiveDataFromOutScale
            {
                get;
                set;
            }

            public void Restore()
            {
                // Restoring only sets the flags; no reading is applied until the scale next
                // reports.
                m_vm.CaptureLiveDataFromInScale = this.CaptureLiveDataFromInScale;
                m_vm.CaptureLiveDataFromOutScale = this.CaptureLiveDataFromOutScale;
            }
                
            public void Dispose()
            {
                this.Restore();
            }
        }

        /// <summary>
        /// Turned on by SetDefaultWeights and off by pauses, snapshots, manual entry and
        /// corrections; when both are on, inbound wins in UpdateWeightWithLiveData.
        /// </summary>
        private bool CaptureLiveDataFromInScale { get; set; }
        private bool CaptureLiveDataFromOutScale { get; set; }
        public WeightCaptureState PauseWeightCapture()
        {
            // The snapshot is taken before clearing, so Restore brings back the state from before
            // the pause.
            WeightCaptureState state = new WeightCaptureState(this);
            CaptureLiveDataFromInScale = false;
            CaptureLiveDataFromOutScale = false;
            return state;
        }

        public void UseManualWeightIn(WeightData weight)
        {
            // Stops inbound capture so the next scale reading cannot overwrite the typed value.
            CaptureLiveDataFromInScale = false;
            this.SetWeightIn(weight, TicketWeightSource.ManualInput);
        }

        public void UseManualWeightOut(WeightData weight)
        {
            // Same as UseManualWeightIn for the out side.
            CaptureLiveDataFromOutScale = false;
            this.SetWeightOut(weight, TicketWeightSource.ManualInput);
        }
    }
}
