/*
 * Reads, saves and soft-deletes ticket photos, each linked to a separate SyncInfo row through
 * SyncInfoId. Every read attaches that row through LoadSyncInfo and copies its status onto the
 * photo. Save writes the sync row first so that its id can be stored on the photo. The mirrored
 * SyncStatus column lets GetNewPhotos filter in SQL before it checks the full sync details.
 */
using System.Collections.Generic;
using System.Linq;
using WeighbridgeModule.Model;

namespace WeighbridgeModule.Repository
{
    internal class PhotoRepository
    {
        #region Public Methods

        public static Photo GetById(int id)
        {
            // Find returns null for an unknown id, which LoadSyncInfo skips, so the caller then
            // gets null.
            var photo = SQLiteDb.Conn.Find<Photo>(id);
            LoadSyncInfo(photo);

            return photo;
        }

        public static List<Photo> GetByTicketNumber(string ticketNum)
        {
            var list = SQLiteDb.Conn.Table<Photo>().Where(item => item.TicketNumber == ticketNum && !item.Deleted).ToList();
            foreach (var photo in list)
            {
                LoadSyncInfo(photo);
            }

            return list;
        }

        public static void Save(Photo item)
        {
            // The sync row goes first because its Id must exist before it is copied into the
            // photo; Sync must be non-null and must end up with an Id.
            SQLiteDb.Conn.InsertOrReplace(item.Sync);
            item.SyncInfoId = item.Sync.Id.Value;
            item.SyncStatus = item.Sync.Status;

            SQLiteDb.Conn.InsertOrReplace(item);
        }

        public static List<Photo> GetNewPhotos()
        {
            var query = SQLiteDb.Conn.Table<Photo>().Where(item => (item.SyncStatus == SyncStatus.LocalModified || item.SyncStatus == SyncStatus.ErrorOccured) && !item.Deleted);

            List<Photo> photos = new List<Photo>();
            foreach (var photo in query)
            {
                LoadSyncInfo(photo);

                // Photos waiting to sync are dropped here when their last error was critical or an
                // upload is already in progress.
                if (!photo.Sync.LastErrorIsCritical && !photo.Sync.InProgress)
                {
                    photos.Add(photo);
                }
            }

            return photos;
        }

        public static void DeletePhoto(Photo photo)
        {
            if (photo == null)
            {
                return;
            }

            // This is a soft delete: the row stays but is hidden from the ticket and new-photo
            // queries. A photo without an Id is only flagged in memory.
            photo.Deleted = true;
            if (photo.Id.HasValue)
            {
                SQLiteDb.Conn.Update(photo);
            }
        }
        #endregion

        #region Non-public Methods

        private static void LoadSyncInfo(Photo photo)
        {
            if (photo == null)
            {
                return;
            }

            var syncQuery = SQLiteDb.Conn.Table<SyncInfo>().Where(item => photo.SyncInfoId == item.Id);
            photo.Sync = syncQuery.FirstOrDefault();

            // A missing sync row becomes a fresh SyncInfo, so callers can read photo.Sync without
            // a null check.
            if (photo.Sync == null)
            {
                photo.Sync = new SyncInfo();
            }

            photo.SyncStatus = photo.Sync.Status;
        }
        #endregion
    }
}
