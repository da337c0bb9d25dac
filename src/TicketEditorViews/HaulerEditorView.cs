/*
 * Edits the container type, waste type, sub location and hauler of a ticket through four combo
 * boxes. Each box's indexes match a list taken from the view model or its session. RefreshView
 * fills all four boxes with SuppressWeightChangedEvent on, so selections made by code are not
 * written back, and then restores the caller's flag. Once suppression is off, a selection change
 * writes into the view model at once. It then recalculates the charge in the background or
 * revalidates, and a waste type change also rebuilds the sub location list. Validation results
 * from the view model colour pink the boxes that have errors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GenLib.Utils;
using WeighbridgeModule.Model;
using WeighbridgeModule.Utils;
using WeighbridgeModule.ViewModel;
using ValidationResult = RMSLib.AppData.ValidationResult;

namespace WeighbridgeModule.TicketEditorViews
{
    /// <summary>
    /// Container type, waste type, sub location and hauler of a ticket.
    /// </summary>
    public partial class HaulerEditorView : UserControl
    {
        private static readonly string LogSource = "HaulerEditorView";

        private TicketViewModel _viewModel;
        private readonly FormLogger m_formLogger = new FormLogger(LogSource);

        /// <summary>
        /// Kept in the same order as cboContainerType's items, so a selected index maps straight to
        /// a container type.
        /// </summary>
        private List<ContainerType> m_containerTypes = new List<ContainerType>();
        /// <summary>
        /// Same index mapping for cboSubLocation. It is rebuilt whenever the sub location list
        /// refreshes.
        /// </summary>
        private List<Vendor> m_subLocations = new List<Vendor>();

        public HaulerEditorView()
        {
            InitializeComponent();
            m_formLogger.AttachButtonLogging(this);
        }

        internal TicketViewModel ViewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; }
        }

        /// <summary>
        /// While true, changes of the combo boxes are not written into the view model.
        /// </summary>
        public bool SuppressWeightChangedEvent { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (DesignMode)
            {
                return;
            }

            // Subscribed at load and removed in Dispose. ViewModel must be set before the control
            // loads.
            ViewModel.ValidationResultUpdated += ViewModel_ValidationResultUpdated;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Runs whether or not disposing is true. It detaches this control's handlers from the
            // view model, such as the one added in OnLoad.
            EventHelper.RemoveAllEventHandlersdSubscribedBySubscriber(_viewModel, this);
            base.Dispose(disposing);
        }

        private void ViewModel_ValidationResultUpdated(object sender, EventArgs e)
        {
            UpdateValidationStatus();
        }

        public void UpdateAmendableFields()
        {
            cboContainerType.Enabled = ViewModel.ContainerTypeEnabled;
            cboWasteType.Enabled = ViewModel.WasteTypeEnabled;
            cboSubLocation.Enabled = ViewModel.WasteTypeEnabled;
            cboHaulerNum.Enabled = ViewModel.HaulerNumberEnabled;
        }

        /// <summary>
        /// Shows the ticket's values. A list refreshed alone (when a booking is chosen) passes its selection on to the view model.
        /// </summary>
        public void RefreshView()
        {
            // The caller's flag is saved, so a RefreshView inside an already suppressed section
            // leaves suppression on afterwards.
            bool suppress = SuppressWeightChangedEvent;
            SuppressWeightChangedEvent = true;

            RefreshContainerTypeList();
            RefreshWasteTypeList();
            RefreshSubLocationList();
            RefreshHaulerNumList();
            UpdateValidationStatus();

            SuppressWeightChangedEvent = suppress;

            // A waste type that the ticket took before the editor opened (the booking of Find Booking) is passed on as the operator's pick would.
            if (ViewModel.Ticket.ServiceFunction == TicketServiceFunction.Unknown)
            {
                // The waste type handler also rebuilds the sub locations and recalculates the
                // charge. It does nothing if no waste type is selected or if the caller had
                // suppression on.
                cboWasteType_SelectedIndexChanged(cboWasteType, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The combo boxes write into the view model as soon as they change.
        /// </summary>
        public void SaveDataToViewModel()
        {
        }

        private void UpdateValidationStatus()
        {
            // A field is flagged when either the saving result or the completing result names it.
            ValidationResult result = ValidationResult.Combine(ViewModel.ValidationResultForSaving, ViewModel.ValidationResultForCompleting);

            // The container type uses the view model's own flag rather than a field lookup.
            SetErrorColor(cboContainerType, !ViewModel.IsContainerTypeValid);
            SetErrorColor(cboWasteType, result.FindByFieldName("WasteType") != null);
            SetErrorColor(cboSubLocation, result.FindByFieldName("SubLocationId") != null);
            SetErrorColor(cboHaulerNum, result.FindByFieldName("HaulerNumber") != null);
        }

        private static void SetErrorColor(Control control, bool hasError)
        {
            control.BackColor = hasError ? Color.Pink : SystemColors.Window;
        }

        #region combo box lists

        public void RefreshContainerTypeList()
        {
            // Only container types that the ticket's truck supports are listed, so the list
            // depends on ViewModel.Truck.
            m_containerTypes = ViewModel.Session.ContainerTypes.FindAll(e => ViewModel.ContainerTypeSupportedByTruck(e.Code, ViewModel.Truck));

            cboContainerType.Items.Clear();
            foreach (ContainerType item in m_containerTypes)
            {
                cboContainerType.Items.Add(string.Format("{0} - {1}", item.Code, item.Description));
            }
            // FindIndex gives -1 when the ticket's container type is not in the filtered list,
            // which leaves the box without a selection.
            cboContainerType.SelectedIndex = m_containerTypes.FindIndex(e => e.Code == ViewModel.Ticket.ContainerType);
        }

        public void RefreshWasteTypeList()
        {
            var wasteTypes = ViewModel.Session.WasteTypes;

            cboWasteType.Items.Clear();
            foreach (WasteType item in wasteTypes)
            {
                cboWasteType.Items.Add(string.Format("{0} - {1}", item.Code, item.Description));
            }
            // Box indexes are positions in Session.WasteTypes, and the change handler passes them
            // to ViewModel.GetWasteType.
            cboWasteType.SelectedIndex = wasteTypes.FindIndex(e => e.Code == ViewModel.Ticket.WasteType);
        }

        public void RefreshSubLocationList()
        {
            // The matched list is taken again on every refresh, including after each waste type
            // change.
            m_subLocations = ViewModel.GetMatchedSubLocations();

            cboSubLocation.Items.Clear();
            foreach (Vendor item in m_subLocations)
            {
                cboSubLocation.Items.Add(string.Format("{0} - {1}", item.Id, item.Name));
            }

            int index = m_subLocations.FindIndex(e => e.Id == ViewModel.Ticket.SubLocationId);
            // When the ticket has no sub location yet, the first match is chosen and written to
            // the view model directly, since the change handler ignores it while suppressed. A sub
            // location that is set on the ticket but missing from the list stays unselected.
            if (index < 0 && string.IsNullOrEmpty(ViewModel.Ticket.SubLocationId) && m_subLocations.Count > 0)
            {
                index = 0;
                ViewModel.UpdateSubLocation(index);
            }
            cboSubLocation.SelectedIndex = index;
        }

        public void RefreshHaulerNumList()
        {
            var haulers = ViewModel.Session.HaulerNumbers;

            cboHaulerNum.Items.Clear();
            foreach (Vendor item in haulers)
            {
                // A vendor number of 0 shows only the name. Other numbers show up to three
                // decimals, for example 12.5 gives "12.5 - name" and 12 gives "12 - name".
                cboHaulerNum.Items.Add(item.VendorNumber == 0 ? item.Name : string.Format("{0:0.###} - {1}", item.VendorNumber, item.Name));
            }
            // Matched by vendor number, so a ticket hauler number of 0 selects the name-only entry
            // if the list has one.
            cboHaulerNum.SelectedIndex = haulers.FindIndex(e => e.VendorNumber == ViewModel.Ticket.HaulerNumber);
        }

        #endregion combo box lists

        #region event handlers

        private void cboContainerType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1, for example after Items.Clear, is not a choice by the operator.
            if (SuppressWeightChangedEvent || cboContainerType.SelectedIndex < 0)
            {
                return;
            }

            // The price can depend on the container type.
            ViewModel.UpdateContainerType(m_containerTypes[cboContainerType.SelectedIndex].Code);
            // Not awaited, so the charge is recomputed in the background.
            ViewModel.RecalculateTotalChargeAsync(false).FireAndForget();
        }

        private void cboWasteType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SuppressWeightChangedEvent || cboWasteType.SelectedIndex < 0)
            {
                return;
            }

            // The index is resolved by the view model, so it must address the same
            // Session.WasteTypes order that filled the box.
            ViewModel.UpdateWasteType(ViewModel.GetWasteType(cboWasteType.SelectedIndex));

            // The sub locations and the price depend on the waste type.
            RefreshSubLocationList();
            ViewModel.RecalculateTotalChargeAsync(false).FireAndForget();
        }

        private void cboSubLocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SuppressWeightChangedEvent || cboSubLocation.SelectedIndex < 0)
            {
                return;
            }

            // The index must address the same matched list that RefreshSubLocationList stored in
            // m_subLocations.
            ViewModel.UpdateSubLocation(cboSubLocation.SelectedIndex);
            // Only revalidation follows, because a sub location change does not recalculate the
            // charge here.
            ViewModel.Validate();
        }

        private void cboHaulerNum_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SuppressWeightChangedEvent || cboHaulerNum.SelectedIndex < 0)
            {
                return;
            }

            // The price can depend on the hauler.
            ViewModel.UpdateHaulerNumber(cboHaulerNum.SelectedIndex);
            ViewModel.RecalculateTotalChargeAsync(false).FireAndForget();
        }

        #endregion event handlers
    }
}
