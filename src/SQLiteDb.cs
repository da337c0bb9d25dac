/*
 * Owns the single SQLite connection that the repositories use: it opens the connection once,
 * creates the tables and the Ticket row-version triggers, and closes it. Transactions go through
 * RunInTransactionThreadSafe, whose static lock lets only one thread at a time run a transaction
 * there; plain calls on Conn bypass that lock. A debug facility starts self-rescheduling timers
 * that repeatedly write batches of random DebugItem rows through the same transaction path.
 */
using GenLib.Utils;
using SQLite;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using WeighbridgeModule.Model;

namespace WeighbridgeModule
{
    static class SQLiteDb
    {
        #region Fields

        private static readonly string LogSource = "SQLiteDb";
        #endregion

        #region Public Properties

        /// <summary>
        /// Null until Init succeeds and again after Close; the repositories call it directly, so
        /// Init must run first.
        /// </summary>
        public static SQLiteConnection Conn { get; private set; }

        #endregion

        #region Public Methods

        public static bool Init()
        {
            try
            {
                // A second Init keeps the open connection and reports success.
                if (Conn != null)
                {
                    return true;
                }
                string dbPath = Path.Combine(Program.AppDataPath, Program.DatabaseFilename);
                Logger.Info(LogSource, string.Format("Creating / opening database at \"{0}\"", dbPath));
                // Dates are stored as ticks, which the raw booking query relies on when it
                // compares TransDate.
                Conn = new SQLiteConnection(dbPath, storeDateTimeAsTicks: true);
                Logger.Info(LogSource, string.Format("LibVersionNumber: \"{0}\"", Conn.LibVersionNumber));

                // CreateTable creates each table if it is missing and adds any columns new to the
                // model, leaving existing rows in place.
                Conn.CreateTable<SessionInfo>();
                Conn.CreateTable<InvoiceSetting>();
                Conn.CreateTable<Branch>();
                Conn.CreateTable<User>();
                Conn.CreateTable<Truck>();
                Conn.CreateTable<Customer>();

                Conn.CreateTable<Ticket>();
                Conn.CreateTable<SyncInfo>();
                Conn.CreateTable<Photo>();

                Conn.CreateTable<LogItem>();

                Conn.CreateTable<ServiceCode>();
                Conn.CreateTable<ContainerType>();
                Conn.CreateTable<WasteType>();
                Conn.CreateTable<Suburb>();
                Conn.CreateTable<Vendor>();
                Conn.CreateTable<VendorDisposalRate>();
                Conn.CreateTable<WasteInventory>();
                Conn.CreateTable<Booking>();
                Conn.CreateTable<BillingInfo>();
                Conn.CreateTable<RouteSummary>();
                Conn.CreateTable<DebugItem>();

                // Add trigger to increase row version when updating.
                Conn.Execute("DROP TRIGGER IF EXISTS IncreaseRowVersion;");
                // The update trigger fires only when an update does not raise RowVersion, and then
                // sets it one past the old value: with an old value of 4, a written 4 becomes 5,
                // while a written 7 stays 7. Dropping the trigger first lets every Init install
                // the current definition.
                Conn.Execute(@"
                    CREATE TRIGGER IncreaseRowVersion
                             AFTER UPDATE
                                ON Ticket
                          FOR EACH ROW
                              WHEN NEW.RowVersion <= OLD.RowVersion
                    BEGIN
                        UPDATE Ticket
                           SET RowVersion = OLD.RowVersion + 1
                         WHERE TicketNumber = NEW.TicketNumber;
                    END;
                    ");

                Conn.Execute("DROP TRIGGER IF EXISTS IncreaseRowVersionOnInsert;");
                // New Ticket rows get a RowVersion one above the inserted value, so 0 becomes 1.
                // SQLite treats INSERT OR REPLACE as an insert, so it bumps the version through
                // this trigger rather than the update one.
                Conn.Execute(@"
                    CREATE TRIGGER IncreaseRowVersionOnInsert
                             AFTER INSERT
                                ON Ticket
                          FOR EACH ROW
                    BEGIN
                        UPDATE Ticket
                           SET RowVersion = NEW.RowVersion + 1
                         WHERE TicketNumber = NEW.TicketNumber;
                    END;
                    ");
            }
            catch (Exception ex)
            {
                Logger.Error(LogSource, string.Format("Failed to init database: {0}", ex.Message));
                // On failure the half-open connection is disposed and Conn is reset to null, so a
                // later Init starts over.
                Close();
                return false;
            }

            Logger.Info(LogSource, "Database created succ.");

            return true;
        }

        /// <summary>
        /// Guards every transaction started through RunInTransactionThreadSafe.
        /// </summary>
        static object _transationLock = new object();

        /// <summary>
        /// memberName falls back to the calling method's name for the log. sqlite-net's
        /// RunInTransaction commits when the action returns, and rolls back and rethrows if the
        /// action throws.
        /// </summary>
        public static void RunInTransactionThreadSafe(Action action, [CallerMemberName] string memberName = "")
        {
            lock (_transationLock)
            {
                System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
                sw.Start();
                Logger.Debug(LogSource, "TRANSACTION BEGIN ({0}) >>> ", memberName);
                Conn.RunInTransaction(action);
                Logger.Debug(LogSource, "TRANSACTION DONE. Took {0} ms. <<<", sw.ElapsedMilliseconds);
            }
        }

        public static void Close()
        {
            // Does nothing when the connection is already closed, so it can be called more than
            // once.
            if (Conn != null)
            {
                Conn.Dispose();
                Conn = null;
                Logger.Info(LogSource, "Connection disposed");
            }
        }

        public static void ClearDebugTable()
        {
            Conn.DeleteAll<DebugItem>();
        }

        /// <summary>
        /// Each StartDebugInsert pushes one timer and StopDebugInsert stops the most recent one, so
        /// n starts need n stops.
        /// </summary>
        static Stack<Timer> _debugTimers = new Stack<Timer>();
        /// <summary>
        /// Delay in milliseconds before each debug write batch.
        /// </summary>
        static int _debugWriteInterval = 1000;

        public static void StopDebugInsert()
        {
            if (_debugTimers.Count == 0)
            {
                return;
            }

            var timer = _debugTimers.Pop();
            if (timer != null)
            {
                timer.Change(Timeout.Infinite, Timeout.Infinite);
                timer.Dispose();
            }
        }

        public static void StartDebugInsert()
        {
            // The single-argument Timer constructor passes the timer itself as the callback state,
            // which is how the callback finds t.
            var timer = new Timer((obj) =>
            {
                Timer t = obj as Timer;
                // The hex hash suffix tells the log lines of concurrent timers apart.
                var logSource = LogSource + " " + t.GetHashCode().ToString("X");
                const int maxId = 100000;
                const int maxCount = 500;
                Random r = new Random();
                List<DebugItem> items = new List<DebugItem>();
                for (int i = 0; i < maxCount; i++)
                {
                    // Id and Data come from separate draws in the range 0 to 99999, so Data need
                    // not equal Id; repeated Ids replace each other on insert.
                    int id = r.Next(0, maxId);
                    var item = new DebugItem
                    {
                        Id = r.Next(0, maxId),
                        Data = id.ToString(),
                        LastUpdatedTime = DateTime.Now
                    };
                    items.Add(item);
                }

                Logger.Info(logSource, string.Format("** DEBUG Writing {0} debug items...", maxCount));

                System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
                sw.Start();

                int waited = 0;
                // Polls every 100 ms until no transaction is open on the connection, counting the
                // waits for the log.
                while (Conn.IsInTransaction)
                {
                    waited++;
                    Thread.Sleep(100);
                }

                if (waited > 0)
                {
                    Logger.Info(logSource, string.Format("!! DEBUG waited: {0}", waited));
                }

                SQLiteDb.RunInTransactionThreadSafe(() =>
                {
                    foreach (var item in items)
                    {
                        SQLiteDb.Conn.InsertOrReplace(item);
                    }
                }, "StartDebugInsert");

                Logger.Info(logSource, string.Format("** DEBUG finished writing {0} debug items, took {1} ms.", maxCount, sw.ElapsedMilliseconds));
                try
                {
                    // The timer is one-shot and is re-armed only after a batch finishes, so one
                    // timer's batches never overlap. If StopDebugInsert disposed the timer in the
                    // meantime, Change throws, the error is logged, and the loop ends.
                    t.Change(_debugWriteInterval, Timeout.Infinite);
                }
                catch (Exception ex)
                {
                    Logger.Info(logSource, string.Format("err: {0}", ex.Message));
                }
            });
            // The first batch runs after one interval; there is no period because the callback
            // schedules the next batch.
            timer.Change(_debugWriteInterval, Timeout.Infinite);
            _debugTimers.Push(timer);
        }

        #endregion
    }

    [Serializable]
    public class DebugItem
    {

        #region Public Properties

        /// <summary>
        /// InsertOrReplace keys on this Id.
        /// </summary>
        [PrimaryKey]
        [Unique]
        public int Id { get; set; }

        public string Data { get; set; }

        public DateTime? LastUpdatedTime { get; set; }

        #endregion
    }
}
