/*
 * Describes a photo linked to a ticket as a row in a local SQLite table, with an auto-incremented
 * local id, a separate server id and sync state.
 */
using System;

namespace WeighbridgeModule.Model
{
    [Serializable]
    class Photo
    {
        public Photo()
        {
            Sync = new SyncInfo();
        }

        #region Fields
        private string m_fileName;
        /// <summary>
        /// Generation time is fixed in UTC when the object is constructed and has no setter.
        /// </summary>
        private DateTime m_generationTimeUTC = DateTime.UtcNow;
        #endregion

        #region Properties
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int? Id { get; set; }
        public string IdFromServer { get; set; }
        public string TicketNumber { get; set; }
        public bool Deleted { get; set; }

        /// <summary>
        /// Sync is excluded from the table, so it is not persisted with the row; the constructor
        /// gives each new photo an empty one.
        /// </summary>
        [SQLite.Ignore]
        public SyncInfo Sync { get; set; }
        public int SyncInfoId { get; set; }
        public SyncStatus SyncStatus { get; set; }

        /// <summary>
        /// the generation time in UTC
        /// </summary>
        public DateTime GenerationTimeUTC { get { return m_generationTimeUTC; } }

        /// <summary>
        /// The file name without directory part.Ex."Ticket_123456.jpg"
        /// </summary>
        [SQLite.Unique]
        public String FileName { get { return m_fileName; } set { m_fileName = value; } }

        /// <summary>
        /// A text description of this picture.
        /// </summary>
        public String Description { get; set; }
        public String DownloadLink { get; set; }

        /// <summary>
        /// Download state is kept only in memory and excluded from the table.
        /// </summary>
        [SQLite.Ignore]
        public Boolean IsDownloading { get; set; }
        #endregion
    }
}
