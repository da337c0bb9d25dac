/*
 * Reads, saves, merges and purges tickets in the local SQLite database, along with each ticket's
 * SyncInfo row, logs, photos and sub tickets. A ticket row holds the Id of its SyncInfo row and
 * mirrors its status, so every save writes the sync row first, and every read that needs sync
 * state calls LoadSyncInfo. A Ticket table trigger raises RowVersion on each write. SaveOne reads
 * RowVersion back after writing, so SaveTickets can refuse a ticket that was saved elsewhere in
 * the meantime. Downloaded tickets are merged into local ones so that local changes not yet
 * uploaded survive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GenLib.Utils;
using WeighbridgeModule.Model;

namespace WeighbridgeModule.Repository
{
    /// <summary>
    /// Tickets with their sync information, logs, photos and sub tickets.
    /// </summary>
    internal static class TicketRepository
    {
        #region Fields

        private static readonly string LogSource = "TicketRepository";

        #endregion

        #region Public Methods

        /// <summary>
        /// Lets the tickets whose upload was refused, but not for a critical error, be uploaded again.
        /// </summary>
        public static void ResetUploadingTickets()
        {
            // Rows with a NULL LastError are reset too. Only errors that start with the critical
            // prefix keep DoNotRetry set, so they are never retried automatically.
            int count = SQLiteDb.Conn.Execute("UPDATE SyncInfo SET DoNotRetry = 0 WHERE DoNotRetry = 1 AND (LastError IS NULL OR LastError NOT LIKE ?)",
                SyncInfo.CriticalErrorPrefix + "%");
            Logger.Info(LogSource, string.Format("{0} tickets reset for upload.", count));
        }

        /// <summary>
        /// The master tickets that have changes or errors to upload, with their sub tickets.
        /// </summary>
        public static List<Ticket> GetModifiedTickets()
        {
            // Only master tickets are picked here; each one carries its sub tickets with it
            // regardless of their own status.
            var list = MasterTickets().Where(t => t.SyncStatus == SyncStatus.LocalModified || t.SyncStatus == SyncStatus.ErrorOccured).ToList();
            var tickets = new List<Ticket>();
            foreach (var t in list)
            {
                LoadSyncInfo(t);
                // A ticket is skipped while an upload is running, after the server refused it, or
                // when its last error was critical; ResetUploadingTickets can clear DoNotRetry for
                // the non-critical ones.
                if (t.Sync.InProgress || t.Sync.DoNotRetry || t.Sync.LastErrorIsCritical)
                    continue;

                foreach (var sub in SQLiteDb.Conn.Table<Ticket>().Where(e => e.MasterTicketNumber == t.TicketNumber))
                {
                    LoadSyncInfo(sub);
                    t.SubTickets.Add(sub);
                }
                tickets.Add(t);
            }
            return tickets;
        }

        public static void SaveTicketsWithoutChecking(Ticket ticket)
        {
            SaveTicketsWithoutChecking(new List<Ticket> { ticket });
        }

        /// <summary>
        /// Writes every ticket in one transaction with no RowVersion check, so it overwrites
        /// whatever is stored.
        /// </summary>
        public static void SaveTicketsWithoutChecking(List<Ticket> tickets)
        {
            SQLiteDb.RunInTransactionThreadSafe(() => tickets.ForEach(t => SaveOne(t, false)), "SaveTicketsWithoutChecking");
        }

        /// <summary>
        /// Goes through the unchecked path, so unlike SaveTickets it never detects a concurrent
        /// change.
        /// </summary>
        public static void SaveTicket(Ticket ticket)
        {
            SaveTicketsWithoutChecking(ticket);
        }

        /// <summary>
        /// Saves the tickets, unless one of them was saved elsewhere since it was loaded.
        /// </summary>
        public static void SaveTickets(List<Ticket> tickets)
        {
            SQLiteDb.RunInTransactionThreadSafe(() =>
            {
                foreach (var t in tickets)
                {
                    // A ticket not yet in the table gives 0 here, so it always passes the check.
                    int stored = SQLiteDb.Conn.ExecuteScalar<int>("SELECT RowVersion FROM Ticket WHERE TicketNumber = ?", t.TicketNumber);
                    // Example: the editor loaded the ticket at RowVersion 5 and another save
                    // raised it to 6; 6 > 5 throws, and no later ticket in the list is saved.
                    if (stored > t.RowVersion)
                    {
                        throw new ApplicationException(string.Format("Ticket {0} has been changed elsewhere (row version {1}, expected {2}).",
                            t.TicketNumber, stored, t.RowVersion));
                    }
                    SaveOne(t, false);
                }
            }, "SaveTickets");
        }

        public static void AddTicket(Ticket ticket)
        {
            // Uses a plain insert, so a ticket number that already exists fails instead of
            // replacing the stored row.
            SQLiteDb.RunInTransactionThreadSafe(() => SaveOne(ticket, true), "AddTicket");
        }

        public static Ticket GetTicketWithSyncStatus(string ticketNumber)
        {
            var ticket = SQLiteDb.Conn.Find<Ticket>(ticketNumber);
            if (ticket != null)
            {
                LoadSyncInfo(ticket);
            }
            return ticket;
        }

        /// <summary>
        /// Loads the full tree: sync info, logs, photos, and each sub ticket's details recursively.
        /// </summary>
        public static Ticket GetTicketDetails(string ticketNumber)
        {
            var ticket = SQLiteDb.Conn.Find<Ticket>(ticketNumber);
            if (ticket != null)
            {
                LoadDetails(ticket);
            }
            return ticket;
        }

        public static List<Ticket> GetTickets(TicketSearchFilter filter)
        {
            var query = MasterTickets();
            // An empty SiteNumber or "0" means all sites.
            if (!string.IsNullOrEmpty(filter.SiteNumber) && filter.SiteNumber != "0")
            {
                query = query.Where(t => t.SiteNumber == filter.SiteNumber);
            }
            var statuses = filter.IncludingStatus.ToList();
            // An empty IncludingStatus matches nothing, so the caller must name at least one
            // status.
            query = query.Where(t => statuses.Contains(t.Status));
            if (!string.IsNullOrWhiteSpace(filter.TruckNumber))
            {
                string truck = filter.TruckNumber.Trim();
                // An exact match compares only the truck number; otherwise the trimmed text may
                // appear anywhere in the truck number or the plate number.
                query = filter.ExactMatch
                    ? query.Where(t => t.TruckNumber == truck)
                    : query.Where(t => t.TruckNumber.Contains(truck) || t.TruckPlateNumber.Contains(truck));
            }
            // DateTime.MinValue in either time field means that field does not filter.
            if (filter.CreationTime > DateTime.MinValue)
            {
                query = query.Where(t => t.GenerationTime >= filter.CreationTime);
            }
            if (filter.LastUpdatedTime > DateTime.MinValue)
            {
                query = query.Where(t => t.UpdateTimeStamp >= filter.LastUpdatedTime);
            }

            var tickets = query.ToList();
            tickets.ForEach(LoadSyncInfo);
            return tickets;
        }

        public static List<Ticket> GetTicketsWithError()
        {
            // Unlike the other reads, this includes sub tickets and does not load their sync
            // information.
            return SQLiteDb.Conn.Table<Ticket>().Where(t => t.SyncStatus == SyncStatus.ErrorOccured).ToList();
        }

        /// <summary>
        /// The latest update time stamp that the server gave a ticket; null when there is none.
        /// </summary>
        public static DateTime? GetMostRecentUpdatedTime()
        {
            // UpdateTimeStamp is stored as ticks, and IFNULL turns an empty table into 0, which
            // maps to null below.
            long ticks = SQLiteDb.Conn.ExecuteScalar<long>("SELECT IFNULL(MAX(UpdateTimeStamp), 0) FROM Ticket");
            return ticks == 0 ? (DateTime?)null : new DateTime(ticks);
        }

        /// <summary>
        /// Saves the tickets downloaded from the server; a local ticket with changes still to upload keeps them.
        /// </summary>
        public static void SaveAndMergeDownloadedTickets(List<Ticket> tickets)
        {
            SQLiteDb.RunInTransactionThreadSafe(() =>
            {
                foreach (var d in tickets)
                {
                    var local = GetTicketWithSyncStatus(d.TicketNumber);
                    // A local ticket whose last upload failed still has its changes to upload.
                    if (local != null && (local.Sync.Status == SyncStatus.LocalModified || local.Sync.Status == SyncStatus.ErrorOccured))
                    {
                        local.Merge(d);
                        SaveOne(local, false);
                        continue;
                    }

                    if (local != null)
                    {
                        // Reusing the local SyncInfo keeps the same row Id, so SaveOne replaces
                        // the existing sync row instead of adding a new one.
                        d.Sync = local.Sync;
                        // What the server stamped before this program's last upload of it is that upload coming back:
                        // the insert trigger raises the row version by one, so it ends as it was and an open editor can still save.
                        bool ownUpload = local.Sync.UploadTimeUTC != null && d.UpdateTimeStamp != null
                            && d.UpdateTimeStamp.Value.ToUniversalTime() <= local.Sync.UploadTimeUTC;
                        // Example: local RowVersion is 7 and this is its own upload returning;
                        // storing 6 lets the trigger make it 7 again, so an editor holding 7 still
                        // saves. A change made by someone else is stored as 7 and becomes 8, so
                        // that editor's SaveTickets throws.
                        d.RowVersion = ownUpload ? local.RowVersion - 1 : local.RowVersion;
                        // These fields are kept from the local ticket; blank customer and plate
                        // fields on the server are filled in from the local copy.
                        d.CompletedStatusConfirmedTimeUTC = local.CompletedStatusConfirmedTimeUTC;
                        d.TruckPlateNumber = string.IsNullOrEmpty(d.TruckPlateNumber) ? local.TruckPlateNumber : d.TruckPlateNumber;
                        d.CustomerName = string.IsNullOrEmpty(d.CustomerName) ? local.CustomerName : d.CustomerName;
                        d.CustomerAddress = string.IsNullOrEmpty(d.CustomerAddress) ? local.CustomerAddress : d.CustomerAddress;
                    }
                    d.Sync.DownloadTimeUTC = DateTime.UtcNow;
                    d.Sync.LastError = null;
                    SaveOne(d, false);
                }
            }, "SaveAndMergeDownloadedTickets");
            Logger.Info(LogSource, string.Format("{0} downloaded tickets saved.", tickets.Count));
        }

        /// <summary>
        /// Deletes the synced tickets made before the time, with their logs, photos and sync information.
        /// </summary>
        public static void RemoveOldTickets(DateTime olderThan)
        {
            // The ticket list is read before the transaction starts. Sub tickets are matched by
            // their own time and status, not through their master ticket.
            var old = SQLiteDb.Conn.Table<Ticket>().Where(t => t.GenerationTime < olderThan && t.SyncStatus == SyncStatus.Synced).ToList();
            if (old.Count == 0)
                return;

            SQLiteDb.RunInTransactionThreadSafe(() =>
            {
                foreach (var t in old)
                {
                    // Each photo has its own SyncInfo row, which is deleted together with the
                    // photo.
                    foreach (var p in SQLiteDb.Conn.Table<Photo>().Where(e => e.TicketNumber == t.TicketNumber).ToList())
                    {
                        SQLiteDb.Conn.Delete<SyncInfo>(p.SyncInfoId);
                        SQLiteDb.Conn.Delete(p);
                    }
                    SQLiteDb.Conn.Execute("DELETE FROM LogItem WHERE TicketNumber = ?", t.TicketNumber);
                    SQLiteDb.Conn.Delete<SyncInfo>(t.SyncInfoId);
                    SQLiteDb.Conn.Delete(t);
                }
            }, "RemoveOldTickets");
            Logger.Info(LogSource, string.Format("{0} old tickets removed.", old.Count));
        }

        #endregion

        #region Non-public Methods

        private static SQLite.TableQuery<Ticket> MasterTickets()
        {
            // A NULL, empty or "0" master ticket number all mean the ticket is a master ticket.
            return SQLiteDb.Conn.Table<Ticket>().Where(t => t.MasterTicketNumber == null || t.MasterTicketNumber == "" || t.MasterTicketNumber == "0");
        }

        private static void LoadSyncInfo(Ticket ticket)
        {
            // A ticket with no stored sync row gets a fresh SyncInfo, and its SyncStatus column
            // value is replaced by that object's status.
            ticket.Sync = SQLiteDb.Conn.Table<SyncInfo>().Where(e => e.Id == ticket.SyncInfoId).FirstOrDefault() ?? new SyncInfo();
            ticket.SyncStatus = ticket.Sync.Status;
        }

        private static void LoadDetails(Ticket ticket)
        {
            LoadSyncInfo(ticket);
            // Logs are ordered by Id, which keeps them in the order they were inserted.
            ticket.Logs = SQLiteDb.Conn.Table<LogItem>().Where(e => e.TicketNumber == ticket.TicketNumber).OrderBy(e => e.Id).ToList();
            ticket.Photos = PhotoRepository.GetByTicketNumber(ticket.TicketNumber);
            foreach (var sub in SQLiteDb.Conn.Table<Ticket>().Where(e => e.MasterTicketNumber == ticket.TicketNumber).ToList())
            {
                LoadDetails(sub);
                ticket.SubTickets.Add(sub);
            }
        }

        /// <summary>
        /// Saves the ticket row with its sync information, logs and photos; photos missing from the ticket are kept.
        /// </summary>
        private static void SaveOne(Ticket ticket, bool insert)
        {
            // The sync row is written first because the ticket row stores its Id. Id must have a
            // value after this call, or .Value throws.
            SQLiteDb.Conn.InsertOrReplace(ticket.Sync);
            ticket.SyncInfoId = ticket.Sync.Id.Value;
            ticket.SyncStatus = ticket.Sync.Status;

            if (insert)
                SQLiteDb.Conn.Insert(ticket);
            else
                SQLiteDb.Conn.InsertOrReplace(ticket);

            foreach (var log in ticket.Logs)
            {
                // Each log and photo is tied to this ticket number before it is saved, so items
                // moved from another ticket follow this one.
                log.TicketNumber = ticket.TicketNumber;
                SQLiteDb.Conn.InsertOrReplace(log);
            }
            foreach (var photo in ticket.Photos)
            {
                photo.TicketNumber = ticket.TicketNumber;
                PhotoRepository.Save(photo);
            }

            // Reading back RowVersion after the trigger has raised it keeps the in-memory ticket
            // in step with the check in SaveTickets.
            ticket.RowVersion = SQLiteDb.Conn.ExecuteScalar<int>("SELECT RowVersion FROM Ticket WHERE TicketNumber = ?", ticket.TicketNumber);
        }

        #endregion
    }
}
