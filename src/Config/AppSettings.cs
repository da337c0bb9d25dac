using System.Collections.Generic;
using System.Windows.Forms;
using WeighbridgeModule.Config.Scale;
using WeighbridgeModule.Config.Shortcut;

namespace WeighbridgeModule.Config
{
    /// <summary>
    /// How this weighbridge works: its scales, printers, dockets, shortcuts and sync periods. Kept in AppSettings.xml.
    /// </summary>
    public class AppSettings
    {
        public List<ScaleSettings> Scales { get; set; } = new List<ScaleSettings>();
        public List<ShortcutItem> Shortcuts { get; set; } = new List<ShortcutItem>();

        public int DisplayTicketsUpdatedInDays { get; set; } = 7;
        public int SearchBookingsInLastDays { get; set; } = 7;
        public int TruckTareWeightExpiryDays { get; set; } = 365;
        public bool UploadImageToAzure { get; set; }
        public bool PromptUserOnClosingTicketEditor { get; set; } = true;
        public string DefaultPrinter { get; set; }

        public string DocketTemplaetForFirstTicket { get; set; }
        public string DocketTemplaetForTaxInvoice { get; set; }
        public string DocketTemplaetForBillByQuantity { get; set; }
        public string DocketTemplaetForBillByVolume { get; set; }

        public ScaleSettings FindScale(string id)
        {
            return Scales.Find(e => e.Id == id);
        }

        /// <summary>
        /// The shortcut bound to the keys in the scope; null if there is none.
        /// </summary>
        public ShortcutItem FindShortcut(ShortcutCommandScope scope, Keys keyData)
        {
            return Shortcuts.Find(e => e.Scope == scope && e.ShortcutKeys == keyData);
        }
    }
}

namespace WeighbridgeModule.Config.Scale
{
    [System.Flags]
    public enum ScaleDirection
    {
        None = 0,
        Inbound = 1,
        Outbound = 2,
    }

    public class ScaleSettings
    {
        public string Id { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// The printer of the dockets of this scale; "None" for none.
        /// </summary>
        public string LinkedPrinter { get; set; }
        public ScaleDirection ValidDirections { get; set; }
        public ScaleDirectionSettings Inbound { get; set; } = new ScaleDirectionSettings { Direction = ScaleDirection.Inbound };
        public ScaleDirectionSettings Outbound { get; set; } = new ScaleDirectionSettings { Direction = ScaleDirection.Outbound };

        /// <summary>
        /// The file the scale stand-in reads the weight from.
        /// </summary>
        public string WeightFile { get; set; }
    }

    public class ScaleDirectionSettings
    {
        public ScaleDirection Direction { get; set; }
        public string IdOfTrafficLightBeforeScale { get; set; }
        public string IdOfTrafficLightAfterScale { get; set; }

        /// <summary>
        /// The folder in the data folder where the camera stand-in of this direction finds its photos.
        /// </summary>
        public string CameraFolder { get; set; }
    }
}

namespace WeighbridgeModule.Config.Shortcut
{
    public enum ShortcutCommandScope
    {
        Main,
        TicketEditor,
    }

    public enum ShortcutCommands
    {
        NewTicket,
        FindTruck,
        SaveTicket,
        CompleteTicket,
        UpdateWeightIn,
        UpdateWeightOut,
    }

    public class ShortcutItem
    {
        public ShortcutCommandScope Scope { get; set; }
        public ShortcutCommands Command { get; set; }
        public Keys ShortcutKeys { get; set; }
    }
}
