using System;
using GenLib.Utils;

namespace WeighbridgeModule.Model
{
    /// <summary>
    /// Class SyncInfo.
    /// </summary>
    [Serializable]
    class SyncInfo
    {
        /// <summary>
        /// A LastError starting with this text, in any letter case, marks the error as critical.
        /// </summary>
        public static readonly String CriticalErrorPrefix = "Validation fail";
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SyncInfo" /> class.
        /// </summary>
        public SyncInfo() { UpdateStatus(); }
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        [SQLite.PrimaryKey]
        [SQLite.AutoIncrement]
        public int? Id { get; set; }

        /// <summary>
        /// Merges the specified another.
        /// </summary>
        /// <param name="another">The another.</param>
        public void Merge(SyncInfo another)
        {
            // Each timestamp keeps the later of the two values. A null here takes the other value;
            // a null on the other side leaves this one unchanged, because the lifted comparison is
            // false. Example: U 10:00 merged with U 10:05 gives 10:05.
            if (another == null)
                return;
            if (this.LocalModifiedTimeUTC == null ||
                (LocalModifiedTimeUTC < another.LocalModifiedTimeUTC))
                this.LocalModifiedTimeUTC = another.LocalModifiedTimeUTC;
            if (this.UploadTimeUTC == null ||
                (UploadTimeUTC < another.UploadTimeUTC))
                this.UploadTimeUTC = another.UploadTimeUTC;
            if (this.DownloadTimeUTC == null ||
                (DownloadTimeUTC < another.DownloadTimeUTC))
                this.DownloadTimeUTC = another.DownloadTimeUTC;

            // The status is recomputed even when no timestamp changed, which also drops a status
            // set by MarkAsOutOfDate.
            UpdateStatus();
        }

        public override string ToString()
        {
            return String.Format("[{0}, M:{1:HH:mm:ss}, U:{2:HH:mm:ss}, D:{3:HH:mm:ss}, NEW:{4}, ERR:{5}]",
                InProgress? "InProgress" : this.Status.ToString(),
                this.LocalModifiedTimeUTC, this.UploadTimeUTC, this.DownloadTimeUTC,
                this.IsNewlyCreated, this.LastError);
        }

        private DateTime? _localModifiedTimeUTC;
        private DateTime? _uploadTimeUTC;
        private DateTime? _downloadTimeUTC;
        private SyncStatus _status;
        private bool _statusUpdated = false;
        private string _lastError;
        /// <summary>
        /// Gets or sets the local modified time UTC.
        /// </summary>
        /// <value>The local modified time UTC.</value>
        public DateTime? LocalModifiedTimeUTC
        {
            get { return _localModifiedTimeUTC; }
            set
            {
                _localModifiedTimeUTC = value;
                UpdateStatus();
            }
        }
        /// <summary>
        /// Gets or sets the upload time UTC.
        /// </summary>
        /// <value>The upload time UTC.</value>
        public DateTime? UploadTimeUTC
        {
            get { return _uploadTimeUTC; }
            set
            {
                _uploadTimeUTC = value;
                UpdateStatus();
            }
        }

        /// <summary>
        /// Gets or sets the download time UTC.
        /// </summary>
        /// <value>The download time UTC.</value>
        public DateTime? DownloadTimeUTC
        {
            get { return _downloadTimeUTC; }
            set
            {
                _downloadTimeUTC = value;
                UpdateStatus();
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is updated on server.
        /// </summary>
        /// <value><c>true</c> if this instance is updated on server; otherwise, <c>false</c>.</value>
        public bool IsUpdatedOnServer
        {
            get
            {
                // This is true only when both times are set and the download is strictly later
                // than the upload.
                if (this._downloadTimeUTC == null || this._uploadTimeUTC == null)
                    return false;
                else
                    return this._downloadTimeUTC > this._uploadTimeUTC;
            }
        }

        /// <summary>
        /// Gets the status.
        /// </summary>
        /// <value>The status.</value>
        public SyncStatus Status
        {
            get
            {
                // Covers instances whose constructor never ran, such as binary deserialization,
                // where the flag stays false.
                if (!_statusUpdated)
                    UpdateStatus();
                return _status;
            }

            private set
            {
                _status = value;
            }
        }

        /// <summary>
        /// OutOfDate lasts only until the next change to a timestamp or LastError, or a Merge,
        /// because each of these recomputes the status.
        /// </summary>
        public void MarkAsOutOfDate()
        {
            this.Status = SyncStatus.OutOfDate;
        }
        
        /// <summary>
        /// Updates the status.
        /// </summary>
        private void UpdateStatus()
        {
            // Priority is error, then local changes, then synced. Example: M 10:05 with U 10:00
            // gives LocalModified; a null U with any M also gives LocalModified.
            IsNewlyCreated = DownloadTimeUTC == null && UploadTimeUTC == null;

            if (!String.IsNullOrEmpty(LastError))
                _status = SyncStatus.ErrorOccured;
            else if (LocalModifiedTimeUTC != null &&
                (UploadTimeUTC == null || UploadTimeUTC < LocalModifiedTimeUTC))
                _status = SyncStatus.LocalModified;
            else
                _status = SyncStatus.Synced;

            _statusUpdated = true;
        }

        public bool InProgress
        {
            get; private set;
        }

        /// <summary>
        /// The previous error and DoNotRetry are cleared before a new attempt is marked as in
        /// progress.
        /// </summary>
        public void StartSync()
        {
            ResetLastError();
            InProgress = true;
        }

        public void EndSync()
        {
            InProgress = false;
        }

        public string LastError
        {
            get
            {
                return _lastError;
            }
            set
            {
                _lastError = value;
                // A null error is never critical. For example, "validation failed: x" counts as
                // critical.
                LastErrorIsCritical = _lastError != null &&
                    _lastError.StartsWith(CriticalErrorPrefix, StringComparison.OrdinalIgnoreCase);
                UpdateStatus();
            }
        }

        public bool LastErrorIsCritical
        {
            get; private set;
        }

        /// <summary>
        /// Going through the LastError setter recomputes both the status and LastErrorIsCritical.
        /// </summary>
        public void ResetLastError()
        {
            LastError = null;
            DoNotRetry = false;
        }

        public bool DoNotRetry { get; set; }
        public bool IsNewlyCreated { get; private set; }
    }
}
