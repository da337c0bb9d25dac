/*
 * Shows one tile per scale in Device.Instance.Scales, each in its own equal-width column of a
 * single-row table, and keeps each tile's name, latest weight and colours current. Scales raise
 * WeightUpdated off the UI thread, so the handler only queues a repaint on the UI thread. A tile
 * click (when Selectable) or SelectScale changes the single selected tile, repaints all tiles and
 * raises SelectedScaleChanged. Dispose detaches the handler from each tile's scale.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GenLib.Periphery.Scale;
using GenLib.Utils;
using WeighbridgeModule.Config.Scale;

namespace WeighbridgeModule.TicketEditorViews
{
    /// <summary>
    /// A tile per scale with its live weight; a click selects the scale when Selectable.
    /// </summary>
    public partial class MultiScaleView : UserControl
    {
        private static readonly string LogSource = "MultiScaleView";

        private ScaleTile _selectedScale;

        public MultiScaleView()
        {
            InitializeComponent();

            foreach (ScaleDevice scale in Device.Instance.Scales)
            {
                ScaleSettings settings = Device.Instance.Settings.FindScale(scale.Id);
                // Falls back to the scale id when the settings hold no entry for it.
                var tile = new ScaleTile(scale, settings != null ? settings.Name : scale.Id);
                tile.Click += Tile_Click;
                // Grows the column count before adding, so the new tile lands in a fresh column;
                // with two tiles, ColumnCount becomes 3 and the tile goes to column 2. Equal
                // percent styles give all columns the same width.
                tableLayoutPanel1.ColumnCount = tableLayoutPanel1.Controls.Count + 1;
                tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
                tableLayoutPanel1.Controls.Add(tile, tableLayoutPanel1.Controls.Count, 0);
                // Must be undone in Dispose, or the scale keeps calling into a disposed view.
                scale.WeightUpdated += Scale_WeightUpdated;
            }

            // Paints the initial state before any weight update arrives.
            UpdateTiles();
        }

        public bool Selectable { get; set; }

        public event EventHandler SelectedScaleChanged;

        internal ScaleTile SelectedScale
        {
            get { return _selectedScale; }
        }

        /// <summary>
        /// Selects the tile of the scale; null or an unknown id selects none.
        /// </summary>
        public void SelectScale(string scaleId)
        {
            SelectTile(Tiles.FirstOrDefault(e => e.Scale.Id == scaleId));
        }

        private ScaleTile[] Tiles
        {
            get { return tableLayoutPanel1.Controls.OfType<ScaleTile>().ToArray(); }
        }

        private void SelectTile(ScaleTile tile)
        {
            // Unchanged selection, including null to null, logs nothing and raises no event.
            if (tile == _selectedScale)
            {
                return;
            }

            Logger.Info(LogSource, string.Format("Selected scale: {0}", tile == null ? "none" : tile.Scale.Id));
            _selectedScale = tile;
            UpdateTiles();
            // Raised after repainting, so handlers see tiles that already reflect the new
            // selection.
            SelectedScaleChanged?.Invoke(this, EventArgs.Empty);
        }

        private void Tile_Click(object sender, EventArgs e)
        {
            if (Selectable)
            {
                // Clicks are ignored unless Selectable; SelectScale works either way.
                SelectTile((ScaleTile)sender);
            }
        }

        private void Scale_WeightUpdated(object sender, WeightUpdatedEventArgs e)
        {
            // Raised on the scale's timer thread.
            if (IsHandleCreated)
            {
                try
                {
                    BeginInvoke(new Action(UpdateTiles));
                }
                catch (InvalidOperationException)
                {
                    // The handle was destroyed after the check, as the view is disposed on the UI thread.
                }
            }
        }

        private void UpdateTiles()
        {
            foreach (ScaleTile tile in Tiles)
            {
                // Two lines per tile: the scale name, then its latest weight.
                tile.Text = string.Format("{0}\n{1}", tile.ScaleName, WeightData.GetStandardWeightText(tile.Scale.LatestWeight.Weight));
                tile.BackColor = tile == _selectedScale ? Color.SteelBlue : Color.DimGray;
                tile.ForeColor = tile == _selectedScale ? Color.White : Color.Gainsboro;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Tiles come from the table, so this reaches exactly the scales that were given a
            // tile.
            foreach (ScaleTile tile in Tiles)
            {
                tile.Scale.WeightUpdated -= Scale_WeightUpdated;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The tile of a scale.
        /// </summary>
        internal class ScaleTile : Label
        {
            public ScaleTile(ScaleDevice scale, string scaleName)
            {
                Scale = scale;
                ScaleName = scaleName;
                Dock = DockStyle.Fill;
                Margin = new Padding(3);
                Font = new Font("Consolas", 14.25F, FontStyle.Bold);
                TextAlign = ContentAlignment.MiddleCenter;
                Cursor = Cursors.Hand;
            }

            /// <summary>
            /// The new modifier hides the inherited Control.Scale member.
            /// </summary>
            public new ScaleDevice Scale { get; private set; }

            public string ScaleName { get; private set; }
        }
    }
}
